using System.Collections.Generic;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    /// <summary>
    /// Connection view for console
    /// </summary>
   public class ConnectionConsoleReport : IModuleCommissioningView
    {

        /// <summary>
        /// Every question gets the default enum value, so no question is answered interactively.
        /// </summary>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            return default(QuestionResponses);
        }

        /// <summary>
        /// Always agrees to upload, so uploads proceed without a prompt.
        /// </summary>
        public bool AskForUpload()
        {
            return true;
        }

        /// <summary>
        /// Closes the download settings window.
        /// </summary>
        public void CloseDownloadSettingsWindow()
        {
        }

        /// <summary>
        /// Window operations do nothing because there is no window in console mode.
        /// </summary>
        public void CloseSerialLineConfigurationWindow()
        {
        }

        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
        }

        /// <summary>
        /// IP and serial configuration requests are ignored, and any settings must come from
        /// elsewhere.
        /// </summary>
        public void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device)
        {
        }

        /// <summary>
        /// Differences between the PC and the controller project are not shown.
        /// </summary>
        public void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2)
        {
        }

        public void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel)
        {
        }

        /// <summary>
        /// Focuses this instance.
        /// </summary>
        /// <returns>False</returns>
        public bool Focus()
        {
            // Reports that focus was never obtained.
            return false;
        }

        public void SetFocus()
        {
        }

        /// <summary>
        /// shows the download settings form.
        /// </summary>
        /// <param name="isConnected">if set to <c>true</c> [is connected].</param>
        /// <param name="canResetMemories">if set to <c>true</c> [can reset memories].</param>
        public void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata)
        {

        }

        /// <summary>
        /// The reportName and allowSave arguments are ignored. Each message is written with its
        /// ToString output, and a null sequence throws in the foreach.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            foreach (ReportMessage message in messages)
            {
                Console.WriteLine(message);
            }
        }


    }
}
