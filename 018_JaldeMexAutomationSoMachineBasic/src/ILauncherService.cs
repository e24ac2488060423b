using System;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Request and reply operations; each returns an OperationResponse subclass carrying the given
    /// correlation id.
    /// </summary>
    [ServiceContract]
    public interface ILauncherService
    {
        /// <summary>
        /// soMachineId names the caller; smbId in other operations names a target instance.
        /// </summary>
        [OperationContract]
        OperationResponse OpenProject(Guid soMachineId, Guid correlationId, string projectFullPath);

        [OperationContract]
        OperationResponse CreateProject(Guid soMachineId, Guid correlationId, string projectFullPath, string deviceType);

        /// <summary>
        /// Applies to all instances of the caller; per-instance results are in SaveProjectsResult.
        /// </summary>
        [OperationContract]
        OperationResponse SaveProjects(Guid soMachineId, Guid correlationId);

        [OperationContract]
        OperationResponse SaveProject(Guid smbId, Guid correlationId);

        [OperationContract]
        OperationResponse SaveProjectAs(Guid smbId, Guid correlationId, string newProjectFullPath);

        /// <summary>
        /// Per-instance outcome is reported in CloseProjectsResult.
        /// </summary>
        [OperationContract]
        OperationResponse CloseAllProjects(Guid soMachineId,Guid correlationId);

        [OperationContract]
        OperationResponse CloseProject(Guid smbId, Guid correlationId);

        [OperationContract]
        OperationResponse ChangeDeviceType(Guid smbId,Guid correlationId, string newDeviceType);

        [OperationContract]
        OperationResponse ShowDevice(Guid smbId, Guid correlationId);

        [OperationContract]
        OperationResponse GetDeviceType(Guid smbId, Guid correlationId);

        [OperationContract]
        OperationResponse GetProjectState(Guid smbId, Guid correlationId);
    }
}
