using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions
{
    /// <summary>
    /// Raised when a connection between terminals cannot be made.
    /// </summary>
    [Serializable]
    public class InvalidConnectionException : LocalizedException
    {
        public InvalidConnectionException() { }
        public InvalidConnectionException(string message) : base(message) { }
        public InvalidConnectionException(string message, Exception inner) : base(message, inner) { }
        public InvalidConnectionException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : base(messageId, messageLocalizer, parameters) { }
        protected InvalidConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
