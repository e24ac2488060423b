using System;
using System.IO;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public class ReportGeneratorEventArgs : EventArgs
    {
        /// <summary>
        /// Stream holding the finished report in memory.
        /// </summary>
        public MemoryStream ReportStream { get; set; }
    }

    public class ReportTableFailedEventArgs : EventArgs
    {
        public Exception ReportException { get; set; }
    }
}
