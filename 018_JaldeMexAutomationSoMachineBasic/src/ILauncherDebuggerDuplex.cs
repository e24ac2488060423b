using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Sessions are required so the callback channel stays bound to one connected debugger.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ILauncherDebuggerDuplexCallback), SessionMode = SessionMode.Required)]
    public interface ILauncherDebuggerDuplex
    {
        [OperationContract]
        void Connect();

        [OperationContract]
        bool Disconnect();

        /// <summary>
        /// Confirm that the WCF Connect process is alive
        /// </summary>
        [OperationContract]
        bool IsAlive();

        /// <summary>
        /// Ids of the launchers currently connected.
        /// </summary>
        [OperationContract]
        List<Guid> GetLauncherApplications();

        /// <summary>
        /// Maps each instance id to its current app details.
        /// </summary>
        [OperationContract]
        ConcurrentDictionary<Guid, SoMachineBasicApp> GetSmbLauncherAssociations();
    }
}
