namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Properties;

    using Ionic.Zip;
    using PACE.CSConnectedServices.Tools;

    /// <summary>
    /// This class handles the processing of a single HIL, HIE, HIP file for processing.
    /// This includes file conversion from HIL (HIE, HIP) to XML using hil2xml.
    /// </summary>
    public class EcodialSingleFileProcessing : ConversionSingleFileProcessing
    {
        /// <summary>
        /// The format used to name the hil to xml task's technical log file
        /// </summary>
        private const string hilToXmlTechnicalLogExtensionFormat = "{0}_Hil2Xml_temp.log";

        /// <summary>
        /// The extension we append to the file's name to get the user friendly hil to xml's task log file full path
        /// </summary>
        private const string hilToXmlUserFriendlyLogExtensionFormat = "{0}_Hil2Xml.log";

        /// <summary>
        /// The guid that identifies the file processing
        /// </summary>
        private Guid fileProcessingGuid;

        /// <summary>
        /// The file processing temporary folder path
        /// </summary>
        private string fileProcessingTemporaryFolder;

        /// <summary>
        /// The file BI folder path.
        /// </summary>
        private string fileBIFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="EcodialSingleFileProcessing"/> class.
        /// </summary>
        /// <param name="hilFile">
        /// A HIL or HIE or HIP file
        /// </param>
        public EcodialSingleFileProcessing(FileInfo hilFile, string biProcessFolderPath, string version, string culture)
            : base(hilFile, version, culture)
        {
            // A fresh GUID per file gives each conversion its own BI subfolder, so files with the
            // same name in different folders of one request do not collide there.
            this.fileProcessingGuid = Guid.NewGuid();
            // Intermediate files are written next to the source file, so this folder is also where
            // the exported DTD is looked for and removed at the end.
            this.fileProcessingTemporaryFolder = this.SourceFile.DirectoryName;
            this.fileBIFolder = Path.Combine(biProcessFolderPath, this.fileProcessingGuid.ToString());
        }

        /// <summary>
        /// This method converts a HIL file to XML using the hil2xml executable
        /// </summary>
        /// <returns>
        /// ConversionStatus conversion status after conversion
        /// </returns>
        protected override ServiceConversionStatus ConvertToXml()
        {
            FileInfo xmlFile = null; // Useful only for BI data copy
            ServiceConversionStatus result = ServiceConversionStatus.None;

            // Run the HilToXml Conversion using HilToXml.exe
            if (ZipFile.IsZipFile(this.SourceFile.FullName))
            {
                // The input file is a valid archive
                var psi = new ProcessStartInfo(Settings.Default.HilToXmlExecutablePath, string.Format(CultureInfo.InvariantCulture, "/h \"{0}\" /x \"{1}\" /l \"{2}\"", this.SourceFile.FullName, this.XmlFileFullPath, this.SourceToXmlTechnicalLogFullPath));
                // Standard output is redirected so it can be drained below; the process result
                // itself is read only from the technical log file.
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                using (var p = Process.Start(psi))
                {
                    // This line is added to avoid deadlock.
                    var output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
            }
            else
            {
                // The input file is not a zipped file. Unable to open it
                File.Create(this.SourceToXmlTechnicalLogFullPath).Close();
                // When the file is not a zip archive hil2xml is not run, and a technical log is
                // written by hand in the same "code;argument" line format so the later parsing
                // step reports the failure the usual way.
                var writer = new StreamWriter(this.SourceToXmlTechnicalLogFullPath);

                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "I26010;{0}", this.SourceFile.FullName));
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "I26011;{0}", this.XmlFileFullPath));
                // This error line makes the parsed log contain an error, so the status below
                // becomes FatalError for a non-archive input.
                writer.WriteLine("E15039;");

                writer.Close();
            }

            if (File.Exists(this.SourceToXmlTechnicalLogFullPath))
            {
                // File.Copy without overwrite throws if the target exists; this relies on the BI
                // folder being new for each instance.
                File.Copy(this.SourceToXmlTechnicalLogFullPath, Path.Combine(this.fileBIFolder, "Hil2Xml_tech.log"));
            }

            if (File.Exists(this.XmlFileFullPath))
            {
                xmlFile = new FileInfo(this.XmlFileFullPath);
                xmlFile.CopyTo(Path.Combine(this.fileBIFolder, xmlFile.Name));
            }

            // The status is derived only from the parsed technical log, not from the process exit
            // code.
            Collection<ToXmlStepLogMessage> messageCollection = this.ProcessToXmlStepTechnicalLog(new HilToXmlLogMessageParameter());

            if (messageCollection.Any(e => e.MessageType == LogMessageType.Error))
            {
                result = ServiceConversionStatus.FatalError; // All errors are fatal, as hil2xml does not generate partial xml.
            }
            else if (messageCollection.Any(e => e.MessageType == LogMessageType.Warning))
            {
                result = ServiceConversionStatus.NonFatalError; // There is only warnings. The is no error
            }
            else
            {
                result = ServiceConversionStatus.NoFatalNoNonFatalError; // There is no error
            }

            // The user friendly log must be produced before it is copied for BI just below.
            this.TranslateTechnicalIntoUserFriendlyLog(messageCollection);

            if (File.Exists(this.SourceToXmlUserFriendlyLogFullPath))
            {
                File.Copy(this.SourceToXmlUserFriendlyLogFullPath, Path.Combine(this.fileBIFolder, "Hil2Xml_usr.log"));
            }

            return result;
        }

        /// <summary>
        /// This method builds file names resource paths for the class
        /// </summary>
        protected override void Initialize()
        {
            // The extension is cut off the full path so every derived file sits beside the source,
            // e.g. "C:\t\a.hil" gives "C:\t\a.xml", "C:\t\a_Hil2Xml_temp.log" and
            // "C:\t\a_conversion.log".
            string fileNameWithoutExtension = this.SourceFile.FullName.Substring(0, this.SourceFile.FullName.Length - this.SourceFile.Extension.Length);

            this.XmlFileFullPath = string.Format(CultureInfo.InvariantCulture, "{0}.xml", fileNameWithoutExtension);
            this.SourceToXmlTechnicalLogFullPath = string.Format(CultureInfo.InvariantCulture, hilToXmlTechnicalLogExtensionFormat, fileNameWithoutExtension);
            this.SourceToXmlUserFriendlyLogFullPath = string.Format(CultureInfo.InvariantCulture, hilToXmlUserFriendlyLogExtensionFormat, fileNameWithoutExtension);

            this.EacFileFullPath = string.Format(CultureInfo.InvariantCulture, "{0}.eac", fileNameWithoutExtension);
            this.XmlToEacLogFullPath = string.Format(CultureInfo.InvariantCulture, "{0}_Xml2Eac.log", fileNameWithoutExtension);

            this.GlobalFileConversionLogFullPath = string.Format(CultureInfo.InvariantCulture, "{0}_conversion.log", fileNameWithoutExtension);

            // The BI folder is created here because the conversion steps copy into it and
            // File.Copy does not create folders.
            Directory.CreateDirectory(this.fileBIFolder);
            // The source is copied for BI before conversion because FinalizeProcessing deletes it.
            this.SourceFile.CopyTo(Path.Combine(this.fileBIFolder, this.SourceFile.Name));
        }

        /// <summary>
        /// This method unifies the results of the file conversion process
        /// </summary>
        protected override void FinalizeProcessing()
        {
            // The DTD is removed so it does not end up among the results of the folder.
            string dtdLocalFilePath = Path.Combine(this.fileProcessingTemporaryFolder, "Export.dtd");
            if (File.Exists(dtdLocalFilePath))
            {
                File.Delete(dtdLocalFilePath);
            }

            // Delete the inter-step files
            if (File.Exists(this.SourceToXmlTechnicalLogFullPath))
            {
                File.Delete(this.SourceToXmlTechnicalLogFullPath);
            }

            if (File.Exists(this.XmlFileFullPath))
            {
                File.Delete(this.XmlFileFullPath);
            }

            // The source file itself is deleted; callers hand in a working copy, not the user's
            // original.
            this.SourceFile.Delete();

            // The combined log is written only if at least one step log exists; otherwise no log
            // is added to the results.
            if (File.Exists(this.SourceToXmlUserFriendlyLogFullPath) || File.Exists(this.XmlToEacLogFullPath))
            {
                // Combine all logs into just one
                using (StreamWriter writer = new StreamWriter(this.GlobalFileConversionLogFullPath, false))
                {
                    // The header names the target version with the English name of the target
                    // culture, e.g. "5.0 - French (France)" for version "5.0" and culture "fr-FR".
                    string formattedTargetVersion = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", this.EcodialTargetVersion, new CultureInfo(this.EcodialTargetCulture).EnglishName);
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.HilToXmlUserFriendlyMessages.TargetedVersionMessage, this.SourceFile.Name, formattedTargetVersion));

                    if (File.Exists(this.SourceToXmlUserFriendlyLogFullPath))
                    {
                        // The step logs are merged and then deleted, so only the combined log
                        // remains among the results.
                        CopyThenDelete(writer, this.SourceToXmlUserFriendlyLogFullPath, false);
                        writer.WriteLine();
                    }

                    if (File.Exists(this.XmlToEacLogFullPath))
                    {
                        writer.WriteLine(Resources.HilToXmlUserFriendlyMessages.Ecodial4ConversionProcessingInformation);

                        if (this.ConversionStatus == ServiceConversionStatus.FatalError)
                        {
                            writer.WriteLine(Resources.HilToXmlUserFriendlyMessages.Ecodial4ConversionErrorInformation);
                        }
                        else if (this.ConversionStatus == ServiceConversionStatus.NonFatalError)
                        {
                            writer.WriteLine(Resources.HilToXmlUserFriendlyMessages.Ecodial4ConversionWarningInformation);
                        }

                        CopyThenDelete(writer, this.XmlToEacLogFullPath, true);

                        // The closing message is left out for FatalError and for None.
                        if (this.ConversionStatus == ServiceConversionStatus.NoFatalNoNonFatalError || this.ConversionStatus == ServiceConversionStatus.NonFatalError)
                        {
                            // Dump the closing message into the log only if the conversion step worked well
                            writer.WriteLine(Resources.HilToXmlUserFriendlyMessages.Ecodial4ConversionEndInformation);
                        }
                    }

                    writer.Close();
                }
            }

            // Only files that actually exist are reported, so a failed conversion yields just the
            // log.
            if (File.Exists(this.EacFileFullPath))
            {
                this.ResultingFilesPaths.Add(this.EacFileFullPath);
            }

            if (File.Exists(this.GlobalFileConversionLogFullPath))
            {
                this.ResultingFilesPaths.Add(this.GlobalFileConversionLogFullPath);
            }
        }

        /// <summary>
        /// Copies the second step's log and output for BI; as above, copying fails if the target
        /// name already exists.
        /// </summary>
        protected override void CopyEacStepDataForBI()
        {
            if (File.Exists(this.XmlToEacLogFullPath))
            {
                File.Copy(this.XmlToEacLogFullPath, Path.Combine(this.fileBIFolder, "Xml2Eac.log"));
            }

            if (File.Exists(this.EacFileFullPath))
            {
                FileInfo resultingEacFile = new FileInfo(this.EacFileFullPath);
                resultingEacFile.CopyTo(Path.Combine(this.fileBIFolder, resultingEacFile.Name));
            }
        }
    }
}
