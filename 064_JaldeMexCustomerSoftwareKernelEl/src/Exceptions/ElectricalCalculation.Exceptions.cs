namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Exceptions 
{
	using System;
	using System.Resources;
	using System.Reflection;
	using System.Globalization;
	using System.Security.Permissions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;

	[Serializable]
	public sealed class ElectricalCalculationExceptionResources
	{
		/// <summary>
		/// 为 Microsoft 的 FxCop 保留
		/// </summary>
		private ElectricalCalculationExceptionResources()
		{
		}

		#region Localization
		/// <summary>
		/// The message table is loaded from this assembly's embedded resources and is shared by all
		/// callers.
		/// </summary>
		private static ResourceManager resourceManagerItem = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Exceptions.ElectricalCalculationException", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Gets formatted text of message resource of this class
		/// </summary>
		/// <param name="id">message id of message</param>
		/// <param name="parameters">parameters to be filled into message</param>
		/// <returns>formatted text of message resource of specific culture</returns>
		public static string GetString(string id, params string[] parameters)
		{
			// The lookup uses the current UI culture of the calling thread, so the language of the
			// message follows that thread.
			return ElectricalResourcesExceptionResources.Format(resourceManagerItem.GetString(id, CultureInfo.CurrentUICulture), parameters);
		}	
		#endregion
	}
}
