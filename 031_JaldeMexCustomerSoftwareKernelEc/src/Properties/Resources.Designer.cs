namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Busbar {0}.
        /// </summary>
        internal static string DefaultBusbarName {
            get {
                return ResourceManager.GetString("DefaultBusbarName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable {0}.
        /// </summary>
        internal static string DefaultCableName {
            get {
                return ResourceManager.GetString("DefaultCableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Circuit breaker {0}.
        /// </summary>
        internal static string DefaultCircuitBreakerName {
            get {
                return ResourceManager.GetString("DefaultCircuitBreakerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HV source {0}.
        /// </summary>
        internal static string DefaultHVSourceName {
            get {
                return ResourceManager.GetString("DefaultHVSourceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load {0}.
        /// </summary>
        internal static string DefaultLoadName {
            get {
                return ResourceManager.GetString("DefaultLoadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MV protection {0}.
        /// </summary>
        internal static string DefaultMVProtectionName {
            get {
                return ResourceManager.GetString("DefaultMVProtectionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MV switchgear {0}.
        /// </summary>
        internal static string DefaultMVSwitchGear {
            get {
                return ResourceManager.GetString("DefaultMVSwitchGear", resourceCulture);
            }
        }
    }
}
