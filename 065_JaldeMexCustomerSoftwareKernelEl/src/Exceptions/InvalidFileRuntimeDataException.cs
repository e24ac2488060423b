/*
 * Gives one more RuntimeDataException subtype that carries only a message and an optional inner
 * exception. Its four constructors mirror the base class one for one, so it can be thrown and
 * caught like its siblings.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    [Serializable]
    public class InvalidFileRuntimeDataException : RuntimeDataException
    {
        public InvalidFileRuntimeDataException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Leaves the message as the default text that System.Exception supplies.
        /// </summary>
        public InvalidFileRuntimeDataException()
        {
        }

        public InvalidFileRuntimeDataException(string msg, Exception exception) : base(msg, exception)
        {
        }

        protected InvalidFileRuntimeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
