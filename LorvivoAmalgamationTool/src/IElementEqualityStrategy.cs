using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool;

/// <summary>
///  Defines the behaviours required to compare element null values, element text values and attribute collections from elements.
/// </summary>
public interface IElementEqualityStrategy
{
    /// <summary>
    /// Compares element the text of two XElements and returns true if they equal.
    /// </summary>
    /// <param name="valueA">The first element to be compared.</param>
    /// <param name="valueB">The second element to be compared.</param>
    /// <returns>True if element.Value are the same, otherwise false
    /// </returns>
    bool CompareValues(string? valueA, string? valueB);

    /// <summary>
    /// Compares the attributes of an element to those of another.
    /// </summary>
    /// <param name="attributesA">The first element containing attributes to compare.</param>
    /// <param name="attributesB">The second element containing attributes to compare.</param>
    /// <returns>True if all attributes are the same in both elements otherwise false.</returns>
    bool CompareAttributes(IEnumerable<XAttribute> attributesA, IEnumerable<XAttribute> attributesB);

    /// <summary>
    /// Compares two XContainers to see whether their children are equal.
    /// </summary>
    /// <param name="containerA">The first container to compare.</param>
    /// <param name="containerB">The second container to compare.</param>
    /// <returns>True if all the children are the same in the two XContainers, otherwise false</returns>
    bool CompareChildren(XContainer? containerA, XContainer? containerB);
      
}
