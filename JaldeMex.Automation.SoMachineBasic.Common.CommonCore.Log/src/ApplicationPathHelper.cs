using System;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Folders of the PLC tool.
    /// </summary>
    public static class ApplicationPathHelper
    {
        /// <summary>
        /// The folder of data shared by all users (authorization files), e.g.
        /// C:\ProgramData\JaldeMex\SoMachineBasic; null while the program is not installed there.
        /// </summary>
        public static string GetCommonPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JaldeMex", "SoMachineBasic");
            return Directory.Exists(path) ? path : null;
        }
    }
}
