using System;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Calls pushed to the debugger over its session.
    /// </summary>
    [ServiceContract]
    public interface ILauncherDebuggerDuplexCallback
    {
        [OperationContract]
        void SendNotification(OperationResponse result);

        /// <summary>
        /// Raised when a launcher connects, with its id.
        /// </summary>
        [OperationContract]
        void SetNewLauncherApplicationConnected(Guid launcherId);

        [OperationContract]
        void SetLauncherApplicationDisconnected(Guid launcherId);
    }
}
