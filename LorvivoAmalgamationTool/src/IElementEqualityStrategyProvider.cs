namespace Lorvivo.AmalgamationTool;

/// <summary>
/// Dfines the behaviours required to return a new IElementEqualityStrategy derived object that can be used to determine whether the values of two element are equal.
/// </summary>
public interface IElementEqualityStrategyProvider {
    /// <summary>
    /// Returns a new IElementEqualityStrategy derived object that can be used to determine whether two elements are equal.
    /// </summary>
    /// <param name="xpath">The xpath used to identify an element to be compared.</param>
    /// <returns>The equality strategy for the element identified by <paramref name="xpath"/>.</returns>
    IElementEqualityStrategy GetEqualityStrategy(string xpath);

}
