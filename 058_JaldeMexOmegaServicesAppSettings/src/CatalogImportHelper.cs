/*
 * Checks and unpacks 7-Zip catalog archives through SevenZipSharp and reads the catalog version
 * they carry. Init points the wrapper at the native 7z.dll for the process bitness, while
 * InitUnitTests rebases the static target folders. A caller can check an archive's layout with
 * CheckCatalogArchiveFromStream, read its version from the Catalog\Config.txt entry, then call
 * ExtractCatalogArchiveFromFile, which clears old folders and unpacks the eConfigure part into the
 * Standalone6 tree and the chosen ETS part under the KNX folder. The archive and plain-file
 * version readers share one parser, which falls back to 0.0.0 when the text cannot be read as a
 * version.
 */
namespace JaldeMex.Omega.Services.AppSettings.CatalogImport
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text;
    using System.Text.RegularExpressions;

    using NLog;

    using Omega.Ets;

    using SevenZip;

    public static class CatalogImportHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Archive entry names use backslash separators and are compared exactly and
        /// case-sensitively against these constants.
        /// </summary>
        private const string DevicesFolderString = @"Catalog\Devices";
        private const string LoadsFolderString = @"Catalog\Loads";
        private const string VersionFileString = @"Catalog\Config.txt";
        private const string Ets5FolderString = @"ETS5";
        private const string Ets6FolderString = @"ETS6";
        private const string ChangeLogFileString = @"ChangeLog.txt";
        private const string CountryCatalogFileString = "CountryCatalog.json";

        /// <summary>
        /// The target folders below are computed once from this root at type initialization, so
        /// changing the root alone would leave them stale; InitUnitTests recomputes all of them.
        /// </summary>
        private static string _commonApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private static string _catalogFolderPath = Path.Combine(_commonApplicationDataPath, @"JaldeMex\eConfigure\Standalone6");
        private static string _configFolderPath = Path.Combine(_commonApplicationDataPath, @"JaldeMex\eConfigure\Standalone6\Config");
        private static string _knxFolderString = Path.Combine(_commonApplicationDataPath, @"KNX");

        /// <summary>
        /// Receives the extractor's PercentDone unchanged, and 100 when an extraction call
        /// finishes.
        /// </summary>
        public delegate void ExtractProgress(int percentage);
        /// <summary>
        /// Receives the name of the part about to be imported: "eConfigure", or the ETS version
        /// name such as "ETS6".
        /// </summary>
        public delegate void ExtractPart(string name);

        public static void Init()
        {
            string GetExecutingDirectoryName()
            {
                // CodeBase is a file URI, so its path is escaped; unescaping turns sequences such
                // as %20 back into spaces before the directory name is taken.
                var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
            }

            var executingPath = GetExecutingDirectoryName();
            _logger.Info("Path is: " + executingPath);

            // Picks the x64 or x86 subfolder beside the assembly to match the bitness of the
            // running process.
            var sevenZipDllPath = Path.Combine(executingPath,
                                               Environment.Is64BitProcess ? @"x64" : @"x86", "7z.dll");
            _logger.Info("Using 7-zip DLL: " + sevenZipDllPath);
            SevenZipExtractor.SetLibraryPath(sevenZipDllPath);
        }

        public static void InitUnitTests(string path)
        {
            // Each derived folder is reassigned here because the static initializers captured the
            // previous root.
            _commonApplicationDataPath = path;
            _catalogFolderPath = Path.Combine(_commonApplicationDataPath, @"JaldeMex\eConfigure\Standalone6");
            _configFolderPath = Path.Combine(_commonApplicationDataPath, @"JaldeMex\eConfigure\Standalone6\Config");
            _knxFolderString = Path.Combine(_commonApplicationDataPath, @"KNX");
        }

        public static void CheckCatalogArchiveFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                CheckCatalogArchiveFromStream(stream);
            }
        }

        /// <summary>
        /// Reads only the archive's entry list, without extracting, and throws for the first
        /// required entry that is missing.
        /// </summary>
        public static void CheckCatalogArchiveFromStream(Stream stream)
        {
            bool isDevicesPathFound = false;
            bool isLoadsPathFound = false;
            bool isETS6PathFound = false;
            bool isConfigFileFound = false;
            bool isChangeLogFileFound = false;
            bool isCountryCatalogFileFound = false;

            try
            {
                using (var sevenZipExtractor = new SevenZipExtractor(stream))
                {
                    foreach (var archiveFile in sevenZipExtractor.ArchiveFileData)
                    {
                        var fileName = archiveFile.FileName;

                        // Folder flags are set only by explicit directory entries; an archive that
                        // holds files under Catalog\Devices but no directory record for it still
                        // counts as missing that folder.
                        if (archiveFile.IsDirectory)
                        {
                            switch (fileName)
                            {
                                case DevicesFolderString:
                                    isDevicesPathFound = true;
                                    break;

                                case LoadsFolderString:
                                    isLoadsPathFound = true;
                                    break;

                                case Ets6FolderString:
                                    isETS6PathFound = true;
                                    break;
                            }
                        }
                        else
                        {
                            switch (fileName)
                            {
                                case VersionFileString:
                                    isConfigFileFound = true;
                                    break;

                                case ChangeLogFileString:
                                    isChangeLogFileFound = true;
                                    break;

                                case CountryCatalogFileString:
                                    isCountryCatalogFileFound = true;
                                    break;

                            }
                        }
                    }
                }
            }
            catch (SevenZipArchiveException ex)
            {
                _logger.Error(ex.Message);
                throw new CatalogImportException("Invalid archive!");
            }

            // A missing ETS6 folder is only logged and does not stop the import.
            if (!isETS6PathFound)
            {
                _logger.Error("ETS6 folder was not found in the catalog import file.");
            }

            // The checks run in this order, so when several entries are missing the exception
            // carries the code of the first one, e.g. Devices before Loads.
            if (!isDevicesPathFound)
            {
                throw new CatalogImportException("Devices folder was not found in the catalog import file.",
                                                 CatalogImportErrorCode.MissingDevicesDirectory);
            }

            if (!isLoadsPathFound)
            {
                throw new CatalogImportException("Loads folder was not found in the catalog import file.",
                                                 CatalogImportErrorCode.MissingLoadsDirectory);
            }

            if (!isConfigFileFound)
            {
                throw new CatalogImportException("Config.txt file was not found in the catalog import file.",
                                                 CatalogImportErrorCode.MissingConfigFile);
            }

            if (!isChangeLogFileFound)
            {
                throw new CatalogImportException("ChangeLog.txt file was not found in the catalog import file.",
                                                 CatalogImportErrorCode.MissingChangelogFile);
            }

            if (!isCountryCatalogFileFound)
            {
                throw new CatalogImportException(
                    "CountryCatalog.json file was not found in the catalog import file.",
                    CatalogImportErrorCode.MissingCountryCatalogFile);
            }
        }

        public static Version GetCatalogVersionFromFile(string catalogArchiveFilePath)
        {
            using (var stream = File.OpenRead(catalogArchiveFilePath))
            {
                return GetCatalogVersionFromStream(stream);
            }
        }

        /// <summary>
        /// Extracts the Config.txt entry into memory and decodes it as ASCII, so only the text
        /// after its first colon decides the version.
        /// </summary>
        public static Version GetCatalogVersionFromStream(Stream stream)
        {
            try
            {
                using (var extractor = new SevenZipExtractor(stream))
                {
                    using (var ms = new MemoryStream())
                    {
                        extractor.ExtractFile(VersionFileString, ms);
                        // Parsing failures do not throw; they yield 0.0.0 from
                        // GetCatalogVersionFromString.
                        return GetCatalogVersionFromString(Encoding.ASCII.GetString(ms.ToArray()));
                    }
                }
            }
            catch (SevenZipArchiveException ex)
            {
                _logger.Error(ex.Message);
                throw new CatalogImportException("Corrupted archive file!", CatalogImportErrorCode.CorruptedArchiveFile);
            }
        }

        /// <summary>
        /// Runs three steps in order: remove the old Standalone folder, unpack the eConfigure part,
        /// then the ETS part. Each unpacking step reopens the archive file with its own extractor,
        /// attaches the shared progress and logging handlers, and detaches them in finally, so the
        /// handlers are released even when extraction throws.
        /// </summary>
        public static void ExtractCatalogArchiveFromFile(string catalogArchiveFilePath, bool isIntegratorVersion, EtsVersionEnum etsVersion,
                                                         ExtractProgress extractProgress = null, ExtractPart extractPart = null)
        {
            // Shared by the extraction steps and the event handlers: it holds the indexes of the
            // group being extracted, and the handlers log only files whose index is in it.
            int[] _filesToExtract = new int[0];

            CleanUp();
            ExtractEConfigureFiles();
            ExtractEtsFiles();

            void CleanUp()
            {
                // Deletes the Standalone folder, not the Standalone6 folder that receives the new
                // catalog.
                DeleteDirectoryIfExists(Path.Combine(_commonApplicationDataPath,
                                                     @"JaldeMex\eConfigure\Standalone"));
                _logger.Info("Old catalog files cleaned");
            }

            void ExtractEConfigureFiles()
            {
                using (var savedStream = File.OpenRead(catalogArchiveFilePath))
                {
                    using (var extractor = new SevenZipExtractor(savedStream))
                    {
                        try
                        {
                            extractor.Extracting += ExtractorOnExtracting;
                            extractor.ExtractionFinished += ExtractorOnExtractionFinished;
                            extractor.FileExtractionStarted += ExtractorOnFileExtractionStarted;
                            extractor.FileExtractionFinished += ExtractorOnFileExtractionFinished;

                            // Catalog and FirmwareImages are deleted and recreated empty so no
                            // files from an earlier import remain next to the new ones.
                            DeleteDirectoryIfExists(Path.Combine(_catalogFolderPath, "Catalog"));
                            Directory.CreateDirectory(Path.Combine(_catalogFolderPath, "Catalog"));

                            DeleteDirectoryIfExists(Path.Combine(_catalogFolderPath, "FirmwareImages"));
                            Directory.CreateDirectory(Path.Combine(_catalogFolderPath, "FirmwareImages"));

                            var directory = new DirectoryInfo(_catalogFolderPath);
                            DirectorySecurity directorySecurity = directory.GetAccessControl();
                            // Grants the well-known Everyone SID full control on the Standalone6
                            // folder, inherited by its subfolders and files.
                            directorySecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, 
                                                                                     InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, 
                                                                                     AccessControlType.Allow));
                            directory.SetAccessControl(directorySecurity);

                            extractPart?.Invoke("eConfigure");
                            _logger.Info("Import of eConfigure catalog started");

                            // Catalog
                            _filesToExtract = extractor.ArchiveFileData.Where(x => x.FileName.StartsWith("Catalog")).Select(x => x.Index).ToArray();
                            extractor.ExtractFiles(_catalogFolderPath, _filesToExtract);

                            // Firmware
                            _filesToExtract = extractor.ArchiveFileData.Where(x => x.FileName.StartsWith("FirmwareImages")).Select(x => x.Index).ToArray();
                            extractor.ExtractFiles(_catalogFolderPath, _filesToExtract);

                            // ChangeLog
                            _filesToExtract = extractor.ArchiveFileData.Where(x => x.FileName == ChangeLogFileString).Select(x => x.Index).ToArray();
                            extractor.ExtractFiles(_configFolderPath, _filesToExtract);

                            // Country Catalog
                            _filesToExtract = extractor.ArchiveFileData.Where(x => x.FileName == CountryCatalogFileString).Select(x => x.Index).ToArray();
                            extractor.ExtractFiles(_configFolderPath, _filesToExtract);

                            _logger.Info("Import of eConfigure catalog finished");
                        }
                        finally
                        {
                            extractor.Extracting -= ExtractorOnExtracting;
                            extractor.ExtractionFinished -= ExtractorOnExtractionFinished;
                            extractor.FileExtractionStarted -= ExtractorOnFileExtractionStarted;
                            extractor.FileExtractionFinished -= ExtractorOnFileExtractionFinished;
                        }
                    }
                }
            }

            void ExtractEtsFiles()
            {
                using (var savedStream = File.OpenRead(catalogArchiveFilePath))
                {
                    using (var extractor = new SevenZipExtractor(savedStream))
                    {
                        try
                        {
                            extractor.Extracting += ExtractorOnExtracting;
                            extractor.ExtractionFinished += ExtractorOnExtractionFinished;
                            extractor.FileExtractionStarted += ExtractorOnFileExtractionStarted;
                            extractor.FileExtractionFinished += ExtractorOnFileExtractionFinished;

                            // The integrator version skips the whole ETS part, so nothing is
                            // deleted or extracted under the KNX folder.
                            if (!isIntegratorVersion)
                            {
                                Regex regexEtsCatalogDirectory;

                                switch (etsVersion)
                                {
                                    case EtsVersionEnum.ETS5:
                                        // Matches exactly the third-level ETS5\ProductStore folder
                                        // whose name is M- followed by four hexadecimal digits,
                                        // e.g. ETS5\ProductStore\M-1A2B, and no entry below it.
                                        regexEtsCatalogDirectory = new Regex(@"^ETS5\\ProductStore\\M-[0-9a-fA-F]{4}$");
                                        break;
                                    case EtsVersionEnum.ETS6:
                                        regexEtsCatalogDirectory = new Regex(@"^ETS6\\ProductStore\\M-[0-9a-fA-F]{4}$");
                                        break;

                                    // Any other enum value throws before anything is deleted;
                                    // finally still detaches the handlers.
                                    default:
                                        throw new CatalogImportException("Invalid ETS version!");
                                }

                                // Selects every entry whose name begins with the version name,
                                // e.g. "ETS6" for EtsVersionEnum.ETS6, which includes the folder
                                // itself and all entries beneath it.
                                _filesToExtract = extractor.ArchiveFileData.Where(x => x.FileName.StartsWith(etsVersion.ToString()))
                                                           .Select(x => x.Index).ToArray();

                                // Each matched folder is removed from the KNX tree before
                                // extraction, e.g. entry ETS6\ProductStore\M-1A2B deletes
                                // <CommonApplicationData>\KNX\ETS6\ProductStore\M-1A2B, so stale
                                // files in it are not kept alongside the new ones.
                                foreach (var archiveFileInfo in extractor.ArchiveFileData.Where(x =>
                                             x.IsDirectory && regexEtsCatalogDirectory.IsMatch(x.FileName)))
                                {
                                    DeleteDirectoryIfExists(Path.Combine(_knxFolderString, archiveFileInfo.FileName));
                                }

                                // When the archive has no entries for the chosen version, the part
                                // callback, log lines and extraction are all skipped, although the
                                // matching deletions above have already run.
                                if (_filesToExtract.Length > 0)
                                {
                                    extractPart?.Invoke(etsVersion.ToString());
                                    _logger.Info($"Import of {etsVersion} catalog started");

                                    foreach (var t in _filesToExtract)
                                    {
                                        // Logs archive indexes, not file names; the names appear
                                        // through the file-extraction handlers.
                                        _logger.Info(t);
                                    }

                                    extractor.ExtractFiles(_knxFolderString, _filesToExtract);

                                    _logger.Info($"Import of {etsVersion} catalog finished");
                                }
                            }
                        }
                        finally
                        {
                            extractor.Extracting -= ExtractorOnExtracting;
                            extractor.ExtractionFinished -= ExtractorOnExtractionFinished;
                            extractor.FileExtractionStarted -= ExtractorOnFileExtractionStarted;
                            extractor.FileExtractionFinished -= ExtractorOnFileExtractionFinished;
                        }
                    }
                }
            }


            // Handlers for extractor start
            void ExtractorOnExtracting(Object sender, ProgressEventArgs e)
            {
                // Passes PercentDone through without scaling it across the several ExtractFiles
                // calls of one import.
                extractProgress?.Invoke(e.PercentDone);
            }

            void ExtractorOnFileExtractionStarted(Object sender, FileInfoEventArgs e)
            {
                // Each lookup is a linear scan of the current index array, run once per extracted
                // file.
                if (_filesToExtract.Contains(e.FileInfo.Index))
                {
                    // A null file name is logged as an empty string.
                    _logger.Info(e.FileInfo.FileName ?? string.Empty);
                }
            }

            void ExtractorOnFileExtractionFinished(Object sender, FileInfoEventArgs e)
            {
                if (_filesToExtract.Contains(e.FileInfo.Index))
                {
                    _logger.Info(e.FileInfo.FileName + " OK");
                }
            }

            void ExtractorOnExtractionFinished(Object sender, EventArgs e)
            {
                // Reports 100 each time an extraction call finishes, which can happen more than
                // once per import.
                extractProgress?.Invoke(100);
            }
            // Handlers for extractor end
        }

        /// <summary>
        /// Deletes recursively, including every file and subfolder; a path that does not exist is
        /// ignored.
        /// </summary>
        internal static void DeleteDirectoryIfExists(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        } 

        /// <summary>
        /// Reads a plain version file rather than an archive; any failure, such as a missing or
        /// locked file, yields 0.0.0 instead of an exception.
        /// </summary>
        public static Version GetCatalogVersion(string filePath)
        {
            try
            {
                return GetCatalogVersionFromString(File.ReadAllText(filePath));
            }
            catch (Exception)
            {
                return new Version(0, 0, 0);
            }
        }

        /// <summary>
        /// Takes the text between the first and second colon, so "Version: 2.3" parses as 2.3; more
        /// than one colon keeps only that middle piece, and text without a colon fails the index
        /// and returns 0.0.0.
        /// </summary>
        private static Version GetCatalogVersionFromString(string fileText)
        {
            try
            {
                // Version.Parse needs at least major and minor parts, so a lone "5" fails and
                // yields 0.0.0.
                var version = Version.Parse(fileText.Split(':')[1].Trim());
                return new Version(version.Major == -1 ? 0 : version.Major, version.Minor == -1 ? 0 : version.Minor,
                                   version.Build == -1 ? 0 : version.Build);
            }
            catch (Exception)
            {
                return new Version(0, 0, 0);
            }
        }
    }
}
