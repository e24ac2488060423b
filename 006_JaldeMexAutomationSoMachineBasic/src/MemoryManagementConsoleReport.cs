using System;
using System.Collections.Generic;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    /// <summary>
    /// Memory management view for console
    /// </summary>
    internal class MemoryManagementConsoleReport : IMemoryManagementView
    {
        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // The console shows only the method name, and the message text is never printed.
            Console.WriteLine("DisplaySubAction");
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            Console.WriteLine("Ask");
            // Returns the enum default, the same behaviour as the commissioning console view.
            return default(QuestionResponses);
        }

        public void CloseView()
        {
            Console.WriteLine("CloseView");
        }

        /// <summary>
        /// Focuses this instance.
        /// </summary>
        /// <returns>False</returns>
        public bool Focus()
        {
            Console.WriteLine("Focus");
            return false;
        }

        /// <summary>
        /// These return fixed names rather than a user selection, and callers receive them as real
        /// paths.
        /// </summary>
        public string GetFirmwareFile()
        {
            Console.WriteLine("GetFirmwareFile");
            return "FirmwareFile";
        }

        public string GetFolder()
        {
            Console.WriteLine("GetFolder");
            return "folder";
        }

        public string GetSourceFile(string filter)
        {
            Console.WriteLine("GetSourceFile");
            return "SourceFile";
        }

        /// <summary>
        /// Only the method name is printed, so the file argument is ignored.
        /// </summary>
        public void ShowReport(string file = "")
        {
            Console.WriteLine("ShowReport");
        }

        public void ShowReportMessages(System.Collections.Generic.IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            Console.WriteLine("ShowReportMessages");
        }
    }
}
