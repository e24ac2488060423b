using System;
using System.Runtime.Serialization;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// A failure of the update library or server that the brick has no more specific exception for.
    /// </summary>
    [Serializable]
    public class UnknownRenravelException : Exception
    {
        public UnknownRenravelException()
        {
        }

        public UnknownRenravelException(string message) : base(message)
        {
        }

        public UnknownRenravelException(Exception exception) : base(exception == null ? null : exception.Message, exception)
        {
        }

        protected UnknownRenravelException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
