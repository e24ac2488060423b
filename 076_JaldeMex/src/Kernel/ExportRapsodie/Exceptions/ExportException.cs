using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.Kernel.ExportRapsodie.Exceptions
{
    /// <summary>
    /// Raised by the switchboard export; its messages come from ExportExceptionDictionaryAccessor.
    /// </summary>
    [Serializable]
    public class ExportException : LocalizedException
    {
        public ExportException() { }
        public ExportException(string message) : base(message) { }
        public ExportException(string message, Exception inner) : base(message, inner) { }
        public ExportException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : base(messageId, messageLocalizer, parameters) { }
        protected ExportException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
