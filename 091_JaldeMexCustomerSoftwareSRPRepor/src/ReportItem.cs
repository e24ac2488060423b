using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Report.Properties;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public class ReportItem
    {
        #region Attributes

        private bool isChecked = true;
        private ReportGenerationStatus status = ReportGenerationStatus.TODO;
        private Guid id;
        private string name;
        private ReportType type;
        private string path;
        private List<NetLVSwitchboard> switchBoards = new List<NetLVSwitchboard>();
        private bool isEnabled = true;

        #endregion Attributes

        #region Properties

        public List<NetLVSwitchboard> SwitchBoards
        {
            get { return switchBoards; }
            // The setter replaces the list reference, so a null assigned here reaches every reader
            // of SwitchBoards.
            set { switchBoards = value; }
        }
        public string Path
        {
            get { return path; }
            set { path = value; }
        }


        public ReportGenerationStatus Status
        {
            get { return status; }
            set { status = value; }
        }


        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        public ReportType Type
        {
            get { return type; }
            set { type = value; }
        }


        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// Read from the resources on each access, so the text follows the current resource
        /// culture.
        /// </summary>
        public static string FullReportName { get { return Resources.Full_Report; } }

        #endregion Properties

    }
}
