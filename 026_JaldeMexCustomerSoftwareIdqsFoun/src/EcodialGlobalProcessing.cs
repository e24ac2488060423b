namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Properties;

    using PACE.CSConnectedServices.Tools;
    using Resources;

    /// <summary>
    /// This class manages the processing of only one client request, no matter whether the request is for one file or multiple files. It also manages the message to
    /// send to the client when the processing is done.
    /// </summary>
    public class EcodialGlobalProcessing : ConversionGlobalProcessing
    {
        /// <summary>
        /// The country of the process request.
        /// </summary>
        private string country;

        /// <summary>
        /// The ip address from where the user has made the request.
        /// </summary>
        private string ipAddress;

        /// <summary>
        /// The user's zip code.
        /// </summary>
        private string zipCode;

        /// <summary>
        /// The culture used for the messages of this request.
        /// </summary>
        private CultureInfo messageCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="EcodialGlobalProcessing"/> class.
        /// </summary>
        /// <param name="processIdentifier">The process identifier.</param>
        /// <param name="parameter">The processing request parameters.</param>
        public EcodialGlobalProcessing(Guid processIdentifier, EcodialDataProcessingParameter parameter)
        {
            this.CurrentProcessGuid = processIdentifier;

            // Initialize the message culture
            CultureInfo messageCulture = new CultureInfo(parameter.Culture);
            this.messageCulture = messageCulture;
            // The thread culture is switched as well, so resources and culture dependent
            // formatting on this thread follow the request's culture.
            Thread.CurrentThread.CurrentCulture = messageCulture;
            Thread.CurrentThread.CurrentUICulture = messageCulture;

            // Full, as the file paths found under it are, which the mailed names are cut from.
            this.CurrentProcessDataFolderPath = Path.GetFullPath(Path.Combine(Properties.Settings.Default.BaseServiceTemporaryFolderPath, this.CurrentProcessGuid.ToString()));
            // The upload folder must already exist under the temporary root; an unknown identifier
            // is rejected.
            if (!Directory.Exists(this.CurrentProcessDataFolderPath))
            {
                throw new ArgumentOutOfRangeException("processIdentifier");
            }

            // The mode is determined from the content of the process folder, which is why it must
            // be checked after that folder exists.
            this.SetProcessingMode();
            if (this.CurrentProcessingMode == ProcessingMode.NotSupported)
            {
                throw new NotSupportedException();
            }

            this.country = parameter.Country;
            this.Email = parameter.Email;
            this.ipAddress = parameter.ClientIPAddress;
            this.zipCode = parameter.ZipCode;
            this.EcodialTargetCulture = parameter.Culture;
            this.EcodialTargetVersion = parameter.Version;
            this.ResultingFilesZipFullPath = Path.Combine(this.CurrentProcessDataFolderPath, "DataConversion.zip");
        }

        public static string ServiceTemporaryFolderPath
        {
            get { return Settings.Default.BaseServiceTemporaryFolderPath; }
        }

        /// <summary>
        /// Gets the download folder path.
        /// </summary>
        /// <value>The download folder path.</value>
        public static string BaseDownloadFolderPath
        {
            get
            {
                return Settings.Default.BaseDownloadFolderPath;
            }
        }

        public static Uri GetDownloadUrlFromDownloadPath(string path)
        {
            return ConversionGlobalProcessing.GetDownloadUrlFromDownloadPath(path, Settings.Default.BaseDownloadFolderURL, Settings.Default.BaseDownloadFolderPath);
        }

        /// <summary>
        /// A single file is converted in place in the process folder and its results are zipped
        /// directly.
        /// </summary>
        private void StartSingleFileProcessing(string storageForBiPath)
        {
            EcodialSingleFileProcessing singleFileProcessing = new EcodialSingleFileProcessing(this.ProcessedSourceFile, storageForBiPath, this.EcodialTargetVersion, this.EcodialTargetCulture);
            singleFileProcessing.ConvertFile();

            if (singleFileProcessing.ConversionStatus != ServiceConversionStatus.None)
            {
                // None means no status was determined, and such files are counted in no list.
                this.ProcessedFilesByStatus[singleFileProcessing.ConversionStatus].Add(this.ProcessedSourceFile.Name);
            }

            this.ZipResultingFiles(singleFileProcessing.ResultingFilesPaths);
        }

        private void StartDirectoryProcessing(string storageForBiPath)
        {
            // Create the hierarchy and process the HIL|HIE|HIP files
            string resultingDataDirectoryPath = string.Format(CultureInfo.InvariantCulture, "{0}_converted", this.ProcessedDirectory.FullName);
            this.ProcessFolderContent(this.ProcessedDirectory.FullName, resultingDataDirectoryPath, storageForBiPath);

            // Create the resulting archive
            this.ZipResultingFiles(resultingDataDirectoryPath);
        }

        private void ProcessFolderContent(string sourceFolder, string resultFolder, string biPathForStorage)
        {
            Directory.CreateDirectory(resultFolder);

            // Only files whose extension matches the source extension, case-insensitively, are
            // processed; all other files are left out of the result tree.
            Collection<string> filePaths = new Collection<string>(Directory.GetFiles(sourceFolder).Where(e => new FileInfo(e).Extension.ToUpperInvariant() == this.SourceFileExtension.ToUpperInvariant()).ToList());
            foreach (string filePath in filePaths)
            {
                FileInfo sourceFile = new FileInfo(filePath);
                // The file is copied into the result tree first, because the single file
                // processing writes beside its input and deletes it.
                sourceFile = sourceFile.CopyTo(Path.Combine(resultFolder, sourceFile.Name));

                EcodialSingleFileProcessing singleFileProcessing = new EcodialSingleFileProcessing(sourceFile, biPathForStorage, this.EcodialTargetVersion, this.EcodialTargetCulture);
                singleFileProcessing.ConvertFile();

                if (singleFileProcessing.ConversionStatus != ServiceConversionStatus.None)
                {
                    // The name reported to the user is the path relative to the process folder,
                    // e.g. "Project\sub\a.hil" in a process folder "...\{guid}".
                    this.ProcessedFilesByStatus[singleFileProcessing.ConversionStatus].Add(filePath.Substring(this.CurrentProcessDataFolderPath.Length + 1));
                }
            }

            // Subfolders are processed recursively, mirroring the source hierarchy under the
            // result folder; empty subfolders are still created.
            foreach (string directoryPath in Directory.GetDirectories(sourceFolder))
            {
                DirectoryInfo sourceFolderInfo = new DirectoryInfo(directoryPath);
                this.ProcessFolderContent(directoryPath, Path.Combine(resultFolder, sourceFolderInfo.Name), biPathForStorage);
            }
        }

        private string CreateBasicBiData()
        {
            DateTime now = DateTime.Now;
            // BI data is grouped in one folder per day, named yyyyMMdd from local time, with one
            // subfolder per process.
            string storageGroupDirectoryPath = string.Concat(now.Year.ToString("D4", CultureInfo.InvariantCulture), now.Month.ToString("D2", CultureInfo.InvariantCulture), now.Day.ToString("D2", CultureInfo.InvariantCulture));
            storageGroupDirectoryPath = Path.Combine(Settings.Default.BaseBIFolderPath, storageGroupDirectoryPath);

            string storageDirectoryPath = Path.Combine(storageGroupDirectoryPath, this.CurrentProcessGuid.ToString());
            Directory.CreateDirectory(storageDirectoryPath);

            XDocument biData = new XDocument(new XElement("ProcessData", new XElement("email", this.Email), new XElement("country", this.country), new XElement("zipcode", this.zipCode), new XElement("IP", this.ipAddress)));
            biData.Save(Path.Combine(storageDirectoryPath, "ProcessData.xml"));

            return storageDirectoryPath;
        }

        protected override void StartDataProcessing()
        {
            Thread.CurrentThread.CurrentCulture = this.messageCulture;
            Thread.CurrentThread.CurrentUICulture = this.messageCulture;

            // The BI folder is created first because every single file processing stores its
            // copies under it.
            string storageForBiPath = this.CreateBasicBiData();

            switch (this.CurrentProcessingMode)
            {
                case ProcessingMode.SingleFileProcessing:
                    this.StartSingleFileProcessing(storageForBiPath);
                    break;

                case ProcessingMode.DirectoryProcessing:
                    this.StartDirectoryProcessing(storageForBiPath);
                    break;
            }

            this.CopyResultingDataOnDownloadServer(Settings.Default.DataStorageDuration, BaseDownloadFolderPath, Settings.Default.BaseDownloadFolderURL);

            EcodialDataDownloadAccountManager downloadAccountManager = new EcodialDataDownloadAccountManager();
            downloadAccountManager.AddAccount(new UserEmailData(this.Email, Settings.Default.DataStorageDuration, this.ConversionEndDate, this.ProcessedFilesByStatus[ServiceConversionStatus.NoFatalNoNonFatalError], this.ProcessedFilesByStatus[ServiceConversionStatus.NonFatalError], this.ProcessedFilesByStatus[ServiceConversionStatus.FatalError]), new Uri(this.AvailableFileForUserFullUrl));
            // The whole process folder is deleted only after the results were published and the
            // account was added; an exception before this leaves it in place.
            Directory.Delete(this.CurrentProcessDataFolderPath, true);
        }

        /// <summary>
        /// Gets the source file extension.
        /// </summary>
        protected override string SourceFileExtension
        {
            get
            {
                // Only this extension is picked up from folders, even though single file
                // conversion accepts HIE and HIP files as well.
                return ".hil";
            }
        }
    }
}
