/*
 * Declares a serializable exception type derived from RuntimeDataException, so a handler catching
 * the base type also catches it. Every constructor passes its arguments unchanged to the matching
 * base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    [Serializable]
    public class CorruptedDatabaseRuntimeDataException : RuntimeDataException
    {
        public CorruptedDatabaseRuntimeDataException(string msg) : base(msg)
        {
        }

        public CorruptedDatabaseRuntimeDataException()
        {
        }

        public CorruptedDatabaseRuntimeDataException(string msg, Exception exception) : base(msg, exception)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized state by chaining to the base class.
        /// </summary>
        protected CorruptedDatabaseRuntimeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
