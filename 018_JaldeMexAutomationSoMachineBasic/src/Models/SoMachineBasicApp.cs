using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Snapshot of one running instance as exposed to the debugger.
    /// </summary>
    [DataContract]
    public class SoMachineBasicApp
    {
        [DataMember]
        public int ProcessId { get; set; }

        [DataMember]
        public Guid SoMachineId { get; set; }

        [DataMember]
        public string ProjectFilePath { get; set; }

        [DataMember]
        public string DeviceType { get; set; }

        /// <summary>
        /// True when the instance holds unsaved changes.
        /// </summary>
        [DataMember]
        public bool IsDirty { get; set; }
    }
}
