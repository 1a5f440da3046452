using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool;

/// <summary>
/// Defines the methods required to return an element identity object.
/// </summary>
public interface IElementIdentityStrategy {
    /// <summary>
    /// Creates an object of type IElementIdentity that represents the identity of the element 
    /// </summary>
    /// <param name="element">The element being examined.</param>
    /// <returns>An object that implements IElementIdentity that can be used to determine if two elements are indentical.</returns>
    IElementIdentity CreateIdentity(XElement element);

    /// <summary>
    /// Formats an XElements identity as a string.
    /// </summary>
    /// <param name="element">The XElement for which the stringified identity is required.</param>
    /// <returns>The stringified version of the elements identity.</returns>
    string FormatIdentity(XElement element);
}
