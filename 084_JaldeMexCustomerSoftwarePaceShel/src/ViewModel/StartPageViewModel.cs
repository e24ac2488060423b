using System;
using System.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.ViewModel
{
    /// <summary>
    /// Data context of the start page: the registration state, the live update state and the web site.
    /// </summary>
    public class StartPageViewModel : ViewModelBase
    {
        private string webSiteUrl;

        public StartPageViewModel(IActivationService service)
            : this(new RegistrationViewModel(service), null)
        {
        }

        public StartPageViewModel(RegistrationViewModel registrationViewModel, LiveUpdateViewModel liveUpdateViewModel)
        {
            if (registrationViewModel == null)
            {
                throw new ArgumentNullException("registrationViewModel");
            }

            RegistrationViewModel = registrationViewModel;
            LiveUpdateViewModel = liveUpdateViewModel;
            // The news cache sits under the application's folder, as the user settings do.
            RssInformationViewModel = new RssInformationViewModel(ConfigurationManager.AppSettings["Registration.ApplicationId"]);
        }

        public RegistrationViewModel RegistrationViewModel { get; private set; }

        /// <summary>Null when the application has no live update service.</summary>
        public LiveUpdateViewModel LiveUpdateViewModel { get; private set; }

        /// <summary>The news feeds shown on the start page.</summary>
        public RssInformationViewModel RssInformationViewModel { get; private set; }

        /// <summary>The address the contact support button opens.</summary>
        public string ContactSupportUrl { get; set; }

        public string WebSiteUrl
        {
            get { return webSiteUrl; }
            set { webSiteUrl = value; OnPropertyChanged("WebSiteUrl"); }
        }
    }
}
