/*
 * Answers a step-by-step manual choice of a circuit breaker from the runtime database, where each
 * public lookup narrows the list of choices by every value picked in the earlier steps: standard,
 * range, breaking designation, rating, pole layout, trip unit designation, trip unit rating, trip
 * class and finally the matching catalogue rows. Each list lookup builds a cache key from the
 * method's reflected parameters and argument values, checks a shared static string-list cache, and
 * only on a miss runs a positional SQL query through RuntimeDatabaseManager.KernelManager and
 * stores the result. A neutral-ratio enum is mapped to a stored integer flag, and back, so the
 * pole texts offered can be queried again. Separate lookups read enhanced (cascading) breaking
 * capacities from tables pairing upstream breakers or fuses with a downstream breaker. A helper
 * also parses a "capacity minV-->maxV" selection text into its three integers.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Holds only static members and a private constructor, so it is used as a set of lookups and
    /// is never instantiated; the two cache managers are the only state its methods share.
    /// </summary>
    public sealed class ManualChoiceSwitchgearRuntimeDatabase
    {
        /// <summary>
        /// Splits a breaking-capacity selection into the capacity number and the voltage part; the
        /// parser expects exactly one such space in the whole text.
        /// </summary>
        private const char BreakingCapacitySeparator = ' ';
        /// <summary>
        /// Separates the minimum and maximum voltage inside the voltage part; the match is ordinal,
        /// so the lower-case "v" and the arrow must appear exactly like this.
        /// </summary>
        private const string VoltageSeparator = "v-->";

        /// <summary>
        /// Backing fields stay null until the matching property is first read, which then creates
        /// the manager.
        /// </summary>
        private static GenericCacheManager<List<string>> stringListCacheManagerProperty = null;
        private static GenericCacheManager<Nullable<double>> doubleCacheManagerProperty = null;

        /// <summary>
        /// Creates the string-list cache manager on first use and returns the same instance
        /// afterwards; every list lookup in this class goes through it.
        /// </summary>
        private static GenericCacheManager<List<string>> StringListCacheManager
        {
            get
            {
                if (stringListCacheManagerProperty == null)
                {
                    stringListCacheManagerProperty = new GenericCacheManager<List<string>>("CacheListString", 20, 20, false);
                    // Caching is switched off for string lists right after construction, unlike
                    // the double cache below, so what RetrieveCachedObject returns for lists
                    // depends on how GenericCacheManager treats a disabled cache.
                    stringListCacheManagerProperty.CacheEnabled = false;
                }

                return stringListCacheManagerProperty;
            }
        }

        /// <summary>
        /// Creates the nullable-double cache manager on first use, used by the enhanced breaking
        /// capacity lookups; it is created with caching switched on.
        /// </summary>
        private static GenericCacheManager<Nullable<double>> DoubleCacheManager
        {
            get
            {
                if (doubleCacheManagerProperty == null)
                {
                    doubleCacheManagerProperty = new GenericCacheManager<Nullable<double>>("CacheDouble", 20, 20, false);
                    doubleCacheManagerProperty.CacheEnabled = true;
                }

                return doubleCacheManagerProperty;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualChoiceSwitchgearRuntimeDatabase"/> class.
        /// </summary>
        private ManualChoiceSwitchgearRuntimeDatabase()
        {
        }

        /// <summary>
        /// Finds the manual choice switchgear standards.
        /// </summary>
        /// <returns></returns>
        public static List<string> FindManualChoiceSwitchgearStandards()
        {
            // The method takes no parameters, so the key is built from an empty parameter list and
            // every call shares one cache entry.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters());

            // A null result means a cache miss; the class and method labels here must stay
            // identical to those passed to AddCachedObject below, or the stored entry is never
            // found again.
            List<string> manualChoiceSwitchgearStandards = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearStandards", true, parametersKey);
            if (manualChoiceSwitchgearStandards == null)
            {
                // The query has no placeholders, so an empty parameter list is passed.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // Each half of the UNION yields the literal enum name once if any breaker row has
                // that flag set; DISTINCT collapses duplicates, and ORDER BY Standard DESC puts
                // "Industrial" before "Household" because "I" sorts after "H". The names are
                // concatenated from enum values, not from caller input.
                manualChoiceSwitchgearStandards = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                            @"SELECT distinct '" + SwitchgearStandardTypeOf.Industrial.ToString()
                            + @"' as Standard from cbbreaker where Industrial = true
				union
				select distinct '" + SwitchgearStandardTypeOf.Household.ToString()
                + @"' as Standard from cbbreaker where HouseHoldOrAnalog = true
                ORDER BY Standard DESC", parameters), "Standard");

                // Stores the list under the same labels and key used for the lookup above.
                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearStandards", manualChoiceSwitchgearStandards, parametersKey);


            }

            // Holds zero, one or two standard names, depending on which flags are set on any
            // breaker row.
            return manualChoiceSwitchgearStandards;
        }

        /// <summary>
        /// Finds the manual choice switchgear ranges.
        /// </summary>
        /// <param name="standard">The standard type.</param>
        /// <returns></returns>
        public static List<string> FindManualChoiceSwitchgearRanges(SwitchgearStandardTypeOf standard)
        {
            // The standard value is part of the key, so each standard gets its own cached range
            // list.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard);

            List<string> manualChoiceSwitchgearRanges = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearRanges", true, parametersKey);
            if (manualChoiceSwitchgearRanges == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // Both flags are compared for equality, so Industrial matches only rows with
                // Industrial true and HouseHoldOrAnalog false; a breaker with both flags set is
                // excluded, and a standard that is neither value searches for rows with both flags
                // false.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));

                // Ranges are joined through CBBreakerRangeId and ordered by MarketingOrder; that
                // column is selected as well so the ordering can be applied under DISTINCT, and
                // only the Range column is turned into the returned list.
                manualChoiceSwitchgearRanges = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                    @"SELECT DISTINCT CBBreakerRange.Range, CBBreakerRange.MarketingOrder FROM CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId
				WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=?
				ORDER BY CBBreakerRange.MarketingOrder", parameters), "Range");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearRanges", manualChoiceSwitchgearRanges, parametersKey);



            }

            return manualChoiceSwitchgearRanges;
        }

        /// <summary>
        /// Gets the manual choice switchgear breaking designations.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearBreakingDesignations(SwitchgearStandardTypeOf standard, string range)
        {
            // The key combines standard and range, so each pair is cached separately.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range);

            List<string> manualChoiceSwitchgearBreakingDesignations = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearBreakingDesignations", true, parametersKey);
            if (manualChoiceSwitchgearBreakingDesignations == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // The placeholders are bound by position, so these Add calls must stay in the same
                // order as the "?" marks in the WHERE clause: industrial, household, range.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));

                
                // BreakingCapacityOrder and Rating are selected only so the DISTINCT result can be
                // ordered on them; the list keeps just Designation, ordered first by breaking
                // capacity order and then by rating.
                manualChoiceSwitchgearBreakingDesignations = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                    @"SELECT DISTINCT CBBreaker.Designation, CBBreaker.BreakingCapacityOrder, CBBreaker.Rating FROM CBBreakerRange INNER JOIN CBBreaker ON CBBreakerRange.CBBreakerRangeId = CBBreaker.CBBreakerRangeId 
					where CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? and CBBreakerRange.Range=? ORDER BY CBBreaker.BreakingCapacityOrder, CBBreaker.Rating", parameters), "Designation");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearBreakingDesignations", manualChoiceSwitchgearBreakingDesignations, parametersKey);

            }

            return manualChoiceSwitchgearBreakingDesignations;
        }

        /// <summary>
        /// Gets the manual choice switchgear ratings.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <param name="breakingDesignation">The breaking designation.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearRatings(SwitchgearStandardTypeOf standard, string range, string breakingDesignation)
        {
            // The key is built from the arguments as passed, before the null replacement below, so
            // a null range and an empty range give different keys.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range,  breakingDesignation);

            List<string> manualChoiceSwitchgearRatings = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearRatings", true, parametersKey);

            // A null range or designation is bound as an empty string rather than a null value, so
            // the query compares against "" and, unless rows hold empty text, returns no ratings.
            if (range == null)
            {
                range = "";
            }
            if (breakingDesignation == null)
            {
                breakingDesignation = "";
            }

            if (manualChoiceSwitchgearRatings == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // Bound by position: industrial, household, range, designation, in the same order
                // as the four "?" marks.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));

                // Returns the distinct breaker ratings for the chosen standard, range and breaking
                // designation, in ascending rating order, as strings.
                manualChoiceSwitchgearRatings = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
				@"SELECT DISTINCT CBBreaker.Rating FROM CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId 
					WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND CBBreakerRange.Range=? AND CBBreaker.Designation=? ORDER BY CBBreaker.Rating", parameters), "Rating");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearRatings", manualChoiceSwitchgearRatings, parametersKey);

            }

            return manualChoiceSwitchgearRatings;
        }
        
        /// <summary>
        /// Extracts the breaking capacity from breaking capacity selection.
        /// </summary>
        /// <param name="theSelectionContentType">Type of the selection content.</param>
        /// <param name="breakingCapacitySelection">The breaking capacity selection.</param>
        /// <returns></returns>
        public static Int32 ExtractBreakingCapacityFromBreakingCapacitySelection(BreakingCapacitySelectionContentType theSelectionContentType,
                                                                                                                        String breakingCapacitySelection)
        {
            // -1 is the "not found" value for all three outputs; it is also what ConvertToInt
            // returns when parsing fails.
            Int32 breakingCapacity  = -1;
            Int32 minVoltage        = -1;
            Int32 maxVoltage        = -1;

            // A null selection skips parsing, so every requested part comes back as -1.
            if (breakingCapacitySelection != null)
            {
                try
                {
                    // For example "50 (380v-->415V)" splits into "50" and "(380v-->415V)"; any
                    // text with no space or with more than one space gives a different count, and
                    // all three values stay -1.
                    String[] breakingCapacitySplitResult = breakingCapacitySelection.Split(BreakingCapacitySeparator);
                    if (breakingCapacitySplitResult.Length == 2)
                    {
                        breakingCapacity = ConvertToInt(breakingCapacitySplitResult[0]);
                        // The voltage part is parsed only for a positive capacity, so "0 ..." or
                        // an unparsable number leaves both voltages at -1.
                        if (breakingCapacity > 0)
                        {
                            // Continuing the example, "(380v-->415V)" splits into "(380" and
                            // "415V)".
                            String[] voltageSplitResult = breakingCapacitySplitResult[1].Split(new String[] { VoltageSeparator }, StringSplitOptions.None);
                            if (voltageSplitResult.Length == 2)
                            {
                                // The first character before the separator is dropped, turning
                                // "(380" into 380, and the last two characters after it are
                                // dropped, turning "415V)" into 415.
                                minVoltage = ConvertToInt(voltageSplitResult[0].Remove(0, 1));
                                maxVoltage = ConvertToInt(voltageSplitResult[1].Remove(voltageSplitResult[1].Length - 2, 2));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // The caller picks which of the three parsed numbers to receive, so getting all three
            // means parsing the same text three times.
            switch (theSelectionContentType)
            {
                case BreakingCapacitySelectionContentType.BreakingCapacityValue:
                    {
                        return breakingCapacity;
                    }
                case BreakingCapacitySelectionContentType.VoltageMinValue:
                    {
                        return minVoltage;
                    }
                case BreakingCapacitySelectionContentType.VoltageMaxValue:
                    {
                        return maxVoltage;
                    }
                // Any other content type yields -1, the same value as a failed parse.
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Converts to int.
        /// </summary>
        /// <param name="stringToconvert">The string to convert to int.</param>
        /// <returns></returns>
        private static Int32 ConvertToInt(String stringToconvert)
        {
            // Parses with the current culture's number format and the default integer style, so
            // leading and trailing whitespace and a sign are accepted but decimal points are not;
            // null, malformed or out-of-range text gives -1 instead of an exception.
            try
            {
                return (Int32.Parse(stringToconvert, CultureInfo.CurrentCulture));
            }
            catch (ArgumentNullException)
            {
                return -1;
            }
            catch (FormatException)
            {
                return -1;
            }
            catch (OverflowException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Gets the manual choice switchgear poles count.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <param name="breakingDesignation">The breaking designation.</param>
        /// <param name="rating">The rating.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearPolesCount(SwitchgearStandardTypeOf standard, string range, string breakingDesignation, double rating)
        {
            // The rating is part of the key, so pole lists for different ratings of the same
            // designation are cached separately.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range,  breakingDesignation, rating);

            List<string> manualChoiceSwitchgearInterruptedPolesCount = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearInterruptedPolesCount", true, parametersKey);

            if (manualChoiceSwitchgearInterruptedPolesCount == null)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // Bound by position: industrial, household, range, designation, rating.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_rating", rating));

                // Joins each breaker to its trip units through CircuitBreaker, and returns every
                // distinct combination of interrupted poles, detected poles and neutral flags for
                // the chosen breaker; rows come ordered by interrupted poles and detected poles
                // ascending, then neutral flags descending.
                DataTable polesTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
	            @"SELECT DISTINCT CBBreaker.InterruptedPoles , CBTripUnit.DetectedPoles,  CBTripUnit.NeutralTypeFlags FROM CBTripUnit INNER JOIN ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId 
					WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND CBBreakerRange.Range=? AND CBBreaker.Designation=? AND CBBreaker.Rating=? 
                    ORDER BY CBBreaker.InterruptedPoles ASC, CBTripUnit.DetectedPoles ASC,  CBTripUnit.NeutralTypeFlags DESC", parameters);

                // A new list is filled from the raw table because each row must first be turned
                // into polarity text.
                manualChoiceSwitchgearInterruptedPolesCount = new List<string>();
                
                // Rows whose polarity text is already in the list are skipped, so the first row
                // for a given text, in the query's order, decides its position before sorting.
                AddPolesToList(polesTable.Rows, manualChoiceSwitchgearInterruptedPolesCount);

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearPolesCount", manualChoiceSwitchgearInterruptedPolesCount, parametersKey);

            }

            // Sorts with the default string comparer, so the final order follows the polarity text
            // rather than the numeric column order of the query.
            manualChoiceSwitchgearInterruptedPolesCount.Sort();

            return manualChoiceSwitchgearInterruptedPolesCount;
        }

        /// <summary>
        /// Adds the poles to list.
        /// </summary>
        /// <param name="theDataRowCollection">The dataRow collection containing the poles info to add.</param>
        /// <param name="thePolesList">The poles list.</param>
        private static void AddPolesToList(DataRowCollection theDataRowCollection, List<String> thePolesList)
        {
            // Assigned on every path of the if chain below, once per row.
            NeutralPhaseRatioEnum neutralTypeFlags;
            foreach (DataRow theDataRow in theDataRowCollection)
            {
                // The direct cast requires the column to hold a boxed Int32; a DBNull or another
                // numeric type throws InvalidCastException here, unlike the Convert calls used for
                // the pole counts.
                Int32 neutralTypeFlagsDBValue = (Int32)theDataRow["NeutralTypeFlags"];
                // Bit tests on the stored flags. value % 8 >= 4 means the 4 bit is set, and value
                // % 4 >= 2 means the 2 bit is set. The 4 bit wins, so a stored 6 maps to
                // ThreeRatioWithPhasesOversized, 2 or 3 map to RatioEqualsOne, 1 maps to
                // RatioLessThanOne and 0 to Equal. For the single values 0, 1, 2 and 4 this is the
                // reverse of ConvertToDBNeutralFlagsValue, so the text offered finds its rows again.
                if (neutralTypeFlagsDBValue == 0)
                {
                    neutralTypeFlags = NeutralPhaseRatioEnum.Equal;
                }
                else if ( neutralTypeFlagsDBValue % 8 >= 4)
                {
                    neutralTypeFlags = NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized;
                }
                else if (neutralTypeFlagsDBValue % 4 >= 2)
                {
                    neutralTypeFlags = NeutralPhaseRatioEnum.RatioEqualsOne;
                }
                else
                {
                    neutralTypeFlags = NeutralPhaseRatioEnum.RatioLessThanOne;
                }

                // Convert.ToInt32 accepts any numeric column type the provider returns, with the
                // invariant culture if the value is text.
                Int32 interruptedPolesCount = Convert.ToInt32(theDataRow["InterruptedPoles"], CultureInfo.InvariantCulture);
                Int32 detectedPolesCount    = Convert.ToInt32(theDataRow["DetectedPoles"],    CultureInfo.InvariantCulture);

                // Each row becomes polarity text; List.Contains compares the strings, so two rows
                // that produce the same text add it only once.
                String neutralPolarity = new Polarity(interruptedPolesCount, detectedPolesCount, neutralTypeFlags, false).ToString();
                if (!thePolesList.Contains(neutralPolarity))
                {
                    thePolesList.Add(neutralPolarity);
                }
            }
        }

        /// <summary>
        /// Gets the manual choice switchgear protect designations.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <param name="breakingDesignation">The breaking designation.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="interruptedPolesCount">The interrupted poles count.</param>
        /// <param name="detectedPolesCount">The detected poles count.</param>
        /// <param name="neutralPhaseRatioEnum">The neutral type flags.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearProtectDesignations(SwitchgearStandardTypeOf standard, string range, string breakingDesignation, double rating, Int32 interruptedPolesCount, Int32 detectedPolesCount, NeutralPhaseRatioEnum neutralPhaseRatioEnum)
        {
            // Every argument is part of the key, including the neutral ratio enum, so each pole
            // layout selected by the caller has its own cached designation list.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range, breakingDesignation, rating, interruptedPolesCount, detectedPolesCount, neutralPhaseRatioEnum);

            List<string> manualChoiceSwitchgearProtectDesignations = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearProtectDesignations", true, parametersKey);

            if (manualChoiceSwitchgearProtectDesignations == null)
            {
                // Turns the ratio back into the stored flag value: RatioLessThanOne gives 1,
                // RatioEqualsOne gives 2, ThreeRatioWithPhasesOversized gives 4, and anything else
                // 0.
                var neutralPhaseFlagsDbValue = ConvertToDBNeutralFlagsValue(neutralPhaseRatioEnum);

                // The caller's detected pole count is adjusted only for the query; the cache key
                // above keeps the value as passed.
                var dbDetectedPolesCount = detectedPolesCount;

                if ((neutralPhaseRatioEnum == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized)
                    || (neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioEqualsOne))
                {
                    //DB value for detetedPolesCount = TNFlag(defined as phase) + N + EARTH
                    dbDetectedPolesCount++;
                }

                // Eight placeholders, bound by position in this order: industrial, household,
                // range, designation, rating, interrupted poles, detected poles, neutral flags.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_rating", rating));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_InterruptedPoles", interruptedPolesCount));
                // For example, three detected poles with RatioEqualsOne is searched as
                // DetectedPoles = 4 and NeutralTypeFlags = 2.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DetectedPoles", dbDetectedPolesCount));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_NeutralTypeFlags", neutralPhaseFlagsDbValue));

                // Returns trip unit designations that exist for this exact breaker and pole
                // layout, ordered by IncomerMarketingOrder and then OptionOrder; the two ordering
                // columns are selected for DISTINCT and dropped from the list.
                manualChoiceSwitchgearProtectDesignations = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
				@" SELECT DISTINCT CBTripUnit.Designation, CBTripUnit.IncomerMarketingOrder, CBTripUnit.OptionOrder  FROM CBTripUnit INNER JOIN ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId 
					WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND CBBreakerRange.Range=? AND CBBreaker.Designation=? AND CBBreaker.Rating=? AND CBBreaker.InterruptedPoles=? AND CBTripUnit.DetectedPoles=? AND CBTripUnit.NeutralTypeFlags = ?
                    ORDER BY CBTripUnit.IncomerMarketingOrder, CBTripUnit.OptionOrder", parameters), "Designation");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearProtectDesignations", manualChoiceSwitchgearProtectDesignations, parametersKey);
            }

            return manualChoiceSwitchgearProtectDesignations;
        }

        /// <summary>
        /// Gets the manual choice switchgear protection rating.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <param name="breakingDesignation">The breaking designation.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="interruptedPolesCount">The interrupted poles count.</param>
        /// <param name="detectedPolesCount">The detected poles count.</param>
        /// <param name="neutralPhaseRatioEnum">The neutral type flags.</param>
        /// <param name="protectDesignation">The protect designation.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearProtectionRating(SwitchgearStandardTypeOf standard, string range, string breakingDesignation, double rating, Int32 interruptedPolesCount, Int32 detectedPolesCount, NeutralPhaseRatioEnum neutralPhaseRatioEnum, string protectDesignation)
        {
            // The key adds the trip unit designation to the arguments of the previous step.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range, breakingDesignation, rating, interruptedPolesCount, detectedPolesCount, neutralPhaseRatioEnum, protectDesignation);

            List<string> manualChoiceSwitchgearProtectionRating = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearProtectionRating", true, parametersKey);

            if (manualChoiceSwitchgearProtectionRating == null)
            {
                // Same flag mapping and detected-pole adjustment as in
                // GetManualChoiceSwitchgearProtectDesignations; the three must stay in step so the
                // same rows are found at each step.
                var neutralPhaseFlagsDbValue = ConvertToDBNeutralFlagsValue(neutralPhaseRatioEnum);

                var dbDetectedPolesCount = detectedPolesCount;

                if ((neutralPhaseRatioEnum == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized)
                    ||(neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioEqualsOne))
                {
                    //DB value for detetedPolesCount = TNFlag(defined as phase) + N + EARTH
                    dbDetectedPolesCount++;
                }


                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_rating", rating));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_InterruptedPoles", interruptedPolesCount));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DetectedPoles", dbDetectedPolesCount));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_NeutralTypeFlags", neutralPhaseFlagsDbValue));
                // This parameter reuses the PARAM_Designation name, but binding is by position, so
                // as the ninth entry it fills the ninth "?", CBTripUnit.Designation, while the
                // fourth entry fills CBBreaker.Designation.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", protectDesignation));

                // Returns the distinct trip unit ratings for the chosen breaker, pole layout and
                // trip unit designation, ascending.
                manualChoiceSwitchgearProtectionRating = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
				@"SELECT DISTINCT CBTripUnit.Rating FROM CBTripUnit INNER JOIN ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId 
					WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND CBBreakerRange.Range=? AND CBBreaker.Designation=? AND CBBreaker.Rating=? AND CBBreaker.InterruptedPoles=? AND CBTripUnit.DetectedPoles=? AND CBTripUnit.NeutralTypeFlags = ? AND CBTripUnit.Designation=? ORDER BY CBTripUnit.Rating", parameters), "Rating");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearProtectionRating", manualChoiceSwitchgearProtectionRating, parametersKey);

            }

            return manualChoiceSwitchgearProtectionRating;
        }

        /// <summary>
        /// Gets the manual choice switchgear trip class.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="range">The range.</param>
        /// <param name="breakingDesignation">The breaking designation.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="interruptedPolesCount">The interrupted poles count.</param>
        /// <param name="detectedPolesCount">The detected poles count.</param>
        /// <param name="neutralPhaseRatioEnum">The neutral type flags.</param>
        /// <param name="protectDesignation">The protect designation.</param>
        /// <param name="protectionRating">The protection rating.</param>
        /// <returns></returns>
        public static List<string> GetManualChoiceSwitchgearTripClass(SwitchgearStandardTypeOf standard, string range, string breakingDesignation, double rating, Int32 interruptedPolesCount, Int32 detectedPolesCount, NeutralPhaseRatioEnum neutralPhaseRatioEnum, string protectDesignation, double protectionRating)
        {
            // Both ratings are doubles in the key, so a caller must pass exactly the value
            // obtained from the earlier lists to hit the same cache entry and rows.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), standard, range, breakingDesignation, rating, interruptedPolesCount, detectedPolesCount, neutralPhaseRatioEnum, protectDesignation, protectionRating);

            List<string> manualChoiceSwitchgearTripClass = StringListCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearTripClass", true, parametersKey);

            if (manualChoiceSwitchgearTripClass == null)
            {
                var neutralPhaseFlagsDbValue = ConvertToDBNeutralFlagsValue(neutralPhaseRatioEnum);

                var dbDetectedPolesCount = detectedPolesCount;

                if ((neutralPhaseRatioEnum == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized)
                    ||(neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioEqualsOne))
                {
                    //DB value for detetedPolesCount = TNFlag(defined as phase) + N + EARTH
                    dbDetectedPolesCount++;
                }

                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Industrial", standard == SwitchgearStandardTypeOf.Industrial));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Household", standard == SwitchgearStandardTypeOf.Household));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_rating", rating));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_InterruptedPoles", interruptedPolesCount));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DetectedPoles", dbDetectedPolesCount));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_NeutralTypeFlags", neutralPhaseFlagsDbValue));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", protectDesignation));
                // The tenth placeholder, compared with CBTripUnit.Rating.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_ProtectionRating", protectionRating));

                // Trip classes come from CurveToCircuitBreaker rows linked to the trip unit; a
                // trip unit with no curve rows gives an empty list even though it was offered in
                // the previous step.
                manualChoiceSwitchgearTripClass = ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
					@"SELECT DISTINCT CurveToCircuitBreaker.StartClass FROM CurveToCircuitBreaker 
	            INNER JOIN ((
		            (CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) 
			            INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId)
                        INNER JOIN CBTripUnit ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId)  
		            ON CurveToCircuitBreaker.CBTripUnitId = CBTripUnit.CBTripUnitId
					            WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND CBBreakerRange.Range=? AND CBBreaker.Designation=? AND CBBreaker.Rating=? AND CBBreaker.InterruptedPoles=? AND CBTripUnit.DetectedPoles=? AND CBTripUnit.NeutralTypeFlags = ? AND CBTripUnit.Designation=? AND CBTripUnit.Rating = ?
                                ORDER BY CurveToCircuitBreaker.StartClass", parameters), "StartClass");

                StringListCacheManager.AddCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearTripClass", manualChoiceSwitchgearTripClass, parametersKey);

            }

            return manualChoiceSwitchgearTripClass;
        }

        /// <summary>
        /// Returns the catalogue rows for a full manual choice. The query itself does not filter on
        /// standard; the preferred standard is applied afterwards, and only when more than one row
        /// comes back. A result with no rows throws DataErrorException, and nothing here is cached.
        /// </summary>
        public static DataTable GetManualChoiceSwitchgearSolutionInformation(string range, string breakingDesignation, double rating,
                                                                Int32 interruptedPolesCount, Int32 detectedPolesCount,
                                                                NeutralPhaseRatioEnum neutralPhaseRatioEnum, string protectDesignation, double protectionRating,
                                                                SwitchgearStandardTypeOf preferedSwitchgearStandard,
                                                                string tripClass)
        {
            // Same flag mapping and detected-pole adjustment as the list lookups, so the final
            // query matches the rows the user was offered.
            var neutralPhaseFlagsDbValue = ConvertToDBNeutralFlagsValue(neutralPhaseRatioEnum);

            var dbDetectedPolesCount = detectedPolesCount;
            if ((neutralPhaseRatioEnum == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized)
                ||(neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioEqualsOne))
            {
                //DB value for detetedPolesCount = TNFlag(defined as phase) + N + EARTH
                dbDetectedPolesCount = dbDetectedPolesCount + 1;
            }

            // No industrial or household parameters are bound here; the query's first placeholder
            // is the range.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Range", range));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", breakingDesignation));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_rating", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_InterruptedPoles", interruptedPolesCount));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DetectedPoles", dbDetectedPolesCount));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_NeutralTypeFlags", neutralPhaseFlagsDbValue));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_Designation", protectDesignation));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_CBTripUnit_Rating", protectionRating));

            String query;
            // A null, empty or "Any" trip class selects the second query, which has no trip class
            // placeholder.
            if (!String.IsNullOrEmpty(tripClass)
                && (tripClass != "Any"))//Any is an existing value for PhaseOrder : but it's not really a standard value
            {
                // Added last, because the trip class is the last "?" in the first query.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_TripClass", tripClass));
                // Joins CurveToCircuitBreaker as well, so only trip units with a curve of the
                // requested start class match, and StartClass is returned as an extra column.
                query = @"SELECT DISTINCT CBBreaker.CBBreakerId, 
                                                            CBTripUnit.CBTripUnitId, 
                                                            CBBreakerRange.Range,
                                                            CBBreakerRange.CBBreakerRangeId , 
                                                            CBBreakerRange.Old, 
                                                            CBBreaker.Designation,
				                                            CBBreaker.CaseSize as CBCaseSize,
                                                            CBBreaker.Rating, 
				                                            CBBreaker.VoltageMin,
				                                            CBBreaker.VoltageMax, 
				                                            CBTripUnit.ApplicationFlags, 
				                                            CBTripUnit.DetectedPoles , 
				                                            CBTripUnit.NeutralTypeFlags, 
				                                            CBTripUnit.Designation as ProtectDesignation, 
				                                            Industrial, HouseHoldOrAnalog ,Withdrawable ,MotorMechanism, MesureFlags,
				                                            CurveToCircuitBreaker.StartClass 
                                                    FROM CurveToCircuitBreaker 
	                                                        INNER JOIN ((
		                                                        (CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) 
			                                                        INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId)
                                                                    INNER JOIN CBTripUnit ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId)  
		                                                        ON CurveToCircuitBreaker.CBTripUnitId = CBTripUnit.CBTripUnitId
		                                            WHERE CBBreakerRange.Range=? AND CBBreaker.Designation=? AND CBBreaker.Rating=? AND CBBreaker.InterruptedPoles=? AND CBTripUnit.DetectedPoles=? AND CBTripUnit.NeutralTypeFlags = ? 
			                                            AND CBTripUnit.Designation=? AND CBTripUnit.Rating = ? AND CurveToCircuitBreaker.StartClass = ?";
            }
            else
            {
                // Leaves out the curve join, so trip units without any curve rows can match too,
                // and the result has no StartClass column; the other selected columns are the same
                // as in the first query.
                query = @"SELECT DISTINCT CBBreaker.CBBreakerId, 
				            CBTripUnit.CBTripUnitId, 
				            CBBreakerRange.Range,
				            CBBreakerRange.CBBreakerRangeId , 
				            CBBreakerRange.Old, 
				            CBBreaker.Designation,
				            CBBreaker.CaseSize as CBCaseSize,CBBreaker.Rating, 
				            CBBreaker.VoltageMin,
				            CBBreaker.VoltageMax, 
				            CBTripUnit.ApplicationFlags, 
				            CBTripUnit.DetectedPoles , 
				            CBTripUnit.NeutralTypeFlags, 
				            CBTripUnit.Designation as ProtectDesignation, 
				            Industrial, HouseHoldOrAnalog ,Withdrawable ,MotorMechanism, MesureFlags 
		            FROM CBTripUnit INNER JOIN 
			            ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId)  
			            INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId 
		            WHERE CBBreakerRange.Range = ? AND CBBreaker.Designation = ? AND CBBreaker.Rating = ? AND CBBreaker.InterruptedPoles = ? AND CBTripUnit.DetectedPoles = ? AND CBTripUnit.NeutralTypeFlags = ? 
			            AND CBTripUnit.Designation=? AND CBTripUnit.Rating = ? ";
            }

            // Both queries return Industrial and HouseHoldOrAnalog, which the filtering below
            // casts to bool.
            DataTable solutionRows = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);

            // With zero or one row there is nothing to choose between, so a single match is kept
            // whatever its standard flags are.
            if (solutionRows.Rows.Count > 1)
            {
                // Count is read on each pass, so it follows the removals.
                for (int j = 0; j < solutionRows.Rows.Count; j++)
                {
                    if (preferedSwitchgearStandard == SwitchgearStandardTypeOf.Industrial)
                    {
                        // The cast assumes the provider returns the flag as a boolean; a DBNull or
                        // numeric value throws InvalidCastException.
                        if (!((bool)(solutionRows.Rows[j]["Industrial"])))
                        {
                            // After RemoveAt the next row moves into index j, so j is stepped back
                            // to check it on the next pass.
                            solutionRows.Rows.RemoveAt(j);
                            j--;
                        }
                    }
                    else if (preferedSwitchgearStandard == SwitchgearStandardTypeOf.Household)
                    {
                        if (!((bool)(solutionRows.Rows[j]["HouseHoldOrAnalog"])))
                        {
                            solutionRows.Rows.RemoveAt(j);
                            j--;
                        }
                    }
                }

            }

            // Reached with no rows, or with several rows still left after filtering; for example
            // two household-only rows with an Industrial preference are both removed and end up
            // here with zero rows.
            if ((solutionRows.Rows.Count > 1) || (solutionRows.Rows.Count == 0))
            {
                // The details text records every input of the lookup so the failing selection can
                // be reproduced from the exception message.
                string details = "solution rows count=[" + solutionRows.Rows.Count.ToString(CultureInfo.InvariantCulture) + "], ";
                details = details + "range=[" + range.ToString() + "],";
                details = details + "breakingDesignation=[" + breakingDesignation.ToString() + "],";
                details = details + "rating=[" + rating.ToString(CultureInfo.InvariantCulture) + "],";
                details = details + "interruptedPolesCount=[" + interruptedPolesCount.ToString(CultureInfo.InvariantCulture) + "],";
                details = details + "detectedPolesCount=[" + detectedPolesCount.ToString(CultureInfo.InvariantCulture) + "],";
                details = details + "neutralPhaseFlagsDbValue=[" + neutralPhaseFlagsDbValue.ToString(CultureInfo.InvariantCulture) + "],";
                details = details + "protectDesignation=[" + protectDesignation.ToString() + "],";
                details = details + "protectionRating=[" + protectionRating.ToString(CultureInfo.InvariantCulture) + "],";

                // Inside this branch the count is either 0 or above 1, so this throws only when no
                // row is left; with several rows the details are built and dropped, and all rows
                // are returned.
                if (solutionRows.Rows.Count <= 1)
                {
                    // The message text comes from the exceptions resource, followed by the
                    // collected details in braces.
                    throw new DataErrorException(ElectricalSolutionRuntimeDataExceptionResources.Instance.GetString("Equipment.SwitchgearSolution.Error.ManualChoiceNoSolution") + "details{" + details + "}");
                }
            }

            // Normally holds one row; it can hold more when the preferred standard could not
            // reduce the matches to one.
            return solutionRows;
        }

        /// <summary>
        /// Maps the neutral ratio to the integer stored in CBTripUnit.NeutralTypeFlags; for 0, 1, 2
        /// and 4 the decoding in AddPolesToList gives back the same ratio.
        /// </summary>
        private static Int32 ConvertToDBNeutralFlagsValue(NeutralPhaseRatioEnum neutralPhaseRatioEnum)
        {
            Int32 neutralPhaseFlagsDbValue;

            switch (neutralPhaseRatioEnum)
            {
                case NeutralPhaseRatioEnum.RatioLessThanOne:
                    neutralPhaseFlagsDbValue = 1;
                    break;
                case NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized:
                    neutralPhaseFlagsDbValue = 4;
                    break;
                case NeutralPhaseRatioEnum.RatioEqualsOne:
                    neutralPhaseFlagsDbValue = 2;
                    break;
                // Equal, and any value not listed above, maps to 0.
                default:
                    neutralPhaseFlagsDbValue = 0;
                    break;
            }
            return neutralPhaseFlagsDbValue;
        }

        /// <summary>
        /// Gets the manual choice switchgear enhanced breaking capacity.
        /// </summary>
        /// <param name="voltage">The voltage.</param>
        /// <param name="upstreamCircuitBreaker">The upstream circuit breaker.</param>
        /// <param name="upstreamCircuitBreakingCapacity">The upstream circuit breaking capacity.</param>
        /// <param name="downstreamCircuitBreaker">The downstream circuit breaker.</param>
        /// <param name="downstreamCircuitBreakingCapacity">The downstream circuit breaking capacity.</param>
        /// <param name="isRcd">Whether the circuit breaker has a residual current device.</param>
        /// <param name="isHeader">Whether the circuit breaker is a header.</param>
        /// <returns></returns>
        public static Nullable<Double> GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamCB(double voltage, string upstreamCircuitBreaker, double upstreamCircuitBreakingCapacity, string downstreamCircuitBreaker, double downstreamCircuitBreakingCapacity, bool isRcd, bool isHeader)
        {
            // Read once because it is needed for both the reflected parameter list and the key.
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
            string parametersKey;
            // Only the FranceNfc regulation area filters on the RCD and header flags, so only
            // there are they part of the cache key.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
                
            {
                 parametersKey = BaseCacheManager.BuildParameterKey(currentMethod.GetParameters(), voltage, isRcd, isHeader, upstreamCircuitBreaker, upstreamCircuitBreakingCapacity, downstreamCircuitBreaker, downstreamCircuitBreakingCapacity);
            }
            else
            {
                // Outside FranceNfc, isRcd and isHeader are dropped from the reflected list so
                // that calls differing only in those flags, which give the same query, share one
                // key.
                System.Reflection.ParameterInfo[] oldParametersList = currentMethod.GetParameters();
                // Seven parameters in the signature, minus the two flags, gives five entries.
                System.Reflection.ParameterInfo[] newParametersList = new System.Reflection.ParameterInfo[oldParametersList.Length - 2];
                var j = 0;
                // The loop stops before the last parameter, isHeader, which is dropped anyway, so
                // five entries are copied into the five slots.
                for (int i= 0; i < oldParametersList.Length - 1; i++)
                {
                    if ((oldParametersList[i].Name != "isRcd") && (oldParametersList[i].Name != "isHeader"))
                    {
                        newParametersList[j] = oldParametersList[i];
                        j++;
                    }
                }
                parametersKey = BaseCacheManager.BuildParameterKey(newParametersList, voltage, upstreamCircuitBreaker, upstreamCircuitBreakingCapacity, downstreamCircuitBreaker, downstreamCircuitBreakingCapacity);
            }
            // A null result means no value was found in the cache, and the database is queried.
            Nullable<Double> breakingCapacity = DoubleCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamCB", true, parametersKey); 
            
            if (!breakingCapacity.HasValue)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // The upstream and downstream breakers are bound to the UpCBBreaker and
                // DownCBBreaker columns; by position these are the first two "?" marks.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UpCBBreakerId", upstreamCircuitBreaker));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBBreakerId", downstreamCircuitBreaker));
                // The same voltage fills both voltage placeholders, so a row matches only when
                // VoltageMin <= voltage <= VoltageMax.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMin", voltage));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMax", voltage));
                // Each capacity is bound twice, against its Min and Max columns; a null bound
                // counts as open, so a row with both bounds null matches any capacity.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMin", upstreamCircuitBreakingCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMax", upstreamCircuitBreakingCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMin", downstreamCircuitBreakingCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMax", downstreamCircuitBreakingCapacity));

                // In FranceNfc the two flags are always bound, as the ninth and tenth positional
                // values.
                if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
                {
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_IsRcd", isRcd));
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_IsHeader", isHeader));
                }

                // Finds cascading rows for this upstream and downstream pair that cover the
                // voltage and both capacities.
                string query = @"SELECT  EnhancedBrkCap 
                                FROM CascadingCBCB WHERE
                                UpCBBreaker=? AND 
                                DownCBBreaker=? AND
                                VoltageMin <= ? AND
                                VoltageMax >= ? AND
                                ( UPCBTripUnitRatingMin is null OR UPCBTripUnitRatingMin<=? )  AND 
                                ( UPCBTripUnitRatingMax is null OR UPCBTripUnitRatingMax>=? )  AND 
                                ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin<=? )  AND 
                                ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax>=? )";

                // Further filtering on the RCD and header columns applies only in FranceNfc.
                if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
                {
                    // For designations containing these particular substrings, rows are matched
                    // against the caller's own RCD and header flags, bound to the two "?" added
                    // here.
                    if (downstreamCircuitBreaker.Contains("DT40")
                        && (upstreamCircuitBreaker.Contains("NSX400F") || upstreamCircuitBreaker.Contains("DT40")))
                    {
                        query += @" AND ((CBWithRCD=? 
                                               AND IsHeader=?)) ";
                    }
                    else
                    {
                        // For other designations, rows are restricted to those with both columns
                        // true when either flag is set, and not filtered on these columns at all
                        // when neither is set.
                        if (isHeader || isRcd)
                        {
                            query += @" AND ((CBWithRCD=true 
                                                   AND IsHeader=true)) ";
                        }
                    }
                }

                // Largest enhanced capacity first, so the first row is the best match.
                query += @" ORDER by EnhancedBrkCap DESC ";

                DataTable manualChoiceSwitchgearEnhancedBreakingCapacity = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                // With no matching row the result stays null, which callers receive as "no
                // cascading value".
                if (manualChoiceSwitchgearEnhancedBreakingCapacity.Rows.Count > 0)
                {
                    breakingCapacity = Convert.ToDouble(manualChoiceSwitchgearEnhancedBreakingCapacity.Rows[0]["EnhancedBrkCap"], CultureInfo.InvariantCulture);
                }
            }

            // Null or the highest enhanced breaking capacity found for these inputs.
            return breakingCapacity;
        }

        /// <summary>
        /// Manuals the choice switchgear get enhanced breaking capacity with two upstream cb.
        /// </summary>
        /// <param name="voltage">The voltage.</param>
        /// <param name="upstreamCircuitBreakerL2">The upstream circuit breaker L2.</param>
        /// <param name="upstreamCircuitBreakingCapacityL2">The upstream circuit breaking capacity L2.</param>
        /// <param name="upstreamCircuitBreakerL1">The upstream circuit breaker L1.</param>
        /// <param name="upstreamCircuitBreakingCapacityL1">The upstream circuit breaking capacity L1.</param>
        /// <param name="downstreamCircuitBreaker">The downstream circuit breaker.</param>
        /// <param name="downstreamCircuitBreakingCapacity">The downstream circuit breaking capacity.</param>
        /// <returns></returns>
        public static Nullable<Double> GetManualChoiceSwitchgearEnhancedBreakingCapacityWithTwoUpstreamCB(double voltage, string upstreamCircuitBreakerL2, double upstreamCircuitBreakingCapacityL2, string upstreamCircuitBreakerL1, double upstreamCircuitBreakingCapacityL1, string downstreamCircuitBreaker, double downstreamCircuitBreakingCapacity)
        {
            // Every argument, including both upstream levels, is part of the key.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), voltage, upstreamCircuitBreakerL2, upstreamCircuitBreakingCapacityL2, upstreamCircuitBreakerL1, upstreamCircuitBreakingCapacityL1, downstreamCircuitBreaker, downstreamCircuitBreakingCapacity);

            // Retrieves under the label of the single-upstream lookup, with a key built from this
            // method's own parameters.
            Nullable<Double> breakingCapacity = DoubleCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamCB", true, parametersKey);
            if (!breakingCapacity.HasValue)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // Bound by position: upstream L2, upstream L1, downstream breaker, then the
                // voltage twice and each capacity twice, in the order of the "?" marks below.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UpCBBreakerIdL2", upstreamCircuitBreakerL2));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UpCBBreakerIdL1", upstreamCircuitBreakerL1));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBBreakerId", downstreamCircuitBreaker));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMin", voltage));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMax", voltage));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMinL2", upstreamCircuitBreakingCapacityL2));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMaxL2", upstreamCircuitBreakingCapacityL2));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMinL1", upstreamCircuitBreakingCapacityL1));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMaxL1", upstreamCircuitBreakingCapacityL1));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMin", downstreamCircuitBreakingCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMax", downstreamCircuitBreakingCapacity));

                // Like the single-upstream query but against a table of two upstream levels; each
                // level's capacity must fall within its own Min and Max bounds, where a null bound
                // is open.
                string query = @"SELECT  EnhancedBrkCap 
                                FROM CascadingCBCB2levels WHERE
                                UpCBBreakerL2=? AND
                                UpCBBreakerL1=? AND 
                                DownCBBreaker=? AND
                                VoltageMin <= ? AND
                                VoltageMax >= ? AND
                                ( UPCBTripUnitRatingMinL2 is null OR UPCBTripUnitRatingMinL2<=? )  AND 
                                ( UPCBTripUnitRatingMaxL2 is null OR UPCBTripUnitRatingMaxL2>=? )  AND
                                ( UPCBTripUnitRatingMinL1 is null OR UPCBTripUnitRatingMinL1<=? )  AND 
                                ( UPCBTripUnitRatingMaxL1 is null OR UPCBTripUnitRatingMaxL1>=? )  AND  
                                ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin<=? )  AND 
                                ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax>=? )";

                // Descending order puts the largest enhanced capacity in the first row.
                query += @" ORDER by EnhancedBrkCap DESC ";

                DataTable manualChoiceSwitchgearEnhancedBreakingCapacity = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                // No row leaves the result null.
                if (manualChoiceSwitchgearEnhancedBreakingCapacity.Rows.Count > 0)
                {
                    breakingCapacity = Convert.ToDouble(manualChoiceSwitchgearEnhancedBreakingCapacity.Rows[0]["EnhancedBrkCap"], CultureInfo.InvariantCulture);
                }
            }

            return breakingCapacity;
        }

        /// <summary>
        /// Gets the manual choice switchgear enhanced breaking capacity with upstream fuse.
        /// </summary>
        /// <param name="voltage">The voltage.</param>
        /// <param name="upstreamFuseType">Type of the upstream fuse.</param>
        /// <param name="upstreamFuseCapacity">The upstream fuse capacity.</param>
        /// <param name="downstreamCircuitBreaker">The downstream circuit breaker.</param>
        /// <param name="downstreamCircuitBreakingCapacity">The downstream circuit breaking capacity.</param>
        /// <returns></returns>
        public static Nullable<Double> GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamFuse(double voltage, string upstreamFuseType, double upstreamFuseCapacity, string downstreamCircuitBreaker, double downstreamCircuitBreakingCapacity)
        {
            // The key covers the voltage, the fuse type and capacity, and the downstream breaker
            // and its capacity.
            string parametersKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters(), voltage, upstreamFuseType, upstreamFuseCapacity, downstreamCircuitBreaker, downstreamCircuitBreakingCapacity);

            Nullable<Double> breakingCapacity = DoubleCacheManager.RetrieveCachedObject("ManualChoiceSwitchgearRuntimeDatabase", "GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamFuse", true, parametersKey); 

            if (!breakingCapacity.HasValue)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                // The fuse type fills the UPFuse placeholder; the fuse capacity follows the two
                // voltage values.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_upstreamFuseType", upstreamFuseType));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBBreakerId", downstreamCircuitBreaker));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMin", voltage));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_VoltageMax", voltage));
                // Although named for trip unit ratings, these two entries fill the UPFuseRatingMin
                // and UPFuseRatingMax placeholders by position.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMin", upstreamFuseCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_UPCBTripUnitRatingMax", upstreamFuseCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMin", downstreamCircuitBreakingCapacity));
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter(@"PARAM_DownCBTripUnitRatingMax", downstreamCircuitBreakingCapacity));

                // Finds fuse-to-breaker cascading rows covering the voltage and both ratings,
                // largest enhanced capacity first.
                DataTable manualChoiceSwitchgearEnhancedBreakingCapacity = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(@"SELECT  EnhancedBrkCap 
                                FROM CascadingFUSECB WHERE
                                UPFuse=? AND 
                                DownCBBreaker=? AND
                                VoltageMin <= ? AND
                                VoltageMax >= ? AND
                                ( UPFuseRatingMin is null OR UPFuseRatingMin<=? )  AND 
                                ( UPFuseRatingMax is null OR UPFuseRatingMax>=? )  AND 
                                ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin<=? )  AND 
                                ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax>=? )
                                ORDER by EnhancedBrkCap DESC ", parameters);
                // Only the first, largest value is used; with no rows the result stays null.
                if (manualChoiceSwitchgearEnhancedBreakingCapacity.Rows.Count > 0)
                {
                    breakingCapacity = Convert.ToDouble(manualChoiceSwitchgearEnhancedBreakingCapacity.Rows[0]["EnhancedBrkCap"], CultureInfo.InvariantCulture);
                }
            }

            return breakingCapacity;
        }

        /// <summary>
        /// Gets the circuit breaker industrial breaking capacity.
        /// </summary>
        /// <param name="breakerId">The breaker id.</param>
        /// <param name="voltage">The voltage in Volts[V].</param>
        /// <returns></returns>
        public static double GetCircuitBreakerIndustrialBreakingCapacity(int breakerId, int voltage)
        {
            // Delegates to CircuitBreakerRuntimeDatabase with the IEC standard; note that the
            // arguments are passed as voltage, standard, breaker id, in a different order from
            // this method's own parameters.
            return CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData
                (
                    voltage,
                    SwitchgearStandardTypeOf.IEC,
                    breakerId
                );
        }

        /// <summary>
        /// Gets the circuit breaker domestic breaking capacity.
        /// </summary>
        /// <param name="breakerId">The breaker id.</param>
        /// <param name="voltage">The voltage in Volts[V].</param>
        /// <returns></returns>
        public static double GetCircuitBreakerDomesticBreakingCapacity(int breakerId, int voltage)
        {
            // The same lookup as the industrial one, but passing the Household standard.
            return CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData
                (
                    voltage,
                    SwitchgearStandardTypeOf.Household,
                    breakerId
                );
        }
    }
}
