namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration.Properties {
    
    /// <summary>
    /// Settings of the registration: the registration file name and the registration web site
    /// addresses (this machine unless the application configuration says otherwise).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Registration.reg")]
        public string RegistrationFileName {
            get {
                return ((string)(this["RegistrationFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/Registration/Register.aspx")]
        public string RegistrationWebsitePost {
            get {
                return ((string)(this["RegistrationWebsitePost"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/Registration/Register.aspx")]
        public string RegistrationWebsiteGet {
            get {
                return ((string)(this["RegistrationWebsiteGet"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/Registration/KeyValidation.aspx")]
        public string KeyValidationWebsiteGet {
            get {
                return ((string)(this["KeyValidationWebsiteGet"]));
            }
        }
    }
}
