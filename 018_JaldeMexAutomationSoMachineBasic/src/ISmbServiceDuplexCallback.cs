using System.IO;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    /// <summary>
    /// Commands sent to a connected instance over its session.
    /// </summary>
    [ServiceContract]
    public interface ISmbServiceDuplexCallback
    {
        [OperationContract]
        ResponseCode SaveProject();

        /// <summary>
        /// The target is given as a temporary file.
        /// </summary>
        [OperationContract]
        ResponseCode SaveProjectAs(FileInfo tmpFile);

        [OperationContract]
        ResponseCode CloseProject();

        [OperationContract]
        string GetDeviceType();

        [OperationContract]
        ResponseCode ChangeDeviceType(string newDeviceType);

        [OperationContract]
        ProjectState GetProjectState();

        /// <summary>
        /// Returns whether the instance could show the device.
        /// </summary>
        [OperationContract]
        bool ShowDevice();
    }
}
