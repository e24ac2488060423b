using System;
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
        }

        public RegistrationViewModel RegistrationViewModel { get; private set; }

        /// <summary>Null when the application has no live update service.</summary>
        public LiveUpdateViewModel LiveUpdateViewModel { get; private set; }

        public string WebSiteUrl
        {
            get { return webSiteUrl; }
            set { webSiteUrl = value; OnPropertyChanged("WebSiteUrl"); }
        }
    }
}
