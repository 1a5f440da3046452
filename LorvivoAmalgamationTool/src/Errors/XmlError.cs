/*
 * Wraps an XML parse exception as a Fatal error with the exception's message and location.
 */
using System.Xml;

namespace Lorvivo.AmalgamationTool.Errors
{
    class XmlError : AmalgamationErrorBase
    {
        public XmlError(XmlException exception)
            : base(ErrorLevel.Fatal, exception.Message, exception)
        {
        }
    }
}
