using System.Globalization;
using System.Resources;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools
{
	/// <summary>
	/// Looks up localized strings by key.
	/// </summary>
	public static class SeLocExtension
	{
		/// <summary>
		/// The string of the key in the UI culture, from the given resources.
		/// </summary>
		public static string GetStringFromKey( this string key, ResourceManager resourceManager )
		{
			return resourceManager.GetString( key, CultureInfo.CurrentUICulture );
		}

		/// <summary>
		/// The string of the key in the UI culture, from these resources.
		/// </summary>
		public static string GetStringFromKey( this ResourceManager resourceManager, string key )
		{
			return GetStringFromKey( key, resourceManager );
		}
	}
}
