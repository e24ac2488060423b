using System;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Pace.LiveUpdate;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Framework;

namespace JaldeMex.CustomerSoftware.SRP.XamlSplashScreen
{
    #region SplashContext
    /// <summary>
    /// Passes every argument to SplashScreenViewModel unchanged, giving this assembly a concrete
    /// context type that WindowSplash can bind to and observe.
    /// </summary>
    public class SplashContext : SplashScreenViewModel
    {
        public SplashContext(string applicationName, string version, string slogan, bool progressBarVisible,
                             DrawingBrush brush, Action<Version, Version> changedVersionAction,
                             IActivationService activationService, 
                             ILiveUpdateService liveUpdateService) :
            base(applicationName, version, slogan, progressBarVisible, brush, changedVersionAction,
                 activationService, liveUpdateService)
        {
        }
    }
    #endregion
}
