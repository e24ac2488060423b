using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// The view of the commissioning (connection) module.
    /// </summary>
    public interface IModuleCommissioningView
    {
        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);

        bool AskForUpload();

        void CloseDownloadSettingsWindow();

        void CloseSerialLineConfigurationWindow();

        void Display(string message, string title, InformationLevel level);

        void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device);

        void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2);

        void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel);

        bool Focus();

        void SetFocus();

        void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata);

        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// The view of memory management (backup, restore, firmware).
    /// </summary>
    public interface IMemoryManagementView
    {
        void Display(string message, string title, InformationLevel level);

        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);

        void CloseView();

        bool Focus();

        string GetFirmwareFile();

        string GetFolder();

        string GetSourceFile(string filter);

        void ShowReport(string file = "");

        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller found on USB, by its symbolic name (Key).
    /// </summary>
    public class UsbCpuViewModel
    {
        public UsbCpuViewModel(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>
    /// A controller found on the network, by its IP address.
    /// </summary>
    public class NetworkCpuViewModel
    {
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// A controller reached through a modem.
    /// </summary>
    public class ModemCpuViewModel
    {
        public string PhoneNumber { get; set; }
    }
}
