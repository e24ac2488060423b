/*
 * Builds the SplashContext objects used at startup. The abstract base constructor reads the app
 * name, version and slogan from app settings and loads the shared splash resource dictionary once.
 * Subclasses then choose which activation service each context receives and which of its generated
 * view models are stored with ActivationServices. PaceSplashContextFactory uses the default
 * activation service. PrmSplashContextFactory asks its registration handler whether the user is
 * registered, returns a context built with the suppress_registration token, and resets the
 * ActivationServices state before returning.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.XamlSplashScreen;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Tools
{
    internal abstract class SplashContextFactory
    {
        protected string ApplicationName;
        protected string ApplicationVersion;
        protected string ApplicationSlogan;
        /// <summary>
        /// Null when the loaded resource is not a ResourceDictionary; the Pace factory checks for
        /// this and then returns no context.
        /// </summary>
        protected readonly ResourceDictionary SplashDictionary;

        internal abstract SplashContext CreateSplashContext();

        /// <summary>
        /// Runs before any subclass constructor body, so the settings and dictionary are ready
        /// before CreateSplashContext can be called.
        /// </summary>
        internal SplashContextFactory()
        {
            SetApplicationInformation();
            var loadComponent = Application.LoadComponent(new Uri("/JaldeMex.SRP.SplashScreen;component/Resource/CommonResources.xaml", UriKind.RelativeOrAbsolute));
            SplashDictionary = loadComponent as ResourceDictionary;
        }

        private void SetApplicationInformation()
        {
            ApplicationName = ConfigurationManager.AppSettings["Application.Name"];
            // The version and the country are joined by a newline after a "V " prefix.
            ApplicationVersion = "V " + ConfigurationManager.AppSettings["Application.Version"] + Environment.NewLine + ConfigurationManager.AppSettings["Application.Country"];
            ApplicationSlogan = ConfigurationManager.AppSettings["Slogan"];
        }

        /// <summary>
        /// Stores both generated view models from one context; the Prm unregistered path instead
        /// stores each from a different context.
        /// </summary>
        protected void StoreActivationModels(SplashContext splashContext)
        {
            ActivationServices.Instance.StoreLiveUpdateViewModel(splashContext.GeneratedLiveUpdateViewModel);
            ActivationServices.Instance.StoreRegistrationViewModel(splashContext.GeneratedRegistrationViewModel);
        }

        /// <summary>
        /// Every context gets the same settings strings, icon brush and flags; only the two
        /// services differ.
        /// </summary>
        protected SplashContext CreateSplashContextObject(IdqsFoundations.CS.Registration.IActivationService activationService, Pace.LiveUpdate.ILiveUpdateService liveUpdateService)
        {
            var splashContext = new SplashContext(ApplicationName, ApplicationVersion, ApplicationSlogan, true, (DrawingBrush)SplashDictionary["SEShapeSoftwareIcon"], null, activationService, liveUpdateService);
            return splashContext;
        }
    }


    internal class PaceSplashContextFactory : SplashContextFactory
    {
        internal override SplashContext CreateSplashContext()
        {
            SplashContext splashContext = null;

            // Without a resource dictionary no context is built, and the method returns null.
            if (SplashDictionary != null)
            {
                var activationService = ActivationServices.Instance.GetActivationService();
                var liveUpdateService = ActivationServices.Instance.GetLiveUpdateService();

                splashContext = CreateSplashContextObject(activationService, liveUpdateService);
                StoreActivationModels(splashContext);
            }

            return splashContext;
        }
    }

    internal class PrmSplashContextFactory : SplashContextFactory
    {
        private readonly PRMRegistrationHandler _registrationHandler;

        internal PrmSplashContextFactory(PRMRegistrationHandler prmRegistrationHandler) : base()
        {
            _registrationHandler = prmRegistrationHandler;
        }

        internal override SplashContext CreateSplashContext()
        {
            IdqsFoundations.CS.Registration.IActivationService activationService = null;
            SplashContext splashContext = null;
            var liveUpdateService = ActivationServices.Instance.GetLiveUpdateService();

            // Unregistered: the context built for a null-token activation service supplies only
            // the live-update view model. After a reset, a second context built with the
            // suppress_registration token supplies the registration view model and is the one
            // returned.
            if (!_registrationHandler.IsUserRegistered())
            {
                activationService = ActivationServices.Instance.GetActivationService(null);

                if (SplashDictionary != null)
                {
                    splashContext = CreateSplashContextObject(activationService, liveUpdateService);
                    ActivationServices.Instance.StoreLiveUpdateViewModel(splashContext.GeneratedLiveUpdateViewModel);
                }

                // Resets the ActivationServices state before the service for the second token is
                // requested.
                ActivationServices.Instance.ResetActivationService();
                activationService = ActivationServices.Instance.GetActivationService("suppress_registration");

                splashContext = CreateSplashContextObject(activationService, liveUpdateService);
                ActivationServices.Instance.StoreRegistrationViewModel(splashContext.GeneratedRegistrationViewModel);
            }
            else
            {
                // Registered: one context built with the suppress_registration token supplies both
                // view models.
                activationService = ActivationServices.Instance.GetActivationService("suppress_registration");
                splashContext = CreateSplashContextObject(activationService, liveUpdateService);
                StoreActivationModels(splashContext);
            }
            // Resets on both paths after the returned context has captured its activation service.
            ActivationServices.Instance.ResetActivationService();
            return splashContext;
        }
    }
}
