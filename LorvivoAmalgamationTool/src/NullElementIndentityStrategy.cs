/*
 * Gives each element an identity that equals no other identity, and formats every identity as an
 * empty string.
 */
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool
{
    public class NullElementIndentityStrategy : IElementIdentityStrategy
    {
        public IElementIdentity CreateIdentity(XElement element)
        {
            return new NullElementIdentity(element);
        }

        public string FormatIdentity(XElement element)
        {
            return string.Empty;
        }
    }
}
