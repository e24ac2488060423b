namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Properties {
    
    /// <summary>
    /// Settings of the IdSpec back end, read from its .dll.config (applicationSettings), else these defaults.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\IdSpecDataMigration\\Converters\\{0}\\IdsToXml.exe")]
        public string IdSpecToXmlExecutablePath {
            get {
                return ((string)(this["IdSpecToXmlExecutablePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\IdSpecDataMigration\\Service Folder")]
        public string BaseServiceTemporaryFolderPath {
            get {
                return ((string)(this["BaseServiceTemporaryFolderPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\IdSpecDataMigration\\Download Folder")]
        public string BaseDownloadFolderPath {
            get {
                return ((string)(this["BaseDownloadFolderPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:80/IdSpecDataDownload")]
        public string BaseDownloadFolderURL {
            get {
                return ((string)(this["BaseDownloadFolderURL"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int DataStorageDuration {
            get {
                return ((int)(this["DataStorageDuration"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool KeepTemporaryFiles {
            get {
                return ((bool)(this["KeepTemporaryFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IdSpecDataProcessingQueue")]
        public string IdSpecProcessingQueueName {
            get {
                return ((string)(this["IdSpecProcessingQueueName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\IdSpecDataMigration\\Accounts.idspecdata")]
        public string DownloadAccountsManagementPath {
            get {
                return ((string)(this["DownloadAccountsManagementPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:80")]
        public string DownloadWebPageAddress {
            get {
                return ((string)(this["DownloadWebPageAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("language")]
        public string DownloadWebPageLanguageParameter {
            get {
                return ((string)(this["DownloadWebPageLanguageParameter"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string SmtpServerAddress {
            get {
                return ((string)(this["SmtpServerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int SmtpServerPort {
            get {
                return ((int)(this["SmtpServerPort"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("noreply@mailer.example")]
        public string SenderEmailAddress {
            get {
                return ((string)(this["SenderEmailAddress"]));
            }
        }
    }
}
