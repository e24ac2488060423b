using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Derived save-as result must be known here to deserialize where SaveProjectResult is
    /// expected.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SaveProjectAsResult))]
    public class SaveProjectResult : OperationResponse
    {
        public SaveProjectResult(Guid correlationId)
            : base(correlationId, OperationType.SaveProject)
        {
        }

        /// <summary>
        /// Lets subclasses keep the saving status while reporting their own operation type.
        /// </summary>
        internal SaveProjectResult(Guid correlationId, OperationType operationType)
            : base(correlationId, operationType)
        {
        }

        [DataMember]
        public SavingStatus SmbSavingStatus { get; set; }
    }
}
