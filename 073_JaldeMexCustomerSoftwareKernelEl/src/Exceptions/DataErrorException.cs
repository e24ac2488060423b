using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions
{
    /// <summary>
    /// Raised when the catalogue holds no row, or more than one row, for an id or a manual choice.
    /// </summary>
    [Serializable]
    public class DataErrorException : Exception
    {
        public DataErrorException(string msg) : base(msg)
        {
        }

        public DataErrorException()
        {
        }

        public DataErrorException(string msg, Exception exception) : base(msg, exception)
        {
        }

        protected DataErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
