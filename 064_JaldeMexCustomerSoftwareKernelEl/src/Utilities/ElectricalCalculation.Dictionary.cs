namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities 
{
	using System;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Resources;
	using JaldeMex.CustomerSoftware.Kernel.Notifying;

	/// <summary>
	/// Singleton accessor for the neutral dictionary resources, created once when the type is first
	/// used.
	/// </summary>
	[Serializable]
	public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
	{
		/// <summary>
		///		Static instance item.
		/// </summary>
		private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

		/// <summary>
		///		Prevent external instantiation.
		/// </summary>
		protected NeutralDictionaryAccessor()
		{
			// Initialize dictionary.
			(base.Dictionary) = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Dictionary", Assembly.GetExecutingAssembly());
			(base.ParentRegulationAreaDictionaryAccessor) = null;
		}

		/// <summary>
		///		Returns the single instance.
		/// </summary>
		public static NeutralDictionaryAccessor Instance
		{
			// Always returns the same instance, so every caller shares one resource manager.
			get
			{
				return NeutralDictionaryAccessor.instanceItem;
			}
		}
	}
}
