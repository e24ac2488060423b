using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions
{
    /// <summary>
    /// Raised when a terminal or component does not fit the network.
    /// </summary>
    [Serializable]
    public class InvalidNetworkException : LocalizedException
    {
        public InvalidNetworkException() { }
        public InvalidNetworkException(string message) : base(message) { }
        public InvalidNetworkException(string message, Exception inner) : base(message, inner) { }
        public InvalidNetworkException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : base(messageId, messageLocalizer, parameters) { }
        protected InvalidNetworkException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
