using System;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    #region Enum

    internal partial class ConvertEnum
	{

		/// <summary>
		/// Maps a product designation to its exchange-format code. Matching is exact and
		/// case-sensitive, so a spelling the switch lacks falls to the default.
		/// </summary>
		internal static Data.SurgeArresterDesignation ConvertSurgeArresterDesignation(string designation)
		{
			switch (designation)
			{
				// An empty designation maps to Item, the same value the default returns, so blank
				// and unknown names give the same output.
				case "": return Data.SurgeArresterDesignation.Item;
				case "iPRD65r": return Data.SurgeArresterDesignation.iPRD65r;
				case "iPRD40": return Data.SurgeArresterDesignation.iPRD40;
				case "iPRD20r": return Data.SurgeArresterDesignation.iPRD20r;
				case "iPRD20": return Data.SurgeArresterDesignation.iPRD20;
				case "iPRD8r": return Data.SurgeArresterDesignation.iPRD8r;
				case "iPRD40r": return Data.SurgeArresterDesignation.iPRD40r;
				case "iPRD8": return Data.SurgeArresterDesignation.iPRD8;
				// Designations with a space map to members without it, so "iPRD8 IT" becomes
				// iPRD8IT; a new designation with a space needs its own case.
				case "iPRD8 IT": return Data.SurgeArresterDesignation.iPRD8IT;
				case "iPRD20r IT": return Data.SurgeArresterDesignation.iPRD20rIT;
				case "iPRD40r IT": return Data.SurgeArresterDesignation.iPRD40rIT;
				case "iPRD65r IT": return Data.SurgeArresterDesignation.iPRD65rIT;
				case "iPF40r": return Data.SurgeArresterDesignation.iPF40r;
				case "iPF20": return Data.SurgeArresterDesignation.iPF20;
				case "iPF40": return Data.SurgeArresterDesignation.iPF40;
				case "iPF65": return Data.SurgeArresterDesignation.iPF65;
				case "iPF8": return Data.SurgeArresterDesignation.iPF8;
				case "iPF65r": return Data.SurgeArresterDesignation.iPF65r;
				case "iPRF1 12.5r": return Data.SurgeArresterDesignation.iPRF1125r;
				case "iQuick PRD8r": return Data.SurgeArresterDesignation.iQuickPRD8r;
				case "iQuick PRD20r": return Data.SurgeArresterDesignation.iQuickPRD20r;
				case "iQuick PRD40r": return Data.SurgeArresterDesignation.iQuickPRD40r;
				case "iQuick PF10": return Data.SurgeArresterDesignation.iQuickPF10;
				case "PRD1 Master": return Data.SurgeArresterDesignation.PRD1Master;
				case "PRD1 25r": return Data.SurgeArresterDesignation.PRD125r;
				case "PRF1 Master": return Data.SurgeArresterDesignation.PRF1Master;
				default: return Data.SurgeArresterDesignation.Item;
			}
		}

		/// <summary>
		/// Unlike the designation mapping, an unknown or null type throws NotSupportedException
		/// instead of falling back, so callers must pass one of the four listed strings.
		/// </summary>
		internal static Data.TypeOfSurgeArrester ConvertSurgeArresterType(string type)
		{
			switch (type)
			{
				case "Type23": return Data.TypeOfSurgeArrester.Type23;
				// Input uses Roman numerals ("TypeI") while the members use digits (Type1).
				case "TypeI": return Data.TypeOfSurgeArrester.Type1;
				case "TypeII": return Data.TypeOfSurgeArrester.Type2;
				case "TypeIII": return Data.TypeOfSurgeArrester.Type3;
				default: throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Only "Integrated" and "Separated" are accepted; any other value, including null or
		/// empty, throws.
		/// </summary>
		internal static Data.DisconnectorImplementation ConvertDisconnectorImplementation(string disconnector)
		{
			switch (disconnector)
			{
				case "Integrated": return Data.DisconnectorImplementation.Integrated;
				case "Separated": return Data.DisconnectorImplementation.Separated;
				default: throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Only the four listed categories are accepted; any other value, including null or empty,
		/// throws.
		/// </summary>
		internal static Data.OverVoltageRiskCategory ConvertOverVoltageRiskCategory(string riskcategory)
		{
			switch (riskcategory)
			{
				case "Low": return Data.OverVoltageRiskCategory.Low;
				case "Medium": return Data.OverVoltageRiskCategory.Medium;
                case "High": return Data.OverVoltageRiskCategory.High;
                case "Maximum": return Data.OverVoltageRiskCategory.Maximum;
				default: throw new NotSupportedException();
			}
		}
	}

    #endregion
}// end utlities
