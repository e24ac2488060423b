namespace JaldeMex.Omega.Services.Standalone.Resources {
    
    /// <summary>
    ///   Strongly typed access to the standalone services' strings (Resources_StandAlone.resx).
    /// </summary>
    public class Resources_StandAlone {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources_StandAlone() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Standalone.Resources.Resources_StandAlone", typeof(Resources_StandAlone).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string txtErrorUsbNoAddress {
            get {
                return ResourceManager.GetString("txtErrorUsbNoAddress", Culture);
            }
        }
        
        public static string txtErrorUsbZeroAddress {
            get {
                return ResourceManager.GetString("txtErrorUsbZeroAddress", Culture);
            }
        }
    }
}
