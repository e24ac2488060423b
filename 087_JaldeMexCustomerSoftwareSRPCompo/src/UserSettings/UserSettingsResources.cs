namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;
    using System.Configuration;
    using log4net;

    /// <summary>
    /// Represents UserSettingsResources. 
    /// It contains methods for Settings operations.
    /// </summary>
    //T is the type of Settings Object
    public abstract class UserSettingsResources<T> where T:IEcodialSettings {
        
        /// <summary>
        /// Instance of Logger
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the application configuration path of the application path.
        /// </summary>
        public static string ApplicationConfigurationPath {
            get {
                var company = null as string;
                var product = null as string;
                var version = null as string;
                foreach (var attribute in Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly())) {
                    if (attribute.GetType() == typeof(AssemblyCompanyAttribute)) {
                        company = ((AssemblyCompanyAttribute)attribute).Company;
                    }
                    if (attribute.GetType() == typeof(AssemblyProductAttribute)) {
                        product = ((AssemblyProductAttribute)attribute).Product;
                    }
                    if (attribute.GetType() == typeof(AssemblyVersionAttribute)) {
                        version = ((AssemblyVersionAttribute)attribute).Version;
                    }
                }

                // Falls back to the assembly's own version when no version attribute is found, so
                // each version keeps its own settings folder.
                if (string.IsNullOrEmpty(version)) {
                    version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }

                // Company, product and version each add a level only when present, for example
                // LocalApplicationData\Company\Product\1.2.0.0.
                var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (!string.IsNullOrEmpty(company)) {
                    appDataFolder = Path.Combine(appDataFolder, company);
                }
                if (!string.IsNullOrEmpty(product)) {
                    appDataFolder = Path.Combine(appDataFolder, product);
                }
                if (!string.IsNullOrEmpty(version)) {
                    appDataFolder = Path.Combine(appDataFolder, version);
                }

                // With any appSettings present, the folder gets one more level named by
                // Registration.ApplicationId; with none, settings go to the current directory
                // instead of the per-user folder.
                if (ConfigurationManager.AppSettings.Count > 0) {
                    appDataFolder = Path.Combine(appDataFolder, ConfigurationManager.AppSettings["Registration.ApplicationId"]);
                } else {
                    // if not working with EcodialRegistrationKernel
                    appDataFolder = "./";
                }
                return appDataFolder;
            }
        }

        /// <summary>
        /// The configuration file location.
        /// </summary>
        private readonly string configurationFilePath;
        
		/// <summary>
		/// The settings item.
		/// </summary>
        private T settingsItem;
        
        /// <summary>
        /// Gets or sets the settings item.
        /// </summary>
        /// <value>
        /// The settings item.
        /// </value>
        protected T Settings
        {
			get {return settingsItem;}
			set {settingsItem = value;}
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettingsResources{T}"/> class. 
        /// </summary>
        /// <param name="configurationFileName">Name of the Configuration File.</param>
        protected UserSettingsResources(string configurationFileName) {
            // The folder is always resolved through the IEcodialSettings instantiation, so every
            // settings type shares one folder whatever T is.
            var configurationFileFolder = UserSettingsResources<IEcodialSettings>.ApplicationConfigurationPath;
            //Creating Directory if doesn't exist
            if (!Directory.Exists(configurationFileFolder)) {
                Directory.CreateDirectory(configurationFileFolder);
            }
            configurationFilePath = System.IO.Path.Combine(configurationFileFolder, configurationFileName);
            // T must have a public parameterless constructor; otherwise GetConstructor returns
            // null and this line throws. The new instance stays in place when no file exists.
            this.Settings = (T)typeof(T).GetConstructor(new Type[] { }).Invoke(new object[] { });
            Load();
        }

        /// <summary>
        /// Loads  user settings file.
        /// </summary>
         private void Load() {
            if (File.Exists(configurationFilePath)) {
                MemoryStream memoryStream = null;
                using (FileStream fileStream = File.Open(configurationFilePath, FileMode.Open)) {
                    memoryStream = new MemoryStream();
                    memoryStream.SetLength(fileStream.Length);
                    // The file is read once straight into the stream's buffer, so its length must
                    // fit in an int; the position stays at zero, ready for deserializing.
                    fileStream.Read(memoryStream.GetBuffer(), 0, (int)fileStream.Length);
                    memoryStream.Flush();
                }
                if (memoryStream != null) {
                    // Keeps the defaults made in the constructor so a damaged file leaves the
                    // object usable.
                    T fallback = this.settingsItem;
                    //EcoX5 does not exit, the error handling follow is Reset Settings (i.e cache of controls)  by deleting existing file.  
                    try {
                        XmlSerializer deserializer = new XmlSerializer(typeof(T));
                        this.settingsItem = (T)deserializer.Deserialize(memoryStream);
                    } catch (Exception ex) {
                        log.Error(ex, ex);
                        // A file that fails to deserialize is deleted, so the next start begins
                        // from defaults instead of failing again.
                        File.Delete(configurationFilePath);
                        this.settingsItem = fallback;
                    } 
                    finally {
                        memoryStream.Close();
                    }
                }
            } 
        }

        /// <summary>
        /// It Saves User Settings File
        /// </summary>
        public void Save() {
            // The writer overwrites any existing file; the folder was created in the constructor.
            using (TextWriter writer = new StreamWriter(configurationFilePath)) {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(writer, settingsItem);
                writer.Flush();
                writer.Close();
            }
        }

    }
}
