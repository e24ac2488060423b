using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class GetProjectStateResult : OperationResponse
    {
        /// <summary>
        /// Always tagged GetProjectState.
        /// </summary>
        public GetProjectStateResult(Guid correlationId)
            : base(correlationId, OperationType.GetProjectState)
        {
        }

        /// <summary>
        /// Busy or idle state of the queried instance.
        /// </summary>
        [DataMember]
        public ProjectState ProjectState { get; set; }
    }
}
