/*
 * A compound error at Error level for two elements found unequal, with the first element's name
 * leading the message.
 */
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool.Errors
{
    class EqualityError : CompoundErrorBase
    {
        public EqualityError(XElement elementA, XElement elementB, string message)
            : base(ErrorLevel.Error, string.Format("'{0}'; {2}.", elementA.Name, elementA.Name, message), elementA, elementB)
        {
        }
    }
}
