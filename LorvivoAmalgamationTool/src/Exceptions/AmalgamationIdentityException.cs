/*
 * Exception for identity problems, with the standard four constructors, including the
 * deserialization one. It derives straight from Exception, so a handler for AmalgamationException
 * does not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace Lorvivo.AmalgamationTool.Exceptions
{
    [Serializable]
    public class AmalgamationIdentityException : Exception
    {
        public AmalgamationIdentityException()
            : base()
        {
        }

        public AmalgamationIdentityException(string message)
            : base(message)
        {
        }

        public AmalgamationIdentityException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected AmalgamationIdentityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
