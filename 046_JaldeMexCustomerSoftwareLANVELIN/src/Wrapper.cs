#region Using

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper.Properties;

#endregion

namespace JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper
{
    /// <summary>
    /// Status returned by the end of XmlToEacConverter execution.
    /// </summary>
    public enum ConversionStatus
    {
        /// <summary>
        /// XmlToEactConverter was executed without problem.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// XmlToEactConverter was executed with warning status.
        /// </summary>
        Warning,

        /// <summary>
        /// XmlToEactConverter was executed with an error.
        /// </summary>
        Error,

        /// <summary>
        /// One of the parameters given to StartConversion is invalid.
        /// </summary>
        ParameterError,

        /// <summary>
        /// The converter application did not finish after 5 minute.
        /// </summary>
        TimeOut,
    }

    /// <summary>
    /// Wrapper of XmlToEacConverter that allows the execution of XmlToEacConverter and returns of Status of conversion returned.
    /// Wrapper allows also to get the list of versions that the wrapper allows to convert XML into EAC.
    /// </summary>
    public static class Wrapper
    {
        #region Public

        #region Properties

        #region VersionLanguages

        /// <summary>
        /// Indicates the EAC version that could be created from XMLen file version that were done by the XmlToEacConverter.
        /// Each version has a set of language to be tested by XmlToEacConverter.
        /// </summary>
        public static Dictionary<String, VersionLanguages> VersionLanguages
        {
            get
            {
                // A new dictionary is built from the config file on every get, so callers receive
                // a fresh copy and edits to it are not kept.
                Dictionary<String, VersionLanguages> toReturn = new Dictionary<String, VersionLanguages>();
                // Read regulation area for each version
                XmlNode applicationSettings = ReadDllSettingsAsXmlNode();

                // Reads the XML stored inside the setting's value element, in the same shape as
                // the default shown in the Settings class.
                XmlNodeList versionLanguagesNodes = applicationSettings.SelectNodes("setting[@name='VersionLanguagesAndRegulationAreas']/value/Settings/Version");
                foreach (XmlNode versionNode in versionLanguagesNodes)
                {
                    // All three attributes are required; a missing one throws
                    // NullReferenceException.
                    String version = versionNode.Attributes["version"].Value;
                    String regulationArea = versionNode.Attributes["regulationArea"].Value;
                    String engine = versionNode.Attributes["engine"].Value;
                    VersionLanguages versionLanguages = new VersionLanguages(version, engine, regulationArea);
                    // Version names must be unique, because Add throws ArgumentException on a
                    // duplicate.
                    toReturn.Add(version, versionLanguages);

                    // Set languages to VersionLanguages
                    foreach (XmlNode languageNode in versionNode.SelectNodes("Language"))
                    {
                        // Languages keep their config order, and duplicates are kept.
                        toReturn[version].Languages.Add(languageNode.InnerText);
                    }
                }

                return toReturn;
            }
        }
        #endregion VersionLanguages

        #endregion Properties

        #region Functions

        #region StartConversion

        /// <summary>
        /// This method starts the conversion of XML into EAC.
        /// </summary>
        /// <param name="version">Version of XmlToEacConverter to be executed.</param>
        /// <param name="culture">Language in ISO (en-GB, fr-CA) to be used to create the EAC.</param>
        /// <param name="xmlPath">Path of the XML file to be converted into EAC file.</param>
        /// <param name="eacPath">Path where to create the EAC file.</param>
        /// <param name="logPath">Path where to create the log file.</param>
        /// <returns>Returns the status of conversion.</returns>
        public static ConversionStatus StartConversion(String version, String culture, String xmlPath, String eacPath, String logPath)
        {
            // Settings are re-read from the file on every call, so changing StubMode in the config
            // takes effect without reloading the assembly. Boolean.Parse accepts only "True" or
            // "False" (any case, surrounding spaces allowed) and throws on anything else.
            XmlNode applicationSettings = ReadDllSettingsAsXmlNode();
            XmlNode stubModeSettingNode = applicationSettings.SelectSingleNode("setting[@name='StubMode']");
            Boolean stubMode = Boolean.Parse(stubModeSettingNode.InnerText);
            if (stubMode)
            {
                return StubConversion(logPath, version, culture, xmlPath, eacPath);
            }
            else
            {
                return RealConversion(logPath, version, culture, xmlPath, eacPath);
            }
        }

        #endregion StartConversion

        #endregion Functions

        #endregion Public

        #region Private

        #region Functions

        #region StubConversion

