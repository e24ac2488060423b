/*
 * Declares a RuntimeDataException subclass with no members of its own, so catching
 * RuntimeDataException also covers it. Each of its constructors delegates directly to the
 * same-shaped base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    /// <summary>
    /// This attribute, together with the protected serialization constructor, lets the exception
    /// pass through formatter-based serialization.
    /// </summary>
    [Serializable]
    public class InvalidVersionRuntimeDataException : RuntimeDataException
    {
        public InvalidVersionRuntimeDataException(string msg) : base(msg)
        {
        }

        public InvalidVersionRuntimeDataException()
        {
        }

        public InvalidVersionRuntimeDataException(string msg, Exception exception) : base(msg, exception)
        {
        }

        protected InvalidVersionRuntimeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
