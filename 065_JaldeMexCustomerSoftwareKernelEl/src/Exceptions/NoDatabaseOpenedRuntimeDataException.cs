/*
 * Declares a serializable exception that inherits everything from RuntimeDataException and adds
 * nothing beyond its type name. It can be caught separately or through the base type.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    [Serializable]
    public class NoDatabaseOpenedRuntimeDataException : RuntimeDataException
    {
        /// <summary>
        /// The message is stored by System.Exception through the RuntimeDataException constructor
        /// chain.
        /// </summary>
        public NoDatabaseOpenedRuntimeDataException(string msg) : base(msg)
        {
        }

        public NoDatabaseOpenedRuntimeDataException()
        {
        }

        public NoDatabaseOpenedRuntimeDataException(string msg, Exception exception) : base(msg, exception)
        {
        }

        protected NoDatabaseOpenedRuntimeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
