namespace JaldeMex.SoftwareUpdate
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public static class IntegrityCheckForUsedDlls
    {
        /// <summary>
        /// Checks each DLL that the calling assembly references and that lies beside it: its name,
        /// version, culture and public key token must be the referenced ones. Returns the paths
        /// of the DLLs that fail (empty when all pass).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> DllIntegrityCheck()
        {
            List<string> failedDlls = new List<string>();
            Assembly caller = Assembly.GetCallingAssembly();
            string folder = Path.GetDirectoryName(caller.Location);

            foreach (AssemblyName reference in caller.GetReferencedAssemblies())
            {
                string path = Path.Combine(folder, reference.Name + ".dll");
                if (!File.Exists(path))
                {
                    continue;
                }

                try
                {
                    if (AssemblyName.GetAssemblyName(path).FullName != reference.FullName)
                    {
                        failedDlls.Add(path);
                    }
                }
                catch (Exception)
                {
                    failedDlls.Add(path);
                }
            }

            return failedDlls;
        }
    }
}
