namespace Lorvivo.AmalgamationTool.Errors;

/// <summary>
/// Defines the semantice of an object used to handle amalgamation errors.
/// </summary>
public interface IAmalgamationErrorHandler
{
    /// <summary>
    /// Adds an error to the collection of IAmalgamationErrors associated with this instance.
    /// </summary>
    /// <param name="error">The error to be added.</param>
    void AddError(IAmalgamationError error);

    /// <summary>
    /// Adds a collection of amalgamation errors to the instance.
    /// </summary>
    /// <param name="errors">The collection of errors to be added.</param>
    void AddErrors(IAmalgamationErrorCollection errors);
}
