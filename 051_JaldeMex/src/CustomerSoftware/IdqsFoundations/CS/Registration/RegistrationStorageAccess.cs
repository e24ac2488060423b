using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Xml;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    /// <summary>
    /// Access to database management on the machine storage.
    /// </summary>
    public static class RegistrationStorageAccess
    {
        /// <summary>
        /// Activation key registry value.
        /// </summary>
        private const string activationKeyParameterName = "ActivationKey";
        /// <summary>
        /// Activation mode registry value.
        /// </summary>
        private const string activationModeParameterName = "ActivationMode";
        /// <summary>
        /// Current launch count registry value.
        /// </summary>
        private const string currentLaunchCountParameterName = "CurrentLaunchCount";
        /// <summary>
        /// Limit date registry value.
        /// </summary>
        private const string limitDateParameterName = "LimitDate";
        /// <summary>
        /// Maximum launch registry value.
        /// </summary>
        private const string maximumLaunchParameterName = "MaximumLaunch";
        /// <summary>
        /// Registration mode registry value.
        /// </summary>
        private const string registrationModeParameterName = "RegistrationMode";
        /// <summary>
        /// Number of days granted by the first activation key registry value.
        /// </summary>
        private const string keyValidityPeriod1ParameterName = "KeyValidityPeriod1";
        /// <summary>
        /// Number of days granted by the second activation key registry value.
        /// </summary>
        private const string keyValidityPeriod2ParameterName = "KeyValidityPeriod2";
        /// <summary>
        /// Number of days granted by the third activation key registry value.
        /// </summary>
        private const string keyValidityPeriod3ParameterName = "KeyValidityPeriod3";
        /// <summary>
        /// Number of days granted by the fourth activation key registry value.
        /// </summary>
        private const string keyValidityPeriod4ParameterName = "KeyValidityPeriod4";
        /// <summary>
        /// Number of key extensions registry value.
        /// </summary>
        private const string periodNumberParameterName = "PeriodNumber";
        /// <summary>
        /// Duration of the trial period registry value.
        /// </summary>
        private const string trialPeriodDurationParameterName = "TrialPeriodDuration";

        /// <summary>
        /// Send validation to server.
        /// </summary>
        private const string sendValidationToServerParameterName = "SendValidationToServer";

        /// <summary>
        /// Send version update to server.
        /// </summary>
        private const string sendVersionUpdateToServerParameterName = "SendVersionUpdateToServer";
         
        /// <summary>
        /// The directory path to store the registration.xml
        /// </summary>
        private static string path;

        /// <summary>
        /// Returns the name of the activation key registry value.
        /// </summary>
        /// <value>Name of the activation key registry value.</value>
        public static string ActivationKeyParameterName
        {
            get
            {
                return activationKeyParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the current launch count registry value.
        /// </summary>
        /// <value>Name of the current launch count registry value.</value>
        public static string CurrentLaunchCountParameterName
        {
            get
            {
                return currentLaunchCountParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the registration mode registry value.
        /// </summary>
        /// <value>Name of the registration mode registry value.</value>
        public static string RegistrationModeParameterName
        {
            get
            {
                return registrationModeParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the activation mode registry value.
        /// </summary>
        /// <value>Name of the activation mode registry value.</value>
        public static string ActivationModeParameterName
        {
            get
            {
                return activationModeParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the limit date registry value.
        /// </summary>
        /// <value>Name of the limit date registry value.</value>
        public static string LimitDateParameterName
        {
            get
            {
                return limitDateParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the trial period duration registry value.
        /// </summary>
        /// <value>Name of the trial period duration registry value.</value>
        public static string TrialPeriodDurationParameterName
        {
            get
            {
                return trialPeriodDurationParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the maximum launch registry value.
        /// </summary>
        /// <value>Name of the maximum launch registry value.</value>
        public static string MaximumLaunchParameterName
        {
            get
            {
                return maximumLaunchParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the number of days granted by the first activation key registry value.
        /// </summary>
        /// <value>Name of the number of days granted by the first activation key registry value.</value>
        public static string KeyValidityPeriod1ParameterName
        {
            get
            {
                return keyValidityPeriod1ParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the number of days granted by the second activation key registry value.
        /// </summary>
        /// <value>Name of the number of days granted by the second activation key registry value.</value>
        public static string KeyValidityPeriod2ParameterName
        {
            get
            {
                return keyValidityPeriod2ParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the number of days granted by the third activation key registry value.
        /// </summary>
        /// <value>Name of the number of days granted by the third activation key registry value.</value>
        public static string KeyValidityPeriod3ParameterName
        {
            get
            {
                return keyValidityPeriod3ParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the number of days granted by the fourth activation key registry value.
        /// </summary>
        /// <value>Name of the number of days granted by the fourth activation key registry value.</value>
        public static string KeyValidityPeriod4ParameterName
        {
            get
            {
                return keyValidityPeriod4ParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the number of key extensions registry value.
        /// </summary>
        /// <value>Name of the number of key extensions registry value.</value>
        public static string PeriodNumberParameterName
        {
            get
            {
                return periodNumberParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the send validation to server registry value.
        /// </summary>
        /// <value>Name of the send validation to server registry value.</value>
        public static string SendValidationToServerParameterName
        {
            get
            {
                return sendValidationToServerParameterName;
            }
        }

        /// <summary>
        /// Returns the name of the send version update to server registry value.
        /// </summary>
        /// <value>Name of the send version update to server registry value.</value>
        public static string SendVersionUpdateToServerParameterName
        {
            get
            {
                return sendVersionUpdateToServerParameterName;
            }
        }

        /// <summary>
        /// Set the type of persistent memory shall be used.
        /// </summary>
        private static PersistentEnumeration persistentMode = PersistentEnumeration.FileSystem;
        public static PersistentEnumeration PersistentMode
        {
            get
            {
                return persistentMode;
            }
            set
            {
                persistentMode = value;
            }
        }

        /// <summary>
        /// Defines whether to create or to throw an exception if the activation file does not exist.
        /// </summary>
        private static bool registrationFileMandatory = true;
        public static bool RegistrationFileMandatory
        {
            get
            {
                return registrationFileMandatory;
            }
            set
            {
                registrationFileMandatory = value;
            }
        }

        /// <summary>
        /// The directory path to store the registration.xml
        /// </summary>
        public static string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        /// <summary>
        /// Create a registration file on the file system, if "registrationFileMandatory" is set to false.
        /// </summary>
        [NCoverExclusions.CoverageExclude]
        public static bool CreateFileIfNotExist(string path)
        {
            // Export the file to the data path
            try
            {
                FileInfo file = new FileInfo(System.IO.Path.Combine(path, Properties.Settings.Default.RegistrationFileName));
                if (!file.Exists)
                {
                    if (!registrationFileMandatory)
                    {
                        // Create directory if required
                        if (!file.Directory.Exists)
                        {
                            file.Directory.Create();
                        }

                        // Create the file with the default value
                        FileStream stream = file.Create();
                        stream.Write(Properties.Resources.RegistrationTemplate, 0, Properties.Resources.RegistrationTemplate.Length);
                        stream.Flush();
                        stream.Close();

                        return true;
                    }
                    else
                    {
                        throw new IOException(Properties.Resources.RegistrationFileCorruptedOrMissing);
                    }
                }
                else
                {
                    return true;
                }
            }
            // In case the given path hasn't been declared inside the CS Reg configuration file
            // We also check if we have the correct rights to create the file
            // Otherwise we do raise an exception
            catch (System.Security.SecurityException)
            {
                return true;
            }
            catch (IOException)
            {
                throw;
            }
        }
        /// <summary>
        /// Write value to xml file.
        /// </summary>
        private static void XmlWriteValue(string path, string name, string value)
        {
            FileInfo registrationFile = new FileInfo(System.IO.Path.Combine(path, Properties.Settings.Default.RegistrationFileName));
            if (registrationFile.Exists)
            {
                Mutex mutex = null;
                bool mutexException = false;
                bool createdNew = false;
                try
                {
                    mutex = Mutex.OpenExisting("MutexRegistration");
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    mutexException = true;
                }
                if (mutexException)
                {
                    mutex = new Mutex(true, "MutexRegistration", out createdNew);
                }
                if (!createdNew)
                {
                    mutex.WaitOne();
                }

                try
                {
                    // First reads the whole xml document
                    // And then update the document file with any modification
                    XmlTextReader reader = new XmlTextReader(registrationFile.FullName);
                    reader.XmlResolver = null;
                    XmlDocument xmlDoc = new XmlDocument();
                    bool isLoaded = false;
                    while (!isLoaded)
                    {
                        try
                        {
                            xmlDoc.Load(reader);
                            isLoaded = true;
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(200);
                            reader.Close();
                            reader = new XmlTextReader(registrationFile.FullName);
                            reader.XmlResolver = null;
                        }
                    }
                    reader.Close();
                    XmlNode parametersNode = xmlDoc.SelectSingleNode("//parameters");
                    if (parametersNode != null)
                    {
                        XmlNode node = parametersNode.SelectSingleNode(name);
                        if (node != null)
                        {
                            node.InnerText = value;
                        }
                        else
                        {
                            XmlNode newNode = xmlDoc.CreateElement(name);
                            newNode.InnerText = value;
                            parametersNode.AppendChild(newNode);
                        }
                        XmlTextWriter writer = new XmlTextWriter(registrationFile.FullName, Encoding.UTF8);
                        xmlDoc.WriteTo(writer);
                        writer.Close();
                    }
                }
                catch (XmlException)
                {
                }
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns the value.
        /// </summary>
        private static string XmlGetValue(string path, string name, string defaultResult)
        {
            FileInfo registrationFile = new FileInfo(System.IO.Path.Combine(path, Properties.Settings.Default.RegistrationFileName));
            if (registrationFile.Exists)
            {
                try
                {
                    // First reads the whole xml document
                    XmlTextReader reader = new XmlTextReader(registrationFile.FullName);
                    reader.XmlResolver = null;
                    XmlDocument xmlDoc = new XmlDocument();
                    bool isLoaded = false;
                    while (!isLoaded)
                    {
                        try
                        {
                            xmlDoc.Load(reader);
                            isLoaded = true;
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(200);
                            reader.Close();
                            reader = new XmlTextReader(registrationFile.FullName);
                            reader.XmlResolver = null;
                        }
                    }
                    reader.Close();
                    XmlNode parametersNode = xmlDoc.SelectSingleNode("//parameters");
                    if (parametersNode != null)
                    {
                        XmlNode node = parametersNode.SelectSingleNode(name);
                        if (node != null)
                        {
                            return node.InnerText;
                        }
                    }
                }
                catch (XmlException)
                {
                }
            }
            return defaultResult;
        }

        /// <summary>
        /// Returns the parameter in the persistent memory.
        /// </summary>
        /// <param name="valueName">Parameter name.</param>
        public static string ReadValue(string valueName)
        {
            CreateFileIfNotExist(path);
            string resultCrypted = XmlGetValue(path, valueName, "");
            return cryptDecrypt(resultCrypted);
        }

        /// <summary>
        /// Write the parameter in the persistent memory.
        /// </summary>
        /// <param name="valueName">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        public static void WriteValue(string valueName, string value) 
        {
            CreateFileIfNotExist(path); 
            XmlWriteValue(path, valueName, cryptDecrypt(value)); 
        }

        /// <summary>
        /// Crypt/decrypt a string.
        /// </summary>
        /// <param name="s">String to encrypt/decrypt.</param>
        private static string cryptDecrypt(string s)
        {
            StringBuilder result = new StringBuilder();
            char[] chars = s.ToCharArray();
            foreach (char c in chars)
            {
                result.Append((char)(c ^ 'z'));
            }
            return (result.ToString());
        }
    }
}
