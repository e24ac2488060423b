using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class CreateProjectResult : OperationResponse
    {
        /// <summary>
        /// Always tagged CreateProject.
        /// </summary>
        public CreateProjectResult(Guid correlationId)
            : base(correlationId, OperationType.CreateProject)
        {
        }

        [DataMember]
        public string DeviceType { get; set; }

        [DataMember]
        public string ProjectFileFullPath { get; set; }

        /// <summary>
        /// Process id of the instance that created the project.
        /// </summary>
        [DataMember]
        public int SoMachineBasicProcessId { get; set; }
    }
}
