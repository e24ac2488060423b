using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Contains all dat necessary for the graphycal presentation
    /// </summary>
    public class StartPageViewModel2 : StartPageViewModel
    {
        object presenterDataContext;
        bool isTrackingEnabled, allowTrackingModification, isHardwareAccelerated;
        BackgroundWorker _backgroundWorker;
        ObservableCollection<LocalizedVersion> _versions;
        ObservableCollection<Video> _tutorialVideos;
        ObservableCollection<Video> _newFeatures;
        ObservableCollection<Video> _howToVideos;

        #region Properties

        public DelegateCommand<object> AppDownloadVersionDelegate { get; private set; }

        public DelegateCommand<object> LaunchVideo { get; private set; } 

        /// <summary>
        /// The setter forwards the new value to the presenter, so it needs InitOptions to have set
        /// the presenter first; only the getter is safe before that.
        /// </summary>
        public bool IsTrackingEnabled
        {
            get
            {
                return isTrackingEnabled;
            }
            set
            {
                isTrackingEnabled = value;
                this.EnableTracking(value);
            }
        }

        /// <summary>
        /// Like tracking, the setter casts the stored presenter and forwards the value, so it needs
        /// InitOptions to have run first.
        /// </summary>
        public bool IsHardwareAccelerated 
        { 
            get
            {
                return isHardwareAccelerated;
            }
            set
            {
                isHardwareAccelerated = value;
                ((SE_WPF_ModuleStartPagePresenter)presenterDataContext).IsHardwareAccelerated = value;
            }
        }
        /// <summary>
        /// Only this flag raises its own change notification; the two options above are announced
        /// once by InitOptions instead.
        /// </summary>
        public bool AllowTrackingModification
        {
            get
            {
                return allowTrackingModification;
            }
            set
            {
                allowTrackingModification = value;
                this.OnPropertyChanged("AllowTrackingModification");
            }
        }

        public ObservableCollection<LocalizedVersion> Versions
        {
            get { return _versions; }
            set { _versions = value; }
        }

        public ObservableCollection<Video> TutorialVideos
        {
            get { return _tutorialVideos; }
            set { _tutorialVideos = value; }
        }

        public ObservableCollection<Video> NewFeatures
        {
            get { return _newFeatures; }
            set { _newFeatures = value; }
        }

        public ObservableCollection<Video> HowToVideos
        {
            get { return _howToVideos; }
            set { _howToVideos = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageViewModel2"/> class.
        /// </summary>
        /// <param name="service">The service.</param>
        public StartPageViewModel2(IActivationService service)
            : base(service)
        {
            this.AppDownloadVersionDelegate = new DelegateCommand<object>(this.AppDownloadVersion, this.CanDownload);
            this.InitializeBackgroundWorker();
        }

        [CLSCompliant(false)]
        public StartPageViewModel2(RegistrationViewModel registrationViewModel, LiveUpdateViewModel liveUpdateViewModel) : base(registrationViewModel, liveUpdateViewModel)
        {
            this.AppDownloadVersionDelegate = new DelegateCommand<object>(this.AppDownloadVersion, this.CanDownload);
            this.InitializeBackgroundWorker();
        }
        #endregion

        #region Private members

        /// <summary>
        /// The four collections are created here and never replaced, so the view binds to the same
        /// instances that the completed worker later fills.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            this._versions = new ObservableCollection<LocalizedVersion>();
            this._howToVideos = new ObservableCollection<Video>();
            this._newFeatures = new ObservableCollection<Video>();
            this._tutorialVideos = new ObservableCollection<Video>();

            this._backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this._backgroundWorker.DoWork += this.BackgroundWorker_DoWork;
            this._backgroundWorker.RunWorkerCompleted += this.BackgroundWorker_RunWorkerCompleted;
        }

        #endregion

        #region Public

        /// <summary>
        /// Inits the options.
        /// </summary>
        /// <param name="enabletracking">if set to <c>true</c> [enabletracking].</param>
        /// <param name="dataContext">The data context.</param>
        public void InitOptions(bool enabletracking, bool enableHardwareAcceleration, object dataContext)
        {
            // Fields are set directly rather than through the properties, so the presenter is not
            // called back with the values it has just supplied.
            this.presenterDataContext = dataContext;
            this.isTrackingEnabled = enabletracking;
            this.isHardwareAccelerated = enableHardwareAcceleration;
            this.LoadWebsiteUrl();
            
            this.OnPropertyChanged("IsTrackingEnabled");
            this.OnPropertyChanged("IsHardwareAccelerated");
            this.AllowTrackingModification = ((SE_WPF_ModuleStartPagePresenter)dataContext).AllowTrackingModification;

            // Calling this again while the worker is still busy throws, so InitOptions must run
            // only once per instance.
            this._backgroundWorker.RunWorkerAsync();
        }

        #endregion

        #region private methods
        /// <summary>
        /// Load WebsiteUrl from SyndicationUri file depending on current country and language
        /// </summary>
        private void LoadWebsiteUrl()
        {
            var doc = new XmlDocument();
            // With no resolver, the parameters file cannot pull in external entities or a DTD.
            doc.XmlResolver = null;

            doc.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

            // Determine current country
            
            string country = ConfigurationManager.AppSettings["Application.Country"];

            // The country from the configuration is pasted into the XPath as it is, so a value
            // holding a quote would break the query.
            var node = doc.SelectSingleNode("Datas/News/Country[@Code='" + country + "']");

            if (node == null)
            {
                // use default country!
                var defaultCountry = doc.DocumentElement.Attributes["DefaultCountry"].InnerText;
                // The root's DefaultCountry attribute is read without a check; if it is absent, or
                // names no Country node, this method throws.
                node = doc.SelectSingleNode("Datas/News/Country[@Code='" + defaultCountry + "']");
            }

            var website = node.SelectSingleNode("Website");

            if (website != null)
            {
                this.WebSiteUrl = website.InnerText;
                return;
            }

            // Used when the chosen country has no Website element.
            this.WebSiteUrl = "http://www.vendor.example";
        }

        private void EnableTracking(bool enableTracking)
        {
            ((SE_WPF_ModuleStartPagePresenter)presenterDataContext).EnableTracking(enableTracking);
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="errorDetails">The error details.</param>
        private static void ShowMessage(string errorDetails)
        {
            var dia = new DialogInformationExt
            {
                Title = "RDA_MessageBoxTitle".GetStringFromKey(GuiController.GuiResourceManager),
                Instruction = errorDetails,
                Icon = DialogIcon.Information
            };
            dia.AddButtonItem(new DialogButtonItem
            { Caption = "RDA_MessageBoxOk".GetStringFromKey(GuiController.GuiResourceManager), Result = DialogButtonResult.Ok });
            MessageDialogBox.ShowDialog(dia);
        }

        /// <summary>
        /// Background worker: Do the update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so it only builds a ResultContext; the bound collections
            // are filled in the completed handler on the UI thread.
            e.Result = this.UpdateVideoAndVersionInformation();
        }

        /// <summary>
        /// Background worker has been completed 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On an error or a null result the lists stay empty, but the change notifications
            // below are still raised.
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    var result = e.Result as ResultContext;

                    if (result != null)
                    {
                        foreach (var video in result.Videos)
                        {
                            // Videos whose category matches none of the three cases are dropped.
                            switch (video.Category)
                            {
                                case VideoCategory.HowTo:
                                    this._howToVideos.Add(video);
                                    break;
                                case VideoCategory.Tutorial:
                                    this._tutorialVideos.Add(video);
                                    break;
                                case VideoCategory.NewFeatures:
                                    this._newFeatures.Add(video);
                                    break;
                            }
                        }

                        if (result.Versions != null)
                        foreach (var localizedVersion in result.Versions)
                        {
                            this._versions.Add(localizedVersion);
                        }
                    }
                }
            }

            this.OnPropertyChanged("Versions");
            this.OnPropertyChanged("TutorialVideos");
            this.OnPropertyChanged("NewFeatures");
            this.OnPropertyChanged("HowToVideos");
        }

        /// <summary>
        /// Update videos list and versions
        /// </summary>
        /// <returns>object that need to be updated in UI</returns>
        private ResultContext UpdateVideoAndVersionInformation()
        {
            // Any failure in reading or parsing makes the whole update return null, so one bad
            // entry hides every video and version.
            try
            {
                var document = XElement.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

                // Versions can be null; the completed handler then adds no versions.
                var result = new ResultContext
                {
                    Versions = this.LoadVersions(document),
                    Videos = this.LoadVideos(document),
                };

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }

        private List<Video> LoadVideos(XElement element)
        {
            var videos = new List<Video>();

            var items = element.Elements("EcodialVideos");

            var content = from n in items.Elements("Video")
                          select
              ChooseEntryCommand(n);

            foreach (var result in content)
            {
                if (result != null)
                {
                    // Verifies image url
                    if (string.IsNullOrEmpty(result.ImageUrl.ToString()))
                    {
                        // Set to error image
                        result.ImageUrl = new Uri("error");
                    }

                    videos.Add(result);
                }
            }

            return videos;
        }

        /// <summary>
        /// Returns null unless category, title, description, length, url and image are all present.
        /// An unknown category name or a bad URL throws instead.
        /// </summary>
        private Video ChooseEntryCommand(XElement n)
        {
            XElement category = n.Element("category");
            XElement title = n.Element("title");
            if (title != null)
            {
                XElement description = n.Element("description");
                if (description != null)
                {
                    XElement length = n.Element("length");
                    if (length != null)
                    {
                        XElement url = n.Element("url");
                        if (url != null)
                        {
                            XElement image = n.Element("image");
                            // category is checked last, but a missing category still yields null
                            // like the other elements.
                            if (image != null && category != null)
                            {
                                return
                                    new Video(
                                        (VideoCategory)
                                        Enum.Parse(typeof(VideoCategory), category.Value),
                                        title.Value, description.Value,
                                        length.Value,
                                        new Uri(url.Value), new Uri(image.Value), 0, true);
                            }
                        }
                    }
                }
            }
            return null;
        }

        private List<LocalizedVersion> LoadVersions(XElement element)
        {
            var versions = new List<LocalizedVersion>();

            var items = element.Elements("LocatizationVersion");

            // Entries without countryCode or url are filtered out; entries without a name become
            // null and are skipped below.
            var content = from n in items.Elements("Country")
                          let name = n.Attribute("name")
                          let countryCode = n.Attribute("countryCode")
                          let url = n.Attribute("url")
                          where countryCode != null && url != null
                          select name == null ? null : new LocalizedVersion(countryCode.Value, name.Value, new Uri(url.Value));

            foreach (var localizedVersion in content)
            {
                if (localizedVersion != null)
                {
                    // When version is selected, raise change on Delegate command CanDownload
                    localizedVersion.VersionSelected += this.country_OnVersionSelected;
                    versions.Add(localizedVersion);
                }
            }

            // Throws if the Application.Country setting is missing.
            var appCountryCode = ConfigurationManager.AppSettings["Application.Country"].ToUpperInvariant();
            if (appCountryCode == "INT")
            {
                // For an INT installation only the non-INT versions are kept, e.g. keys INT, FR,
                // DE give FR, DE. Like the one in the else branch, this comparison ignores
                // case.
                var items2Remove = versions.Where(x => x.Key.ToUpperInvariant() != "INT");

                if (items2Remove != null && items2Remove.Count() > 0)
                {
                    return items2Remove.ToList();
                }
            }
            else
            {
                // For any other country only the INT version is offered.
                var items2Remove = versions.Where(x => x.Key.ToUpperInvariant() == "INT");

                if (items2Remove != null && items2Remove.Count() > 0)
                {
                    return items2Remove.ToList();
                }
            }
                  

            // When no version matches the rule, null is returned.
            return null;
        }

        private void country_OnVersionSelected(object sender, EventArgs e)
        {
            this.AppDownloadVersionDelegate.RaiseCanExecuteChanged();
        }

        #region Commands

        public void AppDownloadVersion(object arg)
        {
            var item = this.Versions.FirstOrDefault(x => x.IsSelected);

            // Opens the first selected version. CanDownload enables the command only when exactly
            // one version is selected.
            if (item != null && item.Url.ToString().Length > 0)
            {
                //we download the version selected
                this.OpenInBrowser(item.Url);
            }
        }

        public void OpenInBrowser(string url)
        {
            try
            {
                Uri uri;
                // Strings that cannot form a URI are ignored without any message.
                if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                {
                    this.OpenInBrowser(uri);
                }
            }
            catch (Exception exception)
            {
                ShowMessage(exception.Message);
            }
        }

        private void OpenInBrowser(Uri url)
        {
            try
            {
                // Hands the URI to the shell, which opens it with the default browser. Any failure
                // is shown in a dialog rather than thrown.
                Process.Start(new ProcessStartInfo(url.ToString()) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Enabled only when exactly one version is selected; each version's selection change
        /// re-evaluates this through RaiseCanExecuteChanged.
        /// </summary>
        public bool CanDownload(object arg)
        {
            if (this.Versions != null)
            {
                return this.Versions.Count(x => x.IsSelected) == 1;
            }

            return false;
        }

        #endregion

        #endregion
    }
}
