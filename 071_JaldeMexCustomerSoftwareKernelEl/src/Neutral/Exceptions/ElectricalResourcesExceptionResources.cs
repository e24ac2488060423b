/*
 * Looks up a message by id in this assembly's ElectricalResourcesException resources for the
 * current UI culture and fills its placeholders through Format, which returns an empty string
 * instead of throwing when placeholders and parameters don't fit.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions
{
	[Serializable]
	public sealed class ElectricalResourcesExceptionResources
	{
		private static ResourceManager resourceManagerItem = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions." + "ElectricalResourcesException", Assembly.GetExecutingAssembly());

		private ElectricalResourcesExceptionResources()
		{
		}

		public static string GetString(string id, params string[] parameters)
		{
     		return Format(resourceManagerItem.GetString(id, System.Globalization.CultureInfo.CurrentUICulture), parameters);
		}

		public static string Format(string message, params string[] parameters)
		{
			try
			{
				message = string.Format(System.Globalization.CultureInfo.CurrentCulture, message, parameters);
			}
			catch (FormatException)
			{
				// For example, "{0} and {1}" with only one parameter fails to format, so the
				// caller gets an empty string rather than an exception.
				message = string.Empty;
			}
			return message;
		}
	}
}
