/*
 * Base exception for amalgamation failures, with the usual four constructors; the protected one
 * rebuilds an instance during deserialization, as the Serializable attribute requires.
 * FatalAmalgamationException derives from it, so catching this type also catches that one.
 */
using System;
using System.Runtime.Serialization;

namespace Lorvivo.AmalgamationTool.Exceptions
{
    [Serializable]
    public class AmalgamationException : Exception
    {
        public AmalgamationException()
            : base()
        {
        }

        public AmalgamationException(string message)
            : base(message)
        {
        }

        public AmalgamationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected AmalgamationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
