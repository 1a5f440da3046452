/*
 * Shows the session's input file names and accepts files dropped onto it. Drops are not added
 * directly: they go to the application controller. The list changes only when the session manager
 * raises InputFilesChanged, which this control mirrors by appending the added names or clearing on
 * reset. Outside the designer it subscribes to that event and removes the subscription on
 * disposal.
 */
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Session;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace Lorvivo.AmalgamationTool.Controls
{
	public class FileListControl : UserControl
	{
		private readonly ISessionManager _sessionManager;
		private IContainer components;
		private ListView _listView;

		public FileListControl()
		{
			InitializeComponent();

			// At design time no session manager is fetched, so it stays null and no events are
			// wired.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				_listView.View = View.Details;
				_listView.Columns.Add("File name");

				//Drag and Drop
				_listView.AllowDrop = true;
				_listView.DragEnter += ListViewDragEnter;
				_listView.DragDrop += ListViewDragDrop;

				_sessionManager = ServiceLocator.Instance.GetService<ISessionManager>();
				_sessionManager.InputFilesChanged += InputFilesChanged;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Unsubscribes so the long-lived session manager does not keep this control alive
				// after disposal; in the designer there is none.
				if (_sessionManager != null)
				{
					_sessionManager.InputFilesChanged -= InputFilesChanged;
				}
				_listView.DragDrop -= ListViewDragDrop;
				_listView.DragEnter -= ListViewDragEnter;
			}

			base.Dispose(disposing);
		}

		private void InputFilesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only additions and resets are expected; removal, replacement or move throws
			// UnexpectedException, and unknown actions throw ArgumentOutOfRangeException.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddFiles(e.NewItems);
					break;
				case NotifyCollectionChangedAction.Remove:
					throw new UnexpectedException();
				case NotifyCollectionChangedAction.Replace:
					throw new UnexpectedException();
				case NotifyCollectionChangedAction.Move:
					throw new UnexpectedException();
				case NotifyCollectionChangedAction.Reset:
					ClearFiles();
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		
		private void ListViewDragEnter(object sender, DragEventArgs e)
		{
			// Only file drops get the copy effect; other data leaves the effect unset.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
		}

		private void ListViewDragDrop(object sender, DragEventArgs e)
		{
			// Paths go through the controller, and the row appears later through
			// InputFilesChanged.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			ApplicationController.Instance.AddInputFiles(files);
		}

		private void AddFiles(IList newItems)
		{
			// Each new item must be a string path, or the cast throws.
			foreach (string filename in newItems)
			{
				_listView.Items.Add(new FileListItem(filename));
			}
			_listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		private void ClearFiles()
		{
			_listView.Items.Clear();
		}

		private void InitializeComponent()
		{
			_listView = new ListView();
			SuspendLayout();

			// _listView
			_listView.Dock = DockStyle.Fill;
			_listView.Location = new Point(0, 0);
			_listView.Name = "_listView";
			_listView.Size = new Size(447, 407);
			_listView.TabIndex = 0;
			_listView.UseCompatibleStateImageBehavior = false;

			// FileListControl
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_listView);
			Name = "FileListControl";
			Size = new Size(447, 407);
			ResumeLayout(false);
		}

	}

	class FileListItem : ListViewItem
	{
		private readonly string _filename;

		public FileListItem(string filename)
			: base(filename)
		{
			_filename = filename;
		}
	}
}
