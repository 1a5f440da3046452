using System.Collections.Generic;

namespace Lorvivo.AmalgamationTool.Errors;

/// <summary>
/// Defines the data type of an error that my be returned from the
/// amalgamation methods.
/// </summary>
public interface IAmalgamationError
{
    /// <summary>
    /// Gets the ErrorLevel of the error.
    /// </summary>
    ErrorLevel ErrorLevel { get; }

    /// <summary>
    /// Gets the Error message.
    /// </summary>
    string Message { get; }

    /// <summary>
    /// Gets the Line Number of the error.
    /// </summary>
    int LineNumber { get; }

    /// <summary>
    /// Gets the Line Position for which the error occurred.
    /// </summary>
    int LinePosition { get; }

    /// <summary>
    /// Gets the Filename where the error occurred.
    /// </summary>
    string Filename { get; }

    /// <summary>
    /// Gets a delimited list of element identities that indicies
    /// where in the file the error occurred.
    /// </summary>
    string InstancePath { get; }


    /// <summary>
    /// Gets a list of errors generated while parsing the file.
    /// </summary>
    IList<IAmalgamationError> Errors { get; }
}
