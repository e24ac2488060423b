namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Resources
{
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
    internal class SE_WPF_ModuleNetworkDefinitionViewResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SE_WPF_ModuleNetworkDefinitionViewResource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Resources.SE_WPF_ModuleNetworkDefinitionViewResource", typeof(SE_WPF_ModuleNetworkDefinitionViewResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à BTS.
        /// </summary>
        internal static string NwkDefinition_TitleBTS {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleBTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Câble BT.
        /// </summary>
        internal static string NwkDefinition_TitleCableBT {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleCableBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réseau électrique.
        /// </summary>
        internal static string NwkDefinition_TitleElectricalNetwork {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleElectricalNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Caractéristiques de charges.
        /// </summary>
        internal static string NwkDefinition_TitleLoadFeatures {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleLoadFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choix appareillages de coupure, protection combinés.
        /// </summary>
        internal static string NwkDefinition_TitleNetFuseCombinationUnitChoice {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleNetFuseCombinationUnitChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préférences.
        /// </summary>
        internal static string NwkDefinition_TitlePreference {
            get {
                return ResourceManager.GetString("NwkDefinition_TitlePreference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choix Appareillage de protection.
        /// </summary>
        internal static string NwkDefinition_TitleSwichgearChoice {
            get {
                return ResourceManager.GetString("NwkDefinition_TitleSwichgearChoice", resourceCulture);
            }
        }
    }
}
