/*
 * Shows messages pushed in through NotifyUser as rows of a single-column list, scrolling to each
 * newest row. Outside the designer it listens to the session manager and empties the log on any
 * change to the input file list, so the messages describe only the current set. It unsubscribes on
 * disposal. LogItem turns a trace event type and a message into a row.
 */
using Lorvivo.AmalgamationTool.Session;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvivo.AmalgamationTool.Controls
{
	/// <summary>
	/// Control to show the log to the user.
	/// </summary>
	public class LogControl : UserControl
	{
		private readonly ISessionManager _sessionManager;
		private IContainer components;
		private ListView _listView;

		#region Constructor

		public LogControl()
		{
			InitializeComponent();

			// In the designer the session manager is not fetched and stays null, which Dispose
			// checks.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				_listView.View = View.Details;
				_listView.Columns.Add("Message");
				_listView.SmallImageList = new ImageList();
				_listView.SmallImageList.Images.Add(Properties.Resources.Transparent_16x16);

				_sessionManager = ServiceLocator.Instance.GetService<ISessionManager>();
				_sessionManager.InputFilesChanged += InputFilesChanged;
			}
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_sessionManager != null)
				{
					_sessionManager.InputFilesChanged -= InputFilesChanged;
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Methods

		public void Clear()
		{
			_listView.Items.Clear();
		}


		/// <summary>
		/// Notifies the user of an event by updating the user interface.
		/// </summary>
		/// <param name="type">
		/// The type of notification to make.
		/// </param>
		/// <param name="message">
		/// The message to display to the user.
		/// </param>
		public void NotifyUser(TraceEventType type, string message)
		{
			var item = new LogItem(type, message);
			_listView.Items.Add(item);
			// The column width refits after every add so long messages stay readable, then the new
			// row is scrolled into view.
			_listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			item.EnsureVisible();
		}

		#endregion

		#region Event Handlers

		private void InputFilesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Clears for every kind of change, including additions, not only resets.
			_listView.Items.Clear();
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			_listView = new ListView();
			SuspendLayout();

			// _listView
			_listView.Dock = DockStyle.Fill;
			_listView.Location = new Point(0, 0);
			_listView.Name = "_listView";
			_listView.Size = new Size(363, 194);
			_listView.TabIndex = 0;
			_listView.UseCompatibleStateImageBehavior = false;

			// LogControl
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_listView);
			Name = "LogControl";
			Size = new Size(363, 194);
			ResumeLayout(false);
		}

		#endregion

	}

	class LogItem : ListViewItem
	{
		public LogItem(TraceEventType type, string message)
			: base(message)
		{
			// Every defined TraceEventType value is accepted without changing the row; any other
			// numeric value throws ArgumentOutOfRangeException.
			switch (type)
			{
				case TraceEventType.Critical:
					break;
				case TraceEventType.Error:
					break;
				case TraceEventType.Warning:
					break;
				case TraceEventType.Information:
					break;
				case TraceEventType.Verbose:
					break;
				case TraceEventType.Start:
					break;
				case TraceEventType.Stop:
					break;
				case TraceEventType.Suspend:
					break;
				case TraceEventType.Resume:
					break;
				case TraceEventType.Transfer:
					break;
				default:
					throw new System.ArgumentOutOfRangeException("type");
			}
		}
	}
}
