/*
 * Base for toolbar and menu actions: Enabled starts true, and EnabledChanged fires only when a set
 * really changes the value, so subclasses just implement Execute and assign Enabled.
 */
using System;
using AmalgamationTool.Framework.Actions;

namespace Lorvivo.AmalgamationTool.Actions
{
	internal abstract class ActionBase : IAction
	{
		private bool _enabled;

		protected ActionBase()
		{
			_enabled = true;
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (value != _enabled)
				{
					_enabled = value;
					OnEnabledChanged();
				}
			}
		}

		public event EventHandler EnabledChanged;

		protected void OnEnabledChanged()
		{
			EventHandler e = EnabledChanged;
			e?.Invoke(this, EventArgs.Empty);
		}

		public abstract void Execute();
	}
}
