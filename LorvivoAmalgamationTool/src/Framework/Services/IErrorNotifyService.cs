using System;

namespace Lorvivo.AmalgamationTool.Framework.Services {
    /// <summary>
    /// Defines the behaviour of an object that can be used to notify an application of an error condition 
    /// </summary>
    public interface IErrorNotifyService {
        /// <summary>
        /// When a fatal or otherwise notworthy error has occurred in the library this method can be used to notify the 
        /// implementing application logic so that disposition of the error can be defined by user rather than 
        /// implicitly ignore by the library code.
        /// </summary>
        /// <param name="error">Error to be notified to the application.</param>
        void NotifyError(Exception error);
    }
}
