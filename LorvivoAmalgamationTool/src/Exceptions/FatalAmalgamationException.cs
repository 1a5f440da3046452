/*
 * The most severe amalgamation exception. Because it derives from AmalgamationException, a catch
 * of the base type also receives it, so a handler meant only for this type must come before that
 * catch.
 */
using System;
using System.Runtime.Serialization;

namespace Lorvivo.AmalgamationTool.Exceptions
{
    [Serializable]
    public class FatalAmalgamationException : AmalgamationException
    {
        public FatalAmalgamationException()
            : base()
        {
        }

        public FatalAmalgamationException(string message)
            : base(message)
        {
        }

        public FatalAmalgamationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected FatalAmalgamationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
