namespace Lorvivo.AmalgamationTool;

/// <summary>
/// Defines the methods required to return an IElementIdentityStrategy derived object that can be used to identify an XElement.
/// </summary>
public interface IElementIdentityStrategyProvider {
    /// <summary>
    /// Gets the root Xpath object.
    /// </summary>
    string Root { get; }

    /// <summary>
    /// Returns an object that implements and IElementIdentityStrategy derived object for doculments that match a specific Xpath.
    /// </summary>
    /// <param name="xpath">The xpath that points to the XElement for which the identity strategy is required.</param>
    /// <returns>An object that implements an  IElementIdentityStrategy derived object pointed to by xpath.</returns>
    IElementIdentityStrategy GetIdentityStrategy(string xpath);

    /// <summary>
    /// Registers the specified XPath with the provider object.
    /// </summary>
    /// <param name="xpath">The XPath that is being registered.</param>
    /// <param name="strategyTypename">The typename of the object that implements the
    /// strategy identified by <paramref name="xpath"/>.
    /// </param>
    void RegisterStrategy(string xpath, string strategyTypename);

}
