using System;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    [ServiceContract]
    public interface ILauncherServiceDuplexCallback
    {
        /// <summary>
        /// Returns a Guid to the sender of the notification.
        /// </summary>
        [OperationContract]
        Guid SendNotification(OperationResponse result);
    }
}
