namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Properties;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Resources;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

    /// <summary>
    /// Processing of one IdSpec request: converts the uploaded file, or the .ids files of the uploaded
    /// folder, publishes the zipped results and emails the user a download account.
    /// </summary>
    public class IdSpecGlobalProcessing : ConversionGlobalProcessing {
        private string idSpecVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecGlobalProcessing"/> class.
        /// </summary>
        /// <param name="processIdentifier">The request, named by its upload folder under the service temporary folder.</param>
        /// <param name="parameter">The processing request parameters.</param>
        public IdSpecGlobalProcessing(Guid processIdentifier, IdSpecDataProcessingParameter parameter) {
            CurrentProcessGuid = processIdentifier;
            CultureInfo messageCulture = new CultureInfo(parameter.Culture);
            Thread.CurrentThread.CurrentCulture = messageCulture;
            Thread.CurrentThread.CurrentUICulture = messageCulture;

            // Full, as the file paths found under it are, which the mailed names are cut from.
            CurrentProcessDataFolderPath = Path.GetFullPath(Path.Combine(Settings.Default.BaseServiceTemporaryFolderPath, CurrentProcessGuid.ToString()));
            if (!Directory.Exists(CurrentProcessDataFolderPath)) {
                throw new ArgumentOutOfRangeException("processIdentifier");
            }

            SetProcessingMode();
            if (CurrentProcessingMode == ProcessingMode.NotSupported) {
                throw new NotSupportedException();
            }

            Email = parameter.Email;
            EcodialTargetCulture = parameter.Culture;
            EcodialTargetVersion = parameter.EcodialVersion;
            idSpecVersion = parameter.IdSpecVersion;
            ResultingFilesZipFullPath = Path.Combine(CurrentProcessDataFolderPath, "DataConversion.zip");
        }

        /// <summary>
        /// Returns the url of a file of the download folder.
        /// </summary>
        public static Uri GetDownloadUrlFromDownloadPath(string path) {
            return ConversionGlobalProcessing.GetDownloadUrlFromDownloadPath(path, Settings.Default.BaseDownloadFolderURL, Settings.Default.BaseDownloadFolderPath);
        }

        /// <summary>
        /// Gets the source file extension picked up from folders.
        /// </summary>
        protected override string SourceFileExtension {
            get {
                return ".ids";
            }
        }

        protected override void StartDataProcessing() {
            if (CurrentProcessingMode == ProcessingMode.SingleFileProcessing) {
                ZipResultingFiles(ConvertOneFile(ProcessedSourceFile, ProcessedSourceFile.Name));
            } else {
                string resultFolder = string.Format(CultureInfo.InvariantCulture, "{0}_converted", ProcessedDirectory.FullName);
                ProcessFolderContent(ProcessedDirectory.FullName, resultFolder);
                ZipResultingFiles(resultFolder);
            }

            CopyResultingDataOnDownloadServer(Settings.Default.DataStorageDuration, Settings.Default.BaseDownloadFolderPath, Settings.Default.BaseDownloadFolderURL);
            new IdSpecDataDownloadAccountManager().AddAccount(new UserEmailData(Email, Settings.Default.DataStorageDuration, ConversionEndDate, ProcessedFilesByStatus[ServiceConversionStatus.Normal], ProcessedFilesByStatus[ServiceConversionStatus.Compliant], ProcessedFilesByStatus[ServiceConversionStatus.Failing]), new Uri(AvailableFileForUserFullUrl));
            if (!Settings.Default.KeepTemporaryFiles) {
                Directory.Delete(CurrentProcessDataFolderPath, true);
            }
        }

        private Collection<string> ConvertOneFile(FileInfo sourceFile, string reportedName) {
            IdSpecSingleFileProcessing singleFileProcessing = new IdSpecSingleFileProcessing(sourceFile, EcodialTargetVersion, EcodialTargetCulture, idSpecVersion);
            singleFileProcessing.ConvertFile();
            if (singleFileProcessing.ConversionStatus != ServiceConversionStatus.None) {
                ProcessedFilesByStatus[singleFileProcessing.ConversionStatus].Add(reportedName);
            }

            return singleFileProcessing.ResultingFilesPaths;
        }

        private void ProcessFolderContent(string sourceFolder, string resultFolder) {
            Directory.CreateDirectory(resultFolder);
            foreach (string filePath in Directory.GetFiles(sourceFolder).Where(e => string.Equals(Path.GetExtension(e), SourceFileExtension, StringComparison.OrdinalIgnoreCase))) {
                FileInfo workingCopy = new FileInfo(filePath).CopyTo(Path.Combine(resultFolder, Path.GetFileName(filePath)));
                ConvertOneFile(workingCopy, filePath.Substring(CurrentProcessDataFolderPath.Length + 1));
            }

            foreach (string directoryPath in Directory.GetDirectories(sourceFolder)) {
                ProcessFolderContent(directoryPath, Path.Combine(resultFolder, Path.GetFileName(directoryPath)));
            }
        }
    }
}
