using System.IO;
using System.Text;
using System.Xml;
using Syncfusion.Windows.Tools.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools
{
    /// <summary>
    /// This class provides extensions to DockingManager.
    /// <see cref="DockingManager"/>
    /// </summary>
    internal static class DockingManagerExtension
    {
        /// <summary>
        /// Save the layout state of automanager using the memory stream
        /// </summary>
        /// <returns>The stream containing the layout state</returns>
        public static MemoryStream SaveState(this DockingManager dockingManager)
        {
            // The stream is returned open and rewound so the caller can read the saved state at
            // once; the caller owns and disposes it.
            var stateStream = new MemoryStream();

            // Encoding.Default is the system ANSI code page, so the saved bytes depend on the
            // machine's regional settings.
            var xmlTextWriter = new XmlTextWriter(stateStream, Encoding.Default);
            dockingManager.SaveDockState(xmlTextWriter);
            // The writer is flushed before the position is reset.
            xmlTextWriter.Flush();
            stateStream.Position = 0;

            return stateStream;
        }

        /// <summary>
        /// Load the layout state of dock manager from the memory stream
        /// </summary>
        /// <param name="stateStream">the stream conataing the layout state</param>
        public static void LoadState(this DockingManager dockingManager, MemoryStream stateStream)
        {
            // Rewound because the stream may have been read or written to its end before.
            stateStream.Position = 0;

            var xmlReader = new XmlTextReader(stateStream);
            // DTDs are refused and external resources are not resolved while the saved layout is
            // read.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;
            xmlReader.XmlResolver = null;
            dockingManager.LoadDockState(xmlReader);
        }
    }
}
