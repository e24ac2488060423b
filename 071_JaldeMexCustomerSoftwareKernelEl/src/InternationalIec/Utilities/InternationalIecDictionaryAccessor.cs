using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities
{
	/// <summary>
	/// Implement the utility to translate the dictionary's keys in the localized text associated.
	/// </summary>
	[Serializable]
	public class InternationalIecDictionaryAccessor : NeutralDictionaryAccessor
	{
	    /// <summary>
	    /// Single shared instance, created once when the type is first used; the constructor is
	    /// protected, so callers go through Instance.
	    /// </summary>
	    private static readonly InternationalIecDictionaryAccessor instanceItem = new InternationalIecDictionaryAccessor();

	    protected InternationalIecDictionaryAccessor()
		{
			// Keys not found in this resource set can be looked up in the neutral dictionary set
			// as the parent on the next line.
			Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Dictionary", Assembly.GetExecutingAssembly());
			ParentRegulationAreaDictionaryAccessor = Neutral.Utilities.NeutralDictionaryAccessor.Instance;
		}

	    /// <summary>
		/// Gets the instance of InternationalIecDictionaryAccessor
		/// </summary>
		public static InternationalIecDictionaryAccessor Instance
		{
			get
			{
				return instanceItem;
			}
		}

	}
}
