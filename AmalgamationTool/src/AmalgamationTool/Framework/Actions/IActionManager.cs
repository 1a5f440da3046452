using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AmalgamationTool.Framework.Actions
{
    /// <summary>
    /// Disposing the manager releases all registrations; controls are also unregistered
    /// individually when they are disposed.
    /// </summary>
    public interface IActionManager : IDisposable
    {
        /// <summary>
        /// Register a single control with an IAction. Automatically removed when the UI control is disposed.
        /// </summary>
        /// <param name="control">The control to register.</param>
        /// <param name="action">The action to attach to the control.</param>
        void RegisterControl(object control, IAction action);

        /// <summary>
        /// Register multiple controls with an IAction. Automatically removed when the UI control is disposed.
        /// </summary>
        /// <param name="control">The control to register.</param>
        /// <param name="action">The action to attach to the control.</param>
        void RegisterControls(IEnumerable<object> control, IAction action);
    }
}
