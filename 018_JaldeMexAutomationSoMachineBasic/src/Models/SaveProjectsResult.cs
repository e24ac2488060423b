using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class SaveProjectsResult : OperationResponse
    {
        /// <summary>
        /// Tagged SaveProjects; assign the dictionary before using the query methods.
        /// </summary>
        public SaveProjectsResult(Guid correlationId)
            : base(correlationId, OperationType.SaveProjects)
        {

        }

        [DataMember]
        public Dictionary<Guid, SavingStatus> SmbSavingStatus { get; set; }

        /// <summary>
        /// Throws if the dictionary is null; an empty dictionary returns true.
        /// </summary>
        public bool AreAllSaved()
        {
            return SmbSavingStatus.All(s => s.Value == SavingStatus.Saved);
        }

        /// <summary>
        /// True once each instance saved or refused; Unsaved, Saving or Unknown entries keep it
        /// false.
        /// </summary>
        public bool SaveExecutedForAll()
        {
            return SmbSavingStatus.All(s => s.Value == SavingStatus.Saved || s.Value == SavingStatus.CannotSave);
        }

        /// <summary>
        /// Only updates ids already present; unknown ids and a null dictionary are ignored.
        /// </summary>
        public void UpdateSavingStatus(Guid smbId, SavingStatus savingStatus)
        {
            if (SmbSavingStatus != null && SmbSavingStatus.ContainsKey(smbId))
            {
                SmbSavingStatus[smbId] = savingStatus; 
            }
        }
    }
}
