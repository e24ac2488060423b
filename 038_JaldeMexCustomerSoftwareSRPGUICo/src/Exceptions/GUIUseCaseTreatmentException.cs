using System;
using System.Runtime.Serialization;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions
{
	/// <summary>
	/// Gui UseCase Treatment Exception.
	/// </summary>
	[Serializable]
    public class GUIUseCaseTreatmentException : LocalizedException
	{
		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
		/// </summary>
		public GUIUseCaseTreatmentException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public GUIUseCaseTreatmentException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
		/// </summary>
		/// <param name="message">The localized message that describes the error.</param>
        public GUIUseCaseTreatmentException(LocalizedMessage message)
		{
			// This constructor does not chain to a message-taking base constructor, so the text
			// shown to the user comes only from the localized message set here.
			this.LocalizedMessage = message;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">The exception that is the cause of the current exception. If the inner parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public GUIUseCaseTreatmentException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
		/// </summary>
		/// <param name="messageId">The unique id of the message.</param>
		/// <param name="messageLocalizer">Message localizer.</param>
		/// <param name="parameters"> notifying parameters</param>
        public GUIUseCaseTreatmentException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
            : this(new LocalizedMessage(messageId, messageLocalizer, parameters))
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseTreatmentException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        protected GUIUseCaseTreatmentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
		#endregion
	}
}
