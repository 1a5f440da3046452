/*
 * Builds the main window, binds each File menu item and toolbar button to an action through the
 * shared action manager, and adds one Debug menu item per debug action. NotifyUser and ShowError
 * pass their work through InvokeIfRequired, so other threads can log messages and show errors on
 * the log and error tabs. Bump and UnBump pass straight through to the status-bar item. The
 * constructor subscribes to the session manager's InputFilesChanged and Dispose unsubscribes, so
 * the error tab is cleared each time the inputs change while the form is alive.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AmalgamationTool.Framework.Actions;
using Lorvivo.AmalgamationTool.Actions;
using Lorvivo.AmalgamationTool.Controls;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.ExtensionMethods;
using Lorvivo.AmalgamationTool.Session;
using Lorvivo.AmalgamationTool.Telemetry;

namespace Lorvivo.AmalgamationTool
{
	/// <summary>
	/// Main window: the input files beside the log and error tabs, a menu and a toolbar bound to
	/// the actions, and a status bar that shows when the tool is busy.
	/// </summary>
	internal class MainForm : Form
	{
		private readonly ISessionManager _sessionManager;
		private IContainer components;
		private MenuStrip _menuStrip;
		private ToolStripMenuItem _fileMenuItem;
		private ToolStripMenuItem _addFilesMenuItem;
		private ToolStripMenuItem _clearFilesMenuItem;
		private ToolStripMenuItem _amalgamateMenuItem;
		private ToolStripMenuItem _saveErrorsMenuItem;
		private ToolStripMenuItem _exitMenuItem;
		private ToolStripMenuItem _debugMenuItem;
		private ToolStrip _toolStrip;
		private ToolStripButton _addFilesButton;
		private ToolStripButton _clearFilesButton;
		private ToolStripButton _amalgamateButton;
		private SplitContainer _splitContainer;
		private FileListControl _fileListControl;
		private TabControl _tabControl;
		private TabPage _logTabPage;
		private LogControl _logControl;
		private ErrorTabPage _errorTabPage;
		private StatusStrip _statusStrip;
		private ToolStripWhirlygigItem _whirlygigItem;

		public MainForm(ITelemetryLogger telemetry)
		{
			// InitializeComponent must run first: the registrations below pass the controls it
			// creates, and before it those fields are null.
			InitializeComponent();

			var actionManager = ServiceLocator.Instance.GetService<IActionManager>();
			// The menu item and its toolbar button are registered with one shared action instance.
			actionManager.RegisterControls(new object[] { _addFilesMenuItem, _addFilesButton }, new AddFilesAction());
			actionManager.RegisterControls(new object[] { _clearFilesMenuItem, _clearFilesButton }, new ClearFilesAction());
			actionManager.RegisterControls(new object[] { _amalgamateMenuItem, _amalgamateButton }, new AmalgamateFilesAction(telemetry));
			// Save Errors has only a menu item; its action holds the error tab page whose rows it
			// writes.
			actionManager.RegisterControl(_saveErrorsMenuItem, new SaveErrorsAction(_errorTabPage));
			actionManager.RegisterControl(_exitMenuItem, new ExitApplicationAction());

			// Debug entries are built here from text and action pairs, and each entry's text
			// becomes the menu item's Text, which is how the test harness finds them.
			foreach (var (text, action) in new (string, IAction)[]
			{
				("Original Test Case 1", new DebugLoadOriginalTestCaseFiles1Action()),
				("Multiple Files (Reduction)", new DebugLoadMultipleFiles1Action()),
				("Empty Files", new DebugEmptyFilesTestCaseAction()),
				("Missing Files", new DebugMissingFilesTestCaseAction()),
				("Missing Module MODID", new DebugMissingModuleModidAction()),
				("Multiple Equality Errors", new DebugMultipleEqualityErrors()),
				("Case Insensitive Student Surname", new DebugCaseInsensitiveStudentSurnameAction()),
				("Open Files in Editor", new DebugOpenFilesInEditorAction())
			})
			{
				var item = new ToolStripMenuItem(text);
				_debugMenuItem.DropDownItems.Add(item);
				actionManager.RegisterControl(item, action);
			}

			// Kept in a field so Dispose can remove the same handler from the same service.
			_sessionManager = ServiceLocator.Instance.GetService<ISessionManager>();
			_sessionManager.InputFilesChanged += InputFilesChanged;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The session manager is a shared service, so without this it would keep a
				// reference to the disposed form through the handler and still call it.
				_sessionManager.InputFilesChanged -= InputFilesChanged;
			}

			base.Dispose(disposing);
		}

		// The merge runs on a worker thread, so its messages and errors are marshalled to the UI
		// thread.
		public void NotifyUser(TraceEventType type, string message)
		{
			this.InvokeIfRequired(() => _logControl.NotifyUser(type, message));
		}

		public void ShowError(IAmalgamationError error)
		{
			this.InvokeIfRequired(() => _errorTabPage.ShowError(error));
		}

		public void Bump(object sender, string label)
		{
			_whirlygigItem.Bump(sender, label);
		}

		public void UnBump(object sender)
		{
			_whirlygigItem.UnBump(sender);
		}

		private void InputFilesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Errors of an earlier run no longer apply once the inputs change.
			_errorTabPage.Clear();
		}

		/// <summary>
		/// Each container's layout is suspended while children are added and resumed at the end;
		/// WinForms docks the last-added control first, so the menu, tool and status strips take
		/// their edges before the split container fills what is left.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			_menuStrip = new MenuStrip();
			_fileMenuItem = new ToolStripMenuItem();
			_addFilesMenuItem = new ToolStripMenuItem();
			_clearFilesMenuItem = new ToolStripMenuItem();
			_amalgamateMenuItem = new ToolStripMenuItem();
			_saveErrorsMenuItem = new ToolStripMenuItem();
			_exitMenuItem = new ToolStripMenuItem();
			_debugMenuItem = new ToolStripMenuItem();
			_toolStrip = new ToolStrip();
			_addFilesButton = new ToolStripButton();
			_clearFilesButton = new ToolStripButton();
			_amalgamateButton = new ToolStripButton();
			_splitContainer = new SplitContainer();
			_fileListControl = new FileListControl();
			_tabControl = new TabControl();
			_logTabPage = new TabPage();
			_logControl = new LogControl();
			_errorTabPage = new ErrorTabPage();
			_statusStrip = new StatusStrip();
			_whirlygigItem = new ToolStripWhirlygigItem();
			_menuStrip.SuspendLayout();
			_toolStrip.SuspendLayout();
			_splitContainer.Panel1.SuspendLayout();
			_splitContainer.Panel2.SuspendLayout();
			_splitContainer.SuspendLayout();
			_tabControl.SuspendLayout();
			_logTabPage.SuspendLayout();
			_statusStrip.SuspendLayout();
			SuspendLayout();

			// _menuStrip
			_menuStrip.Items.AddRange(new ToolStripItem[] { _fileMenuItem, _debugMenuItem });
			_menuStrip.Name = "_menuStrip";
			_menuStrip.TabIndex = 0;

			// _fileMenuItem
			_fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				_addFilesMenuItem, _clearFilesMenuItem, _amalgamateMenuItem, _saveErrorsMenuItem,
				new ToolStripSeparator(), _exitMenuItem });
			_fileMenuItem.Name = "_fileMenuItem";
			_fileMenuItem.Text = "&File";

			_addFilesMenuItem.Name = "_addFilesMenuItem";
			_addFilesMenuItem.Text = "&Add Files...";
			_clearFilesMenuItem.Name = "_clearFilesMenuItem";
			_clearFilesMenuItem.Text = "&Clear Files";
			_amalgamateMenuItem.Name = "_amalgamateMenuItem";
			_amalgamateMenuItem.Text = "A&malgamate...";
			_saveErrorsMenuItem.Name = "_saveErrorsMenuItem";
			_saveErrorsMenuItem.Text = "&Save Errors...";
			_exitMenuItem.Name = "_exitMenuItem";
			_exitMenuItem.Text = "E&xit";

			// _debugMenuItem
			_debugMenuItem.Name = "_debugMenuItem";
			_debugMenuItem.Text = "&Debug";

			// _toolStrip
			_toolStrip.Items.AddRange(new ToolStripItem[] { _addFilesButton, _clearFilesButton, _amalgamateButton });
			_toolStrip.Name = "_toolStrip";
			_toolStrip.TabIndex = 1;

			_addFilesButton.Name = "_addFilesButton";
			_addFilesButton.Text = "Add";
			_clearFilesButton.Name = "_clearFilesButton";
			_clearFilesButton.Text = "Clear";
			_amalgamateButton.Name = "_amalgamateButton";
			_amalgamateButton.Text = "Amalgamate";

			// _splitContainer
			_splitContainer.Dock = DockStyle.Fill;
			_splitContainer.Name = "_splitContainer";
			_splitContainer.Panel1.Controls.Add(_fileListControl);
			_splitContainer.Panel2.Controls.Add(_tabControl);
			_splitContainer.Size = new Size(784, 490);
			_splitContainer.SplitterDistance = 300;
			_splitContainer.TabIndex = 2;

			// _fileListControl
			_fileListControl.Dock = DockStyle.Fill;
			_fileListControl.Name = "_fileListControl";

			// _tabControl
			_tabControl.Controls.Add(_logTabPage);
			_tabControl.Controls.Add(_errorTabPage);
			_tabControl.Dock = DockStyle.Fill;
			_tabControl.Name = "_tabControl";
			_tabControl.SelectedIndex = 0;

			// _logTabPage
			_logTabPage.Controls.Add(_logControl);
			_logTabPage.Name = "_logTabPage";
			_logTabPage.Text = "Log";
			_logTabPage.UseVisualStyleBackColor = true;

			// _logControl
			_logControl.Dock = DockStyle.Fill;
			_logControl.Name = "_logControl";

			// _errorTabPage
			_errorTabPage.BaseName = "Errors";
			_errorTabPage.Name = "_errorTabPage";
			_errorTabPage.UseVisualStyleBackColor = true;

			// _statusStrip
			_statusStrip.Items.AddRange(new ToolStripItem[] { _whirlygigItem });
			_statusStrip.Name = "_statusStrip";
			_statusStrip.TabIndex = 3;

			// MainForm
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(784, 561);
			Controls.Add(_splitContainer);
			Controls.Add(_statusStrip);
			Controls.Add(_toolStrip);
			Controls.Add(_menuStrip);
			MainMenuStrip = _menuStrip;
			Name = "MainForm";
			Text = "Amalgamation Tool";
			_menuStrip.ResumeLayout(false);
			_menuStrip.PerformLayout();
			_toolStrip.ResumeLayout(false);
			_toolStrip.PerformLayout();
			_splitContainer.Panel1.ResumeLayout(false);
			_splitContainer.Panel2.ResumeLayout(false);
			_splitContainer.ResumeLayout(false);
			_tabControl.ResumeLayout(false);
			_logTabPage.ResumeLayout(false);
			_statusStrip.ResumeLayout(false);
			_statusStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
