using System;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Session-bound channel through which each instance reports back and receives commands.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ISmbServiceDuplexCallback), SessionMode = SessionMode.Required)]
    public interface ISmbServiceDuplex
    {
        /// <summary>
        /// Registers the instance id with its process id.
        /// </summary>
        [OperationContract]
        bool Connect(Guid smbId, int pid);

        [OperationContract]
        bool Disconnect(Guid smbId);

        [OperationContract]
        bool IsAlive(Guid smbId);

        [OperationContract]
        void NotifyProjectSaved(Guid smbId, ResponseCode responseCode, string projectFilePath);

        [OperationContract]
        void NotifyProjectDirty(Guid smbId);

        [OperationContract]
        void NotifyClientClosed(Guid smbId);

        /// <summary>
        /// Correlation id ties the outcome back to the OpenProject request.
        /// </summary>
        [OperationContract]
        void NotifyOpenProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceType);

        /// <summary>
        /// Correlation id ties the outcome back to the CreateProject request.
        /// </summary>
        [OperationContract]
        void NotifyCreateProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceName);
    }
}
