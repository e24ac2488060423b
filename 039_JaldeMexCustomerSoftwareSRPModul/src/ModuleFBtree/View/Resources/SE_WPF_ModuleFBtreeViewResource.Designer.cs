namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Resources {
    /// <summary>
    ///   Une classe de ressources fortement typées destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SE_WPF_ModuleFBtreeViewResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SE_WPF_ModuleFBtreeViewResource() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager (mise en cache) utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Re" +
                            "sources.SE_WPF_ModuleFBtreeViewResource", typeof(SE_WPF_ModuleFBtreeViewResource).Assembly);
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Breaker.
        /// </summary>
        internal static string Breaker_GroupLabel {
            get {
                return ResourceManager.GetString("Breaker_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DistributionBoard.
        /// </summary>
        internal static string BtsDistribution_GroupLabel {
            get {
                return ResourceManager.GetString("BtsDistribution_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LightingPanel.
        /// </summary>
        internal static string BtsLighting_GroupLabel {
            get {
                return ResourceManager.GetString("BtsLighting_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GenericGroup.
        /// </summary>
        internal static string BtsLink_GroupLabel {
            get {
                return ResourceManager.GetString("BtsLink_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BusBar.
        /// </summary>
        internal static string Busbar_GroupLabel {
            get {
                return ResourceManager.GetString("Busbar_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        internal static string button_cancel {
            get {
                return ResourceManager.GetString("button_cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reset.
        /// </summary>
        internal static string button_reset {
            get {
                return ResourceManager.GetString("button_reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validate.
        /// </summary>
        internal static string button_validate {
            get {
                return ResourceManager.GetString("button_validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à N.
        /// </summary>
        internal static string CableNeutralResult_GroupLabel {
            get {
                return ResourceManager.GetString("CableNeutralResult_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PEN.
        /// </summary>
        internal static string CablePENResult_GroupLabel {
            get {
                return ResourceManager.GetString("CablePENResult_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PE.
        /// </summary>
        internal static string CablePEResult_GroupLabel {
            get {
                return ResourceManager.GetString("CablePEResult_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phase.
        /// </summary>
        internal static string CablePhaseResult_GroupLabel {
            get {
                return ResourceManager.GetString("CablePhaseResult_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alternate Solution Catalog.
        /// </summary>
        internal static string CheckBox_AlternateSolutionCatalog {
            get {
                return ResourceManager.GetString("CheckBox_AlternateSolutionCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Full Catalog.
        /// </summary>
        internal static string CheckBox_FullCatalog {
            get {
                return ResourceManager.GetString("CheckBox_FullCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contactor.
        /// </summary>
        internal static string Contactor_GroupLabel {
            get {
                return ResourceManager.GetString("Contactor_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Protection.
        /// </summary>
        internal static string DDR_GroupLabel {
            get {
                return ResourceManager.GetString("DDR_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fuse.
        /// </summary>
        internal static string Fuse_GroupLabel {
            get {
                return ResourceManager.GetString("Fuse_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manual Product Selection.
        /// </summary>
        internal static string Header_ManualProductSectionTitle {
            get {
                return ResourceManager.GetString("Header_ManualProductSectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manual Selection.
        /// </summary>
        internal static string Header_ManualSelectionSectionTitle {
            get {
                return ResourceManager.GetString("Header_ManualSelectionSectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Motor Selection.
        /// </summary>
        internal static string Header_MotorSelectionSectionTitle {
            get {
                return ResourceManager.GetString("Header_MotorSelectionSectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Protection.
        /// </summary>
        internal static string RCD_GroupLabel {
            get {
                return ResourceManager.GetString("RCD_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Soft Starter.
        /// </summary>
        internal static string SoftStarter_GroupLabel {
            get {
                return ResourceManager.GetString("SoftStarter_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Switch.
        /// </summary>
        internal static string Switch_GroupLabel {
            get {
                return ResourceManager.GetString("Switch_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Protection.
        /// </summary>
        internal static string ThermalRelay_GroupLabel {
            get {
                return ResourceManager.GetString("ThermalRelay_GroupLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose Alternate Choice.
        /// </summary>
        internal static string Tree_ChooseAlternateChoice {
            get {
                return ResourceManager.GetString("Tree_ChooseAlternateChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select Contactor.
        /// </summary>
        internal static string Tree_ChooseContactorManualChoice {
            get {
                return ResourceManager.GetString("Tree_ChooseContactorManualChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose Manual Choice.
        /// </summary>
        internal static string Tree_ChooseManualChoice {
            get {
                return ResourceManager.GetString("Tree_ChooseManualChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose Manual Choice by model.
        /// </summary>
        internal static string Tree_ChooseManualChoiceInCatalog {
            get {
                return ResourceManager.GetString("Tree_ChooseManualChoiceInCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Method of Installation.
        /// </summary>
        internal static string Tree_ChooseMethodOfInstallation {
            get {
                return ResourceManager.GetString("Tree_ChooseMethodOfInstallation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose Alternate Choice.
        /// </summary>
        internal static string Tree_ChooseRcdAlternateChoice {
            get {
                return ResourceManager.GetString("Tree_ChooseRcdAlternateChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose Manual Choice.
        /// </summary>
        internal static string Tree_ChooseRcdManualChoice {
            get {
                return ResourceManager.GetString("Tree_ChooseRcdManualChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coherence Mode.
        /// </summary>
        internal static string Tree_CoherenceMode {
            get {
                return ResourceManager.GetString("Tree_CoherenceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General.
        /// </summary>
        internal static string Tree_GeneralProperties {
            get {
                return ResourceManager.GetString("Tree_GeneralProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Motor wizard.
        /// </summary>
        internal static string Tree_LaunchMotorWizard {
            get {
                return ResourceManager.GetString("Tree_LaunchMotorWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LEP.
        /// </summary>
        internal static string Tree_LepChoice {
            get {
                return ResourceManager.GetString("Tree_LepChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Asynchronous Motor.
        /// </summary>
        internal static string Tree_NetAsynchronousMotor {
            get {
                return ResourceManager.GetString("Tree_NetAsynchronousMotor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bts.
        /// </summary>
        internal static string Tree_NetBts {
            get {
                return ResourceManager.GetString("Tree_NetBts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BtsDistribution.
        /// </summary>
        internal static string Tree_NetBtsDistribution {
            get {
                return ResourceManager.GetString("Tree_NetBtsDistribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lighting.
        /// </summary>
        internal static string Tree_NetBtsLighting {
            get {
                return ResourceManager.GetString("Tree_NetBtsLighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BusBar.
        /// </summary>
        internal static string Tree_NetBusbar {
            get {
                return ResourceManager.GetString("Tree_NetBusbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cable.
        /// </summary>
        internal static string Tree_NetCable {
            get {
                return ResourceManager.GetString("Tree_NetCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Capacitor.
        /// </summary>
        internal static string Tree_NetCapacitor {
            get {
                return ResourceManager.GetString("Tree_NetCapacitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CircuitBreaker.
        /// </summary>
        internal static string Tree_NetCircuitBreaker {
            get {
                return ResourceManager.GetString("Tree_NetCircuitBreaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FuseCombinationUnit.
        /// </summary>
        internal static string Tree_NetFuseCombinationUnit {
            get {
                return ResourceManager.GetString("Tree_NetFuseCombinationUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lighting.
        /// </summary>
        internal static string Tree_NetLighting {
            get {
                return ResourceManager.GetString("Tree_NetLighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Load.
        /// </summary>
        internal static string Tree_NetLoad {
            get {
                return ResourceManager.GetString("Tree_NetLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LVNetworkFeeder.
        /// </summary>
        internal static string Tree_NetLvNetworkFeeder {
            get {
                return ResourceManager.GetString("Tree_NetLvNetworkFeeder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LVPowerTransformer.
        /// </summary>
        internal static string Tree_NetLVPowerTransformer {
            get {
                return ResourceManager.GetString("Tree_NetLVPowerTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LVSwitchboard.
        /// </summary>
        internal static string Tree_NetLVSwitchboard {
            get {
                return ResourceManager.GetString("Tree_NetLVSwitchboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MVCable.
        /// </summary>
        internal static string Tree_NetMVCable {
            get {
                return ResourceManager.GetString("Tree_NetMVCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MVProtection.
        /// </summary>
        internal static string Tree_NetMVProtection {
            get {
                return ResourceManager.GetString("Tree_NetMVProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MVSwitchgear.
        /// </summary>
        internal static string Tree_NetMVSwitchgear {
            get {
                return ResourceManager.GetString("Tree_NetMVSwitchgear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PowerTransformer.
        /// </summary>
        internal static string Tree_NetPowerTransformer {
            get {
                return ResourceManager.GetString("Tree_NetPowerTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Socket.
        /// </summary>
        internal static string Tree_NetSocket {
            get {
                return ResourceManager.GetString("Tree_NetSocket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source.
        /// </summary>
        internal static string Tree_NetSource {
            get {
                return ResourceManager.GetString("Tree_NetSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Switch.
        /// </summary>
        internal static string Tree_NetSwitch {
            get {
                return ResourceManager.GetString("Tree_NetSwitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Synchronous Generator.
        /// </summary>
        internal static string Tree_NetSynchronousGenerator {
            get {
                return ResourceManager.GetString("Tree_NetSynchronousGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ups.
        /// </summary>
        internal static string Tree_NetUps {
            get {
                return ResourceManager.GetString("Tree_NetUps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Speed Drive.
        /// </summary>
        internal static string Tree_NetVariableSpeedDrive {
            get {
                return ResourceManager.GetString("Tree_NetVariableSpeedDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Protection.
        /// </summary>
        internal static string Tree_NoProtection {
            get {
                return ResourceManager.GetString("Tree_NoProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Open online help.
        /// </summary>
        internal static string Tree_OpenOnlineHelpTooltip {
            get {
                return ResourceManager.GetString("Tree_OpenOnlineHelpTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Selection.
        /// </summary>
        internal static string Tree_PleaseSelect {
            get {
                return ResourceManager.GetString("Tree_PleaseSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Results.
        /// </summary>
        internal static string Tree_PropertyRcdResults {
            get {
                return ResourceManager.GetString("Tree_PropertyRcdResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Results.
        /// </summary>
        internal static string Tree_PropertyResults {
            get {
                return ResourceManager.GetString("Tree_PropertyResults", resourceCulture);
            }
        }
    }
}
