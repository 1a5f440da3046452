/*
 * Exception for conditions the tool does not handle, such as the unsupported URI scheme that
 * SchemaManager rejects. It derives from Exception, not AmalgamationException, so amalgamation
 * handlers do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace Lorvivo.AmalgamationTool.Exceptions
{
    [Serializable]
    public class UnexpectedException : Exception
    {
        public UnexpectedException()
            : base()
        {
        }

        public UnexpectedException(string message)
            : base(message)
        {
        }

        public UnexpectedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UnexpectedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
