/*
 * Turns a schema validation exception into a Fatal error that carries the exception's own message
 * and location.
 */
using System.Xml.Schema;

namespace Lorvivo.AmalgamationTool.Errors
{
    class SchemaValidationError : AmalgamationErrorBase
    {
        public SchemaValidationError(XmlSchemaException exception)
            : base(ErrorLevel.Fatal, exception.Message, exception)
        {
        }
    }
}
