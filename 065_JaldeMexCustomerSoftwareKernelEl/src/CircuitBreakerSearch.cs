using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System.Linq;
using System.Data;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    public sealed class CircuitBreakerSearch
    {
        private static CircuitBreakerSearch circuitBreakerSearchItem = new CircuitBreakerSearch();

        /// <summary>
        /// Removing the handler before adding it keeps a single subscription, so one database open
        /// never clears the caches twice.
        /// </summary>
        private CircuitBreakerSearch()
        {
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= new EventHandler(RegulationAreaChanged);
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += new EventHandler(RegulationAreaChanged);
        }

        /// <summary>
        /// Gets the circuit breaker search.
        /// </summary>
        /// <value>The circuit breaker search.</value>
        public static CircuitBreakerSearch CircuitBreakerSearcher
        {
            get
            {
                return circuitBreakerSearchItem;
            }
        }

        /// <summary>
        /// Drops every cache so each property reloads from the newly opened database on its next
        /// read.
        /// </summary>
        private static void RegulationAreaChanged(object source, EventArgs e)
        {
            thermalProtectionItems = null;
            breakerRangeItems = null;
            thermalFixedTripUniTRatings = null;
            normalizedTripUnitRatings = null;
        }

        /// <summary>
        /// All caches are static and null until first read; a null value means "load on demand".
        /// </summary>
        private static DataTable thermalProtectionItems = null;
        private static DataTable breakerRangeItems = null;
        private static List<double> thermalFixedTripUniTRatings = null;
        private static List<double> normalizedTripUnitRatings = null;

        /// <summary>
        /// Gets the thermal fixed trip uni T ratings.
        /// </summary>
        /// <value>The thermal fixed trip uni T ratings.</value>
        public static List<double> ThermalFixedTripUniTRatings
        {
            get
            {
                if (thermalFixedTripUniTRatings == null)
                {
                    GenerateThermalFixedTripUniTRatingsList();
                }

                return thermalFixedTripUniTRatings;
            }
        }

        /// <summary>
        /// Keeps only ratings whose trip unit has thermal protection and whose rating equals its
        /// minimum setting, that is a fixed thermal trip unit; distinct removes duplicates.
        /// </summary>
        private static void GenerateThermalFixedTripUniTRatingsList()
        {
            string query = "select\r\n" +
                            "distinct(Rating)\r\n" +
                            "from CBTripUnit\r\n" +
                            "where\r\n" +
                            "NoThermalProtection=0\r\n" +
                            "and Rating=SettingMin";

            DataTable t = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
            thermalFixedTripUniTRatings = t.Select().ToList<DataRow>().ConvertAll<double>(DatarowToDouble);
        }

        /// <summary>
        /// Reads the first column as a double; a database NULL or a non-double column type makes
        /// the cast throw.
        /// </summary>
        private static double DatarowToDouble(DataRow row)
        {
            return (double)row[0];
        }

        /// <summary>
        /// Gets the normalized trip unit ratings.
        /// </summary>
        /// <value>The normalized trip unit ratings.</value>
        public static List<double> NormalizedTripUnitRatings
        {
            get
            {
                if (normalizedTripUnitRatings == null)
                {
                    GetNormalizedTripUnitFromDB();
                }

                return normalizedTripUnitRatings;
            }
        }

        /// <summary>
        /// Gets the breaker range items.
        /// </summary>
        /// <value>The breaker range items.</value>
        public static DataTable BreakerRangeItems
        {
            get
            {
                if (breakerRangeItems == null)
                {
                    GenerateBreakerRangeDatatable();
                }

                return breakerRangeItems;
            }
        }

        /// <summary>
        /// Only current ranges are loaded (Old = 0); columns are aliased with a BREAKERRANGE_
        /// prefix that callers select by.
        /// </summary>
        private static void GenerateBreakerRangeDatatable()
        {
            string query = @"select 
CBBreakerRangeId AS BREAKERRANGE_RangeId,
Range AS BREAKERRANGE_Range,
SettingMin AS BREAKERRANGE_SettingMin,
RatingMax AS BREAKERRANGE_RatingMax,
Old AS BREAKERRANGE_Old,
MarketingOrder AS BREAKERRANGE_MarketingOrder,
MLVSIncomer AS BREAKERRANGE_MLVSIncomer,
MLVSFeeder AS BREAKERRANGE_MLVSFeeder,
DSIncomer AS BREAKERRANGE_DSIncomer,
DSFeeder AS BREAKERRANGE_DSFeeder,
BTSFeeder AS BREAKERRANGE_BTSFeeder,
ApplicationFlags AS ApplicationFlags
from
CBBreakerRange AS BREAKERRANGE
where
BREAKERRANGE.Old = 0
";

            // Disposes a table still held before replacing it; after a database open the field is
            // already null, so nothing is disposed then.
            if (breakerRangeItems != null)
            {
                breakerRangeItems.Dispose();
            }

            breakerRangeItems = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
        }

        /// <summary>
        /// Gets the thermal protection items.
        /// </summary>
        /// <value>The thermal protection items.</value>
        public static DataTable ThermalProtectionItems
        {
            get
            {
                if (thermalProtectionItems == null)
                {
                    GenerateThermalProtectionDatatable();
                }

                return thermalProtectionItems;
            }
        }

        /// <summary>
        /// Loads only the four thermal setting types (Ir and I0, relative and absolute) with their
        /// thirty value columns.
        /// </summary>
        private static void GenerateThermalProtectionDatatable()
        {
            string query = @"select 
CBBreakerId AS  DEVICESETTING_BreakerId,
CBTripUnitId AS DEVICESETTING_TripUnitId,
SettingType AS DEVICESETTING_SettingType,
SettingValueType AS DEVICESETTING_SettingValueType,
Value1 AS DEVICESETTING_Value1,
Value2 AS DEVICESETTING_Value2,
Value3 AS DEVICESETTING_Value3,
Value4 AS DEVICESETTING_Value4,
Value5 AS DEVICESETTING_Value5,
Value6 AS DEVICESETTING_Value6,
Value7 AS DEVICESETTING_Value7,
Value8 AS DEVICESETTING_Value8,
Value9 AS DEVICESETTING_Value9,
Value10 AS DEVICESETTING_Value10,
Value11 AS DEVICESETTING_Value11,
Value12 AS DEVICESETTING_Value12,
Value13 AS DEVICESETTING_Value13,
Value14 AS DEVICESETTING_Value14,
Value15 AS DEVICESETTING_Value15,
Value16 AS DEVICESETTING_Value16,
Value17 AS DEVICESETTING_Value17,
Value18 AS DEVICESETTING_Value18,
Value19 AS DEVICESETTING_Value19,
Value20 AS DEVICESETTING_Value20,
Value21 AS DEVICESETTING_Value21,
Value22 AS DEVICESETTING_Value22,
Value23 AS DEVICESETTING_Value23,
Value24 AS DEVICESETTING_Value24,
Value25 AS DEVICESETTING_Value25,
Value26 AS DEVICESETTING_Value26,
Value27 AS DEVICESETTING_Value27,
Value28 AS DEVICESETTING_Value28,
Value29 AS DEVICESETTING_Value29,
Value30 AS DEVICESETTING_Value30
FROM
	DeviceSetting AS DEVICESETTING
WHERE 
 (
	DEVICESETTING.SettingType =""Ir-rel"" OR 
	DEVICESETTING.SettingType =""Ir-abs"" OR
	DEVICESETTING.SettingType =""I0-rel"" OR
	DEVICESETTING.SettingType =""I0-abs"" 
 ) ";

            thermalProtectionItems = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
        }

        /// <summary>
        /// Rows come back in no stated order, so callers should not rely on the list being sorted.
        /// </summary>
        private static void GetNormalizedTripUnitFromDB()
        {
            string query = @"select 
NormalizedRating
FROM NormalizedTripUnitRating
";

            DataTable t = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
            normalizedTripUnitRatings = t.Select().ToList<DataRow>().ConvertAll<double>(DatarowToDouble);
        }
    }
}
