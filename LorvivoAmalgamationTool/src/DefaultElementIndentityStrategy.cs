/*
 * Creates name-and-value identities through DefaultElementIdentity and formats every element's
 * identity as an empty string.
 */
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool
{
    public class DefaultElementIndentityStrategy : IElementIdentityStrategy
    {
        public IElementIdentity CreateIdentity(XElement element)
        {
            return new DefaultElementIdentity(element);
        }

        public string FormatIdentity(XElement element)
        {
            return string.Empty;
        }
    }
}
