using System;
using System.Resources;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
	[Serializable]
	public sealed class Ecodial34CompatibilityResources : ElectricalResources.Neutral.Utilities.AbstractAssemblyResources
	{
		/// <summary>
		/// Created eagerly at type load, so every caller shares one instance and one dictionary.
		/// </summary>
		private static readonly Ecodial34CompatibilityResources _instance = new Ecodial34CompatibilityResources();

		private Ecodial34CompatibilityResources()
		{
			// The base class looks texts up through this dictionary, so it must be set before any
			// lookup.
			Dictionary = Ecodial34CompatibilityDictionaryAccessor.Instance;
		}

		public static Ecodial34CompatibilityResources Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// Read on every access, so a change of the regulation area setting affects later lookups.
		/// </summary>
		protected override string RegulationArea
		{
			get
			{
				return ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting;
			}
		}
	}
}
