namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Resources;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

    /// <summary>
    /// Class for conversion and log gathering of a single source file.
    /// </summary>
    public class IdSpecSingleFileProcessing : ConversionSingleFileProcessing {

        /// <summary>
        /// The technical log is temporary and removed at finalization unless temporary files are
        /// kept; the user-friendly log is merged into the global log.
        /// </summary>
        private const string idsToXmlTechnicalLogExtensionFormat = "{0}_Ids2Xml_temp.log";
        private const string idsToXmlUserFriendlyLogExtensionFormat = "{0}_Ids2Xml.log";
        private string idSpecSourceVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecSingleFileProcessing"/> class.
        /// </summary>
        /// <param name="idsFile">The IDS XML file to be processed.</param>
        /// <param name="ecodialVersion">The Ecodial version.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="idSpecVersion">The IdSpec version.</param>
        public IdSpecSingleFileProcessing(FileInfo idsFile, string ecodialVersion, string culture, string idSpecVersion) : base(idsFile, ecodialVersion, culture) {
            this.idSpecSourceVersion = idSpecVersion;
        }
        
        /// <summary>
        /// Get the full path (including name) to the targeted IDS to XML converter.
        /// </summary>
        /// <param name="idsSourceVersion">The IdSpec version needed.</param>
        /// <returns>The full path to the converter, or an empty string if it does not exist.</returns>
        public static string GetIdsToXmlExecutablePath(string idsSourceVersion) {
            // The setting is a format string with the IdSpec version as argument 0, so each source
            // version maps to its own converter path.
            string idsToXmlExecutablePath = string.Format(CultureInfo.InvariantCulture, Properties.Settings.Default.IdSpecToXmlExecutablePath, idsSourceVersion);
            if (!File.Exists(idsToXmlExecutablePath)) {
                // There is no IDS to XML converter dedicated to the file Ecodial version. 
                // We will not use it during the conversion.
                idsToXmlExecutablePath = string.Empty;
            }

            return idsToXmlExecutablePath;
        }

        /// <summary>
        /// Calls an executable allowing to convert the IDS file to XML format.
        /// </summary>
        /// <returns>A value indicating if the file has successfully been converted to XML.</returns>
        protected override ServiceConversionStatus ConvertToXml() {
            Collection< ToXmlStepLogMessage> idsToXmlStepLogMessageCollection;
            ServiceConversionStatus returnStatus = ServiceConversionStatus.Undefined;
            // An empty path means no converter exists for this version and leads to the
            // forced-failure branch below.
            string idsToXmlExecutablePath = GetIdsToXmlExecutablePath(this.idSpecSourceVersion);
            if (!string.IsNullOrEmpty(idsToXmlExecutablePath)) {
                // Core processing is here (IDS file => XML file without technical data + eventually technical log file if its creation succeeded).
                ProcessStartInfo idsToXmlExecutablePsi = new ProcessStartInfo(idsToXmlExecutablePath, string.Format(CultureInfo.InvariantCulture, "-f \"{0}\" -export \"{1}\" \"{2}\"", SourceFile.FullName, this.XmlFileFullPath, this.SourceToXmlTechnicalLogFullPath));
                idsToXmlExecutablePsi.RedirectStandardOutput = true;
                idsToXmlExecutablePsi.UseShellExecute = false;
                idsToXmlExecutablePsi.CreateNoWindow = true;
                using (Process idsToXmlExecutable = Process.Start(idsToXmlExecutablePsi)) {
                    // Reading standard output to the end is what makes this call wait until the
                    // converter has finished writing its output stream.
                    string output = idsToXmlExecutable.StandardOutput.ReadToEnd();            
                }
            } else {
                // We force a fail behavior, to create the log file, which is used for further information.
                File.Create(this.SourceToXmlTechnicalLogFullPath).Close();
                StreamWriter failInConversionWriter = new StreamWriter(this.SourceToXmlTechnicalLogFullPath);
                failInConversionWriter.WriteLine("E_source_;");
                failInConversionWriter.Close();
            }

            // Status follows the worst message type in the log: any error gives Failing, else any
            // warning gives Compliant, else Normal.
            idsToXmlStepLogMessageCollection = ProcessToXmlStepTechnicalLog(new IdsToXmlLogMessageParameter());
            if (idsToXmlStepLogMessageCollection.Any<ToXmlStepLogMessage>(e => e.MessageType == LogMessageType.Error)) {
                returnStatus = ServiceConversionStatus.Failing;
            } else if (idsToXmlStepLogMessageCollection.Any<ToXmlStepLogMessage>(e => e.MessageType == LogMessageType.Warning)) {
                returnStatus = ServiceConversionStatus.Compliant;
            } else {
                returnStatus = ServiceConversionStatus.Normal;
            }

            TranslateTechnicalIntoUserFriendlyLog(idsToXmlStepLogMessageCollection);
            return returnStatus;
        }

        /// <summary>
        /// Initializes file paths specified to the class. Some need calculation.
        /// </summary>
        protected override void Initialize() {
            // The source path without its extension is the stem for every derived file; for
            // example "C:\jobs\a.ids" gives "C:\jobs\a.xml", "C:\jobs\a_Ids2Xml_temp.log" and
            // "C:\jobs\a.eac".
            string certainFileNameAndPath = SourceFile.FullName.Substring(0, SourceFile.FullName.Length - SourceFile.Extension.Length);
            this.XmlFileFullPath = string.Format(CultureInfo.InvariantCulture, "{0}.xml", certainFileNameAndPath);
            this.SourceToXmlTechnicalLogFullPath = string.Format(CultureInfo.InvariantCulture, IdSpecSingleFileProcessing.idsToXmlTechnicalLogExtensionFormat, certainFileNameAndPath);
            this.SourceToXmlUserFriendlyLogFullPath = string.Format(CultureInfo.InvariantCulture, IdSpecSingleFileProcessing.idsToXmlUserFriendlyLogExtensionFormat, certainFileNameAndPath);
            this.EacFileFullPath = string.Format(CultureInfo.InvariantCulture, "{0}.eac", certainFileNameAndPath);
            this.XmlToEacLogFullPath = string.Format(CultureInfo.InvariantCulture, "{0}_Xml2Eac.log", certainFileNameAndPath);
            this.GlobalFileConversionLogFullPath = string.Format(CultureInfo.InvariantCulture, "{0}_conversion.log", certainFileNameAndPath);
        }

        /// <summary>
        /// Sets the resulting files for the step.
        /// </summary>
        protected override void FinalizeProcessing() {
            // When temporary files are not kept, the source file, the intermediate XML and the
            // technical log are removed; the user-friendly log is kept for merging.
            if (!Properties.Settings.Default.KeepTemporaryFiles) {
                if (File.Exists(this.SourceToXmlTechnicalLogFullPath)) {
                    File.Delete(this.SourceToXmlTechnicalLogFullPath);
                }

                if (File.Exists(this.XmlFileFullPath)) {
                    File.Delete(this.XmlFileFullPath);
                }

                SourceFile.Delete();
            }

            // A global log is written only if at least one step produced a log, and it overwrites
            // any earlier global log.
            if (File.Exists(this.SourceToXmlUserFriendlyLogFullPath) || File.Exists(this.XmlToEacLogFullPath)) {
                using (StreamWriter globalLogFile = new StreamWriter(this.GlobalFileConversionLogFullPath, false)) {
                    // EcodialTargetCulture must be a valid culture name, or the CultureInfo
                    // constructor throws here.
                    string ecodialVersionToBeDislayed = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", this.EcodialTargetVersion, new CultureInfo(this.EcodialTargetCulture).EnglishName);
                    globalLogFile.WriteLine(string.Format(CultureInfo.InvariantCulture, IdSpecDataMigrationProcessing.TargetedVersionMessage, ecodialVersionToBeDislayed));


                    if (File.Exists(this.SourceToXmlUserFriendlyLogFullPath)) {
                        // The following step copies the contents of a first log (IDS source to XML modification) ignoring blank lines
                        ConversionSingleFileProcessing.CopyThenDelete(globalLogFile, this.SourceToXmlUserFriendlyLogFullPath, false);
                        // The following 'WriteLine' simply enters a blank line
                        globalLogFile.WriteLine(string.Empty);
                    }

                    if (File.Exists(this.XmlToEacLogFullPath)) {
                        globalLogFile.WriteLine(IdSpecDataMigrationProcessing.Ecodial4ConversionProcessingInformation);

                        // Error and warning headers come before the copied converter log; the
                        // completion line comes after it and only when the status is Normal or
                        // Compliant.
                        if (this.ConversionStatus == ServiceConversionStatus.Failing) {
                            globalLogFile.WriteLine(IdSpecDataMigrationProcessing.Ecodial4ConversionErrorInformation);
                        } else if (this.ConversionStatus == ServiceConversionStatus.Compliant) {
                            globalLogFile.WriteLine(IdSpecDataMigrationProcessing.Ecodial4ConversionWarningInformation);
                        }

                        ConversionSingleFileProcessing.CopyThenDelete(globalLogFile, this.XmlToEacLogFullPath, true);

                        if (this.ConversionStatus == ServiceConversionStatus.Normal || this.ConversionStatus == ServiceConversionStatus.Compliant) {
                            globalLogFile.WriteLine(IdSpecDataMigrationProcessing.Ecodial4ConversionEndInformation);
                        }
                    }

                    // We do not delete the files so that log files can be recovered in Plug-in.
                    globalLogFile.Close();
                }
            }

            // Only files that actually exist are returned, so a failed conversion may return just
            // the log or nothing.
            if (File.Exists(this.EacFileFullPath)) {
                // This step is to manage web service response.
                this.ResultingFilesPaths.Add(this.EacFileFullPath);
            }

            if (File.Exists(this.GlobalFileConversionLogFullPath)) {
                this.ResultingFilesPaths.Add(this.GlobalFileConversionLogFullPath);
            }
        }

        /// <summary>
        /// Currently not any copy to do between service storage and BI because no version is available with .eac format as source and xml as source format. 
        /// </summary>
        protected override void CopyEacStepDataForBI() {
        }
    }
}
