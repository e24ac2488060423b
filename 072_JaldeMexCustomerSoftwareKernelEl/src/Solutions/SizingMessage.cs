using System;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Localized message that also records which solution component it concerns, besides the sized
    /// network component.
    /// </summary>
    public class SizingMessage : LocalizedMessage
    {
        private Guid solutionComponentIDProperty;

        public Guid SolutionComponentID
        {
            get { return solutionComponentIDProperty; }
            set { solutionComponentIDProperty = value; }
        }

        public SizingMessage(Guid theSizedElectricalNetworkComponentID, Guid theSolutionComponentIdProperty,string messageId, IMessageLocalizer messageLocalizer, MessageType messageType, params INotifyingParameter[] parameters)
            : base(messageId, messageType, theSizedElectricalNetworkComponentID,messageLocalizer, parameters)
        {
            solutionComponentIDProperty = theSolutionComponentIdProperty;
        }

        /// <summary>
        /// Without an explicit message type the message is created as an Error.
        /// </summary>
        public SizingMessage(Guid theSizedElectricalNetworkComponentID, Guid theSolutionComponentIdProperty, string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
            : this(theSizedElectricalNetworkComponentID, theSolutionComponentIdProperty, messageId, messageLocalizer,  MessageType.Error, parameters)
        {
        }
        
        /// <summary>
        /// Two messages match only when the base comparison agrees and both the sized network
        /// component and the solution component IDs are equal; a message of a plain
        /// LocalizedMessage type never matches.
        /// </summary>
        public override bool IsTheSame(LocalizedMessage existingMessage)
        {
            if (base.IsTheSame(existingMessage) )
            {
                SizingMessage sizingMessage = existingMessage as SizingMessage;
                if (sizingMessage == null)
                {
                    return false;
                }
                return sizingMessage.SizedElectricalNetworkComponentID == SizedElectricalNetworkComponentID &&
                    sizingMessage.SolutionComponentID == SolutionComponentID;

            }
            return false;
        }
    }
}
