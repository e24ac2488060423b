namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    using System.Diagnostics;

    /// <summary>
    /// Keeps the interface address in use and stops running ETS instances, which would hold the
    /// bus interface.
    /// </summary>
    public class EtsManager
    {
        public static EtsManager Instance { get; } = new EtsManager();

        /// <summary>
        /// Local address last written to the USB interface.
        /// </summary>
        public static string CurrentPreferredAddressToOpen { get; set; }

        public void KillAllETSProcesses()
        {
            foreach (var name in new[] { "ETS5", "ETS6" })
            {
                foreach (var process in Process.GetProcessesByName(name))
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
        }
    }
}
