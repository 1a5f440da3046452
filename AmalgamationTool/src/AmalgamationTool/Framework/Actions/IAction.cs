using System;

namespace AmalgamationTool.Framework.Actions
{
    /// <summary>
    /// MVP View for an action.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Execute the action.
        /// </summary>
        void Execute();

        /// <summary>
        /// Gets or sets a value indicating whether the Action is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Takes place when the Enabled property has changed.
        /// </summary>
        event EventHandler EnabledChanged;
    }
}
