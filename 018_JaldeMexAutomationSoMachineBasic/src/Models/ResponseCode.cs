using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Values are fixed on the wire; keep explicit numbers unchanged.
    /// </summary>
    [DataContract]
    public enum ResponseCode
    {
        [EnumMember]
        Ok,

        [EnumMember]
        SoMachineOneGuidNotFound, 

        [EnumMember]
        SoMachineBasicGuidNotFound,

        [EnumMember]
        PendingOperation,

        [EnumMember]
        NotSupported,

        [EnumMember]
        SoMachineBasicApplicationNotStarted,

        [EnumMember]
        MaxSoMachineBasicInstanceReached,

        [EnumMember]
        SoMachineBasicApplicationNotFound,

        /// <summary>
        /// Numbering jumps to 10 here, so 8 and 9 are unused.
        /// </summary>
        [EnumMember]
        M221TypeNotFound = 10,

        [EnumMember]
        ProjectFileAlreadyOpen,

        [EnumMember]
        ProjectFileNotFound,

        [EnumMember]
        ProjectFileAccessDenied,

        [EnumMember]
        ProjectFileInvalid,

        [EnumMember]
        ProjectFileReadonly,

        [EnumMember]
        ApplicationBusy,

        /// <summary>
        /// Fixed at 20 after ApplicationBusy at 16, leaving gaps.
        /// </summary>
        [EnumMember]
        CannotExecuteOperation = 20,

        /// <summary>
        /// Fixed at 30 as the catch-all code.
        /// </summary>
        [EnumMember]
        Unknown = 30
    }
}
