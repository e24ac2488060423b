/*
 * Serves as the common base of the other exceptions in this namespace, so a single catch of this
 * type handles all of them. Each constructor forwards straight to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    [Serializable]
    public class RuntimeDataException : Exception
    {
        public RuntimeDataException(string msg) : base(msg)
        {
        }

        public RuntimeDataException()
        {
        }

        public RuntimeDataException(string msg, Exception exception) : base(msg, exception)
        {
        }

        /// <summary>
        /// The serialization constructor in each subclass chains to this constructor.
        /// </summary>
        protected RuntimeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
