namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Resources {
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
    internal class SE_WPF_ModuleProtectionCurveViewResource {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SE_WPF_ModuleProtectionCurveViewResource() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View." +
                            "Resources.SE_WPF_ModuleProtectionCurveViewResource", typeof(SE_WPF_ModuleProtectionCurveViewResource).Assembly);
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
        ///   Recherche une chaîne localisée semblable à Neutre.
        /// </summary>
        internal static string CurveModule_Cable_NeutralLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_NeutralLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PE.
        /// </summary>
        internal static string CurveModule_Cable_PeLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_PeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PEN.
        /// </summary>
        internal static string CurveModule_Cable_PenLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_PenLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phase.
        /// </summary>
        internal static string CurveModule_Cable_PhLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_PhLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Taille du câble.
        /// </summary>
        internal static string CurveModule_Cable_XLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_XLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Courant (A).
        /// </summary>
        internal static string CurveModule_Cable_YLabel {
            get {
                return ResourceManager.GetString("CurveModule_Cable_YLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Câble.
        /// </summary>
        internal static string CurveModule_CableViewTitle {
            get {
                return ResourceManager.GetString("CurveModule_CableViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce type de courbe sera disponible dans une prochaine version.
        /// </summary>
        internal static string CurveModule_CurveTypeNotAvailableForThisComponent {
            get {
                return ResourceManager.GetString("CurveModule_CurveTypeNotAvailableForThisComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &amp;Courbe de câble.
        /// </summary>
        internal static string CurveModule_MenuItem_Cable {
            get {
                return ResourceManager.GetString("CurveModule_MenuItem_Cable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &amp;Courbe DDR.
        /// </summary>
        internal static string CurveModule_MenuItem_DDR {
            get {
                return ResourceManager.GetString("CurveModule_MenuItem_DDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &amp;Courbe de protection.
        /// </summary>
        internal static string CurveModule_MenuItem_Protection {
            get {
                return ResourceManager.GetString("CurveModule_MenuItem_Protection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez sélectionner.
        /// </summary>
        internal static string CurveModule_PleaseSelect {
            get {
                return ResourceManager.GetString("CurveModule_PleaseSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à cable protégé.
        /// </summary>
        internal static string CurveModule_ProtectedCable {
            get {
                return ResourceManager.GetString("CurveModule_ProtectedCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non applicable.
        /// </summary>
        internal static string CurveModule_Protection_DiscrimanationNonApplicable {
            get {
                return ResourceManager.GetString("CurveModule_Protection_DiscrimanationNonApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non applicable pour tous produit couplé avec un COM.
        /// </summary>
        internal static string CurveModule_Protection_DiscrimanationNonApplicableForCoupling {
            get {
                return ResourceManager.GetString("CurveModule_Protection_DiscrimanationNonApplicableForCoupling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non applicable pour commutateur BT/BT.
        /// </summary>
        internal static string CurveModule_Protection_DiscrimanationNonApplicableForLvLvTransformer {
            get {
                return ResourceManager.GetString("CurveModule_Protection_DiscrimanationNonApplicableForLvLvTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non applicable pour un disjoncteur déclenchant un emplacement mutuel.
        /// </summary>
        internal static string CurveModule_Protection_DiscrimanationNonApplicableForMutualisation {
            get {
                return ResourceManager.GetString("CurveModule_Protection_DiscrimanationNonApplicableForMutualisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non applicable pour système monophasé qui n&apos;est pas encore apparié avec un appareil d&apos;alimentation.
        /// </summary>
        internal static string CurveModule_Protection_DiscrimanationNonApplicableForNoneUpstreamLvProtection {
            get {
                return ResourceManager.GetString("CurveModule_Protection_DiscrimanationNonApplicableForNoneUpstreamLvProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discrimination totale.
        /// </summary>
        internal static string CurveModule_Protection_FullDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Protection_FullDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If (courant maximum supporté par le conducteur PE ou PEN).
        /// </summary>
        internal static string CurveModule_Protection_If {
            get {
                return ResourceManager.GetString("CurveModule_Protection_If", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If2min (courant de défaut mini. pour les systèmes reliés à la terre par neutre impédant ; courant de défaut à la terre pour défaut N–PE).
        /// </summary>
        internal static string CurveModule_Protection_If2min {
            get {
                return ResourceManager.GetString("CurveModule_Protection_If2min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik1 BT min (courant de défaut mini. pour les systèmes réalisés avec tout conducteur mis à la terre, n&apos;incluant pas un schéma TN-C ou Informatique) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Ik1LVmin {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik1LVmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik1 max (courant de défaut max. phase à terre) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Ik1Max {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik1Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik1 min (courant de défaut min. phase à terre) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Ik1min {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik1min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik2 max (courant de défaut max. entre deux phases isolées de la terre) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Ik2Max {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik2Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik2 min (courant de défaut min. entre phase et neutre pour les systèmes N&lt;P ; courant de défaut max. entre deux phases isolées de la terre pour tout autre système) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Ik2min {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik2min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ik3 max (courant de défaut triphasé max.) [in A].
        /// </summary>
        internal static string CurveModule_Protection_Ik3Max {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Ik3Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ISizing (courant de dimensionnement utilisé pour le choix du CB amont) [en A].
        /// </summary>
        internal static string CurveModule_Protection_ISizing {
            get {
                return ResourceManager.GetString("CurveModule_Protection_ISizing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Iz (courant maximum supporté par le câble dans l&apos;installation) [en A].
        /// </summary>
        internal static string CurveModule_Protection_Iz {
            get {
                return ResourceManager.GetString("CurveModule_Protection_Iz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discrimination partielle.
        /// </summary>
        internal static string CurveModule_Protection_LimitedDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Protection_LimitedDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de Discrimination.
        /// </summary>
        internal static string CurveModule_Protection_NoDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Protection_NoDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps [en s].
        /// </summary>
        internal static string CurveModule_Protection_XLabel {
            get {
                return ResourceManager.GetString("CurveModule_Protection_XLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Courant [en A].
        /// </summary>
        internal static string CurveModule_Protection_YLabel {
            get {
                return ResourceManager.GetString("CurveModule_Protection_YLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discrimination parfaite.
        /// </summary>
        internal static string CurveModule_Rcd_FullDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_FullDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discrimination partielle.
        /// </summary>
        internal static string CurveModule_Rcd_LimitedDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_LimitedDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de Discrimination.
        /// </summary>
        internal static string CurveModule_Rcd_NoDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_NoDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Discrimination non Applicable.
        /// </summary>
        internal static string CurveModule_Rcd_NonApplicableDiscrimination {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_NonApplicableDiscrimination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps (s).
        /// </summary>
        internal static string CurveModule_Rcd_XLabel {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_XLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Courant (A).
        /// </summary>
        internal static string CurveModule_Rcd_YLabel {
            get {
                return ResourceManager.GetString("CurveModule_Rcd_YLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvrir l&apos;aide en ligne.
        /// </summary>
        internal static string CurveModule_Title_OpenOnlineHelpTooltip {
            get {
                return ResourceManager.GetString("CurveModule_Title_OpenOnlineHelpTooltip", resourceCulture);
            }
        }
    }
}
