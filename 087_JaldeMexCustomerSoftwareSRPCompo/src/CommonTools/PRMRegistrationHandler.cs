using System.Net.NetworkInformation;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools
{
	/// <summary>
	/// Helpers of the registration (activation) flow.
	/// </summary>
	public class PRMRegistrationHandler
	{
		/// <summary>
		/// Whether a network connection is up, so that the registration can be done online.
		/// </summary>
		public static bool IsInternetAvailable()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}
	}
}
