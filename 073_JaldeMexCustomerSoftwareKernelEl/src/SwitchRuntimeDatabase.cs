/*
 * Reads switch catalogue data from the runtime database: the switch offer, which switchboard
 * ranges accept which switch ranges, switch-to-circuit-breaker coordination, maximum Icm values,
 * and Icm ratio factors. Most readers follow the same pattern. They build a cache key from their
 * arguments, ask a RuntimeDatabaseManager cache for a stored result, and only on a miss run a
 * query through KernelManager and store the outcome. The offer readers share one cached DataTable
 * and turn each row into a new SwitchOfferMainData object on every call. ReadSwitch_MCBC_Ratio and
 * GetManualChoiceSwitchSolutionInformation query the database on every call and cache nothing.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Classe de lecture des offres des interrupteurs
    /// </summary>
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class SwitchRuntimeDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchRuntimeDatabase"/> class.
        /// </summary>
        private SwitchRuntimeDatabase()
        {
        }

        /// <summary>
        /// Returns the switch offer typed as the ISwitchManualChoiceData interface, for callers
        /// that only need the manual-choice view. The rows and their conversion are identical to
        /// ReadSwitchOfferData, so the two lists hold equal content.
        /// </summary>
        public static List<ISwitchManualChoiceData> ReadSwitchOfferDataAsISwitchManualChoiceDataList(bool withObsoleteRange)
        {
            // The table may come from the shared cache, so it is only read here and never changed.
            DataTable dt = ReadSwitchOfferDataTable(withObsoleteRange);  
            
            // One entry per joined Switch/SwitchRange row, in the order the table returns them. An
            // empty table gives an empty list, never null.
            List<ISwitchManualChoiceData> switchList = new List<ISwitchManualChoiceData>();

            // parcourt les interrupteurs
            foreach (DataRow dr in dt.Rows)
            {
                // Each SwitchOfferMainData is added directly to the interface-typed list, so it
                // must be assignable to ISwitchManualChoiceData.
                SwitchOfferMainData switchData = ConvertSwitchRowOfferToSwitchOfferData(dr);
                switchList.Add(switchData);
            }

            // A new list is built on every call even when the table came from the cache, so
            // callers may change the list without touching other callers' results.
            return switchList;
        }

        /// <summary>
        /// Returns the concrete SwitchOfferMainData objects for the whole switch offer. When
        /// withObsoleteRange is false, switches whose range is flagged Old are left out.
        /// </summary>
        public static List<SwitchOfferMainData> ReadSwitchOfferData(bool withObsoleteRange)
        {
            // Shares the cached table with ReadSwitchOfferDataAsISwitchManualChoiceDataList, so
            // whichever of the two runs first fills the cache for both.
            DataTable dt = ReadSwitchOfferDataTable(withObsoleteRange);

            List<SwitchOfferMainData> switchList = new List<SwitchOfferMainData>();

            // parcourt les interrupteurs
            foreach (DataRow dr in dt.Rows)
            {
                SwitchOfferMainData switchData = ConvertSwitchRowOfferToSwitchOfferData(dr);
                switchList.Add(switchData);
            }

            return switchList;
        }

        /// <summary>
        /// Loads the joined Switch/SwitchRange table for one value of withObsoleteRange, caching it
        /// in memory. True and false give different parameter keys, so each variant is queried and
        /// cached on its own.
        /// </summary>
        private static DataTable ReadSwitchOfferDataTable(bool withObsoleteRange)
        {
            // The key is built from this method's own parameter list, taken by reflection,
            // together with the value passed. Adding a parameter later therefore changes the key
            // format automatically, as long as the new value is also passed here.
            string parameterKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), withObsoleteRange);

            // The lookup uses the name "ReadSwitchOfferData" rather than this method's name. That
            // name and the parameter key must match the AddCachedObject call below, or every call
            // misses the cache.
            DataTable switchDt = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject(
                            "SwitchRuntimeDatabase",
                            "ReadSwitchOfferData",
                            true, // en cache mémoire
                            parameterKey);

            // A null result means nothing is cached yet for this key, so the query runs once and
            // its table is stored for later calls.
            if (switchDt == null)
            {
                // The list stays empty because the only filter is a fixed literal appended to the
                // query text, with no placeholders to bind.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // Every column that ConvertSwitchRowOfferToSwitchOfferData reads must appear in
                // this select list. Dropping one makes the conversion fail when the row is indexed
                // by that column name.
                string query = @"SELECT SwitchRange.SwitchRangeId, SwitchRange.Range, SwitchRange.RatingMin, SwitchRange.RatingMax, 
                                        SwitchRange.MarketingOrder, SwitchRange.Old, SwitchRange.MLVS, SwitchRange.DSIncomer, SwitchRange.DSFeeder, 
                                        SwitchRange.Coupler, Switch.SwitchId, Switch.Designation, Switch.Rating, Switch.VoltageMin, Switch.VoltageMax, 
                                        Switch.InterruptedPoles, Switch.Icm, Switch.Icw05, Switch.Icw1,Switch.Icw3, Switch.Withdrawable, Switch.BreakVisible, Switch.RemoteOpening, 
                                        Switch.MotorMechanism, Switch.IntegratedRCD, Switch.SeparatedRCD, Switch.StandaloneRCD, Switch.AddonRCD, Switch.AC21, Switch.AC22, Switch.AC23
                                        FROM Switch INNER JOIN SwitchRange ON Switch.SwitchRangeId = SwitchRange.SwitchRangeId";

                // Obsolete ranges are filtered out only when the caller asks for it. With
                // withObsoleteRange true the query has no WHERE clause and returns every joined
                // row.
                if (!withObsoleteRange)
                {
                    query += " WHERE SwitchRange.Old=False ";
                }

                // The raw table itself is what gets cached, not converted objects, so the public
                // readers build fresh objects from it on each call.
                switchDt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);

                // Stored under the same component name, method name and key used for the lookup
                // above, so the next call with the same flag finds it.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject(
                                "SwitchRuntimeDatabase",
                                "ReadSwitchOfferData",
                                switchDt,
                                parameterKey);
            }

            return switchDt;
        }

        /// <summary>
        /// Maps one joined row to a new SwitchOfferMainData by column name. Every numeric and
        /// boolean column is converted with the invariant culture. A DBNull value in any Int32,
        /// Double or Boolean column throws, because Convert cannot turn DBNull into those types.
        /// </summary>
        private static SwitchOfferMainData ConvertSwitchRowOfferToSwitchOfferData(DataRow theRow)
        {
                // A new object per row, so the cached DataTable is never tied to instances handed
                // out to callers.
                SwitchOfferMainData switchData = new SwitchOfferMainData();

                // Columns are read by name only, so the select list in ReadSwitchOfferDataTable
                // must keep these exact names.
                switchData.SwitchRangeId = Convert.ToInt32(theRow["SwitchRangeId"], CultureInfo.InvariantCulture);
                switchData.Range = Convert.ToString(theRow["Range"], CultureInfo.InvariantCulture);
                switchData.RatingMin = Convert.ToDouble(theRow["RatingMin"], CultureInfo.InvariantCulture);
                switchData.RatingMax = Convert.ToDouble(theRow["RatingMax"], CultureInfo.InvariantCulture);
                switchData.MarketingOrder = Convert.ToInt32(theRow["MarketingOrder"], CultureInfo.InvariantCulture);
                switchData.Old = Convert.ToBoolean(theRow["Old"], CultureInfo.InvariantCulture);
                switchData.MLVS = Convert.ToBoolean(theRow["MLVS"], CultureInfo.InvariantCulture);
                switchData.DSIncomer = Convert.ToBoolean(theRow["DSIncomer"], CultureInfo.InvariantCulture);
                switchData.DSFeeder = Convert.ToBoolean(theRow["DSFeeder"], CultureInfo.InvariantCulture);
                switchData.Coupler = Convert.ToBoolean(theRow["Coupler"], CultureInfo.InvariantCulture);
                switchData.SwitchId = Convert.ToInt32(theRow["SwitchId"], CultureInfo.InvariantCulture);
                switchData.Designation = Convert.ToString(theRow["Designation"], CultureInfo.InvariantCulture);
                // Rating, VoltageMin and VoltageMax are read as doubles, so both whole and decimal
                // stored values are accepted.
                switchData.Rating = Convert.ToDouble(theRow["Rating"], CultureInfo.InvariantCulture);
                switchData.VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture);
                switchData.VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture);
                switchData.InterruptedPoles = Convert.ToInt32(theRow["InterruptedPoles"], CultureInfo.InvariantCulture);
                switchData.Icm = Convert.ToDouble(theRow["Icm"], CultureInfo.InvariantCulture);
                switchData.Icw05 = Convert.ToDouble(theRow["Icw05"], CultureInfo.InvariantCulture);
                switchData.Icw1 = Convert.ToDouble(theRow["Icw1"], CultureInfo.InvariantCulture);
                switchData.Icw3 = Convert.ToDouble(theRow["Icw3"], CultureInfo.InvariantCulture);
                switchData.Withdrawable = Convert.ToBoolean(theRow["Withdrawable"], CultureInfo.InvariantCulture);
                switchData.BreakVisible = Convert.ToBoolean(theRow["BreakVisible"], CultureInfo.InvariantCulture);
                switchData.RemoteOpening = Convert.ToBoolean(theRow["RemoteOpening"], CultureInfo.InvariantCulture);
                switchData.MotorMechanism = Convert.ToBoolean(theRow["MotorMechanism"], CultureInfo.InvariantCulture);
                switchData.IntegratedRCD = Convert.ToBoolean(theRow["IntegratedRCD"], CultureInfo.InvariantCulture);
                switchData.SeparatedRCD = Convert.ToBoolean(theRow["SeparatedRCD"], CultureInfo.InvariantCulture);
                // The property name differs in capitalisation from the column "StandaloneRCD",
                // which is the name the row is indexed with.
                switchData.StandAloneRCD = Convert.ToBoolean(theRow["StandaloneRCD"], CultureInfo.InvariantCulture);
                // Here too the column is "AddonRCD" while the property is AddOnRCD. Only the
                // string index has to match the query.
                switchData.AddOnRCD = Convert.ToBoolean(theRow["AddonRCD"], CultureInfo.InvariantCulture);
                switchData.AC21 = Convert.ToBoolean(theRow["AC21"], CultureInfo.InvariantCulture);
                switchData.AC22 = Convert.ToBoolean(theRow["AC22"], CultureInfo.InvariantCulture);
                switchData.AC23 = Convert.ToBoolean(theRow["AC23"], CultureInfo.InvariantCulture);


                // Every field of the object is set from the row, so callers get no default values
                // on these properties.
                return switchData;

        }

        /// <summary>
        /// Read switch incomer and feeder delivery units come from SwitchToSwitchboardType table.
        /// </summary>
        /// <param name="switchRange">
        /// The switch range filter.
        /// If null, all.
        /// </param>
        /// <param name="withObsoleteRange">
        /// Get the obsolete range.
        /// </param>
        /// <returns>
        /// List of switch delivery units.
        /// </returns>
        public static List<SwitchToSwitchboardData> ReadSwitchSwitchboardData(string switchRange, bool withObsoleteRange)
        {
            // The key covers both the range filter and the obsolete flag. A null range and each
            // distinct range string are therefore cached as separate entries.
            string parameterKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), switchRange, withObsoleteRange);

            // This cache holds built objects rather than tables, so a hit returns the list with no
            // conversion work at all.
            List<SwitchToSwitchboardData> switchList = (List<SwitchToSwitchboardData>)RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject(
                                                                    "SwitchRuntimeDatabase",
                                                                    "ReadSwitchSwitchboardData",
                                                                    true, // en cache mémoire
                                                                    parameterKey);

            // On a miss, the parameters and the WHERE clause are built to match which filters are
            // in use.
            if (switchList == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // The range placeholder is added only when a range is given, keeping the parameter
                // list the same length as the ? marks in the query.
                if (switchRange != null)
                {
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_switchRange", switchRange));
                }

                // SwitchBoardToSwitchRange links switchboard ranges to switch ranges and supplies
                // the case size and the maximum switch count for each pair.
                string query = @"
                    SELECT SwitchBoardRange.SBRangeId, SwitchBoardRange.Range, SwitchRange.SwitchRangeId, SwitchRange.Range, 
                    SwitchBoardToSwitchRange.SwitchCaseSize, SwitchBoardToSwitchRange.MaxSwitch
                    FROM SwitchRange INNER JOIN (SwitchBoardRange INNER JOIN SwitchBoardToSwitchRange ON SwitchBoardRange.SBRangeId = SwitchBoardToSwitchRange.SBRangeId) 
                        ON SwitchRange.SwitchRangeId = SwitchBoardToSwitchRange.SwitchRangeId";

                // Four outcomes. Obsolete excluded with a null range gives "WHERE Old=False".
                // Obsolete included with range "X" gives "WHERE Range=?". Obsolete excluded with
                // range "X" gives "WHERE Old=False AND Range=?". Obsolete included with a null
                // range adds no WHERE clause. AND is inserted only when both conditions are
                // present.
                if (withObsoleteRange == false || switchRange != null)
                {
                    query += " WHERE ";
                    if (withObsoleteRange == false)
                    {
                        query += " SwitchRange.Old=False ";
                    }
                    if (switchRange != null)
                    {
                        if (withObsoleteRange == false)
                        {
                            query += " AND ";
                        }
                        query += " SwitchRange.Range=? ";
                    }
                }

                // The table is used only to build the list and is not cached itself. Only the list
                // is stored.
                DataTable switchDt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                switchList = new List<SwitchToSwitchboardData>();

                foreach (DataRow theRow in switchDt.Rows)
                {
                    SwitchToSwitchboardData switchData = new SwitchToSwitchboardData();

                    // Both SwitchBoardRange and SwitchRange supply a column named Range, so the
                    // qualified name "SwitchBoardRange.Range" is used to take the switchboard one.
                    // The switch range name is not copied into the object.
                    switchData.SwitchboardRange = Convert.ToString(theRow["SwitchBoardRange.Range"], CultureInfo.InvariantCulture);
                    switchData.SwitchboardRangeId = Convert.ToInt32(theRow["SBRangeId"], CultureInfo.InvariantCulture);
                    switchData.SwitchRangeId = Convert.ToInt32(theRow["SwitchRangeId"], CultureInfo.InvariantCulture);
                    switchData.SwitchCaseSize = Convert.ToString(theRow["SwitchCaseSize"], CultureInfo.InvariantCulture);
                    switchData.MaxSwitch = Convert.ToInt32(theRow["MaxSwitch"], CultureInfo.InvariantCulture);

                    switchList.Add(switchData);
                }

                // The freshly built list is cached under the same name and key used for the
                // lookup, so later calls with the same arguments skip the query.
                RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject(
                                "SwitchRuntimeDatabase",
                                "ReadSwitchSwitchboardData",
                                switchList,
                                parameterKey);
            }

            return switchList;
        }

        /// <summary>
        /// Read switch incomer and feeder delivery units come from SwitchToCBBreaker.
        /// </summary>
        /// <param name="circuitBreakerDesignation">
        /// The circuit breaker designation.
        /// </param>
        /// <returns>
        /// List of switch delivery units.
        /// </returns>
        public static List<CircuitBreakerSwitchData> ReadSwitchCoordinationOfferData(double voltage, string circuitBreakerDesignation, double circuitBreakerRating, int circuitBreakerInterruptedPolesCount)
        {
            // All four arguments go into the key, even those that do not filter the query on this
            // call, such as rating when the designation is null.
            string parameterKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), voltage, circuitBreakerDesignation, circuitBreakerRating, circuitBreakerInterruptedPolesCount);

            // A cache hit returns the list directly, and none of the query building below runs.
            List<CircuitBreakerSwitchData> switchList = (List<CircuitBreakerSwitchData>)RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject(
                                                                    "SwitchRuntimeDatabase",
                                                                    "ReadSwitchCoordinationOfferData",
                                                                    true, // en cache mémoire
                                                                    parameterKey);

            if (switchList == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // A voltage of zero or below means "any voltage" and adds no voltage filter.
                if (voltage > .0)
                {
                    // The voltage condition has two ? marks, for VoltageMin <= and VoltageMax >=,
                    // so the same value is bound twice, in that order. For voltage 400, a row
                    // matches only if its VoltageMin is at most 400 and its VoltageMax is at least
                    // 400.
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_voltage", voltage));
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_voltage", voltage));

                }

                // Designation, rating and pole count are bound together. A null designation
                // therefore also drops the rating and pole-count filters, whatever values were
                // passed.
                if (circuitBreakerDesignation != null)
                {
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", circuitBreakerDesignation));
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Rating", circuitBreakerRating));
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_InterruptedPoles", circuitBreakerInterruptedPolesCount));
                }

                // DISTINCT removes duplicate coordination rows that the join with Switch could
                // otherwise produce.
                string query = @"SELECT DISTINCT Switch.SwitchId, SwitchToCBBreaker.VoltageMin, SwitchToCBBreaker.VoltageMax, SwitchToCBBreaker.CoordinatedIccMax, SwitchToCBBreaker.CBBReakerDesignation, SwitchToCBBreaker.CBBReakerRating, SwitchToCBBreaker.CBBReakerInterruptedPoles
                                FROM SwitchToCBBreaker
                                INNER JOIN Switch ON (SwitchToCBBreaker.SwitchId = Switch.SwitchId)   ";

                // Starts as null so the code below can tell whether a WHERE clause has already
                // been opened. In C#, += on a null string treats it as empty.
                string condtions = null;
                // This condition is always appended before the designation one. That matches the
                // order of the parameters added above, where voltage comes first and then
                // designation, rating and poles.
                if (voltage > .0)
                {
                    condtions += " WHERE  SwitchToCBBreaker.VoltageMin <=? AND SwitchToCBBreaker.VoltageMax>=? ";
                }
                // When the voltage filter already opened the clause, the breaker filter joins it
                // with AND. Otherwise it opens the clause with WHERE.
                if (circuitBreakerDesignation != null)
                {
                    if (condtions == null)
                    {
                        condtions += " WHERE ";
                    }
                    else
                    {
                        condtions += " AND ";
                    }
                    condtions += " SwitchToCBBreaker.CBBReakerDesignation =? AND SwitchToCBBreaker.CBBReakerRating=? AND SwitchToCBBreaker.CBBReakerInterruptedPoles=?";
                }

                // With voltage at or below zero and a null designation, no condition is added and
                // every coordination row is returned.
                if (condtions != null)
                {
                    query += condtions;
                }

                // Values are bound by position to the unnamed ? marks, so the list order built
                // above must stay in step with the order of conditions in the query text.
                DataTable switchDt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                switchList = new List<CircuitBreakerSwitchData>();

                foreach (DataRow theRow in switchDt.Rows)
                {
                    CircuitBreakerSwitchData switchData = new CircuitBreakerSwitchData();

                    // Only the coordination fields are set. Other CircuitBreakerSwitchData
                    // members, such as IcmMax, are not filled by this reader.
                    switchData.SwitchId = Convert.ToInt32(theRow["SwitchId"], CultureInfo.InvariantCulture);
                    switchData.CBDesignation = Convert.ToString(theRow["CBBReakerDesignation"], CultureInfo.InvariantCulture);
                    switchData.CBRating = Convert.ToDouble(theRow["CBBReakerRating"], CultureInfo.InvariantCulture);
                    switchData.CBPolesCount = Convert.ToInt32(theRow["CBBReakerInterruptedPoles"], CultureInfo.InvariantCulture);
                    switchData.VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture);
                    switchData.VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture);
                    switchData.CoordinatedIccMax = Convert.ToDouble(theRow["CoordinatedIccMax"], CultureInfo.InvariantCulture);

                    switchList.Add(switchData);
                }

                RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject(
                                "SwitchRuntimeDatabase",
                                "ReadSwitchCoordinationOfferData",
                                switchList,
                                parameterKey);
            }

            return switchList;
        }

        /// <summary>
        /// Read CB2SwitchIcmMax Designation
        /// </summary>
        /// <param name="circuitBreakerDesignation">
        /// The circuit breaker designation.
        /// </param>
        /// <returns>
        /// List of switch delivery units.
        /// </returns>
        public static List<CircuitBreakerSwitchData> ReadCB2SwitchIcmMaxData(string circuitBreakerDesignation)
        {
            // The key depends only on the designation, so each upstream circuit breaker
            // designation gets its own cached list.
            string parameterKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), circuitBreakerDesignation);

            List<CircuitBreakerSwitchData> switchList = (List<CircuitBreakerSwitchData>)RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject(
                                                                    "SwitchRuntimeDatabase",
                                                                    "ReadCB2SwitchIcmMaxData",
                                                                    true, // en cache mémoire
                                                                    parameterKey);

            if (switchList == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // The parameter is added only for a non-null designation, while the query below
                // always contains one ? mark.
                if (circuitBreakerDesignation != null)
                {
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", circuitBreakerDesignation));
                }

                // Each row gives the maximum making current allowed for a switch placed below the
                // named upstream breaker. DISTINCT removes repeated rows.
                string query = @"SELECT DISTINCT CB2SwitchIcmMax.SwitchId, CB2SwitchIcmMax.UpCBDesignation, CB2SwitchIcmMax.IcmMax 
                                From CB2SwitchIcmMax 
                                Where (CB2SwitchIcmMax.UpCBDesignation =?)";

                // An empty result gives an empty list, and that empty list is cached just like a
                // non-empty one.
                DataTable switchDt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                switchList = new List<CircuitBreakerSwitchData>();

                foreach (DataRow theRow in switchDt.Rows)
                {
                    CircuitBreakerSwitchData switchData = new CircuitBreakerSwitchData();

                    // Only SwitchId, CBDesignation and IcmMax are set here. The coordination
                    // fields filled by ReadSwitchCoordinationOfferData stay at their defaults.
                    switchData.SwitchId = Convert.ToInt32(theRow["SwitchId"], CultureInfo.InvariantCulture);
                    switchData.CBDesignation = Convert.ToString(theRow["UpCBDesignation"], CultureInfo.InvariantCulture);
                    switchData.IcmMax = Convert.ToDouble(theRow["IcmMax"], CultureInfo.InvariantCulture);

                    switchList.Add(switchData);
                }

                RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject(
                                "SwitchRuntimeDatabase",
                                "ReadCB2SwitchIcmMaxData",
                                switchList,
                                parameterKey);
            }

            return switchList;
        }

        /// <summary>
        /// Read Switch-MCBC Ratio.
        /// </summary>
        /// <param name="breakingCapacity">
        /// The short-circuit current breaking capacity.
        /// </param>
        /// <returns>
        /// The ratio.
        /// </returns>
        public static float ReadSwitch_MCBC_Ratio(double breakingCapacity)
        {
            // Selects every ratio row whose Max_SC_BreakingCapacity is at least the requested
            // capacity, smallest first. The first row is therefore the tightest band that still
            // covers the value. With bands 25, 50 and 100 and a request of 30, the rows for 50 and
            // 100 match, and the factor of the 50 band is returned.
            var query = @"SELECT ICM_Factor from Switch_MCBC_Ratio 
                                                where (Max_SC_BreakingCapacity >=?)
                                                order by Max_SC_BreakingCapacity ASC";

            // One value for the single ? mark. This method uses no cache, so each call queries the
            // database.
            var parameters = new List<IDbDataParameter>
                             {
                                 RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("MaxbreakingCapacity", breakingCapacity)
                             };

            // Select() with no filter returns every row of the result table, keeping the ORDER BY
            // order.
            var dataRows = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select();
            
            // The ICM_Factor value is unboxed straight to float, so the column must hold a
            // single-precision value. When no band reaches the requested capacity, FirstOrDefault
            // returns 0.
            return (from dataRow in dataRows
             select (float)dataRow["ICM_Factor"]).FirstOrDefault();
        }

        /// <summary>
        /// Gets the manual choice switch solution information.
        /// </summary>
        /// <param name="range">device's range</param>
        /// <param name="designation">device's designation</param>
        /// <param name="rating">device's rating</param>
        /// <param name="interruptedPolesCount">device's interrupted poles count</param>
        /// <param name="isWithdrawable">device's withdrawable choice</param>
        /// <param name="isBreakingVisible">device's break visibility</param>
        /// <param name="hasRemoteOpening">device's remote opening choice</param>
        /// <param name="hasMotorMechanism">device's motor mechanism choice</param>
        /// <param name="icm">device's ICM</param>
        /// <returns>
        /// Manual Choice Switch Solution
        /// </returns>
        /// <exception cref="DataErrorException">
        /// more than one solution
        /// </exception>
        public static DataTable GetManualChoiceSwitchSolutionInformation(string range, string designation, double rating, int interruptedPolesCount, bool isWithdrawable, bool isBreakingVisible, bool hasRemoteOpening, bool hasMotorMechanism, double icm)
        {
            // Looks up a switch by exact match on every manual-choice criterion and returns the
            // raw table. An empty table comes back as is, and more than one matching row raises
            // DataErrorException.
            DataTable manualChoiceSwitchSolutionDataTable = null;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // The nine values are added in exactly the order of the nine ? marks in the WHERE
            // clause below, because binding is positional.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Range", range));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", designation));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_rating", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_InterruptedPoles", interruptedPolesCount));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_isWithdrawable", isWithdrawable));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_isBreakingVisible", isBreakingVisible));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasRemoteOpening", hasRemoteOpening));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasMotorMechanism", hasMotorMechanism));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_icm", icm));

            // Unlike the offer query, this one also selects Switch.CaseSize, but not the
            // StandaloneRCD or AddonRCD columns. It cannot be passed to
            // ConvertSwitchRowOfferToSwitchOfferData, which reads those two columns.
            string query = @"SELECT SwitchRange.Range, SwitchRange.RatingMin, SwitchRange.RatingMax, 
                    SwitchRange.MarketingOrder, SwitchRange.Old, SwitchRange.MLVS, 
                    SwitchRange.DSIncomer, SwitchRange.DSFeeder, SwitchRange.Coupler, Switch.SwitchId, 
                    Switch.SwitchRangeId, Switch.Designation, Switch.Rating, Switch.VoltageMin, Switch.VoltageMax, 
                    Switch.InterruptedPoles, Switch.Icm, Switch.Icw05,Switch.Icw1,Switch.Icw3, Switch.Withdrawable, Switch.BreakVisible, 
                    Switch.RemoteOpening, Switch.MotorMechanism, Switch.IntegratedRCD, Switch.SeparatedRCD, Switch.AC21, 
                    Switch.AC22, Switch.AC23, Switch.CaseSize
                    FROM SwitchRange INNER JOIN Switch ON SwitchRange.SwitchRangeId = Switch.SwitchRangeId
                    WHERE SwitchRange.Range=? 
                        AND Switch.Designation=? 
                        AND Switch.Rating=? 
                        AND Switch.InterruptedPoles=? 
                        AND Switch.Withdrawable=? 
                        AND Switch.BreakVisible=? 
                        AND Switch.RemoteOpening=? 
                        AND Switch.MotorMechanism=?
                        AND Switch.Icm=? 
                        ";

            // Rating and Icm are compared with exact equality, so a double that differs even
            // slightly from the stored value matches no row.
            manualChoiceSwitchSolutionDataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
            // Exactly one row is the expected case. Zero rows skip this block and are returned to
            // the caller as an empty table.
            if (manualChoiceSwitchSolutionDataTable.Rows.Count > 1)
            {
                // Builds a text listing every search criterion, so the exception message shows
                // which choice matched several switches.
                String details = "home row count=[" + manualChoiceSwitchSolutionDataTable.Rows.Count.ToString(CultureInfo.InvariantCulture) + "], industrial rows count=[" + manualChoiceSwitchSolutionDataTable.Rows.Count.ToString(CultureInfo.InvariantCulture) + "], ";

                details = details + "range=[" + range.ToString() + "],"                ;
                details = details + "designation=[" + designation.ToString() + "]," ;
                details = details + "rating=[" + rating.ToString(CultureInfo.InvariantCulture) + "],";
                details = details + "interruptedPolesCount=[" + interruptedPolesCount.ToString(CultureInfo.InvariantCulture) + "]," ;
                details = details + "isWithdrawable=[" + isWithdrawable.ToString(CultureInfo.InvariantCulture) + "]," ;
                details = details + "isBreakingVisible=[" + isBreakingVisible.ToString() + "]," ;
                details = details + "isRemoteControl=[" + hasRemoteOpening.ToString() + "]," ;
                details = details + "hasMotorMechanism=[" + hasMotorMechanism.ToString(CultureInfo.InvariantCulture) + "]," ;
                details = details + "icm=[" + icm.ToString(CultureInfo.InvariantCulture) + "]";

                if(manualChoiceSwitchSolutionDataTable.Rows.Count>1)
                {
                    // The message comes from the resource key for more than one solution, followed
                    // by the details text.
                    throw new DataErrorException(ElectricalSolutionRuntimeDataExceptionResources.Instance.GetString("Equipment.SwitchgearSolution.Error.ManualChoiceMoreThanOneSolution") + "details{" + details + "}");
                }
                else
                {
                    throw new DataErrorException(ElectricalSolutionRuntimeDataExceptionResources.Instance.GetString("Equipment.SwitchgearSolution.Error.ManualChoiceNoSolution") + "details{" + details + "}");
                }
            }

            // The caller receives the raw DataTable and must read columns by the names in the
            // query above.
            return manualChoiceSwitchSolutionDataTable;
        }
    }
}
