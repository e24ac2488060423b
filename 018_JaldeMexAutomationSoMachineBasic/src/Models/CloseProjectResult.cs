using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class CloseProjectResult : OperationResponse
    {
        /// <summary>
        /// Always tagged CloseProject.
        /// </summary>
        public CloseProjectResult(Guid correlationId)
            : base(correlationId, OperationType.CloseProject)
        {
        }

        /// <summary>
        /// Closing outcome of the single instance.
        /// </summary>
        [DataMember]
        public ClosingStatus SmbClosingStatus { get; set; }
    }
}
