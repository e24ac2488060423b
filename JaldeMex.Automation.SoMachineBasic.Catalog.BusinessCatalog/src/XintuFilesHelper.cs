using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    /// <summary>
    /// The catalogue files of the Xintu variant, in the Xintu folder of the common data folder.
    /// </summary>
    public static class XintuFilesHelper
    {
        private const string XintuFolderName = "Xintu";

        /// <summary>
        /// True when the Xintu variant may be used: it is allowed and its catalogue files are there.
        /// </summary>
        public static bool CheckXintuFiles(bool isXintuAllowed)
        {
            if (!isXintuAllowed)
            {
                return false;
            }

            string xintuFolder = Path.Combine(ApplicationPathHelper.GetCommonPath(), XintuFolderName);
            return Directory.Exists(xintuFolder) && Directory.EnumerateFiles(xintuFolder).Any();
        }
    }
}
