using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    [DataContract]
    public class ShowDeviceResult : OperationResponse
    {
        public ShowDeviceResult(Guid correlationId)
            : base(correlationId, OperationType.ShowDevice)
        {
        }
    }
}
