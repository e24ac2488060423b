using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class ProjectDirtyNotification : OperationResponse
    {
        /// <summary>
        /// Carries no data beyond the base; the operation type alone signals unsaved changes.
        /// </summary>
        public ProjectDirtyNotification(Guid correlationId)
            : base(correlationId, OperationType.ProjectDirtyNotification)
        {
        }
    }
}
