namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Defines a Pre-condition Exception in the Application
    /// </summary>
    [Serializable]
    public class GUIUseCaseCheckPreConditionsException : LocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPreConditionsException class.
        /// </summary>
        public GUIUseCaseCheckPreConditionsException()
            : base()
        {            
        }
       
        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPreConditionsException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GUIUseCaseCheckPreConditionsException(string message)
            : base(message)
        {            
        }

        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPreConditionsException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GUIUseCaseCheckPreConditionsException(LocalizedMessage message) : base()
        {
            this.LocalizedMessage = message;
        }
        
        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPreConditionsException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public GUIUseCaseCheckPreConditionsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPreConditionsException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public GUIUseCaseCheckPreConditionsException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : this(new LocalizedMessage(messageId, messageLocalizer, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPreConditionsException class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected GUIUseCaseCheckPreConditionsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {            
        }
    }
}
