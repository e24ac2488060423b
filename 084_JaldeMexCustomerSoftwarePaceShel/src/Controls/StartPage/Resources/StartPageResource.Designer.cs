namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StartPageResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StartPageResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources" +
                            ".StartPageResource", typeof(StartPageResource).Assembly);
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
        
        internal static string btnActivate {
            get {
                return ResourceManager.GetString("btnActivate", resourceCulture);
            }
        }
        
        internal static string btnAllCorporateNews {
            get {
                return ResourceManager.GetString("btnAllCorporateNews", resourceCulture);
            }
        }
        
        internal static string btnBack {
            get {
                return ResourceManager.GetString("btnBack", resourceCulture);
            }
        }
        
        internal static string btnClose {
            get {
                return ResourceManager.GetString("btnClose", resourceCulture);
            }
        }
        
        internal static string btnCloseToolTip {
            get {
                return ResourceManager.GetString("btnCloseToolTip", resourceCulture);
            }
        }
        
        internal static string btnContactSupport {
            get {
                return ResourceManager.GetString("btnContactSupport", resourceCulture);
            }
        }
        
        internal static string btnCreateProject {
            get {
                return ResourceManager.GetString("btnCreateProject", resourceCulture);
            }
        }
        
        internal static string btnDownloadUpdate {
            get {
                return ResourceManager.GetString("btnDownloadUpdate", resourceCulture);
            }
        }
        
        internal static string btnImprovementProgram {
            get {
                return ResourceManager.GetString("btnImprovementProgram", resourceCulture);
            }
        }
        
        internal static string btnInstallUpdate {
            get {
                return ResourceManager.GetString("btnInstallUpdate", resourceCulture);
            }
        }
        
        internal static string btnLicenseAgreement {
            get {
                return ResourceManager.GetString("btnLicenseAgreement", resourceCulture);
            }
        }
        
        internal static string btnNotValidateKey {
            get {
                return ResourceManager.GetString("btnNotValidateKey", resourceCulture);
            }
        }
        
        internal static string btnOpenProject {
            get {
                return ResourceManager.GetString("btnOpenProject", resourceCulture);
            }
        }
        
        internal static string btnRegisterNow {
            get {
                return ResourceManager.GetString("btnRegisterNow", resourceCulture);
            }
        }
        
        internal static string btnRegistrationPrint {
            get {
                return ResourceManager.GetString("btnRegistrationPrint", resourceCulture);
            }
        }
        
        internal static string btnRegistrationPrintCaption {
            get {
                return ResourceManager.GetString("btnRegistrationPrintCaption", resourceCulture);
            }
        }
        
        internal static string btnRegistrationSave {
            get {
                return ResourceManager.GetString("btnRegistrationSave", resourceCulture);
            }
        }
        
        internal static string btnRegistrationSaveCaption {
            get {
                return ResourceManager.GetString("btnRegistrationSaveCaption", resourceCulture);
            }
        }
        
        internal static string btnSystemInformations {
            get {
                return ResourceManager.GetString("btnSystemInformations", resourceCulture);
            }
        }
        
        internal static string btnTechnicalInformations {
            get {
                return ResourceManager.GetString("btnTechnicalInformations", resourceCulture);
            }
        }
        
        internal static string btnValidateKey {
            get {
                return ResourceManager.GetString("btnValidateKey", resourceCulture);
            }
        }
        
        internal static string btnWhyRegister {
            get {
                return ResourceManager.GetString("btnWhyRegister", resourceCulture);
            }
        }
        
        internal static string cbxAcceptImprovementProgramText {
            get {
                return ResourceManager.GetString("cbxAcceptImprovementProgramText", resourceCulture);
            }
        }
        
        internal static string dlgWhyRegisterContent {
            get {
                return ResourceManager.GetString("dlgWhyRegisterContent", resourceCulture);
            }
        }
        
        internal static string dlgWhyRegisterQuestion {
            get {
                return ResourceManager.GetString("dlgWhyRegisterQuestion", resourceCulture);
            }
        }
        
        internal static string dlgWhyRegisterTitle {
            get {
                return ResourceManager.GetString("dlgWhyRegisterTitle", resourceCulture);
            }
        }
        
        internal static string DownloadUpdateToolTip {
            get {
                return ResourceManager.GetString("DownloadUpdateToolTip", resourceCulture);
            }
        }
        
        internal static string EnterActivationKeyToolTip {
            get {
                return ResourceManager.GetString("EnterActivationKeyToolTip", resourceCulture);
            }
        }
        
        internal static string hdrDescription {
            get {
                return ResourceManager.GetString("hdrDescription", resourceCulture);
            }
        }
        
        internal static string hdrDownloadUpdate {
            get {
                return ResourceManager.GetString("hdrDownloadUpdate", resourceCulture);
            }
        }
        
        internal static string hdrEnterActivationKey {
            get {
                return ResourceManager.GetString("hdrEnterActivationKey", resourceCulture);
            }
        }
        
        internal static string hdrInstallUpdate {
            get {
                return ResourceManager.GetString("hdrInstallUpdate", resourceCulture);
            }
        }
        
        internal static string hdrLatestNews {
            get {
                return ResourceManager.GetString("hdrLatestNews", resourceCulture);
            }
        }
        
        internal static string hdrLicenseAgreement {
            get {
                return ResourceManager.GetString("hdrLicenseAgreement", resourceCulture);
            }
        }
        
        internal static string hdrName {
            get {
                return ResourceManager.GetString("hdrName", resourceCulture);
            }
        }
        
        internal static string hdrNotValidateKey {
            get {
                return ResourceManager.GetString("hdrNotValidateKey", resourceCulture);
            }
        }
        
        internal static string hdrSpecificClause {
            get {
                return ResourceManager.GetString("hdrSpecificClause", resourceCulture);
            }
        }
        
        internal static string hdrValidateKey {
            get {
                return ResourceManager.GetString("hdrValidateKey", resourceCulture);
            }
        }
        
        internal static string hdrVersion {
            get {
                return ResourceManager.GetString("hdrVersion", resourceCulture);
            }
        }
        
        internal static string InstallUpdateToolTip {
            get {
                return ResourceManager.GetString("InstallUpdateToolTip", resourceCulture);
            }
        }
        
        internal static string lblAdditionalLink {
            get {
                return ResourceManager.GetString("lblAdditionalLink", resourceCulture);
            }
        }
        
        internal static string lblApplicationCode {
            get {
                return ResourceManager.GetString("lblApplicationCode", resourceCulture);
            }
        }
        
        internal static string lblEnterRegistrationKey {
            get {
                return ResourceManager.GetString("lblEnterRegistrationKey", resourceCulture);
            }
        }
        
        internal static string lblHaveRegistrationKey {
            get {
                return ResourceManager.GetString("lblHaveRegistrationKey", resourceCulture);
            }
        }
        
        internal static string lblLicenseKey {
            get {
                return ResourceManager.GetString("lblLicenseKey", resourceCulture);
            }
        }
        
        internal static string lblNoRegistrationKey {
            get {
                return ResourceManager.GetString("lblNoRegistrationKey", resourceCulture);
            }
        }
        
        internal static string lblRegisterLater {
            get {
                return ResourceManager.GetString("lblRegisterLater", resourceCulture);
            }
        }
        
        internal static string lblRegisterNow {
            get {
                return ResourceManager.GetString("lblRegisterNow", resourceCulture);
            }
        }
        
        internal static string lblRegistrationForm {
            get {
                return ResourceManager.GetString("lblRegistrationForm", resourceCulture);
            }
        }
        
        internal static string lblRegistrationKeyExpired {
            get {
                return ResourceManager.GetString("lblRegistrationKeyExpired", resourceCulture);
            }
        }
        
        internal static string lblRegistrationSaveFileName {
            get {
                return ResourceManager.GetString("lblRegistrationSaveFileName", resourceCulture);
            }
        }
        
        internal static string lblRegistrationSaveFilter {
            get {
                return ResourceManager.GetString("lblRegistrationSaveFilter", resourceCulture);
            }
        }
        
        internal static string lblRegistrationSaveFilterDefault {
            get {
                return ResourceManager.GetString("lblRegistrationSaveFilterDefault", resourceCulture);
            }
        }
        
        internal static string lblJaldeMex {
            get {
                return ResourceManager.GetString("lblJaldeMex", resourceCulture);
            }
        }
        
        internal static string lblUnregistered {
            get {
                return ResourceManager.GetString("lblUnregistered", resourceCulture);
            }
        }
        
        internal static string lblUseUntilEvaluationPeriodEnd {
            get {
                return ResourceManager.GetString("lblUseUntilEvaluationPeriodEnd", resourceCulture);
            }
        }
        
        internal static string measurePrintString {
            get {
                return ResourceManager.GetString("measurePrintString", resourceCulture);
            }
        }
        
        internal static string MsgContinueTrialPeriodCounting {
            get {
                return ResourceManager.GetString("MsgContinueTrialPeriodCounting", resourceCulture);
            }
        }
        
        internal static string MsgContinueTrialPeriodDuration {
            get {
                return ResourceManager.GetString("MsgContinueTrialPeriodDuration", resourceCulture);
            }
        }
        
        internal static string MsgContinueTrialPeriodOneTime {
            get {
                return ResourceManager.GetString("MsgContinueTrialPeriodOneTime", resourceCulture);
            }
        }
        
        internal static string msgCriticalUpdateAvailableCanInstall {
            get {
                return ResourceManager.GetString("msgCriticalUpdateAvailableCanInstall", resourceCulture);
            }
        }
        
        internal static string MsgOpenFile {
            get {
                return ResourceManager.GetString("MsgOpenFile", resourceCulture);
            }
        }
        
        internal static string MsgRegisterToContinueUsingSoftware {
            get {
                return ResourceManager.GetString("MsgRegisterToContinueUsingSoftware", resourceCulture);
            }
        }
        
        internal static string msgRegistrationErrorTitle {
            get {
                return ResourceManager.GetString("msgRegistrationErrorTitle", resourceCulture);
            }
        }
        
        internal static string msgRegistrationNoConnection {
            get {
                return ResourceManager.GetString("msgRegistrationNoConnection", resourceCulture);
            }
        }
        
        internal static string msgRegistrationNoConnectionTitle {
            get {
                return ResourceManager.GetString("msgRegistrationNoConnectionTitle", resourceCulture);
            }
        }
        
        internal static string msgRegistrationPrintError {
            get {
                return ResourceManager.GetString("msgRegistrationPrintError", resourceCulture);
            }
        }
        
        internal static string msgRegistrationSaveError {
            get {
                return ResourceManager.GetString("msgRegistrationSaveError", resourceCulture);
            }
        }
        
        internal static string MsgRegistrationTrialPeriodOver {
            get {
                return ResourceManager.GetString("MsgRegistrationTrialPeriodOver", resourceCulture);
            }
        }
        
        internal static string MsgRegistrationValidityPeriodOver {
            get {
                return ResourceManager.GetString("MsgRegistrationValidityPeriodOver", resourceCulture);
            }
        }
        
        internal static string MsgTrialDuration {
            get {
                return ResourceManager.GetString("MsgTrialDuration", resourceCulture);
            }
        }
        
        internal static string MsgTrialDurationSingular {
            get {
                return ResourceManager.GetString("MsgTrialDurationSingular", resourceCulture);
            }
        }
        
        internal static string msgUpdateAvailableCanInstall {
            get {
                return ResourceManager.GetString("msgUpdateAvailableCanInstall", resourceCulture);
            }
        }
        
        internal static string msgUpdateInstallationTitle {
            get {
                return ResourceManager.GetString("msgUpdateInstallationTitle", resourceCulture);
            }
        }
        
        internal static string NotValidateKeyToolTip {
            get {
                return ResourceManager.GetString("NotValidateKeyToolTip", resourceCulture);
            }
        }
        
        internal static string rbtAbout {
            get {
                return ResourceManager.GetString("rbtAbout", resourceCulture);
            }
        }
        
        internal static string rbtAboutToolTip {
            get {
                return ResourceManager.GetString("rbtAboutToolTip", resourceCulture);
            }
        }
        
        internal static string rbtExamples {
            get {
                return ResourceManager.GetString("rbtExamples", resourceCulture);
            }
        }
        
        internal static string rbtExamplesToolTip {
            get {
                return ResourceManager.GetString("rbtExamplesToolTip", resourceCulture);
            }
        }
        
        internal static string rbtExit {
            get {
                return ResourceManager.GetString("rbtExit", resourceCulture);
            }
        }
        
        internal static string rbtExitToolTip {
            get {
                return ResourceManager.GetString("rbtExitToolTip", resourceCulture);
            }
        }
        
        internal static string rbtOptions {
            get {
                return ResourceManager.GetString("rbtOptions", resourceCulture);
            }
        }
        
        internal static string rbtOptionsToolTip {
            get {
                return ResourceManager.GetString("rbtOptionsToolTip", resourceCulture);
            }
        }
        
        internal static string rbtProjects {
            get {
                return ResourceManager.GetString("rbtProjects", resourceCulture);
            }
        }
        
        internal static string rbtProjectsToolTip {
            get {
                return ResourceManager.GetString("rbtProjectsToolTip", resourceCulture);
            }
        }
        
        internal static string rbtTutorial {
            get {
                return ResourceManager.GetString("rbtTutorial", resourceCulture);
            }
        }
        
        internal static string rbtTutorialToolTip {
            get {
                return ResourceManager.GetString("rbtTutorialToolTip", resourceCulture);
            }
        }
        
        internal static string tbkEnjoyIt {
            get {
                return ResourceManager.GetString("tbkEnjoyIt", resourceCulture);
            }
        }
        
        internal static string tbkKeyDoesntCorrespond {
            get {
                return ResourceManager.GetString("tbkKeyDoesntCorrespond", resourceCulture);
            }
        }
        
        internal static string tbkMakeSureKeyTypesCorrectly {
            get {
                return ResourceManager.GetString("tbkMakeSureKeyTypesCorrectly", resourceCulture);
            }
        }
        
        internal static string tbkRegistrationKeyNotForApplication {
            get {
                return ResourceManager.GetString("tbkRegistrationKeyNotForApplication", resourceCulture);
            }
        }
        
        internal static string tbkRegistrationKeyNotRecognized {
            get {
                return ResourceManager.GetString("tbkRegistrationKeyNotRecognized", resourceCulture);
            }
        }
        
        internal static string tbkSuccessRegistered {
            get {
                return ResourceManager.GetString("tbkSuccessRegistered", resourceCulture);
            }
        }
        
        internal static string txtCheckUpdateInProgress {
            get {
                return ResourceManager.GetString("txtCheckUpdateInProgress", resourceCulture);
            }
        }
        
        internal static string txtCriticalUpdateReadyForInstallation {
            get {
                return ResourceManager.GetString("txtCriticalUpdateReadyForInstallation", resourceCulture);
            }
        }
        
        internal static string txtDownloadUpdateInProgress {
            get {
                return ResourceManager.GetString("txtDownloadUpdateInProgress", resourceCulture);
            }
        }
        
        internal static string txtLiveUpdateAutomaticSearchSuccessiveErrorDetails {
            get {
                return ResourceManager.GetString("txtLiveUpdateAutomaticSearchSuccessiveErrorDetails", resourceCulture);
            }
        }
        
        internal static string txtLiveUpdateSearchTitle {
            get {
                return ResourceManager.GetString("txtLiveUpdateSearchTitle", resourceCulture);
            }
        }
        
        internal static string txtRecentProjects {
            get {
                return ResourceManager.GetString("txtRecentProjects", resourceCulture);
            }
        }
        
        internal static string txtUpdateAvailable {
            get {
                return ResourceManager.GetString("txtUpdateAvailable", resourceCulture);
            }
        }
        
        internal static string txtUpdateReadyForInstallation {
            get {
                return ResourceManager.GetString("txtUpdateReadyForInstallation", resourceCulture);
            }
        }
        
        internal static string urlJaldeMex {
            get {
                return ResourceManager.GetString("urlJaldeMex", resourceCulture);
            }
        }
        
        internal static string ValidateKeyToolTip {
            get {
                return ResourceManager.GetString("ValidateKeyToolTip", resourceCulture);
            }
        }
    }
}
