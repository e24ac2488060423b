using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class ChangeDeviceTypeResult : OperationResponse
    {
        /// <summary>
        /// Always tagged ChangeDeviceType.
        /// </summary>
        public ChangeDeviceTypeResult(Guid correlationId)
            : base(correlationId, OperationType.ChangeDeviceType)
        {
        }

        /// <summary>
        /// Device type in effect after the change.
        /// </summary>
        [DataMember]
        public string NewDeviceType { get; set; }
    }
}
