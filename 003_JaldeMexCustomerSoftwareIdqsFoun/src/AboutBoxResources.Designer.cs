namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class AboutBoxResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AboutBoxResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit.AboutBoxResources", typeof(AboutBoxResources).Assembly);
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
        ///   Looks up a localized string similar to Copyright © JaldeMex. All rights reserved.
        /// </summary>
        internal static string lblCopyright {
            get {
                return ResourceManager.GetString("lblCopyright", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processor
        /// </summary>
        internal static string Processor {
            get {
                return ResourceManager.GetString("Processor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operating system
        /// </summary>
        internal static string OperatingSystem {
            get {
                return ResourceManager.GetString("OperatingSystem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows version
        /// </summary>
        internal static string WindowsVersion {
            get {
                return ResourceManager.GetString("WindowsVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Build number
        /// </summary>
        internal static string BuildNumber {
            get {
                return ResourceManager.GetString("BuildNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service pack
        /// </summary>
        internal static string ServicePack {
            get {
                return ResourceManager.GetString("ServicePack", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total memory (MB)
        /// </summary>
        internal static string TotalMemory {
            get {
                return ResourceManager.GetString("TotalMemory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Free memory (MB)
        /// </summary>
        internal static string FreeMemory {
            get {
                return ResourceManager.GetString("FreeMemory", resourceCulture);
            }
        }
    }
}
