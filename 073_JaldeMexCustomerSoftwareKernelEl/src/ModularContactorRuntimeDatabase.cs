/*
 * Builds cached collections of modular contactors paired with compatible circuit breakers: one for
 * LED lamp use that includes lamp data, one without the lamp fields, and a table of distinct lamp
 * limits per contactor range. All three public methods share a private ObjectCachManager; each
 * checks it under its own category and key and runs its SQL only on a miss. The two solution
 * readers turn every row of a private query into a ModularContactorSolution keyed by row index,
 * then cache the whole dictionary rather than the DataTable. The lamp count reader caches the
 * DataTable itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
#region using directives
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
   [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class ModularContactorRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// This cache is private to this class and separate from the RuntimeDatabaseManager cache.
        /// Entries are told apart only by the category and key strings each method passes, so those
        /// pairs must stay distinct.
        /// </summary>
        static readonly ObjectCachManager ModularContactorObjectCatchManagerProperty =
            new ObjectCachManager("Cache Modular contactor", 10, 10, false);

        /// <summary>
        /// Private so the class is reached only through its static members; it declares no instance
        /// state of its own.
        /// </summary>
        private ModularContactorRuntimeDatabase()
        {
        }

        /// <summary>
        /// Method  used to read modular contactor for Led offer available.
        /// </summary>
        /// <returns>Modular Contactor Solutions Dictionary</returns>
        public static ModularContactorSolutionDictionary ReadModularContactorForLEDSolutionDictionary()
        {
            // Built from the reflected parameter list, which is the same on every call, so one
            // cache entry serves every caller.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            // A cache miss returns null, which the cast lets through; an object of another type
            // stored under this category and key would make the cast throw InvalidCastException.
            var result =
                (ModularContactorSolutionDictionary)
                ModularContactorObjectCatchManagerProperty.RetrieveCachedObject("ModularContactorRuntimeDatabase",
                                                                                "ReadModularContactorSolutions", true,
                                                                                parameterString);

            // Unlike the lamp count reader, an empty dictionary also counts as a miss. When the
            // query finds no rows, it runs again on each call instead of an empty cached result
            // being served.
            if (result == null || result.Count == 0)
            {
                // The raw table is not cached; only the dictionary built from it is.
                DataTable theDataTableOfferings = ReadModularContactorForLEDOfferDataTable();
                result = new ModularContactorSolutionDictionary();
                // Keys are row positions from 0 to Rows.Count - 1, so they follow the query's
                // ORDER BY: the third row in marketing order gets key 2. Keys never repeat, so Add
                // cannot hit a duplicate key.
                for (int iLineCompleteTable = 0; iLineCompleteTable < theDataTableOfferings.Rows.Count; iLineCompleteTable++)
                {
                    // The catch only rethrows, so a value that fails int.Parse or double.Parse
                    // ends the method before AddCachedObject, and no partly built dictionary is
                    // cached.
                    try
                    {
                        // Each value goes through ToString and then Parse under the current
                        // culture, so a number formatted by ToString is read back with that
                        // culture's separators. MarketingOrder here is MCR.MarketingOrder, the
                        // contactor range's order, because the breaker range's order is not
                        // selected.
                        result.Add(iLineCompleteTable, new ModularContactorSolution()
                                      {
                                          ModularContactorId =
                                              int.Parse(theDataTableOfferings.Rows[iLineCompleteTable]["ModConId"].
                                                            ToString()),
                                          ModularContactorDesignation =
                                              theDataTableOfferings.Rows[iLineCompleteTable][
                                                  "ModularContactorDesignation"].ToString(),
                                          ModularContactorRating =
                                              int.Parse(theDataTableOfferings.Rows[iLineCompleteTable][
                                                            "ModularContactorRating"].ToString()),
                                          ModularContactorInterruptedPoles =
                                              theDataTableOfferings.Rows[iLineCompleteTable][
                                                  "InterruptedPoles"].ToString(),
                                          ModularContactorDetectedPoles =
                                              theDataTableOfferings.Rows[iLineCompleteTable]["DetectedPoles"].ToString
                                              (),
                                          LAMPPower =
                                              double.Parse(theDataTableOfferings.Rows[iLineCompleteTable]["LAMPPower"].
                                                               ToString()),
                                          ModularContactorCompatibleBreakerId = theDataTableOfferings.Rows[iLineCompleteTable]["CBBreakerID"].ToString(),
                                          MinLampCount =
                                              double.Parse(
                                                  theDataTableOfferings.Rows[iLineCompleteTable]["MinLampCount"].
                                                      ToString()),
                                          MaxLampCount =
                                              double.Parse(
                                                  theDataTableOfferings.Rows[iLineCompleteTable]["MaxLampCount"].
                                                      ToString()),
                                          MarketingOrder =
                                              double.Parse(
                                                  theDataTableOfferings.Rows[iLineCompleteTable]["MarketingOrder"].
                                                      ToString()),
                                      }
                            );
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                // Stored even when empty; the Count check above is why an empty result is not
                // reused.
                ModularContactorObjectCatchManagerProperty.AddCachedObject("ModularContactorRuntimeDatabase",
                                                                           "ReadModularContactorSolutions", result,
                                                                           parameterString);
            }

            return result;
        }

        /// <summary>
        /// Method used to read modular contactor for Led offer datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        private static DataTable ReadModularContactorForLEDOfferDataTable()
        {
            // The query has no placeholders, so the parameter list stays empty.
            var dbSqlParams = new List<IDbDataParameter>();

            // Joins contactor range, contactor, breaker-contactor link, breaker, trip unit and
            // breaker range through WHERE equalities. It keeps only links whose pole counts match
            // the breaker and trip unit and whose contactor rating is at least the breaker rating:
            // a 25 contactor linked to a 20 breaker passes, a 16 one does not. Rows with null
            // breaker poles or null lamp values are dropped, which keeps nulls away from the
            // caller's double.Parse calls. Output is ordered by contactor range, then breaker
            // range marketing order.
            var selectSqlCondition = new StringBuilder(@"SELECT
                                                       MCR.ModConRangeId AS ModConRangeId,
                                                       MCR.ModConRangeName AS ModConRangeName,
                                                       MCR.IsOld,
                                                       MCR.MarketingOrder,
                                                       MC.ModConId AS ModConId,
                                                       Mc.ModConName AS ModularContactorDesignation,
                                                       CB2ML.MC_Rating AS ModularContactorRating,
                                                       CB2ML.MC_InterruptedPoles AS InterruptedPoles,
                                                       CB2ML.MC_DetectedPoles AS DetectedPoles,
                                                       CB.CBBreakerRangeId,
                                                       CB2ML.CBBreakerID As CBBreakerID,
                                                       CB.Designation AS BreakerName,
                                                       CBT.Designation AS TripunitName,
                                                       CB2ML.CB_Rating,
                                                       CB.InterruptedPoles AS CBInterruptedPoles,
                                                       CBT.DetectedPoles AS CBDetectedPoles,
                                                       MC.Lamp_power AS LAMPPower,
                                                       MC.Min_Lamp_Count AS MinLampCount,
                                                       MC.Max_Lamp_count AS MaxLampCount
                                                  FROM
                                                       CBBreaker CB,
                                                       CBTripunit CBT,
                                                       CBBreakerRange CBR,    
                                                       ModularContactorRange MCR,
                                                       ModularContactor MC,
                                                       CB2ModContactorsLink CB2ML
                                                       WHERE
                                                       MCR.ModConRangeId = MC.ModConRangeId AND
                                                       CB2ML.ModConID = MC.ModConID AND
	                                                   CBR.CBBReakerRangeId = CB.CBBreakerRangeId AND
                                                       CB2ML.CBBreakerId = CB.CBBreakerID AND
                                                       CB2ML.CBTripunitId =CBT.CBTripunitID AND
                                                       CB2ML.CB_InterruptedPoles = CB.InterruptedPoles AND
                                                       CB2ML.CB_DetectedPoles = CBT.DetectedPoles AND
	                                                   CB2ML.MC_InterruptedPoles = CB.InterruptedPoles AND
	                                                   CB2ML.MC_DetectedPoles =  CBT.DetectedPoles AND
                                                       CB2ML.MC_Rating >=CB.Rating AND
 	                                                   CB.InterruptedPoles IS NOT NULL AND
                                                      MC.Lamp_power IS NOT NULL AND
                                                       MC.Min_Lamp_Count IS NOT NULL AND
                                                       MC.Max_Lamp_count IS NOT NULL
                                                       ORDER BY
                                                       MCR.MarketingOrder,
                                                       CBR.MarketingOrder");

                    // Nothing is appended to the builder, so the query text is the same on every
                    // call.
                    var sqlRequest = selectSqlCondition.ToString();

                    // Runs on every call to this method; the caching is done by
                    // ReadModularContactorForLEDSolutionDictionary.
                    return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest, dbSqlParams);
        }

        /// <summary>
        /// Method  used to read modular contactor for non Led offer available.
        /// </summary>
        /// <returns>Modular Contactor Solutions Dictionary</returns>
        public static ModularContactorSolutionDictionary ReadModularContactorForNonLEDSolutionDictionary()
        {
            // Built the same way as in the LED reader, so one cache entry serves every caller.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            // Uses a category and key different from the LED reader's, so the two dictionaries do
            // not overwrite each other in the shared cache.
            var result =
                (ModularContactorSolutionDictionary)
                ModularContactorObjectCatchManagerProperty.RetrieveCachedObject("ModularContactorForNonLEDRuntimeDatabase",
                                                                                "ReadModularContactorForNonLEDSolutions", true,
                                                                                parameterString);

            // Same empty-means-miss rule as the LED reader, so an empty result is queried again on
            // the next call.
            if (result == null || result.Count == 0)
            {
                DataTable theDataTableOfferings = ReadModularContactorForNonLEDOfferDataTable();
                result = new ModularContactorSolutionDictionary();
                // The row index again becomes the key, in the query's marketing order.
                for (int iLineCompleteTable = 0;
                     iLineCompleteTable < theDataTableOfferings.Rows.Count;
                     iLineCompleteTable++)
                {
                    try
                    {
                        // Fills the same fields as the LED reader except LAMPPower, MinLampCount
                        // and MaxLampCount. This query does not select those columns, so they keep
                        // whatever value ModularContactorSolution gives them.
                        result.Add(iLineCompleteTable,
                                   new ModularContactorSolution()
                                      {
                                          ModularContactorId =
                                              int.Parse(theDataTableOfferings.Rows[iLineCompleteTable]["ModConId"].
                                                            ToString()),
                                          ModularContactorDesignation =
                                              theDataTableOfferings.Rows[iLineCompleteTable][
                                                  "ModularContactorDesignation"].ToString(),
                                          ModularContactorRating =
                                              int.Parse(theDataTableOfferings.Rows[iLineCompleteTable][
                                                            "ModularContactorRating"].ToString()),
                                          ModularContactorInterruptedPoles =
                                              theDataTableOfferings.Rows[iLineCompleteTable][
                                                  "InterruptedPoles"].ToString(),
                                          ModularContactorDetectedPoles =
                                              theDataTableOfferings.Rows[iLineCompleteTable]["DetectedPoles"].ToString
                                              (),
                                          ModularContactorCompatibleBreakerId = theDataTableOfferings.Rows[iLineCompleteTable]["CBBreakerID"].ToString(),
                                          MarketingOrder =
                                              double.Parse(
                                                  theDataTableOfferings.Rows[iLineCompleteTable]["MarketingOrder"].
                                                      ToString()),
                                      }
                                      );
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                // Cached even when empty, as in the LED reader.
                ModularContactorObjectCatchManagerProperty.AddCachedObject("ModularContactorForNonLEDRuntimeDatabase",
                                                                           "ReadModularContactorForNonLEDSolutions",
                                                                           result,
                                                                           parameterString);
            }

            return result;
        }

        /// <summary>
        /// Method used to read modular contactor for non Led offer datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        private static DataTable ReadModularContactorForNonLEDOfferDataTable()
        {
            var dbSqlParams = new List<IDbDataParameter>();

            // Uses the same joins and rating rule as the LED query, with two differences. It omits
            // the lamp null filters, so it can return contactors that have no lamp data. It also
            // omits the conditions that the link's contactor poles equal the breaker's and trip
            // unit's poles.
            var selectSqlCondition = new StringBuilder(@"SELECT
                                                        MCR.ModConRangeId AS ModConRangeId,
                                                        MCR.ModConRangeName AS ModConRangeName,
                                                        MCR.IsOld,
                                                        MCR.MarketingOrder,
                                                        MC.ModConId AS ModConId,
                                                        Mc.ModConName AS ModularContactorDesignation,
                                                        CB2ML.MC_Rating AS ModularContactorRating,
                                                        CB2ML.MC_InterruptedPoles AS InterruptedPoles,
                                                        CB2ML.MC_DetectedPoles AS DetectedPoles,
                                                        CB.CBBreakerRangeId,
                                                        CB2ML.CBBreakerID As CBBreakerID,
                                                        CB.Designation AS BreakerName,
                                                        CBT.Designation AS TripunitName,               
                                                        CB.Rating,
                                                        CB.InterruptedPoles AS CBInterruptedPoles,
                                                        CBT.DetectedPoles AS CBDetectedPoles
                                                        FROM
                                                        CBBreaker CB,
                                                        CBTripunit CBT,
                                                        CBBreakerRange CBR,	
                                                        ModularContactorRange MCR,
                                                        ModularContactor MC,
                                                        CB2ModContactorsLink CB2ML
                                                        WHERE
                                                        MCR.ModConRangeId = MC.ModConRangeId AND
                                                        CB2ML.ModConID = MC.ModConID AND
                                                        CB2ML.CBBreakerId = CB.CBBreakerID AND
                                                        CB2ML.CBTripunitId =CBT.CBTripunitID AND
                                                        CB2ML.CB_InterruptedPoles = CB.InterruptedPoles AND
                                                        CB2ML.CB_DetectedPoles = CBT.DetectedPoles AND
                                                        CB2ML.MC_Rating >=CB.Rating AND
                                                        CBR.CBBReakerRangeId = CB.CBBreakerRangeId AND
                                                        CB2ML.MC_Rating >= CB.Rating
                                                        ORDER BY
                                                        MCR.MarketingOrder,
                                                        CBR.MarketingOrder");

            var sqlRequest = selectSqlCondition.ToString();

            // Not cached here; ReadModularContactorForNonLEDSolutionDictionary caches the
            // dictionary built from this table.
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest, dbSqlParams);
        }

        /// <summary>
        /// Method used to read modular contactor lamp count datatable.
        /// </summary>
        /// <returns>Datatable containing the result</returns>
        public static DataTable ReadModularContactorLampCount()
        {

            // Built from the reflected parameter list, which is the same on every call, so one
            // cache entry serves every caller.
            var parameterString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());
            // A miss returns null, which the cast lets through; any other type stored under this
            // category and key would make the cast throw.
            var result =
                (DataTable)ModularContactorObjectCatchManagerProperty.RetrieveCachedObject("LampCountData",
                                                                                           "DataForModularContactorSolutions", true,
                                                                                           parameterString);
            // Only null counts as a miss here, so an empty table is cached and returned on later
            // calls.
            if (result == null)
            {
                var dbSqlParams = new List<IDbDataParameter>();
                // DISTINCT gives one row per combination of range, minimum count, maximum count
                // and lamp power, so two contactors in range 3 with the same counts and power
                // produce a single row. Rows missing any of the three lamp values are left out,
                // and rows come ordered by range id.
                var sqlRequest = new StringBuilder ("SELECT DISTINCT ModConRangeId, Min_Lamp_Count as MinLampCount, Max_Lamp_count AS MaxLampCount, Lamp_Power as LampPower FROM ModularContactor WHERE Min_Lamp_count IS NOT NULL AND Max_Lamp_Count IS NOT NULL AND Lamp_Power IS NOT NULL Order By ModConRangeId");

                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sqlRequest.ToString(), dbSqlParams);

                // Stored after the query so that later calls skip the database.
                ModularContactorObjectCatchManagerProperty.AddCachedObject("LampCountData",
                                                                           "DataForModularContactorSolutions", result, parameterString);               
            }

            return result;
        }



    }
}
