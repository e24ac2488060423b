using System.Configuration;
using System.Net.NetworkInformation;
using System.Text.Json;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools
{
	/// <summary>
	/// Helpers of the registration (activation) flow.
	/// </summary>
	public class PRMRegistrationHandler
	{
		/// <summary>
		/// Key of the signed-in user's registration in the application's local user data.
		/// </summary>
		private const string RegistrationKey = "PRMRegistration";

		/// <summary>
		/// Whether a network connection is up, so that the registration can be done online.
		/// </summary>
		public static bool IsInternetAvailable()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// The sign-in page the login window opens (setting PRM.OAuthConnectUrl).
		/// </summary>
		public string OAuthConnectUrl
		{
			get { return ConfigurationManager.AppSettings["PRM.OAuthConnectUrl"]; }
		}

		/// <summary>
		/// The address that answers the signed-in user's details (setting PRM.OAuthUserUrl).
		/// </summary>
		public string OAuthUserUrl
		{
			get { return ConfigurationManager.AppSettings["PRM.OAuthUserUrl"]; }
		}

		/// <summary>
		/// Whether a user's registration is stored on this machine.
		/// </summary>
		public bool IsUserRegistered()
		{
			return UserData.GetApplicationData(true, false, false).ContainsKey(RegistrationKey);
		}

		/// <summary>
		/// Stores the user's details, as the user address answered them, as this machine's
		/// registration, and returns the user's name.
		/// </summary>
		public string StoreRegistration(string json)
		{
			string userName;
			using (JsonDocument user = JsonDocument.Parse(json))
			{
				JsonElement name;
				userName = user.RootElement.TryGetProperty("name", out name) ? name.GetString() : string.Empty;
			}
			UserData.GetApplicationData(true, false, false).Store(RegistrationKey, json, true, true);
			return userName;
		}
	}
}
