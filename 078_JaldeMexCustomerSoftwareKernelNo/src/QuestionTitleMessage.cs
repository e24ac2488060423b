namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;

    /// <summary>
    ///  A Localised message added to list.
    /// </summary>
    public class QuestionTitleMessage : LocalizedMessage
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionTitleMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public QuestionTitleMessage(
            string messageId,
            IMessageLocalizer messageLocalizer,
            params INotifyingParameter[] parameters)
            : base(messageId, messageLocalizer, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionTitleMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="theActionIdentifier">The action identifier.</param>
        /// <param name="parameters">The parameters.</param>
        public QuestionTitleMessage(
            string messageId,
            IMessageLocalizer messageLocalizer,
            Guid theActionIdentifier,
            params INotifyingParameter[] parameters)
            : base(messageId, messageLocalizer, theActionIdentifier, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionTitleMessage"/> class.
        /// </summary>
        /// <param name="componentId">The sized electrical network component ID.</param>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public QuestionTitleMessage(Guid componentId, string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
            : base(componentId, messageId, messageLocalizer, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionTitleMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="theMessageType">Type of the message.</param>
        /// <param name="theSizedElectricalNetworkComponentID">The sized electrical network component ID.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public QuestionTitleMessage(
            string messageId,
            MessageType theMessageType,
            Guid theSizedElectricalNetworkComponentID,
            IMessageLocalizer messageLocalizer,
            params INotifyingParameter[] parameters)
            : base(messageId, theMessageType, theSizedElectricalNetworkComponentID, messageLocalizer, parameters)
        {
        }
        #endregion Constructors
    }
}
