/*
 * Loads medium-voltage fuse offers and VIP relay offers from the database and turns each row into
 * a read-only offer object. Each public read method calls a private table reader. That reader
 * first asks the shared RuntimeDatabaseManager cache for a DataTable and, on a miss, runs a fixed
 * SQL query and stores the result under the same category and key. Converting a VIP row calls a
 * third cached reader, keyed by the relay designation, so building the VIP list needs one ratings
 * lookup per row. The converters are public and accept any row that carries the expected column
 * names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
#region using directives
using System.Reflection;
using System.Runtime.InteropServices;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class MVProtectionRuntimeDatabase
    {
        /// <summary>
        /// Private so the class cannot be created from outside; it is used only through its static
        /// methods.
        /// </summary>
        private MVProtectionRuntimeDatabase()
        {
        }

        /// <summary>
        /// Method  to get all mv protection fuse offer available.
        /// </summary>
        /// <returns>IMVProtectionFuseOfferData</returns>
        public static List<IMVProtectionFuseOfferData> ReadMVProtectionFuseOfferData()
        {
            // The table comes from the cache or from a fresh query; the list then holds one
            // converted offer per row, in the order the table returns them, and is empty when the
            // table has no rows.
            var theDataTableOfferings = ReadMVProtectionFuseOfferDataTable();
            var resultData = new List<IMVProtectionFuseOfferData>();
            foreach (DataRow row in theDataTableOfferings.Rows)
            {
                resultData.Add(ConvertMVProtectionFuseRowOfferToMVProtectionFuseOfferMainData(row));
            }
            return resultData;
        }

        /// <summary>
        /// Method  to get all mv protection vip offer available.
        /// </summary>
        /// <returns>IMVProtectionVIPOfferData</returns>
        public static List<IMVProtectionVIPOfferData> ReadMVProtectionVIPOfferData()
        {
            // Same flow as the fuse read, except that each conversion also fetches that row's
            // rating settings from the cache or the database.
            var theDataTableOfferings = ReadMVProtectionVIPOfferDataTable();
            var resultData = new List<IMVProtectionVIPOfferData>();
            foreach (DataRow row in theDataTableOfferings.Rows)
            {
                resultData.Add(ConvertMVProtectionVIPRowOfferToMVProtectionVIPOfferMainData(row));
            }
            return resultData;
        }

        /// <summary>
        /// Method to read mv fuse protection datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        private static DataTable ReadMVProtectionFuseOfferDataTable()
        {
            // The key is built only from this method's reflected parameter list, which is the same
            // on every call, so all callers share one cache entry.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            // These category and key strings must match the AddCachedObject call below exactly;
            // otherwise the stored table is never found and the query runs every time.
            var result =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("MVProtectionFuseRuntimeDatabase",
                                                                                    "ReadMVProtectionFuseOfferData",
                                                                                    true,
                                                                                    parameterString);
            // Null is treated as a cache miss; an empty table is not null, so a query that returns
            // no rows is still cached and served again.
            if (result == null)
            {
                var dbSqlParams = new List<IDbDataParameter>();
                // The fuse converter looks columns up by these names, so renaming one here makes
                // the DataRow indexer throw ArgumentException during conversion; TypEqt is read
                // into TypeEqt.
                var sqlRequest = "SELECT " +
                                 "MVFuseId" + ", " +
                                 "FuseType" + ", " +
                                 "Range" + ", " +
                                 "RatedVoltage" + ", " +
                                 "AssignedVoltage" + ", " +
                                 "TransformerPower" + ", " +
                                 "Rating" + ", " +
                                 "RatingMin" + ", " +
                                 "RatingMax" +
                                 ",TypEqt" +
                                 " FROM MVFuse";

                // The parameter list stays empty because the query has no placeholders.
                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest, dbSqlParams);

                // Reached only after the query returns; if ExecuteQueryToDataTable throws, nothing
                // is cached and the next call tries again.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject(
                    "MVProtectionFuseRuntimeDatabase",
                    "ReadMVProtectionFuseOfferData",
                    result,
                    parameterString);
            }

            return result;
        }

        /// <summary>
        /// Method to read mv vip protection datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        private static DataTable ReadMVProtectionVIPOfferDataTable()
        {
            // As for the fuse table, the key does not vary between calls, so one cache entry
            // serves every caller.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            var result =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("MVProtectionVIPRuntimeDatabase",
                                                                                    "ReadMVProtectionVIPOfferData",
                                                                                    true,
                                                                                    parameterString);
            if (result == null)
            {
                var dbSqlParams = new List<IDbDataParameter>();
                // Returns the three columns the VIP converter reads; RelayDesignation later
                // becomes the lookup value for the ratings query.
                var sqlRequest = @"SELECT " +
                                 "RelayDesignation" + ", " +
                                 "RelayMinRating" + ", " +
                                 "RelayMaxRating" + 
                                 @" FROM VIPMVRelay";

                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest, dbSqlParams);

                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject(
                    "MVProtectionVIPRuntimeDatabase",
                    "ReadMVProtectionVIPOfferData",
                    result,
                    parameterString);
            }

            return result;
        }

        /// <summary>
        /// Method to read mv vip protection ratings datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        private static DataTable ReadMVProtectionVIPRatingsDataTable(string relayDesignation)
        {
            // Unlike the two readers above, the key includes the relay designation value, so each
            // designation gets its own cache entry.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters(),
                                                                     relayDesignation);

            // The key ReadMVProtectionVIPSettingsData differs from the offer-table key under the
            // same VIP category, so the ratings tables and the offer table do not overwrite each
            // other.
            var result =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("MVProtectionVIPRuntimeDatabase",
                                                                                    "ReadMVProtectionVIPSettingsData",
                                                                                    true,
                                                                                    parameterString);
            if (result == null)
            {
                var dbSqlParams = new List<IDbDataParameter>();
                // The query has one ? placeholder, and this single parameter supplies its value,
                // the designation.
                dbSqlParams.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", relayDesignation));
                // Returns one row per rating stored for the designation; a designation without
                // ratings yields an empty table, which is cached like any other result.
                var sqlRequest = @"SELECT Rating FROM VIPMVRelayRatings WHERE RelayDesignation=?";
                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest, dbSqlParams);

                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject(
                    "MVProtectionVIPRuntimeDatabase",
                    "ReadMVProtectionVIPSettingsData",
                    result,
                    parameterString);
            }

            return result;
        }

        /// <summary>
        /// Convert mv auto protection datatable ot IMVProtectionFuseOfferData.
        /// </summary>
        /// <returns>IMVProtectionFuseOfferData</returns>
        public static IMVProtectionFuseOfferData ConvertMVProtectionFuseRowOfferToMVProtectionFuseOfferMainData(
            DataRow theRow)
        {
            // Maps columns to properties by name: MVFuseId to Id, RatedVoltage to DesignVoltage
            // and TransformerPower to ProtectedTransformerPower. InvariantCulture fixes how text
            // is parsed, so a stored "12.5" reads as 12.5 whatever the thread culture.
            return new MVProtectionFuseOfferData
                       {
                           Id = Convert.ToInt32(theRow["MVFuseId"], CultureInfo.InvariantCulture),
                           FuseType = Convert.ToString(theRow["FuseType"], CultureInfo.InvariantCulture),
                           DesignVoltage = Convert.ToDouble(theRow["RatedVoltage"], CultureInfo.InvariantCulture),
                           AssignedVoltage = Convert.ToDouble(theRow["AssignedVoltage"], CultureInfo.InvariantCulture),
                           ProtectedTransformerPower = Convert.ToDouble(theRow["TransformerPower"], CultureInfo.InvariantCulture),
                           Rating = Convert.ToDouble(theRow["Rating"], CultureInfo.InvariantCulture),
                           Range = Convert.ToString(theRow["Range"], CultureInfo.InvariantCulture),
                           TypeEqt = Convert.ToString(theRow["TypEqt"], CultureInfo.InvariantCulture)
                       };
        }

        /// <summary>
        /// Convert mv vip protection datatable ot IMVProtectionVIPOfferData.
        /// </summary>
        /// <returns>IMVProtectionVIPOfferData</returns>
        public static IMVProtectionVIPOfferData ConvertMVProtectionVIPRowOfferToMVProtectionVIPOfferMainData(
            DataRow theRow)
        {
            // RelayDesignation is stored in Range, and that same value then selects the rating
            // settings below.
            var data = new MVProtectionVIPOfferData
                       {
                           Range = Convert.ToString(theRow["RelayDesignation"], CultureInfo.InvariantCulture),
                           MinRating =
                               Convert.ToDouble(theRow["RelayMinRating"], CultureInfo.InvariantCulture),
                           MaxRating =
                               Convert.ToDouble(theRow["RelayMaxRating"], CultureInfo.InvariantCulture)
                       };
            // Runs one ratings lookup per converted row, served from the cache when that
            // designation was read before. Settings are added in the order the ratings table
            // returns them, and a DBNull rating throws InvalidCastException.
            foreach (DataRow row in ReadMVProtectionVIPRatingsDataTable(data.Range).Rows)
            {
                data.RatingSettings.Add(Convert.ToDouble(row["Rating"], CultureInfo.InvariantCulture));
            }
            return data;
        }
    }
}
