namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleStartPage.View.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SE_WPF_ModuleStartPageResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SE_WPF_ModuleStartPageResource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleStartPage.View" +
                            ".Resources.SE_WPF_ModuleStartPageResource", typeof(SE_WPF_ModuleStartPageResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        internal static string btnDownloadContent {
            get {
                return ResourceManager.GetString("btnDownloadContent", resourceCulture);
            }
        }
        
        internal static string btnDownloadContentToolTip {
            get {
                return ResourceManager.GetString("btnDownloadContentToolTip", resourceCulture);
            }
        }
        
        internal static string btnVideoContent {
            get {
                return ResourceManager.GetString("btnVideoContent", resourceCulture);
            }
        }
        
        internal static string StartPage_Options_AccelerateHardware {
            get {
                return ResourceManager.GetString("StartPage_Options_AccelerateHardware", resourceCulture);
            }
        }
        
        internal static string StartPage_Options_EnableTracking {
            get {
                return ResourceManager.GetString("StartPage_Options_EnableTracking", resourceCulture);
            }
        }
        
        internal static string StartPage_Rss_CustomerSupport {
            get {
                return ResourceManager.GetString("StartPage_Rss_CustomerSupport", resourceCulture);
            }
        }
        
        internal static string StartPage_Rss_HTOLink {
            get {
                return ResourceManager.GetString("StartPage_Rss_HTOLink", resourceCulture);
            }
        }
        
        internal static string StartPage_Versions_btnDownloadContent {
            get {
                return ResourceManager.GetString("StartPage_Versions_btnDownloadContent", resourceCulture);
            }
        }
        
        internal static string StartPage_Videos_NewFeatureHeader {
            get {
                return ResourceManager.GetString("StartPage_Videos_NewFeatureHeader", resourceCulture);
            }
        }
        
        internal static string StartPage_Videos_TipsHeader {
            get {
                return ResourceManager.GetString("StartPage_Videos_TipsHeader", resourceCulture);
            }
        }
        
        internal static string StartPage_Videos_TutorialHeader {
            get {
                return ResourceManager.GetString("StartPage_Videos_TutorialHeader", resourceCulture);
            }
        }
    }
}
