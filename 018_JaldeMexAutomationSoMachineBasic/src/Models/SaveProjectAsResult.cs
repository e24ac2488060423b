using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class SaveProjectAsResult : SaveProjectResult
    {
        /// <summary>
        /// Reuses the save result but tagged SaveProjectAs.
        /// </summary>
        public SaveProjectAsResult(Guid correlationId)
            : base(correlationId, OperationType.SaveProjectAs)
        {
        }

        /// <summary>
        /// New file path the project was saved to.
        /// </summary>
        [DataMember]
        public string ProjectFileFullPath { get; set; }
    }
}
