namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ToolsResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ToolsResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created lazily on first use; this check has no lock, so two
                // threads may each create one, and the last write is kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.ToolsResou" +
                            "rces", typeof(ToolsResources).Assembly);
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
                // While null, lookups use the current UI culture of the thread.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à To resize this element, use left or rigth arrow handles.
        /// </summary>
        internal static string ResizeTool_ToolTipHelp {
            get {
                // The help text shown while a resize handle is hovered; this returns null if the
                // key is missing from the resources.
                return ResourceManager.GetString("ResizeTool_ToolTipHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche un(e) Bitmap localisé(e) semblable à (Icône).
        /// </summary>
        internal static System.Drawing.Bitmap ZoomMinus {
            get {
                object obj = ResourceManager.GetObject("ZoomMinus", resourceCulture);
                // The cast throws if the resource under this key is not a Bitmap.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche un(e) Bitmap localisé(e) semblable à (Icône).
        /// </summary>
        internal static System.Drawing.Bitmap ZoomPlus {
            get {
                object obj = ResourceManager.GetObject("ZoomPlus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
