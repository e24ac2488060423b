namespace JaldeMex.eConfigure.Tools.CatalogImport.Resources {
    
    /// <summary>
    ///   Strongly typed access to the catalog import tool's strings (Resources_CatalogImport.resx).
    /// </summary>
    public class Resources_CatalogImport {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources_CatalogImport() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.eConfigure.Tools.CatalogImport.Resources.Resources_CatalogImport", typeof(Resources_CatalogImport).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string btnClose {
            get {
                return ResourceManager.GetString("btnClose", resourceCulture);
            }
        }

        public static string txtWindowTitle {
            get {
                return ResourceManager.GetString("txtWindowTitle", resourceCulture);
            }
        }

        public static string txtUnknown {
            get {
                return ResourceManager.GetString("txtUnknown", resourceCulture);
            }
        }

        public static string txtCatalogSoftwareVersion {
            get {
                return ResourceManager.GetString("txtCatalogSoftwareVersion", resourceCulture);
            }
        }

        public static string txtCatalogVersionError {
            get {
                return ResourceManager.GetString("txtCatalogVersionError", resourceCulture);
            }
        }

        public static string txtNoApplicationInstalledError {
            get {
                return ResourceManager.GetString("txtNoApplicationInstalledError", resourceCulture);
            }
        }

        public static string txtSoftwareNotInstalledError {
            get {
                return ResourceManager.GetString("txtSoftwareNotInstalledError", resourceCulture);
            }
        }

        public static string txtPreparingGeneralError {
            get {
                return ResourceManager.GetString("txtPreparingGeneralError", resourceCulture);
            }
        }

        public static string txtImportingCatalog {
            get {
                return ResourceManager.GetString("txtImportingCatalog", resourceCulture);
            }
        }

        public static string txtCatalogLoaded {
            get {
                return ResourceManager.GetString("txtCatalogLoaded", resourceCulture);
            }
        }

        public static string txtCatalogImportError {
            get {
                return ResourceManager.GetString("txtCatalogImportError", resourceCulture);
            }
        }

        public static string txtImportGeneralError {
            get {
                return ResourceManager.GetString("txtImportGeneralError", resourceCulture);
            }
        }
    }
}
