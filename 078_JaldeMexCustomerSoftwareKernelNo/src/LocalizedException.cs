namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// An exception that carries a localized message, to be notified to the user.
    /// </summary>
    [Serializable]
    public class LocalizedException : Exception
    {
        private const string LocalizedMessageKey = "LocalizedMessage";

        public LocalizedException()
        {
        }

        public LocalizedException(string message)
            : base(message)
        {
        }

        public LocalizedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedException"/> class whose message is
        /// the translation of the message identifier.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public LocalizedException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
            : this(new LocalizedMessage(messageId, messageLocalizer, parameters))
        {
        }

        protected LocalizedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.LocalizedMessage = (LocalizedMessage)info.GetValue(LocalizedMessageKey, typeof(LocalizedMessage));
        }

        private LocalizedException(LocalizedMessage message)
            : base(message.Text)
        {
            this.LocalizedMessage = message;
        }

        /// <summary>
        /// Gets the localized message of the exception.
        /// </summary>
        public LocalizedMessage LocalizedMessage { get; protected set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(LocalizedMessageKey, this.LocalizedMessage, typeof(LocalizedMessage));
        }
    }
}
