namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Ionic.Zip;

    /// <summary>
    /// Processing of one client request: the uploaded file, or folder, waits in a process folder named
    /// after the request; the back end converts it, and the results are zipped and published to the
    /// download location.
    /// </summary>
    public abstract class ConversionGlobalProcessing
    {
        public enum ProcessingMode
        {
            NotSupported,
            SingleFileProcessing,
            DirectoryProcessing,
        }

        protected ConversionGlobalProcessing()
        {
            this.ProcessedFilesByStatus = new Dictionary<ServiceConversionStatus, Collection<string>>();
            foreach (ServiceConversionStatus status in Enum.GetValues(typeof(ServiceConversionStatus)))
            {
                this.ProcessedFilesByStatus[status] = new Collection<string>();
            }
        }

        public Guid CurrentProcessGuid { get; protected set; }

        public string CurrentProcessDataFolderPath { get; protected set; }

        public ProcessingMode CurrentProcessingMode { get; private set; }

        public FileInfo ProcessedSourceFile { get; private set; }

        public DirectoryInfo ProcessedDirectory { get; private set; }

        public string Email { get; protected set; }

        public string EcodialTargetCulture { get; protected set; }

        public string EcodialTargetVersion { get; protected set; }

        public string ResultingFilesZipFullPath { get; protected set; }

        public DateTime ConversionEndDate { get; private set; }

        public string AvailableFileForUserFullUrl { get; private set; }

        public Dictionary<ServiceConversionStatus, Collection<string>> ProcessedFilesByStatus { get; private set; }

        protected abstract string SourceFileExtension { get; }

        /// <summary>
        /// Processes the request.
        /// </summary>
        public void ProcessData()
        {
            this.StartDataProcessing();
        }

        /// <summary>
        /// Unpacks an uploaded archive into a new process folder under the service temporary folder;
        /// gives the request identifier, the name of that folder.
        /// </summary>
        public static Guid StoreUploadedArchive(string serviceTemporaryFolderPath, byte[] zippedFile)
        {
            Guid identifier = Guid.NewGuid();
            using (ZipFile zip = ZipFile.Read(new MemoryStream(zippedFile)))
            {
                zip.ExtractAll(Path.Combine(serviceTemporaryFolderPath, identifier.ToString()));
            }

            return identifier;
        }

        /// <summary>
        /// Maps a path under the download folder to its address under the download URL.
        /// </summary>
        public static Uri GetDownloadUrlFromDownloadPath(string path, string baseDownloadFolderUrl, string baseDownloadFolderPath)
        {
            string relativePath = Path.GetFullPath(path).Substring(Path.GetFullPath(baseDownloadFolderPath).Length).Replace('\\', '/').TrimStart('/');
            return new Uri(baseDownloadFolderUrl.TrimEnd('/') + "/" + relativePath);
        }

        protected abstract void StartDataProcessing();

        /// <summary>
        /// One file alone in the process folder is converted by itself; one folder alone is converted
        /// with its whole tree; anything else is not supported.
        /// </summary>
        protected void SetProcessingMode()
        {
            string[] files = Directory.GetFiles(this.CurrentProcessDataFolderPath);
            string[] directories = Directory.GetDirectories(this.CurrentProcessDataFolderPath);
            this.CurrentProcessingMode = ProcessingMode.NotSupported;
            if (files.Length == 1 && directories.Length == 0)
            {
                this.ProcessedSourceFile = new FileInfo(files[0]);
                this.CurrentProcessingMode = ProcessingMode.SingleFileProcessing;
            }
            else if (files.Length == 0 && directories.Length == 1)
            {
                this.ProcessedDirectory = new DirectoryInfo(directories[0]);
                this.CurrentProcessingMode = ProcessingMode.DirectoryProcessing;
            }
        }

        protected void ZipResultingFiles(Collection<string> filePaths)
        {
            using (ZipFile zip = new ZipFile())
            {
                foreach (string filePath in filePaths)
                {
                    zip.AddFile(filePath, string.Empty);
                }

                zip.Save(this.ResultingFilesZipFullPath);
            }
        }

        protected void ZipResultingFiles(string directoryPath)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.AddDirectory(directoryPath, new DirectoryInfo(directoryPath).Name);
                zip.Save(this.ResultingFilesZipFullPath);
            }
        }

        /// <summary>
        /// Publishes the archive in a folder of the download location named after the request, and
        /// removes the published requests older than the storage duration (days).
        /// </summary>
        protected void CopyResultingDataOnDownloadServer(int storageDuration, string baseDownloadFolderPath, string baseDownloadFolderUrl)
        {
            this.ConversionEndDate = DateTime.Now;
            Directory.CreateDirectory(baseDownloadFolderPath);
            foreach (DirectoryInfo oldDownload in new DirectoryInfo(baseDownloadFolderPath).GetDirectories().Where(e => e.CreationTime.AddDays(storageDuration) < this.ConversionEndDate))
            {
                oldDownload.Delete(true);
            }

            string downloadFolderPath = Path.Combine(baseDownloadFolderPath, this.CurrentProcessGuid.ToString());
            Directory.CreateDirectory(downloadFolderPath);
            string downloadPath = Path.Combine(downloadFolderPath, Path.GetFileName(this.ResultingFilesZipFullPath));
            File.Copy(this.ResultingFilesZipFullPath, downloadPath, true);
            this.AvailableFileForUserFullUrl = GetDownloadUrlFromDownloadPath(downloadPath, baseDownloadFolderUrl, baseDownloadFolderPath).ToString();
        }
    }
}
