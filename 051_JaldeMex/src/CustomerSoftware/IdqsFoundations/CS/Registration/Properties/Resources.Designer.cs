namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration.Properties {
    using System.IO;
    
    /// <summary>
    /// Resources of the registration: its messages and the template of a new registration file.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The registration file is corrupted or missing.
        /// </summary>
        internal static string RegistrationFileCorruptedOrMissing {
            get {
                return ResourceManager.GetString("RegistrationFileCorruptedOrMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The content of a new registration file: an empty parameter list.
        /// </summary>
        internal static byte[] RegistrationTemplate {
            get {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration.Properties.RegistrationTemplate.xml"))
                using (MemoryStream buffer = new MemoryStream()) {
                    stream.CopyTo(buffer);
                    return buffer.ToArray();
                }
            }
        }
    }
}
