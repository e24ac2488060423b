using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// This is an implementation of the Discrimination Interface Metier.
    /// The major role of it is to query the discrimination table and return the list of appropriate downstream and upstream CBs, 
    /// based on the upstream and downstream CB selected by the end user. Besides it also serves as an interface for user to query 
    /// the circuit breaker objects of the solution
    /// </summary>
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        /// <summary>
        /// Returns the downstream breakers that can cascade with the given upstream fuse at this
        /// fuse rating and voltage. Each entry has the form
        /// "Range,DownCBBreaker,EnhancedBrkCap,DownCBTripUnitRatingMin,DownCBTripUnitRatingMax".
        /// </summary>
        public List<string> GetCascsadingCBwithUpStreamFuse(string upStreamFuse, double  upFuseRating, int voltage)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMFUSE", upStreamFuse));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMFUSERATINGMIN", upFuseRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMFUSERATINGMAX", upFuseRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMINCB", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAXCB", voltage));

 

            // The ? placeholders are positional, so the parameter names do nothing and the Add
            // calls above must stay in the same order as the ? marks in this query. The single
            // rating and voltage values are each passed twice so that they are tested as a point
            // inside a [Min, Max] range. For example, rating 63 matches a row whose
            // UPFuseRatingMin is 40 and UPFuseRatingMax is 100. Voltage is checked twice: once
            // against the cascading row and once against the downstream breaker itself.
            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT Range, DownCBBreaker, EnhancedBrkCap, DownCBTripUnitRatingMin, DownCBTripUnitRatingMax
                FROM CascadingFuseCB cascFuseCB, CBBReaker cb, CBBreakerRange cbr
                WHERE
                    cb.CBBreakerRangeId = cbr.CBBreakerRangeId AND
                    cb.Designation = cascFuseCB.DownCBBreaker AND
                    cascFuseCB.UpFuse = ? AND
                    cascFuseCB.UPFuseRatingMin <= ? AND
                    cascFuseCB.UPFuseRatingMax >= ? AND
                    cascFuseCB.VoltageMin <= ? AND
                    cascFuseCB.VoltageMax >= ? AND
                    cb.VoltageMin <= ? AND
                    cb.VoltageMax >= ?", dbParameters);

            List<string> resultDown = new List<string>();
            foreach (DataRow eachRow in result.AsEnumerable())
            {
                // Convert.ToInt32 rounds EnhancedBrkCap to a whole number and throws if the column
                // is DBNull, so every matched row must carry a value. A null rating bound becomes
                // an empty field, giving for example "R,X,50,,". Callers split on ',', so no field
                // may itself contain a comma.
                resultDown.Add(eachRow["Range"].ToString() + "," + eachRow["DownCBBreaker"].ToString() + "," + Convert.ToInt32(eachRow["EnhancedBrkCap"]).ToString()
                    + "," + eachRow["DownCBTripUnitRatingMin"]?.ToString() + "," + eachRow["DownCBTripUnitRatingMax"]?.ToString());
            }

           

            var tmpDownbreaker = ComponentRuntimeDatabase.ConvertDatableToStringList(result, "DownCBBreaker");
            
            return resultDown;
        }

        /// <summary>
        /// Returns the upstream fuses that can cascade with the given downstream breaker. Each
        /// entry has the form "UpFuse,EnhancedBrkCap,UPFuseRatingMin,UPFuseRatingMax".
        /// </summary>
        public List<string> GetCascsadingFusewithDownStreamCB(string downStreamCB, double downTripUnitRating, int voltage)
        {

            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMCB", downStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMCBRATINGMIN", downTripUnitRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMCBRATINGMAX", downTripUnitRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));

            // A null DownCBTripUnitRatingMin or DownCBTripUnitRatingMax counts as an open bound,
            // so a row with both bounds null matches any trip unit rating. The order of the
            // parameters must follow the order of the ? marks.
            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT UpFuse, UPFuseRatingMin, UPFuseRatingMax, EnhancedBrkCap
                        FROM CascadingFuseCB
                        WHERE
                            DownCBBreaker = ? AND
                            ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin <= ? )  AND 
                            ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax >= ? ) AND
                            VoltageMin <= ? AND
                            VoltageMax >= ?", dbParameters);


            List<string> resultUp = new List<string>();
            foreach (DataRow eachRow in result.AsEnumerable())
            {
                resultUp.Add(eachRow["UpFuse"].ToString() + "," + Convert.ToInt32(eachRow["EnhancedBrkCap"]).ToString()
                    + "," + eachRow["UPFuseRatingMin"]?.ToString() + "," + eachRow["UPFuseRatingMax"]?.ToString());
            }


            var tmpUpFuse = ComponentRuntimeDatabase.ConvertDatableToStringList(result, "UpFuse");

            return resultUp;
        }

        

        /// <summary>
        /// This function returns all the cascading data
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCascadingData()
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("Select * from CascadingCBCB", dbParameters);
        }



        /// <summary>
        /// Returns the upstream breakers that can cascade with the given downstream breaker. Each
        /// entry has the same five-field form as in GetCascsadingCBwithUpStreamFuse, with the Up
        /// columns in place of the Down ones.
        /// </summary>
        public List<string> GetCascsadingCBwithDownStreamCB(string downStreamCB, double downTripUnitRating, int voltage)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMCB", downStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMFUSERATINGMIN", downTripUnitRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMFUSERATINGMAX", downTripUnitRating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMINCB", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAXCB", voltage));

            // Null trip unit rating bounds on the downstream side are treated as open. Voltage
            // must fall both within the cascading row's range and within the upstream breaker's
            // own range.
            DataTable result= RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT Range, UpCBBreaker, EnhancedBrkCap, UpCBTripUnitRatingMin, UpCBTripUnitRatingMax
                FROM CascadingCBCB cascCB, CBBReaker cb, CBBreakerRange cbr
                WHERE
                    cb.CBBreakerRangeId = cbr.CBBreakerRangeId AND
                    cb.Designation = cascCB.UpCBBreaker AND
                    cascCB.DownCBBreaker = ? AND
                    ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin <= ? )  AND 
                    ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax >= ? ) AND
                    cascCB.VoltageMin <= ? AND
                    cascCB.VoltageMax >= ? AND
                    cb.VoltageMin <= ? AND
                    cb.VoltageMax >= ?", dbParameters);


            List<string> resultUp = new List<string>();
            foreach (DataRow eachRow in result.AsEnumerable())
            {
                resultUp.Add(eachRow["Range"].ToString() + "," + eachRow["UpCBBreaker"].ToString() + "," + Convert.ToInt32(eachRow["EnhancedBrkCap"]).ToString()
                    + "," + eachRow["UpCBTripUnitRatingMin"]?.ToString() + "," + eachRow["UpCBTripUnitRatingMax"]?.ToString());
            }



            var tmpUpbreakers = ComponentRuntimeDatabase.ConvertDatableToStringList(result, "UpCBBreaker");


            return resultUp;
        }


        /// <summary>
        /// Returns true when at least one breaker matches the designation, the standard flags and
        /// the voltage. Industrial maps to the Industrial column and Household maps to
        /// the HouseHoldOrAnalog column. Any other standard sends false for both flags, so it only matches
        /// breakers with both flags cleared.
        /// </summary>
        public bool CheckCircuitBreakerDesignation(string cbDesignation, SwitchgearStandardTypeOf standardType, int voltage)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();

            // The two flags are exact-match filters rather than "either" tests, so a breaker
            // flagged for both standards is never matched.
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Industrial", standardType == SwitchgearStandardTypeOf.Industrial ? true : false));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Household", standardType == SwitchgearStandardTypeOf.Household ? true : false));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DESIGNATION", cbDesignation));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));

            string strSQLCommand = @"SELECT DISTINCT CBBreaker.CBBreakerId FROM CBBreaker
					where CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? and CBBreaker.Designation=? and CBBreaker.VoltageMin <= ? and
                    CBBreaker.VoltageMax >= ?";

            List<string> tmpResult = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(strSQLCommand, dbParameters), "CBBreakerId");
            return tmpResult.Count > 0;
        }


        /// <summary>
        /// Expands each discrimination row into one entry per breaker and trip unit pair. Only
        /// breakers whose range is in the allowed ranges, which pass CheckCircuitBreakerDesignation
        /// and which are known designations are kept. DownOrUp must be exactly "Up" or "Down",
        /// because it is used to build the column names DownBreakers, UpBreakers, DownTripUnits and
        /// UpTripUnits. The DataTable must contain those columns together with Limit and the
        /// matching rating columns.
        /// </summary>
        public List<DiscriminationCB> BuildResultListDiscrimination(DataTable theDataTable, string DownOrUp, string standard, int voltage, bool isObsolete)
        {
            SwitchgearStandardTypeOf tmpStandardType = GetValueToStandardType(standard);
            List<DiscriminationCB> resultDiscrimination = new List<DiscriminationCB>();
            List<string> allCBDesignations = new List<string>();
            allCBDesignations = GetAllDesignation();
            DiscriminationCB currentDiscrimination = new DiscriminationCB();
            List<string> theRanges = GetRanges(standard, isObsolete, voltage);
            //This loop repeats for each discrimination table row
            foreach (DataRow eachRow in theDataTable.AsEnumerable())
            {
                // The breaker and trip unit columns hold '|'-separated lists. For example, "A|B"
                // with "T1|T2" produces four pairs, because every breaker in the list is combined
                // with every trip unit in the list.
                string[] allBreakersFromDB = eachRow[DownOrUp + "Breakers"].ToString().Split('|');
                string[] allTripUnitsFromDB = eachRow[DownOrUp + "TripUnits"].ToString().Split('|');
                string permitetBreakersFromDB = eachRow["Limit"].ToString();
                string tmpRating; ;
                // Up rows carry UPSettingMin and UPSettingMax, while Down rows carry DownRatingMin
                // and DownRatingMax. A row with bounds 40 and 100 gives the RatingRange "40 -
                // 100".
                if (DownOrUp == "Up")
                {
                    tmpRating = eachRow["UPSettingMin"]?.ToString() + " - " + eachRow["UPSettingMax"]?.ToString();
                }
                else
                {
                    tmpRating = eachRow["DownRatingMin"]?.ToString() + " - " + eachRow["DownRatingMax"]?.ToString();
                }


                //The loop repeats for each circuit brealer that apear in the row of the discrimination table
                foreach (string eachBreakerDesignation in allBreakersFromDB)
                {
                    string theRange = GetRangeWithDesignation(eachBreakerDesignation);
                    //Check if the breakers exist in all available ranges (based on the TB value) and check also if the breaker exist 
                    //in the selected ranges (based on the standard)
                    //If the breaker exist in the standard it means that the circuit data corelates to LVD standard, otherwise not
                    if (theRanges.Contains(theRange) && CheckCircuitBreakerDesignation(eachBreakerDesignation, tmpStandardType, voltage)
                        && allCBDesignations.Contains(eachBreakerDesignation))
                    {
                        //The loop repeats for all Trip Units of the Circuit Breaker from the table rows
                        foreach (string eachTripUnitDesignation in allTripUnitsFromDB)
                        {
                            currentDiscrimination = new DiscriminationCB()
                            {
                                Range = GetRangeWithDesignation(eachBreakerDesignation),
                                Designation = eachBreakerDesignation,
                                Protection = eachTripUnitDesignation,
                                Limit = permitetBreakersFromDB,
                                RatingRange = tmpRating

                            };

                            // Duplicates are compared on Range, Designation, Protection and Limit
                            // only. RatingRange is not part of the key, so when two rows differ
                            // only in rating, the first row seen keeps its RatingRange and the
                            // later one is dropped.
                            if (resultDiscrimination.Count > 0)
                            {
                                // index counts the entries checked so far, one-based. The new
                                // entry is appended only when the last entry has been reached
                                // without finding a match. The list grows only after the loop
                                // breaks, so it is never modified while being enumerated.
                                int index = 1;
                                foreach (DiscriminationCB existingDiscriminationCB in resultDiscrimination)
                                {
                                    //current discrimination breaker already exist on the list
                                    if (existingDiscriminationCB.Range == currentDiscrimination.Range
                                        && existingDiscriminationCB.Designation == currentDiscrimination.Designation
                                        && existingDiscriminationCB.Protection == currentDiscrimination.Protection
                                        && existingDiscriminationCB.Limit == currentDiscrimination.Limit)
                                    {
                                        break;
                                    }

                                    //the end of the existing list is reached and the breake is not found in the already existing 
                                    //breakers
                                    else if (index == resultDiscrimination.Count)
                                    {
                                        resultDiscrimination.Add(currentDiscrimination);
                                        break;
                                    }
                                    index++;
                                }
                            }
                            //adding the first breaker on the list
                            else
                            {
                                resultDiscrimination.Add(currentDiscrimination);
                            }
                        }
                    }
                }
            }
            return resultDiscrimination;
        }
        


        /// <summary>
        /// Get list of the down discrimination circuit breaker (downCBs) based on the user input. It's based on upStreamCB(downCB is down stream)
        /// </summary>
        /// <param name="upStreamCB">upstream circuit breaker selected by the end user.</param>
        /// <returns>return the list of downstream breakers and  parameter (official designation, trip Unit, range, protection type)</returns>
        public List<DiscriminationCB> GetDiscriminationCBWithUpStreamCB(string upStreamCB, bool isObsoleteRange, string standard, string upTripUnit, int voltage, double rating)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMIN", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMAX", rating));
            // The Breakers and TripUnits columns are '|'-separated lists. These four LIKE patterns
            // match the value when it is the first entry, the last entry, a middle entry or the
            // only entry. For example, "B" matches "A|B|C" through "%|B|%". A longer name that
            // merely contains "B" does not match, because each pattern is anchored on '|' or on
            // the ends of the string.
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker1", upStreamCB + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker2", "%|" + upStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker3", "%|" + upStreamCB + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker4", upStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit1", upTripUnit + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit2", "%|" + upTripUnit));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit3", "%|" + upTripUnit + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit4", upTripUnit));

            // The parameter order must match the ? marks in this query: voltage, rating, the four
            // breaker patterns, then the four trip unit patterns.
            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT DownBreakers, DownTripUnits, Limit, DownRatingMin, DownRatingMax
                FROM DiscriminationCBCB4
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    UpRatingMin <= ? AND
                    UpRatingMax >= ? AND
                    (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?) AND
                    (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)", dbParameters);

            return BuildResultListDiscrimination(result, "Down", standard, voltage, isObsoleteRange);
        }


        /// <summary>
        /// Get list of the up discrimination circuit breaker (upCBs) based on the user input. It's based on downStreamCB(upCB is up stream)
        /// </summary>
        /// <param name="downStreamCB">downstream circuit breaker selected by the end user.</param>
        /// <returns>return the list of upstream breakers and  parameter (official designation, trip Unit, range, protection type)</returns>
        public List<DiscriminationCB> GetDiscriminationCBWithDownStreamCB(string downStreamCB, bool isObsoleteRange, string standard, string downTripUnit, int voltage, double rating)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMIN", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMAX", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker1", downStreamCB + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker2", "%|" + downStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker3", "%|" + downStreamCB + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker4", downStreamCB));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit1", downTripUnit + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit2", "%|" + downTripUnit));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit3", "%|" + downTripUnit + "|%"));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit4", downTripUnit));



            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT UpBreakers, UPTripUnits, Limit, UPSettingMin, UPSettingMax
                FROM DiscriminationCBCB4
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    DownRatingMin <= ? AND
                    DownRatingMax >= ? AND
                    (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?) AND
                    (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)", dbParameters);

            return BuildResultListDiscrimination(result, "Up", standard, voltage, isObsoleteRange);
        }


        /// <summary>
        /// Get list of the discriminated circuit breaker based on the user input. It's based on UpStreamFuseType(DownCB is down stream)
        /// </summary>
        /// <param name="upStreamFuseType">upstream Fuse type selected by the end user.</param>
        /// <returns>return the list of downstream breakers and  parameter (official designation, trip Unit, range, protection type)</returns>
        public List<DiscriminationCB> GetDiscriminationCBWithUpStreamFuse(string upStreamFuseType, bool isObsoleteRange, string standard, string upStreamFuseTechnology, int voltage, double rating)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMIN", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMAX", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseType", upStreamFuseType));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseTechnology", upStreamFuseTechnology));


            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT DownBreakers, DownTripUnits, Limit, DownRatingMin, DownRatingMax
                FROM DiscriminationFuseCB
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    UpRatingMin <= ? AND
                    UpRatingMax >= ? AND
                    UpFuseType = ? AND
                    UpFuseTechnology = ?;", dbParameters);


            return BuildResultListDiscrimination(result, "Down", standard, voltage, isObsoleteRange);
        }


        /// <summary>
        /// Get list of the discriminated circuit breaker based on the user input. It's based on DownStreamFuseType(UpCB is up stream)
        /// </summary>
        /// <param name="downStreamFuseType">downstream Fuse type selected by the end user.</param>
        /// <returns>return the list of upstream breakers and  parameter (official designation, trip Unit, range, protection type)</returns>
        public List<DiscriminationCB> GetDiscriminationCBWithDownStreamFuse(string downStreamFuseType, bool isObsoleteRange, string standard, string downStreamFuseTechnology, int voltage, double rating)
        {
            List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMIN", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMAX", rating));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseType", downStreamFuseType));
            dbParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseTechnology", downStreamFuseTechnology));


            DataTable result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT UpBreakers, UPTripUnits, Limit, UPSettingMin, UPSettingMax
                FROM DiscriminationCBFuse
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    DownRatingMin <= ? AND
                    DownRatingMax >= ? AND
                    DownFuseType = ? AND
                    DownFuseTechnology = ?;
                    ", dbParameters);


            return BuildResultListDiscrimination(result, "Up", standard, voltage, isObsoleteRange);
        }

    }
}