        /// <summary>
        /// Test mode: the converter is never started. The log gets the same first line the real
        /// converter writes (the status name, here "Ok"), followed by a readable dump of what would
        /// have been run, and a placeholder EAC file is created. IOExceptions are swallowed, so
        /// this always returns Ok.
        /// </summary>
        private static ConversionStatus StubConversion(String logPath, String version, String culture, String xmlPath, String eacPath)
        {
            ConversionStatus toReturn = ConversionStatus.Ok;
            FileInfo logFileInfo = new FileInfo(logPath);
            if (logFileInfo.Exists)
            {
                logFileInfo.Delete();
            }

            StreamWriter logFileStream = null;
            try
            {
                // Create new log file
                logFileStream = logFileInfo.CreateText();

                // Create CheckStatus file
                logFileStream.WriteLine(toReturn);
                // Any IOException from here on ends the report early, and the partial log file
                // stays on disk.
                XmlNode applicationSettings = ReadDllSettingsAsXmlNode();

                // Build path to converter 
                XmlNode versionDirectoryNode = applicationSettings.SelectSingleNode("setting[@name='VersionDirectory']");
                XmlNode converterPathNode = applicationSettings.SelectSingleNode("setting[@name='ConverterPath']");
                // Throws KeyNotFoundException when the version is not listed in
                // VersionLanguagesAndRegulationAreas.
                VersionLanguages versionLanguages = Wrapper.VersionLanguages[version];
                // Plain concatenation, so the separators must come from the settings. With the
                // defaults, engine "4.0" gives
                // c:\_EcodialConverters\4.0\bin\JaldeMex.LANVELIN.XmlToEacConverter.exe.
                String converterFilePath = versionDirectoryNode.InnerText + versionLanguages.EngineVersion + converterPathNode.InnerText;

                // Write parameters in log file
                logFileStream.WriteLine("StubConversion:");
                logFileStream.WriteLine("========================================");
                logFileStream.WriteLine();
                logFileStream.WriteLine("ExecutablePath : ");
                logFileStream.WriteLine(converterFilePath);
                logFileStream.WriteLine("========================================");
                logFileStream.WriteLine();

                // Build arguments
                String arguments = "";
                arguments = arguments + " -culture=\"" + culture + "\"";
                arguments = arguments + " -regulationArea=\"" + versionLanguages.RegulationArea + "\"";
                arguments = arguments + " -xmlFile=\"" + xmlPath + "\"";
                arguments = arguments + " -eacFile=\"" + eacPath + "\"";
                arguments = arguments + " -logPath=\"" + logPath + "\"";
                logFileStream.WriteLine("CommandLine : ");
                logFileStream.WriteLine(arguments);
                logFileStream.WriteLine("========================================");
                logFileStream.WriteLine();

                // XML file existence check
                FileInfo xmlFileInfo = new FileInfo(xmlPath);
                if (xmlFileInfo.Exists)
                {
                    logFileStream.WriteLine("XML file : Exists");
                    logFileStream.WriteLine(xmlPath);
                    logFileStream.WriteLine("========================================");
                    logFileStream.WriteLine();
                }
                else
                {
                    logFileStream.WriteLine("XML file : Does not exist");
                    logFileStream.WriteLine(xmlPath);
                    logFileStream.WriteLine("========================================");
                    logFileStream.WriteLine();
                }

                // Create EAC file
                FileInfo eacFileInfo = new FileInfo(eacPath);
                StreamWriter eacFileStream = null;
                try
                {

                    // Create EAC file
                    eacFileStream = eacFileInfo.CreateText();
                    eacFileStream.WriteLine("Fake EAC");

                    logFileStream.WriteLine("EAC file : Created");
                    logFileStream.WriteLine(eacPath);
                    logFileStream.WriteLine("========================================");
                    logFileStream.WriteLine();
                }
                catch (IOException)
                {
                }
                finally
                {
                    if (eacFileStream != null)
                    {
                        eacFileStream.Close();
                    }
                }

                logFileStream.Close();
            }
            catch (IOException)
            {
            }
            finally
            {
                if (logFileStream != null)
                {
                    logFileStream.Close();
                }
            }

            return toReturn;
        }
        #endregion StubConversion

        #region RealConversion

