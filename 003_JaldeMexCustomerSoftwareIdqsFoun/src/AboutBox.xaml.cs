using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JaldeMex.CustomerSoftware.IdqsFoundations.Registration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Deployment;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Context;

using Microsoft.Win32;
using Microsoft.VisualBasic.Devices;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit
{
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>
    public partial class AboutBox
    {

        #region Events

        /// <summary>
        /// Must be set before FillEula is called; FillEula does nothing while it is null.
        /// </summary>
        public Eula eula { get; set; }

        #endregion


        #region Dependency properties


        public static readonly DependencyProperty DPListAppProperty =
           DependencyProperty.Register("DPListApp", typeof(ObservableCollection<IPackageDescriptor>),
                                       typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<IPackageDescriptor> DPListApp
        {
            get { return (ObservableCollection<IPackageDescriptor>)GetValue(DPListAppProperty); }
            private set { SetValue(DPListAppProperty, value); }
        }

        public static readonly DependencyProperty DPCopyrightProperty =
            DependencyProperty.Register("DPCopyright", typeof(String),
                                        typeof(AboutBox), new UIPropertyMetadata(""));

        public String DPCopyright
        {
            get { return (String)GetValue(DPCopyrightProperty); }
            set { SetValue(DPCopyrightProperty, value); }
        }

        #region DPOptionsInstalled

        public static readonly DependencyProperty DPOptionsInstalledProperty =
            DependencyProperty.Register("DPOptionsInstalled", typeof(ObservableCollection<String>),
                                        typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<String> DPOptionsInstalled
        {
            get { return (ObservableCollection<String>)GetValue(DPOptionsInstalledProperty); }
            private set { SetValue(DPOptionsInstalledProperty, value); }
        }

        #endregion

        #region DPLicenseAgreements

        public static readonly DependencyProperty DPLicenseAgreementsProperty =
            DependencyProperty.Register("DPLicenseAgreements", typeof(ObservableCollection<LicenseAgreement>),
                                    typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<LicenseAgreement> DPLicenseAgreements
        {
            get { return (ObservableCollection<LicenseAgreement>)GetValue(DPLicenseAgreementsProperty); }
            private set { SetValue(DPLicenseAgreementsProperty, value); }
        }

        #endregion

        #region DPSpecificClause

        public static readonly DependencyProperty DPSpecificClauseProperty =
            DependencyProperty.Register("DPSpecificClause", typeof(ObservableCollection<SpecificClause>),
                                    typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<SpecificClause> DPSpecificClause
        {
            get { return (ObservableCollection<SpecificClause>)GetValue(DPSpecificClauseProperty); }
            private set { SetValue(DPSpecificClauseProperty, value); }
        }

        #endregion

        #region DPListInfoDGElements
        public static readonly DependencyProperty DPListInfoDGElementsProperty =
            DependencyProperty.Register("DPListInfoDGElements", typeof(ObservableCollection<InfoDGElement>),
                        typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<InfoDGElement> DPListInfoDGElements
        {
            get { return (ObservableCollection<InfoDGElement>)GetValue(DPListInfoDGElementsProperty); }
            private set { SetValue(DPListInfoDGElementsProperty, value); }
        }
        #endregion

        #region DPListComponentDGElements
        public static readonly DependencyProperty DPListComponentDGElementsProperty =
            DependencyProperty.Register("DPListComponentDGElements", typeof(ObservableCollection<ComponentDGElement>),
                        typeof(AboutBox), new UIPropertyMetadata(null));

        public ObservableCollection<ComponentDGElement> DPListComponentDGElements
        {
            get { return (ObservableCollection<ComponentDGElement>)GetValue(DPListComponentDGElementsProperty); }
            private set { SetValue(DPListComponentDGElementsProperty, value); }
        }
        #endregion

        #region LicenceTabVisibility

        public static readonly DependencyProperty LicenceTabVisibilityProperty =
           DependencyProperty.Register("LicenceTabVisibility", typeof(Visibility),
                                       typeof(AboutBox), new UIPropertyMetadata(Visibility.Collapsed)); 

        public Visibility LicenceTabVisibility
        {
            get { return (Visibility)GetValue(LicenceTabVisibilityProperty); }
            set { SetValue(LicenceTabVisibilityProperty, value); }
        }

        #endregion

        public static readonly DependencyProperty LogoProperty =
            DependencyProperty.Register("Logo", typeof(ImageSource),
                                        typeof(AboutBox), new UIPropertyMetadata(null));

        public ImageSource Logo
        {
            get { return (ImageSource)GetValue(LogoProperty); }
            set { SetValue(LogoProperty, value); }
        }

        #endregion

        #region Event Handlers

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Closes the host only when this control is the direct content of a Window; inside any
            // other container the button does nothing.
            var w = Parent as Window;
            if (w != null)
                w.Close();
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Supplies the localized row labels for the system information table.
        /// </summary>
        private readonly ResourceBasedStrings manager = new ResourceBasedStrings(AboutBoxResources.ResourceManager);
        ObservableCollection<IPackageDescriptor> lstApplication;
        ObservableCollection<JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit.InfoDGElement> lstInfoElements;
        readonly ObservableCollection<ComponentDGElement> lstComponentElements;
        IRegistrationProvider registrationProvider;
        IPackageDescriptor package;

        #endregion

        #region Constructor
        public AboutBox()
        {
            InitializeComponent();
            // The system table is filled in the constructor, so the registry and memory are read
            // as soon as the control is created.
            FillSystemInformation();
            // The component list exists from construction, so AddComponent may be called before
            // InitFromContext.
            lstComponentElements = new ObservableCollection<ComponentDGElement>();
        }
        #endregion

        #region Show, Hide and refresh AboutBox
        public void SetTabLicenseVisible(bool isTabVisible)
        {
            if (isTabVisible)
                LicenceTabVisibility = Visibility.Visible;
            else
                LicenceTabVisibility = Visibility.Collapsed;
        }

        public void InitFromContext(IExecutionContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // Either service may be missing; a missing package is still added to DPListApp as a
            // null entry, but the installed options are then left unset.
            registrationProvider = (IRegistrationProvider)context.GetService(typeof(IRegistrationProvider));
            package = (IPackageDescriptor)context.GetService(typeof(IPackageDescriptor));

            lstApplication = new ObservableCollection<IPackageDescriptor>();
            DPListApp = lstApplication;

            lstApplication.Add(package);
            if (package != null)
                updateOptionsInstalled();

            DPCopyright = AboutBoxResources.lblCopyright;
        }
        #endregion

        #region Web access
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A failure to start the browser is swallowed so the About box stays open.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(zallanexLink.NavigateUri.ToString()) { UseShellExecute = true });
            }
            catch
            {
            }
        }
        #endregion

        #region Tab events
        /// <summary>Raised when the license tab is opened.</summary>
        public event EventHandler LicenseOpening;

        /// <summary>Raised when the system (technical information) tab is opened.</summary>
        public event EventHandler TechnicalInformationOpening;

        /// <summary>Raised when the improvement program terms are asked for; the about box itself has no tab for them.</summary>
        public event EventHandler ImprovementProgramOpening;

        private void tcAbout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != tcAbout)
            {
                return;
            }

            EventHandler handler = null;
            if (tcAbout.SelectedIndex == 1)
            {
                handler = LicenseOpening;
            }
            else if (tcAbout.SelectedIndex == 2)
            {
                handler = TechnicalInformationOpening;
            }

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Loading events
        private void ucAboutBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo is read from an embedded resource; if that resource name changes, the
            // stream is null and BitmapDecoder.Create throws during Loaded.
            var decoder = System.Windows.Media.Imaging.BitmapDecoder.Create(
                    System.Reflection.Assembly.
                    GetAssembly(typeof(AboutBox)).GetManifestResourceStream(
                        "JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit.LogoSE.png"),
                        System.Windows.Media.Imaging.BitmapCreateOptions.None,
                        System.Windows.Media.Imaging.BitmapCacheOption.Default);

            System.Windows.Media.Imaging.BitmapSource bitmapSource = decoder.Frames[0];
            imgLogo.Source = bitmapSource;
        }
        #endregion

        #region updateOptionsInstalled
        void updateOptionsInstalled()
        {
            var lstOptionInst = new ObservableCollection<String>();

            // Only installed features are listed, named in CurrentUICulture like the other texts
            // here.
            foreach (var feature in package.Features)
            {
                if (feature.Installed)
                {
                    var s = feature.Name[System.Globalization.CultureInfo.CurrentUICulture];
                    lstOptionInst.Add(s);
                }
            }
            DPOptionsInstalled = lstOptionInst;
        }
        #endregion


        #region Eula
        /// <summary>
        /// Fills the language and country lists from eula and preselects a language; call it again
        /// after adding licences or clauses, because it builds new collections rather than tracking
        /// eula.
        /// </summary>
        public void FillEula()
        {
            if (eula != null)
            {
                var licences = new ObservableCollection<LicenseAgreement>();
                var clauses = new ObservableCollection<SpecificClause>();
                LicenseAgreement lastAdded = null;

                // Defaults to the first licence so some agreement is always shown when none
                // matches the UI language.
                if (eula.Licenses.Count > 0)
                {
                    lastAdded = eula.Licenses[0];
                }


                foreach (LicenseAgreement l in eula.Licenses)
                {
                    // Matches on the two-letter language only, so a UI culture of fr-CA selects an
                    // fr-FR licence; if several match, the last one wins.
                    if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals(l.Culture.TwoLetterISOLanguageName))
                    {
                        lastAdded = l;
                    }
                    licences.Add(l);
                }

                foreach (SpecificClause s in eula.SpecificClauses)
                {
                    clauses.Add(s);
                }

                DPLicenseAgreements = licences;
                DPSpecificClause = clauses;

                if (lastAdded != null)
                {
                    // Setting SelectedItem raises SelectionChanged, which loads the licence into
                    // wbLicense; no country clause is preselected, so that pane stays empty until
                    // the user picks one.
                    cbxLanguage.SelectedItem = lastAdded;
                }

            }
        }
        #endregion

        #region FillSystemInformation
        void FillSystemInformation()
        {
            InfoDGElement elt;
            var computerInfo = new ComputerInfo();
            lstInfoElements = new ObservableCollection<InfoDGElement>();


            // Windows Information
            elt = new InfoDGElement();

            // Reads the name of the first processor only; throws if the key or value is missing.
            String processor;
            using (RegistryKey processorKey = Registry.LocalMachine
                        .OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0"))
                processor = processorKey.GetValue("ProcessorNameString").ToString();

            elt.Info = manager["Processor"][System.Globalization.CultureInfo.CurrentUICulture];
            // Some processors report their name with leading spaces.
            elt.Value = processor.TrimStart();
            lstInfoElements.Add(elt);

            elt = new InfoDGElement();    
            elt.Info = manager["OperatingSystem"][System.Globalization.CultureInfo.CurrentUICulture];
            elt.Value = computerInfo.OSFullName;
            lstInfoElements.Add(elt);

            // OSVersion is parsed as text; a malformed string makes the Version constructor throw.
            System.Version version = new System.Version(computerInfo.OSVersion);
            elt = new InfoDGElement();
            elt.Info = manager["WindowsVersion"][System.Globalization.CultureInfo.CurrentUICulture];
            elt.Value = version.Major.ToString(System.Globalization.CultureInfo.CurrentUICulture) + "." + version.Minor.ToString(System.Globalization.CultureInfo.CurrentUICulture);
            lstInfoElements.Add(elt);

            elt = new InfoDGElement();
            elt.Info = manager["BuildNumber"][System.Globalization.CultureInfo.CurrentUICulture];
            elt.Value = version.Build.ToString(System.Globalization.CultureInfo.CurrentUICulture);
            lstInfoElements.Add(elt);

            elt = new InfoDGElement();
            elt.Info = manager["ServicePack"][System.Globalization.CultureInfo.CurrentUICulture];
            elt.Value = Environment.OSVersion.ServicePack;
            lstInfoElements.Add(elt);

            // Machine Information
            elt = new InfoDGElement();
            elt.Info = manager["TotalMemory"][System.Globalization.CultureInfo.CurrentUICulture];
            // Bytes converted to MiB, rounded up: 8,589,934,592 bytes gives 8192.
            elt.Value = Math.Ceiling(computerInfo.TotalPhysicalMemory / (1024.0 * 1024.0)).ToString(System.Globalization.CultureInfo.CurrentUICulture);
            lstInfoElements.Add(elt);

            elt = new InfoDGElement();
            elt.Info = manager["FreeMemory"][System.Globalization.CultureInfo.CurrentUICulture];
            // Rounded up as well, so 1,048,577 free bytes shows as 2.
            elt.Value = Math.Ceiling((computerInfo.AvailablePhysicalMemory / (1024.0 * 1024.0))).ToString(System.Globalization.CultureInfo.CurrentUICulture);
            lstInfoElements.Add(elt);


            DPListInfoDGElements = lstInfoElements;
        }
        #endregion

        #region AddSystemInformation
        /// <summary>
        /// Appends a host row after the built-in rows; the label is resolved once in
        /// CurrentUICulture and does not follow later culture changes.
        /// </summary>
        public void AddSystemInfo(IGlobalObject<string> name, string value)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (value == null)
                throw new ArgumentNullException("value");

            InfoDGElement elt = new InfoDGElement();
            elt.Info = name[System.Globalization.CultureInfo.CurrentUICulture];
            elt.Value = value;
            // Adds straight to the bound collection so the grid updates at once.
            DPListInfoDGElements.Add(elt);
        }
        #endregion

        #region AddComponent
        public void AddComponent(IGlobalObject<string> name, 
                                IGlobalObject<string> description, 
                                 System.Version version)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (description == null)
                throw new ArgumentNullException("description");

            if (version == null)
                throw new ArgumentNullException("version");

            ComponentDGElement elt = new ComponentDGElement();
            elt.File = name[System.Globalization.CultureInfo.CurrentUICulture];
            elt.Description = description[System.Globalization.CultureInfo.CurrentUICulture];
            elt.Version = version.ToString();
            lstComponentElements.Add(elt);
            // Reassigning the same instance changes nothing after the first call, but the first
            // call is what binds the list to the grid.
            DPListComponentDGElements = lstComponentElements;
        }
        #endregion

        #region LicenseAgreement
        private void cbxLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LicenseAgreement license = cbxLanguage.SelectedItem as LicenseAgreement;

            // A missing file leaves the previous page displayed rather than clearing it.
            if (license != null && System.IO.File.Exists(license.License.FullName))
            {
                wbLicense.Navigate(new Uri(license.License.FullName));
            }
        }
        #endregion

        #region Specific Clauses
        private void cbxCountrySpecific_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SpecificClause clause = cbxCountrySpecific.SelectedItem as SpecificClause;
            if (clause != null && System.IO.File.Exists(clause.Clause.FullName))
            {
                // A missing clause file leaves the previous clause displayed.
                wbSpecificLicense.Navigate(new Uri(clause.Clause.FullName));
            }
        }
        #endregion

    }


    /// <summary>
    /// One row of the system information grid; the property names match the column bindings in
    /// AboutBox.xaml.
    /// </summary>
    public class InfoDGElement
    {
        public String Info { get; set; }
        public String Value { get; set; }
    }

    /// <summary>
    /// One row of the component grid; renaming File, Description or Version breaks the bindings in
    /// AboutBox.xaml.
    /// </summary>
    public class ComponentDGElement
    {
        public String File { get; set; }
        public String Description { get; set; }
        public String Version { get; set; }
    }
}
