namespace Lorvivo.AmalgamationTool.Misc;

/// <summary>
/// Defines the behaviors of an object that can manage the collection of strategies that can be applied to an
/// input file when amalgamating.
/// </summary>
public interface ICustomStrategyManager {
    /// <summary>
    /// Gets a strategy for the identity of the specified XML element
    /// </summary>
    /// <param name="typename">The typename of the strategy required.
    /// </param>
    /// <returns>The identity strategy of the type named by <paramref name="typename"/>.</returns>
    IElementIdentityStrategy GetIdentityStrategy(string typename);

    /// <summary>
    /// Gets a strategy for determing the equality of a specified XML elemtent
    /// </summary>
    /// <param name="typename">The typename of the strategy required</param>
    /// <returns>The equality strategy of the type named by <paramref name="typename"/>.</returns>
    IElementEqualityStrategy GetEqualityStrategy(string typename);
}
