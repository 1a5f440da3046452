/*
 * Binds tool strip menu items and buttons to actions by wrapping each control in an adapter that
 * it keeps, then disposes every kept adapter when it is disposed.
 */
using System;
using System.Collections.Generic;


namespace AmalgamationTool.Framework.Actions
{
	internal class ActionManager : IActionManager, IDisposable
	{
		private readonly List<IActionUI> _actions;

		public ActionManager()
		{
			_actions = new List<IActionUI>();
		}

		~ActionManager()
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
				foreach (var actionUI in _actions)
				{
					actionUI.Dispose();
				}
				// Clearing the list means a second Dispose call finds no adapters to dispose
				// again.
				_actions.Clear();
			}
		}


		/// <summary>
		/// Controls other than menu items and buttons are ignored without error.
		/// </summary>
		public void RegisterControl(object control, IAction action)
		{
			if (control is System.Windows.Forms.ToolStripMenuItem)
			{
				_actions.Add(new ToolStripMenuItemUI((System.Windows.Forms.ToolStripMenuItem)control, action));
			}
			else if (control is System.Windows.Forms.ToolStripButton)
			{
				_actions.Add(new ToolStripButtonUI((System.Windows.Forms.ToolStripButton)control, action));
			}
		}

		public void RegisterControls(System.Collections.Generic.IEnumerable<object> controls, IAction action)
		{
			foreach (var control in controls)
			{
				RegisterControl(control, action);
			}
		}
	}
}
