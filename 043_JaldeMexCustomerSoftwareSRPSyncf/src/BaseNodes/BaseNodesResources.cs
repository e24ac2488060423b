namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes {
    /// <summary>
    /// The texts and icons of the nodes' action and notification bars (BaseNodesResources.resx).
    /// </summary>
    internal class BaseNodesResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal BaseNodesResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.BaseNodesResources", typeof(BaseNodesResources).Assembly);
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

        internal static string ToolTip_CBOpen {
            get {
                return ResourceManager.GetString("ToolTip_CBOpen", resourceCulture);
            }
        }

        internal static string ToolTip_CBClosed {
            get {
                return ResourceManager.GetString("ToolTip_CBClosed", resourceCulture);
            }
        }

        internal static string ToolTip_LockedSolution {
            get {
                return ResourceManager.GetString("ToolTip_LockedSolution", resourceCulture);
            }
        }

        internal static string ToolTip_LockedDDRSolution {
            get {
                return ResourceManager.GetString("ToolTip_LockedDDRSolution", resourceCulture);
            }
        }

        internal static string ToolTip_SolutionWarning {
            get {
                return ResourceManager.GetString("ToolTip_SolutionWarning", resourceCulture);
            }
        }

        internal static string ToolTip_SolutionError {
            get {
                return ResourceManager.GetString("ToolTip_SolutionError", resourceCulture);
            }
        }

        internal static string ToolTip_DescriminationWarning {
            get {
                return ResourceManager.GetString("ToolTip_DescriminationWarning", resourceCulture);
            }
        }

        internal static string ToolTip_LinkShown {
            get {
                return ResourceManager.GetString("ToolTip_LinkShown", resourceCulture);
            }
        }

        internal static string ToolTip_LinkHidden {
            get {
                return ResourceManager.GetString("ToolTip_LinkHidden", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap InterOn {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("InterOn", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap InterOff {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("InterOff", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap CloseCadenas {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("CloseCadenas", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Empty {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Empty", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Warning {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Warning", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Error {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Error", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Help {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Help", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap VisibleCable {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("VisibleCable", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap HiddenCable {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("HiddenCable", resourceCulture);
            }
        }
    }
}
