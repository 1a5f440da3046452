using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool;

/// <summary>
/// Defines interface to an object that encapsulates the identity of an Xml element.
/// </summary>
public interface IElementIdentity {
    /// <summary>
    /// Gets the element on which the IElementIdentity methods will operate.
    /// </summary>
    XElement Element { get; }
}
