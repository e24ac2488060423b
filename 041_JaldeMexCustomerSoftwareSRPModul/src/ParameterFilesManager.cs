using System;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Tools
{
    public static class ParameterFilesManager
    {
        /// <summary>
        /// This method gets a localized file for HMI resources in the specified file path. 
        /// </summary>
        /// <param name="fileName">The file to search in HMI resources directory.</param>
        /// <returns>The localized file.</returns>
        public static FileInfo GetLocalizedHMIFile(string fileName)
        {
            // The area is read on each call, so a changed RegulationAreaSetting takes effect
            // immediately.
            FileInfo hmiResourcesFile = GetLocalizedHMIFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, fileName);
            if (hmiResourcesFile == null || !hmiResourcesFile.Exists)
            {
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, "File ({0}) not found for regulation area {1}!", fileName, ElectricalResourcesResources.Instance.RegulationAreaSetting));
            }
            return hmiResourcesFile;
        }
        /// <summary>
        /// This method gets a localized file for HMI resources in the specified file path, using the specified regulation area. 
        /// </summary>
        /// <param name="regulationArea">The regulation area to explore HMI resources directory.</param>
        /// <param name="fileName">The file to search in HMI resources directory.</param>
        /// <returns>The localized file.</returns>
        private static FileInfo GetLocalizedHMIFile(string regulationArea, string fileName)
        {
            // Resolves to ParametersDirectory/regulationArea/HMIResources/fileName, e.g. for
            // fileName "BackgroundExceptions.xml" the file sits in that area's HMIResources
            // folder.
            var pathOfFileBasedOnRegulationArea = Path.Combine(GetLocalizedHMIResourcesDirectoryPath(regulationArea).FullName, fileName);

            FileInfo hmiResourcesFile = new FileInfo(pathOfFileBasedOnRegulationArea);

            return hmiResourcesFile;
        }
        /// <summary>
        /// This method gets a localized HMI Resources directory path according to the current regulation area.
        /// </summary>
        /// <param name="regulationArea">The regulation area.</param>
        /// <returns>The current localized report templates HMI resources directory path.</returns>
        private static DirectoryInfo GetLocalizedHMIResourcesDirectoryPath(string regulationArea)
        {
            // Path.Combine drops the earlier parts if regulationArea is rooted, so the area must
            // be a plain folder name.
            string hmiResourcesDirectoryPath = Path.Combine(Path.Combine(ElectricalResourcesResources.ParametersDirectory, regulationArea),
                                                                    EcodialUserSettings.EcodialUserSettings.Instance.Modules.HMIResourcesDirectoryName);
            return new DirectoryInfo(hmiResourcesDirectoryPath);
        }

        public static FileInfo GetLocalizedTranslatedResource(string fileName, CultureInfo cultureInfo)
        {
            string reportTemplatesDirectoryPath = ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
            // Uses the full culture name, e.g. "fr-FR", with no fallback to the neutral culture
            // "fr"; a missing folder ends in the exception below.
            string localizedTranslatedResources = Path.Combine(reportTemplatesDirectoryPath, cultureInfo.Name);
            // Appends ".xls" unless already present, ignoring case: "Report" becomes "Report.xls",
            // "Report.XLS" stays unchanged.
            string fileFullPath = Path.Combine(localizedTranslatedResources, fileName + (fileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? "" : ".xls"));
            if (!File.Exists(fileFullPath))
            {
                throw new FileNotFoundException(string.Format(cultureInfo, "File ({0}) not found for {1}!", fileName, cultureInfo.Name));
            }
            return new FileInfo(fileFullPath);
        }
    }
}
