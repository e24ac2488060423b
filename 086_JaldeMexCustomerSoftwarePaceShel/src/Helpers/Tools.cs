using System;
using System.IO;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    /// <summary>
    /// File-system helpers of the shell.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// The folder of an application under a special folder, created when <paramref name="create"/> is true.
        /// </summary>
        public static DirectoryInfo GetApplicationDirectory(Environment.SpecialFolder folder, string applicationId, bool create)
        {
            var directory = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(folder), applicationId ?? string.Empty));
            if (create && !directory.Exists)
            {
                directory.Create();
                directory.Refresh();
            }

            return directory;
        }
    }
}
