using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class GetDeviceTypeResult : OperationResponse
    {
        /// <summary>
        /// Always tagged GetDeviceType.
        /// </summary>
        public GetDeviceTypeResult(Guid correlationId)
            : base(correlationId, OperationType.GetDeviceType)
        {
        }

        /// <summary>
        /// Device type reported by the queried instance.
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }
    }
}
