using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Project.Exceptions
{
    /// <summary>
    /// Must exist because always the exception is preserved even in case of inner exception to be able to do the following test:
    /// someObject.AddPersistenceObject(someDuplicatePersistenceObject) must fail with a PersistenceObjectException.
    /// </summary>
    [Serializable]
    public class PersistenceObjectException : LocalizedException
    {
        public PersistenceObjectException() { }
        public PersistenceObjectException(string message) : base(message) { }
        public PersistenceObjectException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// The message id, localizer and parameters go to LocalizedException unchanged; this class
        /// adds no handling of its own.
        /// </summary>
        public PersistenceObjectException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : base(messageId, messageLocalizer, parameters) { }

        /// <summary>
        /// Used by the formatter to rebuild a serialized instance; without this constructor,
        /// deserializing this exception fails at runtime.
        /// </summary>
        protected PersistenceObjectException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
