using System;
using System.Windows.Forms;

namespace AmalgamationTool.Framework.Actions
{
    /// <summary>
    /// Accesses the UI for an <see cref="IAction"/>. For example, a menu item or a toolbar button. 
    /// Contains the UI item and the attached action.
    /// </summary>
    internal interface IActionUI : IDisposable
    {
        /// <summary>
        /// Gets or sets a Boolean value indicating if the UI control is enabled or disabled.
        /// </summary>
        bool Enabled { get; set; }
    }
}
