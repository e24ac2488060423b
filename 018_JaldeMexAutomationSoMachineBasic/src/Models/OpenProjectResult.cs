using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class OpenProjectResult : OperationResponse
    {
        /// <summary>
        /// Always tagged OpenProject.
        /// </summary>
        public OpenProjectResult(Guid correlationId)
            : base(correlationId, OperationType.OpenProject)
        {
        }

        [DataMember]
        public string ProjectFileFullPath { get; set; }

        [DataMember]
        public string DeviceType { get; set; }

        /// <summary>
        /// Process id of the instance that opened the project.
        /// </summary>
        [DataMember]
        public int SoMachineBasicProcessId { get; set; }
    }
}
