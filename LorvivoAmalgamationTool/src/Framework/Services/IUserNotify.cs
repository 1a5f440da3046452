using System.Diagnostics;

namespace Lorvivo.AmalgamationTool.Framework.Services {
    /// <summary>
    /// Defines the behaviors required to notify the application user(s) of the 
    /// current status of the library.
    /// </summary>
    public interface IUserNotify {
        /// <summary>
        /// Notifies the user with an optional <see cref="TraceEventType"/>.
        /// </summary>
        /// <param name="message">Message to be notified.</param>
        /// <param name="type">Trace event type to be notified. The default is
        /// TraceEventTypeInformation</param>
        /// <param name="source">TraceSource to be used</param>
        void NotifyUser(in string message, in TraceEventType type = TraceEventType.Information, in TraceSource source = null);

        /// <summary>
        /// Notifies the user that a long running event  is occurring.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="message">Message to be notified.</param>
        void Bump(object sender, string message);

        /// <summary>
        /// Realeses Bump
        /// </summary>
        /// <param name="sender">The sender object.</param>
        void UnBump(object sender);



    }

}
