/*
 * Looks up the selectivity limit between an upstream and a downstream protective device from
 * discrimination tables. It chooses one of five table queries by whether each device is a circuit
 * breaker or a fuse combination unit, and reads the Limit column of the first matching row. Each
 * query helper builds a positional parameter list, forms a cache key from the query text and those
 * parameters, and asks the runtime cache before it runs the query. It then stores whatever the
 * query returns. Only GetSelectivityLimit is public; it turns the stored value into a finite
 * limit, positive infinity for total selectivity, or negative infinity when no row applies.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Holds only static lookups; its shared state is the runtime database manager's cache, which
    /// is keyed per query method and parameter set.
    /// </summary>
    public sealed class SelectivityRuntimeDatabase
    {
        #region constructor

        /// <summary>
        /// The private constructor stops callers from creating instances, since every member is
        /// static.
        /// </summary>
        private SelectivityRuntimeDatabase()
        {
        }

        #endregion
        #region Selectivity Limit Methods

        /// <summary>
        /// Get the selectivity threshold between upSolution and downSolution equipment.
        /// </summary>
        /// <param name="upSolution">the upSolution equipment</param>
        /// <param name="downSolution">the downSolution equipment</param>
        /// <param name="voltage">the voltage level for selectivity limit reading</param>
        /// <param name="enhancedSelectivityLimit">boolean reference set if selectivity is enhanced or not</param>
        /// <returns>the threshold value</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static double GetSelectivityLimit(SwitchgearSolution upSolution, SwitchgearSolution downSolution, double voltage, out bool enhancedSelectivityLimit)
        {
            // The out flag defaults to false, so it is true only when a non-empty row set came
            // from the enhanced breaker table.
            enhancedSelectivityLimit = false;
            
            // The as casts give null for any other solution type, so exactly which of the four
            // casts are non-null decides the table queried below.
            var upCb = upSolution as CircuitBreakerSolution;
            var downCb = downSolution as CircuitBreakerSolution;

            var upFc = upSolution as FuseCombinationUnitSolution;
            var downFc = downSolution as FuseCombinationUnitSolution;

            // Each side must be a circuit breaker or a fuse combination unit; any other type, or a
            // null argument, throws here before any query runs.
            if (upCb == null && upFc == null)
            {
                throw new ArgumentException("upSolution argument is not of type circuit breaker or fuse ", "upSolution");
            }
            
            if ( downCb == null && downFc == null)
            {
                throw new ArgumentException("downSolution argument is not of type  circuit breaker or fuse ", "downSolution");
            }

            DataTable dataDiscri = null;
            if (upCb != null && downCb != null)
            {
                // The enhanced table is tried only when the downstream breaker has a positive
                // IcuEnhanced; zero or a negative value goes straight to the standard breaker
                // table.
                if (downCb.IcuEnhanced > 0)
                {
                    dataDiscri = GetEnhancedSelectivityCbCb(upCb, downCb, voltage);
                    // An empty enhanced result leaves the flag false, so the standard query below
                    // replaces dataDiscri and the enhanced rows are not used.
                    if (dataDiscri.Rows.Count > 0)
                    {
                        enhancedSelectivityLimit = true;
                    }
                }
                // This also runs when IcuEnhanced is not positive, so every breaker-breaker pair
                // ends with a table from one of the two queries.
                if (!enhancedSelectivityLimit)
                {
                    dataDiscri = GetSelectivityCbCb(upCb, downCb, voltage);
                }
            }
            else if (upCb != null && downFc != null)
            {
                // Upstream breaker with downstream fuse; that lookup matches the fuse's rating on
                // PhaseRating rather than IProtectRating.
                dataDiscri = GetSelectivityCbFuse(upCb, downFc, voltage);
            }
            else if (upFc != null && downFc != null)
            {
                // Fuse-fuse rows match on fuse type, technology, voltage and ratings only; an
                // empty result can still give total selectivity through the 1.6 ratio check below.
                dataDiscri = GetSelectivityFuseFuse(upFc, downFc, voltage);
            }
            else if (upFc != null && downCb != null)
            {
                // Upstream fuse with downstream breaker; the breaker is matched by designation
                // lists and the fuse by type and technology.
                dataDiscri = GetSelectivityFuseCb(upFc, downCb, voltage);
            }

            // Result encoding: a finite value is the stored limit, positive infinity means total
            // selectivity and negative infinity means no data for the pair.
            double res = -1;
            if (dataDiscri != null && dataDiscri.Rows.Count > 0)
            {
                // Only the first row's Limit is read, and the cast unboxes it, so the column must
                // come back as a 32-bit integer; a null or another numeric type makes this line
                // throw.
                res = (int)(dataDiscri.Rows[0]["Limit"]);
                // A stored -1 is the table's marker for an unlimited threshold and is mapped to
                // positive infinity; any other stored value is returned as it is.
                if (res == -1)
                {
                    res = double.PositiveInfinity;
                }
            }
            else
            {
                // Negative infinity for no matching row; for a breaker on either side this is the
                // final result.
                res = double.NegativeInfinity;
                var ufc = upSolution as FuseCombinationUnitSolution;
                if (ufc != null)
                {
                    var dfc = downSolution as FuseCombinationUnitSolution;
                    // With two fuses and no table row, a rating ratio of at least 1.6 counts as
                    // total selectivity. For example, an upstream 160 over a downstream 100 gives
                    // 160 >= 160 and returns positive infinity, while 125 over 100 stays at
                    // negative infinity.
                    if (dfc != null && ufc.IProtectRating.Value >= dfc.IProtectRating.Value * 1.6)
                    {
                        res = double.PositiveInfinity;
                    }

                }
            }
            return res;
        }

        #endregion

        /// <summary>
        /// Queries the standard breaker-to-breaker table. The 27 parameters fill the 27 ? markers
        /// in the order they are added, so any new parameter must go at the same position as its
        /// marker.
        /// </summary>
        private static DataTable GetSelectivityCbCb(CircuitBreakerSolution upSolution, CircuitBreakerSolution downSolution, double voltage)
        {
            // Parameters
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // These broad substring patterns match the designation anywhere in the stored text;
            // the pipe-delimited group further down narrows them to whole list items.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker", "%" + upSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit", "%" + upSolution.IProtectDesignation.Value + "%"));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker", "%" + downSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit", "%" + downSolution.IProtectDesignation.Value + "%"));

            // The voltage is truncated to an int and sent twice, so a row matches when its
            // VoltageMin..VoltageMax range contains it. For example, 400.7 becomes 400 and fits a
            // row with the range 380..415.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMin", (int)voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMax", (int)voltage));

            // Each rating is also sent twice to test that it falls inside the row's Min..Max
            // rating range; the same pattern is used for the downstream rating.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMin", upSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMax", upSolution.IProtectRating.Value));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMin", downSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMax", downSolution.IProtectRating.Value));

            // Sends OFF when the upstream instantaneous setting is inhibited and ON otherwise;
            // rows with an empty UpInstantaneousEnable match either. ANSI5051TrippingCurves must
            // have at least one entry, or indexing it throws.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpInstantaneous", upSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IsInhibited.Value ? "OFF" : "ON"));

            // Stored breaker and trip unit columns hold lists separated by |. The four patterns
            // match the designation as the first, last or a middle item, or as the whole value.
            // For example, A1 is found in A1|B2 but not in A10|B2, which the broad %A1% filter
            // alone would accept.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker1", upSolution.IBreakDesignation.Value +   "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker2", "%|" + upSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker3", "%|" + upSolution.IBreakDesignation.Value   +   "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker4", upSolution.IBreakDesignation.Value));
            
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit1", upSolution.IProtectDesignation.Value +  "|%" ));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit2", "%|" + upSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit3", "%|" + upSolution.IProtectDesignation.Value  +  "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit4", upSolution.IProtectDesignation.Value));


            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker1", downSolution.IBreakDesignation.Value +  "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker2", "%|" + downSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker3", "%|" + downSolution.IBreakDesignation.Value  +  "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker4", downSolution.IBreakDesignation.Value));
            
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit1", downSolution.IProtectDesignation.Value +  "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit2", "%|" + downSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit3", "%|" + downSolution.IProtectDesignation.Value  +  "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit4", downSolution.IProtectDesignation.Value));
            
            DataTable dataTable = null;

            // Method metadata goes into the cache key below, so this lookup does not share keys
            // with the other query methods.
            var currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            // The name is taken from the top stack frame and is passed as the second cache
            // argument on both retrieve and add, so both calls must use this same value.
            var currentClassName = new StackTrace().GetFrame(0).GetMethod().Name;
            // The key joins the parameter metadata, the query text and a string built from the
            // bound parameter list, so identical inputs reuse one cached table. The query text
            // here must stay identical to the executed query; if they differ, the key no longer
            // describes the query.
            var key = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(),
                                    @"
                    select *
                    from DiscriminationCBCB4 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ? 
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?                  
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?                   
                    and (UpInstantaneousEnable = ? or UpInstantaneousEnable = '')

                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    " + DataExtensionManager.BuildUniqueKey(parameters), null, null);

            // A null return is treated as a cache miss and triggers the database query.
            dataTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("SelectivityRuntimeDatabase", currentClassName, true, new string[] { key });

            if (dataTable == null)
            {
                // The same query as in the key, run against the positional parameter list; changes
                // made here must be copied into the key text above.
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"
                    select *
                    from DiscriminationCBCB4 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ? 
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?                  
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?                   
                    and (UpInstantaneousEnable = ? or UpInstantaneousEnable = '')

                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    ", parameters);

                // The table is stored even when it has no rows, under the same label, name and key
                // used for retrieval.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("SelectivityRuntimeDatabase", currentClassName, dataTable, new string[] { key });
            }

            return dataTable;
        }

        /// <summary>
        /// Queries the enhanced breaker-to-breaker table with 24 positional parameters. It filters
        /// on the downstream rating and on voltage but has neither an upstream rating range nor an
        /// instantaneous condition.
        /// </summary>
        private static DataTable GetEnhancedSelectivityCbCb(CircuitBreakerSolution upSolution, CircuitBreakerSolution downSolution, double voltage)
        {
            // Parameters
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Order must match the ? markers: four broad substring filters, the voltage pair, the
            // downstream rating pair, then four groups of four pipe-list patterns.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker", "%" + upSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit", "%" + upSolution.IProtectDesignation.Value + "%"));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker", "%" + downSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit", "%" + downSolution.IProtectDesignation.Value + "%"));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMin", (int)voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMax", (int)voltage));

            // Only the downstream protection rating bounds the row; the upstream breaker is
            // matched by its designations alone.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMin", downSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMax", downSolution.IProtectRating.Value));

            // Same first, last, middle and whole-value list patterns as the standard breaker
            // query, in the order of the markers in each or group.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker1", upSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker2", "%|" + upSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker3", "%|" + upSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker4", upSolution.IBreakDesignation.Value));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit1", upSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit2", "%|" + upSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit3", "%|" + upSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit4", upSolution.IProtectDesignation.Value));


            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker1", downSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker2", "%|" + downSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker3", "%|" + downSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker4", downSolution.IBreakDesignation.Value));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit1", downSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit2", "%|" + downSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit3", "%|" + downSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit4", downSolution.IProtectDesignation.Value));

            DataTable dataTable = null;

            var currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            var currentClassName = new StackTrace().GetFrame(0).GetMethod().Name;
            // Key built the same way as the standard breaker query, but from this method's
            // metadata and the enhanced query text, which must match the executed query below.
            var key = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(),
                                    @"
                    select *
                    from EnhancedDiscriminationCBCB 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    " + DataExtensionManager.BuildUniqueKey(parameters), null, null);

            dataTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("SelectivityRuntimeDatabase", currentClassName, true, new string[] { key });

            if (dataTable == null)
            {
                // Runs only on a cache miss; the executed text must stay equal to the text used in
                // the key.
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"
                    select *
                    from EnhancedDiscriminationCBCB 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    ", parameters);
                // Stores the result, empty or not, so the caller's row-count check decides whether
                // the enhanced data applies.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("SelectivityRuntimeDatabase", currentClassName, dataTable, new string[] { key });
            }

            return dataTable;
        }

        /// <summary>
        /// get selectivity from upFuse to downBreaker
        /// </summary>
        private static DataTable GetSelectivityFuseCb(FuseCombinationUnitSolution upSolution, CircuitBreakerSolution downSolution, double voltage)
        {
            // Parameters
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Fuse type and technology are compared with = rather than like, so their text forms
            // must equal the stored column values exactly.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseType", upSolution.FuseType.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseTechnology", upSolution.FuseTechnology.ToString()));

            // Broad substring filters on the downstream breaker's designations, refined by the
            // pipe-list group added after the ratings.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker", "%" + downSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit", "%" + downSolution.IProtectDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMin", (int)voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMax", (int)voltage));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMin", upSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMax", upSolution.IProtectRating.Value));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMin", downSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMax", downSolution.IProtectRating.Value));

            // Index 0 here is the whole-value pattern, where the breaker-breaker queries put it
            // fourth; its place inside the or group does not change which rows match.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker0", downSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker1", downSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker2", "%|" + downSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker3", "%|" + downSolution.IBreakDesignation.Value + "|%"));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit0", downSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit1", downSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit2", "%|" + downSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit3", "%|" + downSolution.IProtectDesignation.Value + "|%"));

            DataTable dataTable = null;

            var currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            var currentClassName = new StackTrace().GetFrame(0).GetMethod().Name;
            // Key from this method's metadata, the fuse-to-breaker query text and the 18 bound
            // parameters.
            var key = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(),
                                    @"
                    select *
                    from DiscriminationFuseCB 
                    where 
                        UpFuseType = ?
                    and UpFuseTechnology = ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    " + DataExtensionManager.BuildUniqueKey(parameters), null, null);

            dataTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("SelectivityRuntimeDatabase", currentClassName, true, new string[] { key });

            if (dataTable == null)
            {
                // Executed text must keep the same marker order as the parameter list: two fuse
                // fields, two substring filters, voltage, up and down rating pairs, then two
                // pattern groups.
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"
                    select *
                    from DiscriminationFuseCB 
                    where 
                        UpFuseType = ?
                    and UpFuseTechnology = ?
                    and DownBreakers like ?
                    and DownTripUnits like ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?)
                    and (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)
                    ", parameters);
                // Stores the result, including an empty table, for later calls with the same key.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("SelectivityRuntimeDatabase", currentClassName, dataTable, new string[] { key });
            }

            return dataTable;
        }


        /// <summary>
        /// get selectivity from upbreaker to downFuse
        /// </summary>
        private static DataTable GetSelectivityCbFuse(CircuitBreakerSolution upSolution, FuseCombinationUnitSolution downSolution, double voltage)
        {
            // Parameters
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Upstream breaker designations use broad substring filters, refined by the pipe-list
            // patterns added later.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker", "%" + upSolution.IBreakDesignation.Value + "%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit", "%" + upSolution.IProtectDesignation.Value + "%"));

            // The downstream fuse is matched exactly on the text of its type and technology.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseType", downSolution.FuseType.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseTechnology", downSolution.FuseTechnology.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMin", (int)voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMax", (int)voltage));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMin", upSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMax", upSolution.IProtectRating.Value));

            // The downstream fuse's range test uses PhaseRating, while the fuse-to-fuse ratio
            // check in GetSelectivityLimit uses IProtectRating.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMin", downSolution.PhaseRating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMax", downSolution.PhaseRating));


            // Whole-value, first, last and middle list patterns for the upstream breaker and trip
            // unit; there is no downstream pattern group, because the fuse side is matched
            // exactly.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker0", upSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker1", upSolution.IBreakDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker2", "%|" + upSolution.IBreakDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker3", "%|" + upSolution.IBreakDesignation.Value + "|%"));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit0", upSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit1", upSolution.IProtectDesignation.Value + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit2", "%|" + upSolution.IProtectDesignation.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit3", "%|" + upSolution.IProtectDesignation.Value + "|%"));
             
            DataTable dataTable = null;

            var currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            var currentClassName = new StackTrace().GetFrame(0).GetMethod().Name;
            // Key from this method's metadata, the breaker-to-fuse query text and its 18 bound
            // parameters.
            var key = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(),
                                    @"
                    select *
                    from DiscriminationCBFuse 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownFuseType = ?
                    and DownFuseTechnology = ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)

                    " + DataExtensionManager.BuildUniqueKey(parameters), null, null);

            dataTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("SelectivityRuntimeDatabase", currentClassName, true, new string[] { key });

            if (dataTable == null)
            {
                // The executed text must match the key text and keep its 18 markers in the order
                // of the parameter list.
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"
                    select *
                    from DiscriminationCBFuse 
                    where 
                        UpBreakers like ?
                    and UpTripUnits like ?
                    and DownFuseType = ?
                    and DownFuseTechnology = ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    and (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?)
                    and (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)

                    ", parameters);

                // Caches the returned table whether or not it has rows.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("SelectivityRuntimeDatabase", currentClassName, dataTable, new string[] { key });
            }

            return dataTable;
        }

        /// <summary>
        /// get selectivity from upFuse to downFuse
        /// </summary>
        private static DataTable GetSelectivityFuseFuse(FuseCombinationUnitSolution upSolution, FuseCombinationUnitSolution downSolution, double voltage)
        {
            // Parameters
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Both fuses are matched only by exact type and technology text plus voltage and
            // rating ranges; no designation lists are involved.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseType", upSolution.FuseType.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseTechnology", upSolution.FuseTechnology.ToString()));


            // Downstream fuse fields follow the upstream ones to match the order of the markers in
            // the query.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseType", downSolution.FuseType.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseTechnology", downSolution.FuseTechnology.ToString()));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMin", (int)voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("VoltageMax", (int)voltage));

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMin", upSolution.IProtectRating.Value));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpRatingMax", upSolution.IProtectRating.Value));

            // The downstream rating range again uses PhaseRating; the upstream range uses
            // IProtectRating.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMin", downSolution.PhaseRating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownRatingMax", downSolution.PhaseRating));
 
            DataTable dataTable = null;

            var currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            var currentClassName = new StackTrace().GetFrame(0).GetMethod().Name;
            // Key from this method's metadata, the fuse-to-fuse query text and its ten bound
            // parameters.
            var key = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(),
                                    @"
                    select *
                    from DiscriminationFuseFuse 
                    where 
                        UpFuseType = ?
                    and UpFuseTechnology = ?
                    and DownFuseType = ?
                    and DownFuseTechnology = ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    " + DataExtensionManager.BuildUniqueKey(parameters), null, null);

            dataTable = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("SelectivityRuntimeDatabase", currentClassName, true, new string[] { key });

            if (dataTable == null)
            {
                // The executed text must match the key text; its ten markers take the parameters
                // in the order added.
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"
                    select *
                    from DiscriminationFuseFuse 
                    where 
                        UpFuseType = ?
                    and UpFuseTechnology = ?
                    and DownFuseType = ?
                    and DownFuseTechnology = ?
                    and VoltageMin <= ?
                    and VoltageMax >= ?
                    and UpRatingMin <= ?
                    and UpRatingMax >= ?
                    and DownRatingMin <= ?
                    and DownRatingMax >= ?
                    ", parameters);

                // The result is cached even when empty; an empty table leads the caller to the 1.6
                // rating-ratio fallback.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("SelectivityRuntimeDatabase", currentClassName, dataTable, new string[] { key });
            }

            // Returns the cached or freshly queried table, never null unless the query call itself
            // returns null.
            return dataTable;
        }
    }
}
