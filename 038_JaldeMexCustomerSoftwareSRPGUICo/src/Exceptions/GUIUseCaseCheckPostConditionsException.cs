namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Defines a Post condition Exception in the Application
    /// </summary>
    [Serializable]
    public class GUIUseCaseCheckPostConditionsException : LocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPostConditionsException"/> class.
        /// </summary>
        public GUIUseCaseCheckPostConditionsException()
            : base()
        {            
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPostConditionsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GUIUseCaseCheckPostConditionsException(string message)
            : base(message)
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPostConditionsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GUIUseCaseCheckPostConditionsException(LocalizedMessage message) : base()
        {
            this.LocalizedMessage = message;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPostConditionsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public GUIUseCaseCheckPostConditionsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCheckPostConditionsException"/> class.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public GUIUseCaseCheckPostConditionsException (string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters) : this(new LocalizedMessage(messageId, messageLocalizer, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the GUIUseCaseCheckPostConditionsException class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected GUIUseCaseCheckPostConditionsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {            
        }
    }
}
