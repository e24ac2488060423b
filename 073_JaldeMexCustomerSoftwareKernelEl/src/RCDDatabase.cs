using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Reflection;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Sealed class that acts as a wrapper for data structures defined in the RCD database.
    /// </summary>
    public sealed class RCDDatabase
    {
        /// <summary>
        /// Per-class RCD ID lists, filled on first request and kept for the process lifetime. The
        /// field is static, so every caller shares it.
        /// </summary>
        private static Dictionary<RcdClass, List<int>> RcdList = new Dictionary<RcdClass, List<int>>();

        /// <summary>
        /// Prevents instantiation
        /// </summary>
        private RCDDatabase() { }

        /// <summary>
        /// Shortcut to singleton DataAccess object
        /// </summary>
        private static RuntimeDatabaseManager DB
        {
            get { return RuntimeDatabaseManager.KernelManager; }
        }

        /// <summary>
        /// Read all RCDs
        /// </summary>
        /// <returns>A list of all RCD devices</returns>
        public static List<DataRow> ReadAllRcds()
        {
            // Each call runs a fresh query. These table readers do no caching.
            return DB.ExecuteQueryToDataTable("SELECT * FROM Rcd", new List<IDbDataParameter>()).Select().ToList<DataRow>();
        }

        /// <summary>
        /// Read all RCD sensitivity settings
        /// </summary>
        /// <returns>A list of all sesnitivity settings</returns>
        public static List<DataRow> ReadSensitivitySettings()
        {
            return DB.ExecuteQueryToDataTable("SELECT * FROM RCDSensitivity", new List<IDbDataParameter>()).Select().ToList<DataRow>();
        }

        /// <summary>
        /// Rread all RCD solution preferences
        /// </summary>
        /// <returns>A list of all RCD solution preferences</returns>
        public static List<DataRow> ReadAllRcdSolutionPreferences()
        {
            return DB.ExecuteQueryToDataTable("SELECT * FROM RcdSolutionPreference", new List<IDbDataParameter>()).Select().ToList<DataRow>();
        }

        /// <summary>
        /// Read RCD break time settings
        /// </summary>
        /// <returns>A list of all break time settings</returns>
        public static List<DataRow> ReadBreakTimeSettings()
        {
            return DB.ExecuteQueryToDataTable("SELECT * FROM RCDTempo", new List<IDbDataParameter>()).Select().ToList<DataRow>();
        }

        /// <summary>
        /// The function will find out whether the RCD is intergated with the circuit breaker.
        /// </summary>
        /// <param name="breakerId">Circuit breaker ID</param>
        /// <param name="tripUnitId">Circuit breaker tip unit ID</param>
        /// <returns>Whether the RCD is integrated with the breaker</returns>
        public static bool IsRcdCBIntegrated(int breakerId, int tripUnitId)
        {
            bool res = false;
            MethodBase thisMethod = MethodBase.GetCurrentMethod();
            // The cache key combines this method's name with the calling method's name (stack
            // frame 1). The same arguments from different callers are therefore cached separately.
            string methodKeyName = thisMethod.Name + "." + (new StackTrace()).GetFrame(1).GetMethod().Name;
            string parameterKeySuffix = BaseCacheManager.BuildParameterKey(thisMethod.GetParameters(), breakerId, tripUnitId);
            DataTable resTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("RCDDatabase", methodKeyName, true, new string[] {parameterKeySuffix});
            // An empty cached table counts as a miss. A breaker with no RCD link is queried again
            // on every call.
            if (resTable == null || resTable.Rows.Count == 0)
            {
                // Only rows for this exact trip unit count here; the -1 rows accepted by
                // FindAllRcdIdFromBreaker do not. Parameters bind by position, so the list order
                // must match the placeholders.
                resTable = DB.ExecuteQueryToDataTable(@"SELECT RCDId FROM RcdToBreaker 
				WHERE CBBreakerId=?
				AND (CBTripUnitId=?)", new List<IDbDataParameter>() { DB.CreateDBDataParameter("BreakerId", breakerId),DB.CreateDBDataParameter("TripUnitId", tripUnitId) });
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("RCDDatabase", methodKeyName, resTable, new string[] { parameterKeySuffix });
            }
            if (resTable.Rows.Count > 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// for RCCB standalone 
        /// </summary>
        /// <param name="breakerId">Circuit breaker ID</param>
        /// <returns>Whether the breaker belongs to a range rated up to 125</returns>
        public static bool IsRcdCBForStandAlone(int breakerId)
        {
            bool res = false;
            // This result is not cached. The bound is inclusive, so a range whose ratingmax is
            // exactly 125 counts.
            DataTable resTable = DB.ExecuteQueryToDataTable(@"SELECT * from CBBreaker cb , CBBreakerRange cbr
                                    where cb.cbbreakerRangeId = cbr.cbbreakerrangeId and 
                                     cb.cbbreakerId = ? and
                                    cbr.ratingmax <= 125", new List<IDbDataParameter>() { DB.CreateDBDataParameter("BreakerId", breakerId) });
            if (resTable != null && resTable.Rows.Count > 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// The function will search all the RCD devices that can be integrated to a circuit breaker.
        /// </summary>
        /// <param name="breakerId">Circuit breaker ID</param>
        /// <param name="tripUnitId">Circuit breaker tip unit ID</param>
        /// <returns>The list of all acceptable RCD IDs</returns>
        public static List<int> FindAllRcdIdFromBreaker(int breakerId, int tripUnitId)
        {
            MethodBase thisMethod = MethodBase.GetCurrentMethod();
            string methodKeyName = (new StackTrace()).GetFrame(1).GetMethod().Name;
            string parameterKeySuffix = BaseCacheManager.BuildParameterKey(thisMethod.GetParameters(), breakerId, tripUnitId);
            DataTable resTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("RCDDatabase", methodKeyName, true, new string[] { parameterKeySuffix });
            // As above, an empty cached table is treated as a miss and triggers the query again.
            if (resTable == null || resTable.Rows.Count == 0)
            {
                // The filter for CBTripUnitId == -1 is added to return all the integrated devices or standalone rcd
                resTable = DB.ExecuteQueryToDataTable(@"SELECT RCDId FROM RcdToBreaker 
                            WHERE CBBreakerId=?
                            AND (CBTripUnitId=? or CBTripUnitId=-1)", new List<IDbDataParameter>() { DB.CreateDBDataParameter("BreakerId", breakerId), DB.CreateDBDataParameter("TripUnitId", tripUnitId) });
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("RCDDatabase", methodKeyName, resTable, new string[] { parameterKeySuffix });
            }

            // The unboxing cast needs RCDId stored as Int32. Any other numeric column type throws
            // InvalidCastException.
            return resTable.Select().ToList().Select(row => (int)row["RCDId"]).ToList();
        }

        /// <summary>
        /// The function will search all the RCD devices that can aggregate with a given transfer switch.
        /// </summary>
        /// <param name="switchId">Switch ID</param>
        /// <returns>The list of all RCDs</returns>
        public static List<int> FindAllRcdIdFromSwitch(int switchId)
        {
            MethodBase thisMethod = MethodBase.GetCurrentMethod();
            string methodKeyName = (new StackTrace()).GetFrame(1).GetMethod().Name;
            string parameterKeySuffix = BaseCacheManager.BuildParameterKey(thisMethod.GetParameters(), switchId);
            DataTable resTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("RCDDatabase", methodKeyName, true, new string[] { parameterKeySuffix });
            // Only a null lookup runs the query. An empty cached table is returned as is.
            if (resTable == null)
            {
                resTable = DB.ExecuteQueryToDataTable(@"SELECT RCDId FROM RcdToSwitch WHERE SwitchId=?", new List<IDbDataParameter>() { DB.CreateDBDataParameter("SwitchId", switchId) });
            }

            return resTable.Select().ToList().Select(row => (int)row["RCDId"]).ToList();
        }

        /// <summary>
        /// The function will search all the RCDs of a given class.
        /// </summary>
        /// <param name="rcdClass">RCD class</param>
        /// <returns>The list of all RCDs</returns>
        public static List<int> GetAllRCD(RcdClass rcdClass)
        {
            List<int> result = new List<int>();
            // Classes not handled by the switch below return an empty list and are not stored, so
            // they are looked up again each time.
            if (!RcdList.ContainsKey(rcdClass))
            {
                switch (rcdClass)
                {
                    case RcdClass.RCD_A:
                    case RcdClass.RCD_AC:
                    case RcdClass.RCD_B:
                    case RcdClass.RCD_F:
                        // The Class text must equal the enum name exactly; for example,
                        // RcdClass.RCD_A matches Class "RCD_A".
                        result = ReadAllRcds().Where(row => row["Class"].ToString() == rcdClass.ToString()).Select(row => (int)row["RCDid"]).ToList();
                        RcdList.Add(rcdClass, result);
                        break;
                    case RcdClass.RCD_RCBO_A:
                    case RcdClass.RCD_RCBO_AC:
                        // Class and Subclass are joined with an underscore before comparing; for
                        // example, Class "RCD_RCBO" and Subclass "A" give "RCD_RCBO_A".
                        result = ReadAllRcds().Where(row => (row["Class"].ToString() + "_" + row["Subclass"].ToString()) == rcdClass.ToString()).Select(row => (int)row["RCDid"]).ToList();
                        RcdList.Add(rcdClass, result);
                        break;
                }
            }
            else 
            {
                // The stored list itself is returned, so a caller that modifies it changes later
                // results for that class.
                RcdList.TryGetValue(rcdClass, out result);
            }
            return result;
        }
    }
}
