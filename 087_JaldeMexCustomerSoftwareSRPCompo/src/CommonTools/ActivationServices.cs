using System;
using System.Configuration;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Pace.LiveUpdate;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools
{
	/// <summary>
	/// The application's activation (licence) service, built once and shared by the splash screen,
	/// the registration and the start page, with the registration and live-update view models the
	/// splash screen generates, kept for the start page.
	/// </summary>
	public sealed class ActivationServices
	{
		private static readonly ActivationServices instance = new ActivationServices();

		private IActivationService activationService;
		private ILiveUpdateService liveUpdateService;
		private RegistrationViewModel registrationViewModel;
		private LiveUpdateViewModel liveUpdateViewModel;

		private ActivationServices()
		{
		}

		public static ActivationServices Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The shared activation service, built on first use from the registration settings.
		/// </summary>
		public IActivationService GetActivationService()
		{
			if (activationService == null)
			{
				activationService = new ActivationService(ConfigurationManager.AppSettings["Registration.ApplicationId"],
					Convert.ToInt32(ConfigurationManager.AppSettings["Registration.SecureKey"], CultureInfo.InvariantCulture),
					CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
					ConfigurationManager.AppSettings["Application.Version"]);
			}
			return activationService;
		}

		/// <summary>
		/// The shared activation service for a user signed in with the given token (null when no
		/// user is signed in). The sign-in does not stand for a licence: the service checks its
		/// licence whatever the token.
		/// </summary>
		public IActivationService GetActivationService(string token)
		{
			return GetActivationService();
		}

		/// <summary>
		/// Drops the shared activation service, so that the next request builds a new one.
		/// </summary>
		public void ResetActivationService()
		{
			activationService = null;
		}

		/// <summary>
		/// The shared live update service, built on first use for the product code and version of the
		/// shell's live update settings.
		/// </summary>
		public ILiveUpdateService GetLiveUpdateService()
		{
			if (liveUpdateService == null)
			{
				liveUpdateService = new LiveUpdateService(Settings.Default.LiveUpdateApplicationCode, Settings.Default.LiveUpdatePublishVersion);
			}
			return liveUpdateService;
		}

		public void StoreRegistrationViewModel(RegistrationViewModel viewModel)
		{
			registrationViewModel = viewModel;
		}

		public RegistrationViewModel RetrieveRegistrationViewModel()
		{
			return registrationViewModel;
		}

		public void StoreLiveUpdateViewModel(LiveUpdateViewModel viewModel)
		{
			liveUpdateViewModel = viewModel;
		}

		public LiveUpdateViewModel RetrieveLiveUpdateViewModel()
		{
			return liveUpdateViewModel;
		}
	}
}
