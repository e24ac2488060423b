using System;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Sessions are required so the launcher callback stays tied to its connection.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ILauncherServiceDuplexCallback), SessionMode = SessionMode.Required)]
    public interface ILauncherServiceDuplex
    {
        /// <summary>
        /// Returns the id the caller uses in later calls.
        /// </summary>
        [OperationContract]
        Guid Connect(int processId, string version, string uiLanguage);

        [OperationContract]
        bool Disconnect(Guid soMachineId);

        [OperationContract]
        bool IsAlive(Guid soMachineId);
    }
}
