/*
 * Reads every row of the ThRel table once and turns each row into a ThermalRelaySolution made by
 * the shared factory. The results are kept in a static cache as a ThermalRelaySolutionDictionary
 * keyed by ThermalRelayDatabaseId. ReadThermalRelaySolution and ReadThermalRelaySolutionsList both
 * go through ReadThermalRelaySolutionDictionary, hand out Clone results of the cached entries, and
 * throw DataErrorException for unknown ids. The class has only static members and a private
 * constructor, so it is never instantiated.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System.Runtime.InteropServices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class ThermalRelayRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// Catch manager
        /// </summary>
        private static readonly ObjectCachManager ThermalRelayObjectCatchManagerProperty = new ObjectCachManager("Cache thermalRelay", 10, 10, false);

        /// <summary>
        /// Private constructor to prevent instance creation
        /// </summary>
        private ThermalRelayRuntimeDatabase()
        {
        }

        /// <summary>
        ///  Read thermal relay dictionary from the database
        /// </summary>
        public static ThermalRelaySolutionDictionary ReadThermalRelaySolutionDictionary()
        {
            // The key is built from this method's parameter list, which is empty, and an empty
            // value array, so every call looks up the same single cache entry.
            string key = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters(), new object[0]);
            // The class and method names passed here must match those given to AddCachedObject
            // below, or the stored dictionary would never be found. A null result means nothing
            // was found in the cache, and the table is read again.
            var readThermalRelaySolutions = (ThermalRelaySolutionDictionary)ThermalRelayObjectCatchManagerProperty.RetrieveCachedObject("ThermalRelayRuntimeDatabase", "ReadThermalRelaySolutions", true, key);
            if (readThermalRelaySolutions == null)
            {
                // Passing -1 skips the WHERE filter, so the whole table is loaded.
                var offerDataTable = ReadThermalRelayOfferDataTable(-1);

                readThermalRelaySolutions = new ThermalRelaySolutionDictionary();
                foreach (DataRow theRow in offerDataTable.Rows)
                {
                    ThermalRelaySolution thermalRelaysolution = ConvertThermalRelayRowOfferToThermalRelaysolution(theRow);
                    // Dictionary.Add throws on a repeated ThrelId, which leaves the method before
                    // anything is cached.
                    readThermalRelaySolutions.Add(thermalRelaysolution.ThermalRelayDatabaseId, thermalRelaysolution);
                }
                // The dictionary is stored only after every row has been converted, so a failed
                // load caches nothing.
                ThermalRelayObjectCatchManagerProperty.AddCachedObject("ThermalRelayRuntimeDatabase", "ReadThermalRelaySolutions", readThermalRelaySolutions, key);
            }
            return readThermalRelaySolutions;
        }

        /// <summary>
        /// read ThermalRelay list 
        /// </summary>
        public static List<ThermalRelaySolution> ReadThermalRelaySolutionsList(List<int> thermalRelayDatabaseIdList)
        {
            // The full dictionary is fetched, or loaded on a cache miss, even when the id list is
            // empty.
            var thermalRelayDictionary = ReadThermalRelaySolutionDictionary();
            List<ThermalRelaySolution> result = new List<ThermalRelaySolution>();
            // The result keeps the order and any repeats of the input, and an empty input gives an
            // empty list. One unknown id throws, so no partial list is returned. As in
            // ReadThermalRelaySolution, each entry is added as a Clone.
            foreach (int thermalRelayDatabaseId in thermalRelayDatabaseIdList)
            {
                if (thermalRelayDictionary.ContainsKey(thermalRelayDatabaseId))
                {
                    result.Add(thermalRelayDictionary[thermalRelayDatabaseId].Clone());
                }
                else
                {
                    throw new DataErrorException("The database thermalRelay ID[" + thermalRelayDatabaseId.ToString(CultureInfo.CurrentCulture) + "] has not been found in database");
                }
            }

            return result;
        }

        /// <summary>
        /// read ThermalRelay
        /// </summary>
        public static ThermalRelaySolution ReadThermalRelaySolution(int thermalRelayDatabaseId)
        {
            #region Argument check

            // Ids of zero or below return null without reading the cache, whereas a positive id
            // missing from the table throws. For example, 0 gives null and an absent 7 gives
            // DataErrorException.
            if(thermalRelayDatabaseId <= 0)
            {
                return null;
            }
            #endregion

            var thermalRelayDictionary = ReadThermalRelaySolutionDictionary();
            if (thermalRelayDictionary.ContainsKey(thermalRelayDatabaseId))
            {
                return thermalRelayDictionary[thermalRelayDatabaseId].Clone();
            }

            throw new DataErrorException("The database thermalRelay ID[" + thermalRelayDatabaseId.ToString(CultureInfo.CurrentCulture) + "] has not been found in database");
        }

        private static DataTable ReadThermalRelayOfferDataTable(int thermalRelayId)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            string sql = string.Empty;

            // These three column names are the ones the row converter reads, so both places must
            // change together.
            sql = "SELECT ThRel.ThrelId, ThRel.Designation, ThRel.RatedCurrent FROM ThRel";

            string whereOrAnd = " WHERE ";
            // The id is bound through a positional ? placeholder and a parameter instead of being
            // written into the SQL text.
            if(thermalRelayId > 0)
            {
                sql += whereOrAnd + "ThRel.ThrelId=? ";
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_thermalRelayId", thermalRelayId));
                whereOrAnd = "AND ";
            }
            
            return KernelManager.ExecuteQueryToDataTable(sql, parameters);
        }

        private static ThermalRelaySolution ConvertThermalRelayRowOfferToThermalRelaysolution(DataRow theRow)
        {
            var thermalRelaysolution = ElectricalSolutionRessources.Instance.ThermalRelaySolutionFactory.CreateThermalRelaySolution();
            thermalRelaysolution.ThermalRelayDatabaseId = ToInt32(theRow["ThrelId"], -1);
            thermalRelaysolution.RatedCurrent = ToDouble(theRow["RatedCurrent"], -1);
            thermalRelaysolution.Designation = ToString(theRow["Designation"], string.Empty);
            return thermalRelaysolution;
        }
    }

    /// <summary>
    /// Named Dictionary type that the cache stores and that ReadThermalRelaySolutionDictionary
    /// casts the cached object back to.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
    public class ThermalRelaySolutionDictionary : Dictionary<int, ThermalRelaySolution>
    {
    }
}
