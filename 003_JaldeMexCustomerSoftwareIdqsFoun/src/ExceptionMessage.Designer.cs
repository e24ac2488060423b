namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class ExceptionMessage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ExceptionMessage() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit.ExceptionMessage", typeof(ExceptionMessage).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A license already exists for this culture.
        /// </summary>
        internal static string LicenseAlreadyExists {
            get {
                return ResourceManager.GetString("LicenseAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A specific clause already exists for this region.
        /// </summary>
        internal static string ClauseAlreadyExists {
            get {
                return ResourceManager.GetString("ClauseAlreadyExists", resourceCulture);
            }
        }
    }
}
