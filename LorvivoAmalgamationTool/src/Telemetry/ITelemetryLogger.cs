using System;
using System.Collections.Generic;

namespace Lorvivo.AmalgamationTool.Telemetry;

/// <summary>
/// Provides the behviours required for a telemetetry logger
/// </summary>
public interface ITelemetryLogger {
    /// <summary>
    /// Logs a telemenetry event.
    /// </summary>
    /// <param name="action">Action to be logged.</param>
    /// <param name="additonalContent">The additional content associated with
    /// the action. Expressed as a collection of Key/value pairs.</param>
    void LogTelemetry(string action, Dictionary<string, string> additonalContent);

    /// <summary>
    /// Returns the ISPs name associated with the specified merge file.
    /// </summary>
    /// <param name="mergeFileName">The filename of the merge file</param>
    /// <returns>Name of the ISP  given in the Header element of the file.</returns>
    string GetProviderFromMergeFile(string mergeFileName);
}