        /// <summary>
        /// The converter reports its result by writing the ConversionStatus name as the first line
        /// of the file at logPath. The log is deleted up front so a file left by an earlier run
        /// cannot be read as this run's result.
        /// </summary>
        private static ConversionStatus RealConversion(String logPath, String version, String culture, String xmlPath, String eacPath)
        {
            FileInfo logFileInfo = new FileInfo(logPath);
            if (logFileInfo.Exists)
            {
                logFileInfo.Delete();
            }
            ConversionStatus toReturn = ConversionStatus.Ok;
            XmlNode applicationSettings = ReadDllSettingsAsXmlNode();

            // Build path to converter 
            XmlNode versionDirectoryNode = applicationSettings.SelectSingleNode("setting[@name='VersionDirectory']");
            XmlNode converterPathNode = applicationSettings.SelectSingleNode("setting[@name='ConverterPath']");
            // Throws KeyNotFoundException for a version that is not configured.
            VersionLanguages versionLanguages = Wrapper.VersionLanguages[version];
            String converterFilePath = versionDirectoryNode.InnerText + versionLanguages.EngineVersion + converterPathNode.InnerText;

            // Build arguments
            String arguments = "";
            // Each value is escaped before being wrapped in quotes, so spaces, quotes or trailing
            // backslashes in paths stay inside one argument.
            arguments = arguments + " -culture=\"" + QuoteArgument(culture) + "\"";
            arguments = arguments + " -regulationArea=\"" + QuoteArgument(versionLanguages.RegulationArea) + "\"";
            arguments = arguments + " -xmlFile=\"" + QuoteArgument(xmlPath) + "\"";
            arguments = arguments + " -eacFile=\"" + QuoteArgument(eacPath) + "\"";
            arguments = arguments + " -logPath=\"" + QuoteArgument(logPath) + "\"";

            // Check if converter exists
            FileInfo converterInfo = new FileInfo(converterFilePath);
            // A missing executable is reported as a parameter problem, because it comes from the
            // version and settings the caller chose.
            if (!converterInfo.Exists)
            {
                // Converter does not exist
                return ConversionStatus.ParameterError;
            }
            // Create new process to execute converter
            System.Diagnostics.ProcessStartInfo convertInfo = new System.Diagnostics.ProcessStartInfo(converterFilePath, arguments);
            System.Diagnostics.Process convertProc = System.Diagnostics.Process.Start(convertInfo);

            // Wait 5 minutes for exit
            convertProc.WaitForExit(5 * 60 * 1000 /*msec*/);
            if (convertProc.HasExited == false)
            {
                // Kill the process
                convertProc.Kill();
                // Waiting after Kill makes sure the process has really ended, and released the log
                // file, before the file is rewritten below.
                convertProc.WaitForExit();

                // Indicate TimeOut
                toReturn = ConversionStatus.TimeOut;
            }
            convertProc.Dispose();

            // A killed converter may have left a partial log, so it is replaced by one holding
            // only "TimeOut". That way readers of the log see the same status this method returns.
            if (toReturn == ConversionStatus.TimeOut)
            {
                // The result was a timeout so the log stream is not written
                // Log file creation with TimeOut value
                // Re-create log file
                StreamWriter logFileStream = null;
                try
                {
                    if (logFileInfo.Exists)
                    {
                        logFileInfo.Delete();
                    }
                    logFileStream = logFileInfo.CreateText();
                    logFileStream.WriteLine(ConversionStatus.TimeOut.ToString());
                }
                catch (IOException)
                {
                }
                finally
                {
                    if (logFileStream != null)
                    {
                        logFileStream.Close();
                    }
                }
            }
            else
            {
                // Get and read XmlConverterService converter log
                // Read CheckStatus file
                logFileInfo.Refresh();
                if (logFileInfo.Exists)
                {
                    StreamReader statusStream = logFileInfo.OpenText();
                    String status = statusStream.ReadLine();
                    try
                    {
                        // Parse string status to enum ConversionStatus
                        toReturn = (ConversionStatus)Enum.Parse(typeof(ConversionStatus), status);
                    }
                    catch (ArgumentException)
                    {
                        toReturn = ConversionStatus.Error;
                    }
                    finally
                    {
                        if (statusStream != null)
                        {
                            statusStream.Close();
                        }
                    }
                }
            }

            return toReturn;
        }
        #endregion RealConversion

        #region QuoteArgument

        /// <summary>
        /// Escapes a value so that it stays a single quoted command line argument.
        /// </summary>
        private static String QuoteArgument(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder result = new StringBuilder();
            int backslashCount = 0;
            foreach (char character in value)
            {
                if (character == '\\')
                {
                    backslashCount++;
                }
                else if (character == '"')
                {
                    // n backslashes before a quote become 2n+1, so they stay literal and the quote
                    // is escaped too. For example, \" becomes \\\".
                    result.Append('\\', backslashCount * 2 + 1);
                    result.Append('"');
                    backslashCount = 0;
                }
                else
                {
                    // Backslashes not followed by a quote are copied as they are.
                    result.Append('\\', backslashCount);
                    result.Append(character);
                    backslashCount = 0;
                }
            }
            // Trailing backslashes are doubled because the caller appends a closing quote right
            // after this value.
            result.Append('\\', backslashCount * 2);
            return result.ToString();
        }

        #endregion QuoteArgument

        #region ReadDllSettingsAsXmlNode

        private static XmlNode ReadDllSettingsAsXmlNode()
        {
            // The wrapper reads its own DLL's config file next to the assembly, not the host
            // application's config. Throws when that file is missing.
            String configFilePath = typeof(Wrapper).Assembly.Location + ".config";

            // Get settings
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);

            // Returns null when the settings section is absent, and every caller then fails on its
            // first SelectNodes or SelectSingleNode.
            return doc.SelectSingleNode("/configuration/applicationSettings/JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper.Properties.Settings");
        }

        #endregion ReadDllSettingsAsXmlNode

        #endregion Functions

        #endregion Private
    }
}
