namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Properties {
    
    /// <summary>
    /// Settings of the IdSpec website, read from web.config (applicationSettings), else these defaults.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\IdSpecDataMigration\\UploadTemporaryFolder\\")]
        public string TemporaryUploadFolder {
            get {
                return ((string)(this["TemporaryUploadFolder"]));
            }
        }
    }
}
