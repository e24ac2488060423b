using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class ProjectClosedNotification : OperationResponse
    {
        /// <summary>
        /// Carries no data beyond the base; the operation type alone marks the project as closed.
        /// </summary>
        public ProjectClosedNotification(Guid correlationId)
            : base(correlationId, OperationType.ProjectClosedNotification)
        {
        }
    }
}
