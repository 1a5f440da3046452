using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool; 

/// <summary>
/// Defines the behavior required by all object types that can be used to amalgamate XML elements.
/// </summary>
internal interface IElementAmalgamateStrategy {
    /// <summary>
    /// Combines the elements specified when this method is called.
    /// </summary>
    /// <param name="elementA">Either one of the elements that are combined when this method is called.</param>
    /// <param name="elementB">The other element that is combined when this method is called.</param>
    /// <returns>The combined elements for the entities.</returns>
    XElement Amalgamate(XElement elementA, XElement elementB);
}
