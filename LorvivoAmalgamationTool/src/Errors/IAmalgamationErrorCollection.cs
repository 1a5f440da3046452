using System.Collections.Generic;

namespace Lorvivo.AmalgamationTool.Errors;

/// <summary>
/// Defines the semantics of a collection of amalgamation error objects.
/// </summary>
public interface IAmalgamationErrorCollection : IEnumerable<IAmalgamationError>
{
    /// <summary>
    /// Gets the ErrorLevel of the collection which is set to the most severe
    /// error level of any errors in the collection.
    /// </summary>
    ErrorLevel ErrorLevel { get; }


}
