/*
 * Tab page hosting an error list, titled "BaseName (n)", where n counts ShowError calls since the
 * last Clear. A composite error that fills several rows therefore still adds only one to n.
 */
using Lorvivo.AmalgamationTool.Errors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvivo.AmalgamationTool.Controls
{
	public class ErrorTabPage : TabPage
	{
		private ErrorListControl _errorListControl;
		private string _baseName;
		private int _errors;
		private IContainer components;

		public ErrorTabPage()
		{
			InitializeComponent();

			// Add the error list control.
			_errorListControl = new ErrorListControl();
			Controls.Add(_errorListControl);
			_errorListControl.Dock = DockStyle.Fill;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The list control is detached, disposed and nulled, so no method may be called
				// after disposal.
				Controls.Remove(_errorListControl);
				_errorListControl.Dispose();
				_errorListControl = null;
			}

			base.Dispose(disposing);
		}

		public string BaseName
		{
			get { return _baseName; }
			// Setting the name resets the displayed count to 0 without clearing the list or the
			// counter.
			set { _baseName = value; Text = string.Format("{0} ({1})", _baseName, 0); }
		}


		public void Clear()
		{
			_errors = 0;
			_errorListControl.Clear();
			Text = string.Format("{0} ({1})", _baseName, _errors);
		}

		public void ShowError(IAmalgamationError error)
		{
			_errorListControl.ShowError(error);
			_errors++;
			Text = string.Format("{0} ({1})", _baseName, _errors);
		}

		public void Save(System.IO.FileStream stream)
		{
			_errorListControl.Save(stream);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}
	}
}
