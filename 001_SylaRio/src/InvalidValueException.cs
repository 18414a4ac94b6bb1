/*
 * Declares an exception type that adds nothing to Exception. Each constructor passes its arguments
 * to the matching base constructor, including the serialization constructor used when the
 * exception is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace SylaRio
{
    class InvalidValueException : Exception
    {
        public InvalidValueException()
            : base()
        {
        }

        public InvalidValueException(string message)
            : base(message)
        {
        }

        public InvalidValueException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected InvalidValueException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
