namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;

    /// <summary>
    /// Conversion of one source file: the back end's converter program gives XML (ConvertToXml),
    /// then the XML-to-EAC wrapper gives the project file; the back end gathers the results.
    /// </summary>
    public abstract class ConversionSingleFileProcessing
    {
        protected ConversionSingleFileProcessing(FileInfo sourceFile, string version, string culture)
        {
            this.SourceFile = sourceFile;
            this.EcodialTargetVersion = version;
            this.EcodialTargetCulture = culture;
            this.ConversionStatus = ServiceConversionStatus.None;
            this.ResultingFilesPaths = new Collection<string>();
        }

        public FileInfo SourceFile { get; private set; }

        public string EcodialTargetVersion { get; private set; }

        public string EcodialTargetCulture { get; private set; }

        public ServiceConversionStatus ConversionStatus { get; protected set; }

        public Collection<string> ResultingFilesPaths { get; private set; }

        protected string XmlFileFullPath { get; set; }

        protected string SourceToXmlTechnicalLogFullPath { get; set; }

        protected string SourceToXmlUserFriendlyLogFullPath { get; set; }

        protected string EacFileFullPath { get; set; }

        protected string XmlToEacLogFullPath { get; set; }

        protected string GlobalFileConversionLogFullPath { get; set; }

        /// <summary>
        /// Runs both steps; the second one only when the first gave an XML file without error.
        /// </summary>
        public void ConvertFile()
        {
            this.Initialize();
            this.ConversionStatus = this.ConvertToXml();
            bool failed = this.ConversionStatus == ServiceConversionStatus.FatalError || this.ConversionStatus == ServiceConversionStatus.Failing;
            if (!failed && File.Exists(this.XmlFileFullPath))
            {
                ConversionStatus eacStatus = Wrapper.StartConversion(this.EcodialTargetVersion, this.EcodialTargetCulture, this.XmlFileFullPath, this.EacFileFullPath, this.XmlToEacLogFullPath);
                bool idSpecNames = this.ConversionStatus == ServiceConversionStatus.Normal || this.ConversionStatus == ServiceConversionStatus.Compliant;
                if (eacStatus == LANVELIN.XmlToEacConverterWrapper.ConversionStatus.Warning)
                {
                    this.ConversionStatus = idSpecNames ? ServiceConversionStatus.Compliant : ServiceConversionStatus.NonFatalError;
                }
                else if (eacStatus != LANVELIN.XmlToEacConverterWrapper.ConversionStatus.Ok)
                {
                    this.ConversionStatus = idSpecNames ? ServiceConversionStatus.Failing : ServiceConversionStatus.FatalError;
                }

                this.CopyEacStepDataForBI();
            }

            this.FinalizeProcessing();
        }

        /// <summary>
        /// Copies the lines of a log into the writer, then deletes the log; blank lines are kept only when asked.
        /// </summary>
        public static void CopyThenDelete(StreamWriter writer, string logPath, bool keepEmptyLines)
        {
            foreach (string line in File.ReadAllLines(logPath))
            {
                if (keepEmptyLines || line.Trim().Length > 0)
                {
                    writer.WriteLine(line);
                }
            }

            File.Delete(logPath);
        }

        /// <summary>
        /// Reads the technical log of the XML step, one message a non-empty line.
        /// </summary>
        protected Collection<ToXmlStepLogMessage> ProcessToXmlStepTechnicalLog(IXmlStepLogMessageParameter parameter)
        {
            Collection<ToXmlStepLogMessage> messages = new Collection<ToXmlStepLogMessage>();
            if (File.Exists(this.SourceToXmlTechnicalLogFullPath))
            {
                foreach (string line in File.ReadAllLines(this.SourceToXmlTechnicalLogFullPath).Where(e => e.Trim().Length > 0))
                {
                    messages.Add(new ToXmlStepLogMessage(line));
                }
            }

            this.logMessageParameter = parameter;
            return messages;
        }

        /// <summary>
        /// Writes the user friendly log: each code's text from the back end's resources, filled with
        /// the code's arguments, or the unknown-code text of its type; then the standard warning or
        /// error text.
        /// </summary>
        protected void TranslateTechnicalIntoUserFriendlyLog(Collection<ToXmlStepLogMessage> messages)
        {
            IXmlStepLogMessageParameter parameter = this.logMessageParameter;
            using (StreamWriter writer = new StreamWriter(this.SourceToXmlUserFriendlyLogFullPath, false))
            {
                foreach (ToXmlStepLogMessage message in messages)
                {
                    string text = parameter.CurrentResourceManager.GetString(message.Code);
                    if (text != null)
                    {
                        object[] arguments = message.Arguments.Concat(Enumerable.Repeat(string.Empty, 10)).ToArray();
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, text, arguments));
                        continue;
                    }

                    string unknownText;
                    switch (message.MessageType)
                    {
                        case LogMessageType.Error:
                            unknownText = parameter.UnknownErrorCodeResource;
                            break;
                        case LogMessageType.Warning:
                            unknownText = parameter.UnknownWarningCodeResource;
                            break;
                        case LogMessageType.Information:
                            unknownText = parameter.UnknownInformationCodeResource;
                            break;
                        default:
                            unknownText = parameter.UnknownMessageCodeResource;
                            break;
                    }

                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, unknownText, message.Code, string.Join(";", message.Arguments)));
                }

                if (messages.Any(e => e.MessageType == LogMessageType.Error))
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, parameter.StdErrorMessageResource, this.EcodialTargetVersion, this.EcodialTargetCulture));
                }
                else if (messages.Any(e => e.MessageType == LogMessageType.Warning))
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, parameter.StdWarningMessageResource, this.EcodialTargetVersion, this.EcodialTargetCulture));
                }
            }
        }

        protected abstract ServiceConversionStatus ConvertToXml();

        protected abstract void Initialize();

        protected abstract void FinalizeProcessing();

        protected abstract void CopyEacStepDataForBI();

        private IXmlStepLogMessageParameter logMessageParameter;
    }
}
