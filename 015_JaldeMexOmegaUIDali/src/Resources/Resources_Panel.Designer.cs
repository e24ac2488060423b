namespace JaldeMex.Omega.UI.Dali.Resources {
    
    /// <summary>
    ///   Strongly typed access to the DALI panel's strings (Resources_Panel.resx).
    /// </summary>
    public class Resources_Panel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources_Panel() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.UI.Dali.Resources.Resources_Panel", typeof(Resources_Panel).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string errSaving {
            get {
                return ResourceManager.GetString("errSaving", Culture);
            }
        }
        
        public static string errTitleError {
            get {
                return ResourceManager.GetString("errTitleError", Culture);
            }
        }
    }
}
