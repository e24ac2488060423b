using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BrazilCenelec.Utilities
{
	/// <summary>
	/// Implement the utility to translate the dictionary's keys in the localized text associated.
	/// </summary>
	[Serializable]
	public class BrazilCenelecDictionaryAccessor : EuropeCenelecDictionaryAccessor
	{
	    private static readonly BrazilCenelecDictionaryAccessor instanceItem = new BrazilCenelecDictionaryAccessor();

	    protected BrazilCenelecDictionaryAccessor()
		{
			// Uses the EuropeCenelec resource set, so Brazil shares the European texts unless the
			// parent chain differs.
			Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Dictionary", Assembly.GetExecutingAssembly());
			ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
		}

	    /// <summary>
		/// Gets the instance of BrazilCenelecDictionaryAccessor
		/// </summary>
		public static new BrazilCenelecDictionaryAccessor Instance
		{
			get
			{
				return instanceItem;
			}
		}

	}
}
