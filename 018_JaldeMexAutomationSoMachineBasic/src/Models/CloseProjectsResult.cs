using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class CloseProjectsResult : OperationResponse
    {
        /// <summary>
        /// Tagged CloseAllProjects; the dictionary must be assigned before the query methods are
        /// called.
        /// </summary>
        public CloseProjectsResult(Guid correlationId)
            : base(correlationId, OperationType.CloseAllProjects)
        {
        }

        [DataMember]
        public System.Collections.Generic.Dictionary<System.Guid, ClosingStatus> SmbClosingStatus { get; set; }

        /// <summary>
        /// Throws if the dictionary is null; an empty dictionary returns true.
        /// </summary>
        public bool AreAllClosed()
        {
            return SmbClosingStatus.All(s => s.Value == ClosingStatus.Closed);
        }

        /// <summary>
        /// True once every instance has finished trying, whether it closed or refused; still
        /// pending entries keep it false.
        /// </summary>
        public bool CloseExecutedForAll()
        {
            return SmbClosingStatus.All(s => s.Value == ClosingStatus.Closed || s.Value == ClosingStatus.CannotClose);
        }

        /// <summary>
        /// Only changes instances already present; unknown ids and a null dictionary are ignored,
        /// never added.
        /// </summary>
        public void UpdateClosingStatus(Guid smbId, ClosingStatus closingStatus)
        {
            if (SmbClosingStatus != null && SmbClosingStatus.ContainsKey(smbId))
            {
                SmbClosingStatus[smbId] = closingStatus;
            }
        }
    }
}
