using System.Collections.Generic;

namespace JaldeMex.Kernel.ExportNeutralFile.Resources
{
	/// <summary>
	/// Class used to collect constants of the Rapsodie dictionary
	/// </summary>
    internal static class ExportNeutralFileRapsodieDictionary
	{
        #region Internal Fields

        /// <summary>
        /// Counts dictionary columns; it has no link to the size of CharacteristicColumns, which
        /// holds ten entries.
        /// </summary>
        internal const int RAPSODIE_COLUMNS_COUNT = 4;
        internal const string PRODUCT_ID_SUFFIX = "PG";
        internal const string PRODUCT_SEED_TYPE = "RAPSODY";
        internal const string PART_SUFFIX = "PRT_";

        /// <summary>
        /// Most entries start with PART_SUFFIX, but the two "CDE_" entries do not, so code that
        /// filters columns by that prefix misses them.
        /// </summary>
        internal static readonly List<string> CharacteristicColumns = new List<string>() { "PRT_CDECL", "PRT_DIFF", "PRT_INST", "PRT_CAL", "PRT_PERFO", "PRT_NBPPP", "PRT_TCDE", "PRT_REF", "CDE_CAL", "CDE_NBP" };

        #endregion
	}
}
