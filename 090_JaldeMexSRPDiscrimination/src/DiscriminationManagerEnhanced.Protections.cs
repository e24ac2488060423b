/*
 * Looks up catalog data for protection devices and capacitor banks by running SQL through
 * RuntimeDatabaseManager.KernelManager and turning the rows into lists of values or objects.
 * GetRatings, GetPoles and GetProtections narrow a breaker choice step by step: each takes the
 * selections of the one before (standard, range and breaker, then a rating, then a pole string)
 * and adds one more filter. Pole strings are made by Polarity.ToString in AddPolesToList and
 * parsed back with new Polarity(pole), and ConvertToDBNeutralFlagsValue turns the neutral ratio
 * into the stored flag value. GetProtectionCb and GetProtectionFuses instead pick devices by load
 * current, a current window derived from it, and the short-circuit current, while GetCapacitors
 * filters by reactive power, voltage and frequency. In every query the ? placeholders are filled
 * in the order the parameters are added, not by their names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.SRP.Discrimination
{
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        /// <summary>
        /// Returns the distinct ratings of one breaker designation in one range, ascending, for the
        /// given standard and voltage; the list is empty when nothing matches.
        /// </summary>
        public List<double> GetRatings(string standard, string range, string breaker, int voltage)
        {
            List<double> breakerRatings = new List<double>();

            // The standard text becomes two boolean filters, and if it converts to neither
            // Industrial nor Household both are bound as false.
            SwitchgearStandardTypeOf standardTypeOf = GetValueToStandardType(standard);
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Industrial", (standardTypeOf == SwitchgearStandardTypeOf.Industrial)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Household", (standardTypeOf == SwitchgearStandardTypeOf.Household)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Range", range));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", breaker));
            // Voltage is bound twice because the query needs VoltageMin <= voltage and VoltageMax
            // >= voltage, so the voltage must lie inside the breaker's range; dropping one would
            // shift every later placeholder.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT DISTINCT CBBreaker.Rating FROM CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId " +
                "\r\n\t\t\t\t\tWHERE CBBreaker.Industrial=? AND " +
                "\r\n                        CBBReaker.HouseHoldOrAnalog=? AND " +
                "\r\n                        CBBreakerRange.Range=? AND " +
                "\r\n                        CBBreaker.Designation=? AND" +
                "\r\n                        CBBreaker.VoltageMin <= ? AND" +
                "\r\n                        CBBreaker.VoltageMax >= ?" +
                "\r\n                        ORDER BY CBBreaker.Rating", parameters);
            foreach (string value in ComponentRuntimeDatabase.ConvertDatableToStringList(table, "Rating"))
            {
                // Ratings come back as strings and are parsed with the current culture, so the
                // text must use that culture's number format.
                breakerRatings.Add(Double.Parse(value, System.Globalization.CultureInfo.CurrentCulture));
            }
            return breakerRatings;
        }

        /// <summary>
        /// Turns each row's InterruptedPoles, DetectedPoles and NeutralTypeFlags into a Polarity
        /// and appends its text to thePolesList unless that text is already present, so the list
        /// keeps first-seen order.
        /// </summary>
        private static void AddPolesToList(DataRowCollection theDataRowCollection, List<String> thePolesList)
        {
            foreach (DataRow protectionDevice in theDataRowCollection)
            {
                NeutralPhaseRatioEnum ratio;
                // This is a direct unboxing cast, so NeutralTypeFlags must be stored as an Int32,
                // whereas the pole columns below go through Convert.ToInt32 and accept other
                // numeric types.
                int neutralTypeFlags = (int)protectionDevice["NeutralTypeFlags"];
                // Bit 4 is tested before bit 2, so it wins when both are set: flags 6 and 4 give
                // half-phase, 3 and 2 give protected, 1 gives phase and 0 Equal, as
                // ConvertToDBNeutralFlagsValue writes them.
                if (neutralTypeFlags == 0)
                {
                    ratio = NeutralPhaseRatioEnum.Equal;
                }
                else if ((neutralTypeFlags % 8) >= 4)
                {
                    // Only bit 4 decides this branch. For example, flags 5 gives 5 % 8 = 5 and
                    // flags 12 gives 12 % 8 = 4, and both land here.
                    ratio = NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized;
                }
                else if ((neutralTypeFlags % 4) >= 2)
                {
                    ratio = NeutralPhaseRatioEnum.RatioEqualsOne;
                }
                else
                {
                    // Reached for any nonzero value with bits 4 and 2 clear, such as 1, or 8,
                    // because 8 % 8 and 8 % 4 are both 0.
                    ratio = NeutralPhaseRatioEnum.RatioLessThanOne;
                }
                int interruptedPoles = Convert.ToInt32(protectionDevice["InterruptedPoles"], System.Globalization.CultureInfo.InvariantCulture);
                int detectedPoles = Convert.ToInt32(protectionDevice["DetectedPoles"], System.Globalization.CultureInfo.InvariantCulture);
                Polarity polarity = new Polarity(interruptedPoles, detectedPoles, ratio, false);
                String stringPolarity = polarity.ToString();
                // Different rows can produce the same text, since flag values 4 and 6 both give
                // ThreeRatioWithPhasesOversized, so this check keeps each pole string once.
                if (!thePolesList.Contains(stringPolarity))
                {
                    thePolesList.Add(stringPolarity);
                }
            }
        }

        /// <summary>
        /// Lists the pole configurations available for one breaker designation and rating. Rows
        /// arrive ordered by interrupted poles, detected poles and flags before AddPolesToList
        /// removes repeats, so the result follows that order.
        /// </summary>
        public List<string> GetPoles(string standard, string range, string breaker, double rating, int voltage)
        {
            List<String> breakerPoles = new List<string>();
            SwitchgearStandardTypeOf standardTypeOf = GetValueToStandardType(standard);
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Industrial", (standardTypeOf == SwitchgearStandardTypeOf.Industrial)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Household", (standardTypeOf == SwitchgearStandardTypeOf.Household)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Range", range));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", breaker));
            // The rating is compared with equality against CBBreaker.Rating, so the value passed
            // must equal a stored rating exactly.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_rating", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            AddPolesToList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT DISTINCT CBBreaker.InterruptedPoles , CBTripUnit.DetectedPoles,  CBTripUnit.NeutralTypeFlags FROM CBTripUnit " +
                "\r\n                INNER JOIN ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) " +
                "\r\n                INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId " +
                "\r\n\t\t\t\tWHERE CBBreaker.Industrial=? AND CBBReaker.HouseHoldOrAnalog=? AND " +
                "\r\n                    CBBreakerRange.Range=? AND " +
                "\r\n                    CBBreaker.Designation=? AND " +
                "\r\n                    CBBreaker.Rating=? AND" +
                "\r\n                    CBBreaker.VoltageMin <= ? AND" +
                "\r\n                    CBBreaker.VoltageMax >= ?" +
                "\r\n                    ORDER BY CBBreaker.InterruptedPoles, CBTripUnit.DetectedPoles,  CBTripUnit.NeutralTypeFlags", parameters).Rows, breakerPoles);
            return breakerPoles;
        }

        /// <summary>
        /// Maps a neutral ratio to the single flag value stored for it: RatioLessThanOne gives 1,
        /// RatioEqualsOne 2, ThreeRatioWithPhasesOversized 4, and anything else, Equal included, 0.
        /// Decoded by AddPolesToList, each of these four values gives back the same ratio.
        /// </summary>
        private static int ConvertToDBNeutralFlagsValue(NeutralPhaseRatioEnum neutralPhaseRatioEnum)
        {
            int result;
            if (neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioLessThanOne)
            {
                result = 1;
            }
            else if (neutralPhaseRatioEnum == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized)
            {
                result = 4;
            }
            else if (neutralPhaseRatioEnum == NeutralPhaseRatioEnum.RatioEqualsOne)
            {
                result = 2;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns the trip-unit designations for one breaker, rating and pole string. The pole
        /// text is parsed by Polarity and matched on interrupted poles, detected poles and neutral
        /// flags.
        /// </summary>
        public List<string> GetProtections(string standard, string range, string breaker, double rating, string pole, int voltage)
        {
            SwitchgearStandardTypeOf standardTypeOf = GetValueToStandardType(standard);

            //Neutral
            Polarity polarity = new Polarity(pole);
            int dbNeutralFlags = ConvertToDBNeutralFlagsValue(polarity.NeutralPhaseCsaRatio);
            int detectedPoles = polarity.DetectedPoles;
            // For these two ratios the stored DetectedPoles is one more than
            // Polarity.DetectedPoles. For example, a polarity with 3 detected poles and
            // RatioEqualsOne is looked up with DetectedPoles = 4 and NeutralTypeFlags = 2.
            if (polarity.NeutralPhaseCsaRatio == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized || polarity.NeutralPhaseCsaRatio == NeutralPhaseRatioEnum.RatioEqualsOne)
            {
                detectedPoles++;
            }

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Industrial", (standardTypeOf == SwitchgearStandardTypeOf.Industrial)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Household", (standardTypeOf == SwitchgearStandardTypeOf.Household)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Range", range));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Designation", breaker));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_rating", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_InterruptedPoles", polarity.InterruptedPoles));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DetectedPoles", detectedPoles));
            // NeutralTypeFlags is compared with equality, so only rows holding exactly 0, 1, 2 or
            // 4 can match.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_NeutralTypeFlags", dbNeutralFlags));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            // This query has no ORDER BY, so the designations keep whatever order the database
            // returns.
            return ComponentRuntimeDatabase.ConvertDatableToStringList(
                RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(" SELECT DISTINCT CBTripUnit.Designation FROM CBTripUnit " +
                    "\r\n                    INNER JOIN ((CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId) " +
                    "\r\n                    INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId " +
                    "\r\n\t\t\t\t\tWHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? AND " +
                    "\r\n                        CBBreakerRange.Range=? AND " +
                    "\r\n                        CBBreaker.Designation=? AND " +
                    "\r\n                        CBBreaker.Rating=? AND " +
                    "\r\n                        CBBreaker.InterruptedPoles=? AND " +
                    "\r\n                        CBTripUnit.DetectedPoles=? AND " +
                    "\r\n                        CBTripUnit.NeutralTypeFlags = ? AND" +
                    "\r\n                        CBBreaker.VoltageMin <= ? AND" +
                    "\r\n                        CBBreaker.VoltageMax >= ?", parameters), "Designation");
        }

        /// <summary>
        /// Finds breakers with their trip units whose rating lies between ib and the
        /// CalculateMaxIsizePhase bound, with matching poles and neutral flags, voltage inside the
        /// breaker's range, a trip-unit family whose Old is 0, and a breaking capacity strictly
        /// above ikmax.
        /// </summary>
        public List<ProtectionCb> GetProtectionCb(string standard, int voltage, string pole, double ib, double ikmax)
        {
            // The caller's standard text is kept before the rewrite below, and the pole string as
            // given; both are stored on every ProtectionCb built here.
            string anciennorme = standard;
            string nouvellenorme = pole;
            // Domestic-type is renamed to Household or analog before the standard is converted,
            // while anciennorme still holds the original text.
            if (standard.Equals("Domestic-type"))
            {
                standard = "Household or analog";
            }
            SwitchgearStandardTypeOf standardTypeOf = GetValueToStandardType(standard);

            //Neutral
            Polarity polarity = new Polarity(pole);
            int dbNeutralFlags = ConvertToDBNeutralFlagsValue(polarity.NeutralPhaseCsaRatio);
            int detectedPoles = polarity.DetectedPoles;
            if (polarity.NeutralPhaseCsaRatio == NeutralPhaseRatioEnum.ThreeRatioWithPhasesOversized || polarity.NeutralPhaseCsaRatio == NeutralPhaseRatioEnum.RatioEqualsOne)
            {
                detectedPoles++;
            }

            // Upper end of the rating window: ib 40 gives 160, ib 100 gives 250 and ib 1000 gives
            // 1600.
            double iSizePhaseMax = CalculateMaxIsizePhase(ib);

            List<ProtectionCb> breakerProtectionList = new List<ProtectionCb>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // The order here matches the placeholders of both queries below: rating minimum and
            // maximum, interrupted poles, industrial, breaking capacity, voltage twice, detected
            // poles, then neutral flags.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Ib", ib));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ISizePhaseMax", iSizePhaseMax));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_InterruptedPoles", polarity.InterruptedPoles));
            // No Household parameter is bound, so the non-industrial query filters only on
            // Industrial being false and covers every standard that is not Industrial.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Industrial", (standardTypeOf == SwitchgearStandardTypeOf.Industrial)));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ikmax", ikmax));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DetectedPoles", detectedPoles));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_NeutralTypeFlags", dbNeutralFlags));
            // Industrial breakers are checked against Icu and all others against Icn, and each
            // branch reads its capacity column into ukr.
            if (standardTypeOf == SwitchgearStandardTypeOf.Industrial)
            {
                foreach (System.Data.DataRow protectionDevice in RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT DISTINCT CBBreakerRange.Range, CBBreaker.Designation, CBBreaker.Rating, CBBreaker.CurveType, CBBreaker.InterruptedPoles, CBTripUnit.Rating, CBBreaker.Industrial, CBBreakingCapacityIcu.Icu, CBTripUnitFamily.Old\r\n                          FROM CBBreakingCapacityIcu \r\n                          INNER JOIN ((CBTripUnit INNER JOIN ((CBBreakerRange INNER JOIN CBBreaker ON CBBreakerRange.CBBreakerRangeId = CBBreaker.CBBreakerRangeId) INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId) INNER JOIN CBTripUnitFamily ON CBTripUnit.CBTripUnitFamilyId = CBTripUnitFamily.CBTripUnitFamilyID) ON CBBreakingCapacityIcu.CBBreakerId = CBBreaker.CBBreakerId\r\n                          WHERE (((CBBreaker.Rating)>= ? And (CBBreaker.Rating)<= ?) AND ((CBBreaker.InterruptedPoles)= ?) AND ((CBBreaker.Industrial)= ?) AND ((CBBreakingCapacityIcu.Icu)> ?) AND ((CBBreaker.VoltageMin)<= ?) AND ((CBBreaker.VoltageMax)>= ?) AND ((CBTripUnitFamily.Old)=0) AND ((CBTripUnit.DetectedPoles)= ?) AND ((CBTripUnit.NeutralTypeFlags)= ?))", parameters).Rows)
                {
                    string range = Convert.ToString(protectionDevice["Range"]);
                    string designation = Convert.ToString(protectionDevice["Designation"]);
                    // CBBreaker and CBTripUnit both contribute a Rating column, so the two are
                    // read by table-qualified names.
                    double rating = Convert.ToDouble(protectionDevice["CBBreaker.Rating"]);
                    string tripCurveType = Convert.ToString(protectionDevice["CurveType"]);
                    double tripUnitRating = Convert.ToDouble(protectionDevice["CBTripUnit.Rating"]);
                    double ukr = Convert.ToDouble(protectionDevice["Icu"]);
                    breakerProtectionList.Add(new ProtectionCb(range, designation, rating, nouvellenorme, tripCurveType, tripUnitRating, ukr, anciennorme));
                }
            }
            else
            {
                foreach (System.Data.DataRow protectionDevice in RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT DISTINCT CBBreakerRange.Range, CBBreaker.Designation, CBBreaker.Rating, CBBreaker.CurveType, CBTripUnit.Rating, CBBreaker.Industrial, CBBreakingCapacityIcn.Icn, CBBreaker.InterruptedPoles\r\n                         FROM (CBTripUnit INNER JOIN ((CBBreakingCapacityIcn INNER JOIN (CBBreakerRange INNER JOIN CBBreaker ON CBBreakerRange.CBBreakerRangeId = CBBreaker.CBBreakerRangeId) ON CBBreakingCapacityIcn.CBBreakerId = CBBreaker.CBBreakerId) INNER JOIN CircuitBreaker ON CBBreaker.CBBreakerId = CircuitBreaker.CBBreakerId) ON CBTripUnit.CBTripUnitId = CircuitBreaker.CBTripUnitId) INNER JOIN CBTripUnitFamily ON CBTripUnit.CBTripUnitFamilyId = CBTripUnitFamily.CBTripUnitFamilyID\r\n                         WHERE (((CBBreaker.Rating)>= ? And (CBBreaker.Rating)<= ?) AND ((CBBreaker.InterruptedPoles)= ?) AND ((CBBreaker.Industrial)= ?) AND ((CBBreakingCapacityIcn.Icn)> ?) AND ((CBBreaker.VoltageMin)<= ?) AND ((CBBreaker.VoltageMax)>= ?) AND ((CBTripUnitFamily.Old)=0) AND ((CBTripUnit.DetectedPoles)= ?) AND ((CBTripUnit.NeutralTypeFlags)= ?))", parameters).Rows)
                {
                    string range = Convert.ToString(protectionDevice["Range"]);
                    string designation = Convert.ToString(protectionDevice["Designation"]);
                    double rating = Convert.ToDouble(protectionDevice["CBBreaker.Rating"]);
                    string tripCurveType = Convert.ToString(protectionDevice["CurveType"]);
                    double tripUnitRating = Convert.ToDouble(protectionDevice["CBTripUnit.Rating"]);
                    double ukr = Convert.ToDouble(protectionDevice["Icn"]);
                    breakerProtectionList.Add(new ProtectionCb(range, designation, rating, nouvellenorme, tripCurveType, tripUnitRating, ukr, anciennorme));
                }
            }
            // The list is empty when no row passes the filters.
            return breakerProtectionList;
        }

        public List<FuseDevice> GetProtectionFuses(int voltage, double ib, double ikmax)
        {
            // Adds a margin whose percentage shrinks as ib grows. Ib 10 gets 100% and searches
            // ratings 10 to 20. Ib 58 gets about 52.5%, a margin of about 30.45 and an upper bound
            // of about 88.45. Ib 200 gets 5%, giving 210.
            double sizingCurrentPlusMargin = ib + CalculateAbsoluteMargingValue(ib);
            List<FuseDevice> fuseProtectionList = new List<FuseDevice>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Names repeat because binding follows list order: the sequence Ib, margin, margin, Ib
            // matches Rating >= ib, Rating <= margin, RatingMin <= margin and RatingMax >= ib in
            // the query.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Ib", ib));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_sizingCurrentPlusMargin", sizingCurrentPlusMargin));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_sizingCurrentPlusMargin", sizingCurrentPlusMargin));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Ib", ib));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ikmax", ikmax));
            // A RatingMin or RatingMax of -1 passes its test for any current, so -1 means no limit
            // on that side; PDC must be at least ikmax.
            foreach (System.Data.DataRow protectionDevice in RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT Fuse.FuseType, Fuse.FuseTechnology, Fuse.FuseSize, Fuse.Rating\r\n                            FROM ((Fuse INNER JOIN FuseRangeRating ON (Fuse.FuseSize = FuseRangeRating.FuseSize) AND (Fuse.FuseTechnology = FuseRangeRating.FuseTechnology) AND (Fuse.FuseType = FuseRangeRating.FuseType)) INNER JOIN FuseTypeBreakingCapacity ON (Fuse.FuseTechnology = FuseTypeBreakingCapacity.FuseTechnology) AND (Fuse.FuseType = FuseTypeBreakingCapacity.FuseType)) INNER JOIN FuseSize ON (Fuse.FuseTechnology = FuseSize.FuseTechnology) AND (Fuse.FuseSize = FuseSize.FuseSize)\r\n                            WHERE (((Fuse.Rating)>=? And (Fuse.Rating)<=?) AND ((FuseRangeRating.RatingMin)<=? Or (FuseRangeRating.RatingMin)=-1) AND ((FuseRangeRating.RatingMax)>=? Or (FuseRangeRating.RatingMax)=-1) AND ((FuseTypeBreakingCapacity.VoltageMin)<=?) AND ((FuseTypeBreakingCapacity.VoltageMax)>=?) AND ((FuseTypeBreakingCapacity.PDC)>=?))", parameters).Rows)
            {
                string fuseTechnology = Convert.ToString(protectionDevice["FuseTechnology"]);
                string fuseType = Convert.ToString(protectionDevice["FuseType"]);
                string fuseSize = Convert.ToString(protectionDevice["FuseSize"]);
                double rating = Convert.ToDouble(protectionDevice["Rating"]);
                fuseProtectionList.Add(new FuseDevice(fuseTechnology, fuseType, fuseSize, rating));
            }
            return fuseProtectionList;
        }

        /// <summary>
        /// Returns capacitor banks with Qr at least the requested power, a voltage range covering
        /// voltage, and exactly the given frequency.
        /// </summary>
        public List<Capacitor> GetCapacitors(double kvar, int voltage, int frequency)
        {
            List<Capacitor> capacitorList = new List<Capacitor>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Kvar is scaled by 1000 to compare with the stored Qr, and Qr is divided by 1000 on
            // the way out. For example, kvar 50 queries Qr >= 50000, and a row with Qr 60000 is
            // returned as 60.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_kvar", kvar * 1000.0));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_frequency", frequency));
            foreach (DataRow capacitance in RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable("SELECT CapacitorBattery.Range, CapacitorBattery.BatteryType, CapacitorBattery.Accord, CapacitorBattery.Qr, CapacitorBattery.QrDecomposed,CapacitorBattery.CompensationType, CapacitorBattery.SeparatedEnclosure\r\n                        FROM CapacitorBattery\r\n\t\t\t\t\t    WHERE CapacitorBattery.Qr >=? AND \r\n                        CapacitorBattery.VoltageMin <=? AND \r\n                        CapacitorBattery.VoltageMax>=? AND \r\n                        CapacitorBattery.Frequency = ?", parameters).Rows)
            {
                string range = Convert.ToString(capacitance["Range"]);
                string type = DiscriminationManagerEnhanced.ConvertDbTypeToCapacitorType(Convert.ToString(capacitance["BatteryType"]));
                // A null Accord becomes 0, and any other value is unboxed directly, so it must be
                // an Int32.
                int accord = (capacitance["Accord"] == DBNull.Value) ? 0 : ((int)capacitance["Accord"]);
                // Qr and SeparatedEnclosure are unboxed directly, so they must be stored as double
                // and bool, and a null in either throws.
                double qr = ((double)capacitance["Qr"]) / 1000d;
                string qrDecomposed = Convert.ToString(capacitance["QrDecomposed"]);
                string nature = DiscriminationManagerEnhanced.ConvertDbNatureToCapacitorNature(Convert.ToString(capacitance["CompensationType"]));
                string connection = (((bool)capacitance["SeparatedEnclosure"]) ? "Separated" : "Integrated");
                capacitorList.Add(new Capacitor(range, type, accord, qr, qrDecomposed, nature, connection));
            }
            return capacitorList;
        }
        /// <summary>
        /// Returns the margin in the same unit as ib. The percentage falls linearly from 100 at ib
        /// 16 to 5 at ib 100 and stays at those values outside that span.
        /// </summary>
        private static double CalculateAbsoluteMargingValue(double ib)
        {
            return DiscriminationManagerEnhanced.CalculateInterpolatedMarginValue(ib, 16.0, 100.0, 100.0, 5.0);
        }

        /// <summary>
        /// Clamps to firstPointY below firstPointX and to secondPointY above secondPointX,
        /// interpolates linearly in between, and returns that percentage of givenValue. With the
        /// points used above, 16 returns 16 and 100 returns 5. Equal X points would give an
        /// infinite or NaN slope.
        /// </summary>
        private static double CalculateInterpolatedMarginValue(double givenValue, double firstPointX, double firstPointY, double secondPointX, double secondPointY)
        {
            double percentageMarginValue = Double.NaN;
            if (givenValue > secondPointX)
            {
                percentageMarginValue = secondPointY;
            }
            else if (givenValue < firstPointX)
            {
                percentageMarginValue = firstPointY;
            }
            else
            {
                double s = (secondPointY - firstPointY) / (secondPointX - firstPointX);
                percentageMarginValue = firstPointY + (givenValue - firstPointX) * s;
            }
            return (givenValue * percentageMarginValue / 100.0);
        }

        /// <summary>
        /// The multiplier steps down at inclusive limits: ib 60 gives 240 but 61 gives 152.5, and
        /// ib 600 gives 1500 but 601 gives 961.6.
        /// </summary>
        private static double CalculateMaxIsizePhase(double ib)
        {
            double max;
            if (ib <= 60)
            {
                max = ib * 4;
            }
            else if (ib <= 600)
            {
                max = ib * 2.5;
            }
            else
            {
                max = ib * 1.6;
            }
            return max;
        }

        /// <summary>
        /// Maps the stored battery-type code to a name. The comparison is exact and case-sensitive,
        /// and any other code gives None.
        /// </summary>
        private static string ConvertDbTypeToCapacitorType(string type)
        {
            if (type == "STD")
            {
                return "Classic";
            }
            else if (type == "H")
            {
                return "Comfort";
            }
            else if (type == "SAH")
            {
                return "Harmony";
            }
            return "None";
        }

        /// <summary>
        /// Only F gives Fixed; every other value gives Automatic.
        /// </summary>
        private static string ConvertDbNatureToCapacitorNature(string nature)
        {
            if (nature == "F")
            {
                return "Fixed";
            }
            else
            {
                return "Automatic";
            }
        }
    }
}
