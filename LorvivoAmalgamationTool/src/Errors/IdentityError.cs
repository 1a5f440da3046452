/*
 * An identity problem located at a single element, with the caller choosing both its level and its
 * message.
 */
using System.Xml.Linq;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool.Errors
{
    class IdentityError : AmalgamationErrorBase
    {
        public IdentityError(ErrorLevel errorLevel, string message, XElement element)
            : base(errorLevel, message, element)
        {
        }
    }
}
