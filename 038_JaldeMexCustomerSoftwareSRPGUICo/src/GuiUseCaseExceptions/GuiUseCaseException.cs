using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions
{
    /// <summary>
    /// Exception of GUI use case.
    /// </summary>
    [Serializable]
    public class GuiUseCaseException : LocalizedException
    {
        #region Public constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public GuiUseCaseException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">message of exception</param>
        public GuiUseCaseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">message of exception</param>
        /// <param name="inner">inner exception</param> 
        public GuiUseCaseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="messageId">Message identification</param>
        /// <param name="messageLocalizer">Message localizer</param>
        /// <param name="parameters">List of parameters to localize and accessor class corresponding to this parameter</param>
        public GuiUseCaseException(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
            : base(messageId, messageLocalizer, parameters)
        {
        }
        #endregion

        #region Serializator's Constructor
        /// <summary>
        /// Constructor for serialization support.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected GuiUseCaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
    }

    /// <summary>
    /// Implementation of INotifyingParameter for string.
    /// </summary>
    public class StringNotifyingParameter : INotifyingParameter
    {
        #region Constructor
        /// <summary>
        /// Create a string Parameter.
        /// </summary>
        /// <param name="message">Message to be treated as INotifyingParameter.</param>
        public StringNotifyingParameter(string message)
        {
            this.DisplayedValue = message;
        }
        #endregion

        #region INotifyingParameter member

        /// <summary>
        /// Displayed value accessor for string conversion.
        /// </summary>
        public string DisplayedValue { get; private set; }

        /// <summary>
        /// Label of unit for display.
        /// </summary>
        public string UnitLabel
        {
            get { return " "; }
        }
        #endregion
    }
}
