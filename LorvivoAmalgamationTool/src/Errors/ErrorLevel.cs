namespace Lorvivo.AmalgamationTool.Errors;

/// <summary>
/// Defines the levels of severity associated with amalgamation errors.
/// </summary>
public enum ErrorLevel
{
    /// <summary> No Error </summary>
    None = 0,
    /// <summary> Informational Error </summary>
    Info,
    /// <summary> Potential problem Error </summary>
    Warning,
    /// <summary> A recoverable Error </summary>
    Error,
    /// <summary> A Fatal Error </summary>
    Fatal
}
