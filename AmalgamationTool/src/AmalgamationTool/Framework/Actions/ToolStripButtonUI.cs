using System;
using System.Windows.Forms;


namespace AmalgamationTool.Framework.Actions
{
	/// <summary>
	/// Binds a toolbar button to an action: clicks run the action and the button's Enabled state
	/// follows the action's.
	/// </summary>
	internal class ToolStripButtonUI : IActionUI, IDisposable
	{
		private readonly ToolStripButton _control;
		private readonly IAction _action;

		public ToolStripButtonUI(ToolStripButton control, IAction action)
		{
			_control = control;
			_action = action;
			_control.Click += OnControlClick;
			_control.Enabled = _action.Enabled;
			// The action keeps a reference to this wrapper through this subscription until it is
			// disposed.
			_action.EnabledChanged += OnActionEnabledChanged;
		}

		~ToolStripButtonUI()
		{
			Dispose(false);

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Both handlers are detached, so the button stops running the action after disposal
				// and the action no longer keeps this wrapper.
				_control.Click -= OnControlClick;
				_action.EnabledChanged -= OnActionEnabledChanged;
			}
		}

		public bool Enabled
		{
			get { return _control.Enabled; }
			set { _control.Enabled = value; }
		}

		private void OnControlClick(object sender, EventArgs e)
		{
			try
			{
				_action.Execute();
			}
			catch (Exception ex)
			{
				// Failures are routed to the error service when one is registered; without it the
				// exception goes on up the click event.
				var errorNotify = Lorvivo.AmalgamationTool.ServiceLocator.Instance.GetService<Lorvivo.AmalgamationTool.Framework.Services.IErrorNotifyService>();
				if (errorNotify != null)
				{
					// The original exception is kept as the inner exception so its details reach
					// the error service.
					errorNotify.NotifyError(new Exception(string.Format("An error occured while executing the {0} action", _action.GetType().Name), ex));
				}
				else
				{
					throw;
				}
			}
		}

		private void OnActionEnabledChanged(object sender, EventArgs e)
		{
			Enabled = _action.Enabled;
		}
	}
}
