using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public partial class CircuitBreakerSizingController : ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        /// <summary>
        /// add the breaking capacity (Current Solution).
        /// </summary>
        /// <param name="theDataRow">The data row.</param>
        /// <param name="capacity">The capacity.</param>
        /// <returns></returns>
        private static DataRow SetCurrentOnePoleBreakingCapacity(DataRow theDataRow, int capacity)
        {
            // -1 is the "no capacity found" marker that the filters test for.
            theDataRow["BREAKER_OnePoleIcc"] = capacity;
            return theDataRow;
        }

        /// <summary>
        /// add the information of warning of breaking capacity (Current Solution).
        /// </summary>
        /// <param name="theDataRow">The data row.</param>
        /// <param name="warning">if set to <c>true</c> [warning].</param>
        /// <returns></returns>
        private static DataRow SetOnePole2P2DWarningBreakingCapacity(DataRow theDataRow, bool warning)
        {
            theDataRow["WARNING_ON_ONEPOLECAPACITY_IT_2P2D"] = warning;
            // The counter goes up on every call, so flagging the same row twice counts two
            // warnings. The column must already hold an int and not DBNull.
            theDataRow["WARNING_COUNT"] = (int)theDataRow["WARNING_COUNT"] + 1;
            return theDataRow;
        }

        /// <summary>
        /// Filters if maximum breaking capacity.
        /// </summary>
        /// <param name="circuitBreakerRangeName">Name of the circuit breaker range.</param>
        /// <param name="listCircuitBreaker">The list circuit breaker.</param>
        /// <param name="voltage">The voltage.</param>
        /// <param name="ik1Max">The ik1 max.</param>
        /// <param name="theUsage">The usage.</param>
        /// <returns></returns>
        public static IEnumerable<DataRow> FilterIfMaxBreakingCapacity(string circuitBreakerRangeName, IEnumerable<DataRow> listCircuitBreaker, double voltage, double ik1Max, SwitchgearStandardTypeOf theUsage)
        {
            IEnumerable<DataRow> currentCircuitBreaker;

            // A negative ik1Max disables this filter. Rows are returned as given, and no capacity
            // is reset and no warning is set.
            if (ik1Max >= 0)
            {
                // The table is looked up at the value GetSquareRootThreeVoltage returns, not at
                // the given voltage. Convert.ToInt32 rounds to the nearest integer, and an exact
                // half goes to the even one.
                IEnumerable<DataRow> onepoleBreakingCapacityDataRows = CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(CircuitBreakerSizingController.GetSquareRootThreeVoltage(Convert.ToInt32(voltage)), theUsage);

                // remove previous breaking capacity
                listCircuitBreaker.Select(circuitBreakerDataRow => CircuitBreakerSizingController.SetCurrentOnePoleBreakingCapacity(circuitBreakerDataRow, -1)).Count();

                // join circuit breaker on onepolebreakingcapacity to retrieve its breaking capacity
                listCircuitBreaker
                    .Join(onepoleBreakingCapacityDataRows, circuitBreakerDataRow => circuitBreakerDataRow["BREAKER_BreakerId"], breakingCapacity => breakingCapacity["BREAKINGCAPACITY_BreakerId"], (circuitBreakerDataRow, breakingCapacity) => new { circuitBreakerDataRow = circuitBreakerDataRow, breakingCapacity = breakingCapacity })
                    .Where(c => (int)c.circuitBreakerDataRow["BREAKER_InterruptedPoles"] == 2 && (int)c.circuitBreakerDataRow["TU_DetectedPoles"] == 2)
                    .Select(c => CircuitBreakerSizingController.SetCurrentOnePoleBreakingCapacity(c.circuitBreakerDataRow, (int)c.breakingCapacity["BREAKINGCAPACITY_Icc"])).Count();

                // after join circuit breaker on onepolebreakingcapacity to retrieve its breaking capacity, setting a warining for 2P2D
                listCircuitBreaker
                    .Where(circuitBreakerDataRow => (int)circuitBreakerDataRow["BREAKER_InterruptedPoles"] == 2 && (int)circuitBreakerDataRow["TU_DetectedPoles"] == 2)
                    .Where(circuitBreakerDataRow => (int)circuitBreakerDataRow["BREAKER_OnePoleIcc"] == -1)
                    .Select(circuitBreakerDataRow => CircuitBreakerSizingController.SetOnePole2P2DWarningBreakingCapacity(circuitBreakerDataRow, true)).Count();

                // filtering on If>=IB
                currentCircuitBreaker = listCircuitBreaker
                    .Where(circuitBreakerDataRow => ((int)circuitBreakerDataRow["BREAKER_InterruptedPoles"] == 2 && (int)circuitBreakerDataRow["TU_DetectedPoles"] == 2 && (int)circuitBreakerDataRow["BREAKER_OnePoleIcc"] >= ik1Max) || (int)circuitBreakerDataRow["BREAKER_OnePoleIcc"] == -1);

            }
            else
            {
                currentCircuitBreaker = listCircuitBreaker;
            }

            // Rows still at -1 pass the filter above: non-2P2D rows and 2P2D rows with no table
            // entry. Only 2P2D rows that found a capacity are compared with ik1Max.
            currentCircuitBreaker.Count();

            return currentCircuitBreaker;
        }

        /// <summary>
        /// Filters if one pole breaking capacity.
        /// </summary>
        /// <param name="circuitBreakerRangeName">Name of the circuit breaker range.</param>
        /// <param name="listCircuitBreaker">The list circuit breaker.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="voltage">The voltage.</param>
        /// <param name="usage">The usage.</param>
        /// <param name="if2Max">The if2 max.</param>
        /// <returns></returns>
        public static IEnumerable<DataRow> FilterOnePoleBreakingCapacity(string circuitBreakerRangeName, IEnumerable<DataRow> listCircuitBreaker, PolarityEnumeration polarity, double voltage, SwitchgearStandardTypeOf usage, double if2Max)
        {
            IEnumerable<DataRow> circuitBreakersNotTransfo = listCircuitBreaker;

            // A negative if2Max turns the filter off. Rows are then returned untouched and their
            // BREAKER_OnePoleIcc is not reset.
            if (if2Max >= 0)
            {
                // in case of isolation transformer (IT) : the two poles are flowed by IF2 -> If2 = Iad+If1 -> half the capacity
                double voltageAD = voltage;
                // Only IT changes the voltage used for the one-pole table. Every other polarity
                // looks it up at the given voltage.
                if (polarity == PolarityEnumeration.IT)
                {
                    voltageAD = CircuitBreakerSizingController.GetSquareRootThreeVoltage(Convert.ToInt32(voltageAD));
                }

                // For IT the voltage has gone through GetSquareRootThreeVoltage once already, so
                // the breaking-capacity lookup below uses it applied twice. The one-pole lookup
                // uses it applied once.
                int voltagePhaseNeutral = CircuitBreakerSizingController.GetSquareRootThreeVoltage(Convert.ToInt32(voltageAD));

                // get onepolebreakingcapacity
                IEnumerable<DataRow> onepoleBreakingCapacityDataRows = CircuitBreakerRuntimeDatabase.LoadOnPoleBreakingCapacityData(voltageAD);

                // get breakingcapacity
                IEnumerable<DataRow> breakingCapacityDataRows = CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(voltagePhaseNeutral, usage);

                // Reset every row to the -1 "not found" marker first, so a capacity left by an
                // earlier call cannot survive. Count() forces the deferred Select to run; without
                // it no row would be written.
                listCircuitBreaker.Select(circuitBreakerDataRow => CircuitBreakerSizingController.SetCurrentOnePoleBreakingCapacity(circuitBreakerDataRow, -1)).Count();

                // join circuit breaker on onepolebreakingcapacity to retrieve its one pole breaking capacity
                listCircuitBreaker
                .Join(onepoleBreakingCapacityDataRows, circuitBreakerDataRow => circuitBreakerDataRow["BREAKER_BreakerId"], breakingCapacity => breakingCapacity["BREAKINGCAPACITY_BreakerId"], (circuitBreakerDataRow, breakingCapacity) => CircuitBreakerSizingController.SetCurrentOnePoleBreakingCapacity(circuitBreakerDataRow, (int)breakingCapacity["BREAKER_OnePoleIcc"]))
                .Count();

                // get the one pole breaking capacity from breaking capacity when it was not found
                listCircuitBreaker
                .Join(breakingCapacityDataRows, circuitBreakerDataRow => circuitBreakerDataRow["BREAKER_BreakerId"], breakingCapacity => breakingCapacity["BREAKINGCAPACITY_BreakerId"], (circuitBreakerDataRow, breakingCapacity) => new { circuitBreakerDataRow = circuitBreakerDataRow, breakingCapacity = breakingCapacity })
                .Where(c => (int)c.circuitBreakerDataRow["BREAKER_OnePoleIcc"] < 0)
                .Select(c => CircuitBreakerSizingController.SetCurrentOnePoleBreakingCapacity(c.circuitBreakerDataRow, (int)c.breakingCapacity["BREAKINGCAPACITY_Icc"])).Count();

                // A row that found no value in either table keeps -1. Since if2Max is at least 0
                // here, such a row is always dropped.
                circuitBreakersNotTransfo = listCircuitBreaker.Where(circuitBreakerDataRow => (int)circuitBreakerDataRow["BREAKER_OnePoleIcc"] >= if2Max);
            }

            // Forces the filter to run once here. The returned sequence is still deferred and
            // reads BREAKER_OnePoleIcc again each time it is enumerated.
            circuitBreakersNotTransfo.Count();

            return circuitBreakersNotTransfo;
        }

        /// <summary>
        /// Determines whether [is filiation respect upstream trip unit rating] [the specified my filiation].
        /// </summary>
        /// <param name="myFiliation">My filiation.</param>
        /// <param name="tripUnitRating">The trip unit rating.</param>
        /// <returns>
        /// 	<c>true</c> if [is filiation respect upstream trip unit rating] [the specified my filiation]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFiliationRespectUpstreamTripUnitRating(DataRow myFiliation, double tripUnitRating)
        {
            // A DBNull bound means no limit on that side, and both bounds are inclusive. With min
            // 100 and max 250, a rating of 160 or 250 is accepted and 300 is not.
            if ((myFiliation["FILIATION_UPCBTripUnitRatingMax"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMax"], CultureInfo.InvariantCulture) >= tripUnitRating) && (myFiliation["FILIATION_UPCBTripUnitRatingMin"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMin"], CultureInfo.InvariantCulture) <= tripUnitRating))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is filiation respect two upstream trip unit rating] [the specified my filiation].
        /// </summary>
        /// <param name="myFiliation">My filiation.</param>
        /// <param name="tripUnitRating">The trip unit rating.</param>
        /// <returns>
        /// 	<c>true</c> if [is filiation respect two upstream trip unit rating] [the specified my filiation]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFiliationRespectTwoUpstreamTripUnitRating(DataRow myFiliation, double tripUnitRating)
        {
            // Both upstream ranges must hold, each with the same DBNull-means-unbounded rule and
            // inclusive bounds.
            if ((myFiliation["FILIATION_UPCBTripUnitRatingMax"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMax"], CultureInfo.InvariantCulture) >= tripUnitRating) && (myFiliation["FILIATION_UPCBTripUnitRatingMax2"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMax2"], CultureInfo.InvariantCulture) >= tripUnitRating) && (myFiliation["FILIATION_UPCBTripUnitRatingMin"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMin"], CultureInfo.InvariantCulture) <= tripUnitRating) && (myFiliation["FILIATION_UPCBTripUnitRatingMin2"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_UPCBTripUnitRatingMin2"], CultureInfo.InvariantCulture) <= tripUnitRating))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is filiation respect downstream trip unit rating] [the specified upstream breaker solutions].
        /// </summary>
        /// <param name="upstreamBreakerSolutions">The upstream breaker solutions.</param>
        /// <param name="myFiliation">My filiation.</param>
        /// <param name="circuitBreaker">The circuit breaker.</param>
        /// <returns>
        /// 	<c>true</c> if [is filiation respect downstream trip unit rating] [the specified upstream breaker solutions]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFiliationRespectDownstreamTripUnitRating(List<ProtectionSolutionForFiliation> upstreamBreakerSolutions, DataRow myFiliation, DataRow circuitBreaker)
        {
            // The cast needs TU_Rating stored as double, or it throws InvalidCastException.
            double circuitBreakerTripUnitRating = (double)circuitBreaker["TU_Rating"];
            bool isFiliationRespectDownstreamTripUnitRating = (myFiliation["FILIATION_DownCBTripUnitRatingMax"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_DownCBTripUnitRatingMax"], CultureInfo.InvariantCulture) >= circuitBreakerTripUnitRating) && (myFiliation["FILIATION_DownCBTripUnitRatingMin"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_DownCBTripUnitRatingMin"], CultureInfo.InvariantCulture) <= circuitBreakerTripUnitRating);
            // The extra check applies only when there are at least two upstream solutions. It uses
            // the IkMax of the second one, and the breaker's enhanced capacity must be strictly
            // greater.
            if (upstreamBreakerSolutions.Count > 1)
            {
                double upstreamFilDownstreamIkMaxLimit = upstreamBreakerSolutions[1].IkMax;
                double downCBBreakerEnhancedIcc = Convert.ToDouble(circuitBreaker["BREAKER_EnhancedIcc"], CultureInfo.InvariantCulture);
                isFiliationRespectDownstreamTripUnitRating = isFiliationRespectDownstreamTripUnitRating && (downCBBreakerEnhancedIcc > upstreamFilDownstreamIkMaxLimit);
            }
            return isFiliationRespectDownstreamTripUnitRating;
        }

        /// <summary>
        /// Determines whether [is filiation two levels respect downstream trip unit rating] [the specified my filiation].
        /// </summary>
        /// <param name="myFiliation">My filiation.</param>
        /// <param name="circuitBreaker">The circuit breaker.</param>
        /// <returns>
        /// 	<c>true</c> if [is filiation two levels respect downstream trip unit rating] [the specified my filiation]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFiliationTwoLevelsRespectDownstreamTripUnitRating(DataRow myFiliation, DataRow circuitBreaker)
        {
            double circuitBreakerTripUnitRating = (double)circuitBreaker["TU_Rating"];

            // Same downstream range test as above, but with no check against upstream IkMax.
            bool isFiliationRespectDownstreamTripUnitRating = (myFiliation["FILIATION_DownCBTripUnitRatingMax"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_DownCBTripUnitRatingMax"], CultureInfo.InvariantCulture) >= circuitBreakerTripUnitRating) && (myFiliation["FILIATION_DownCBTripUnitRatingMin"] == DBNull.Value || Convert.ToDouble(myFiliation["FILIATION_DownCBTripUnitRatingMin"], CultureInfo.InvariantCulture) <= circuitBreakerTripUnitRating);

            return isFiliationRespectDownstreamTripUnitRating;
        }

        /// <summary>
        /// Filters the on RCD implementation.
        /// </summary>
        /// <param name="lstBreaker">The LST breaker.</param>
        /// <param name="rcdImplementation">The RCD implementation.</param>
        /// <param name="rcdClass">The RCD class.</param>
        /// <param name="cbRangeId">The cb range id.</param>
        /// <returns></returns>
        private static IEnumerable<DataRow> FilterOnRCDImplementation(IEnumerable<DataRow> lstBreaker, RcdImplementation rcdImplementation, RcdClass rcdClass, int cbRangeId)
        {
            // Breakers flagged BREAKER_NoVigiAllowed are excluded in every branch.
            IEnumerable<DataRow> lstBreakerWithAllowedRcd = lstBreaker.Where(breaker => !(bool)breaker["BREAKER_NoVigiAllowed"]);

            IEnumerable<DataRow> rcdList = null;
            // An implementation value with no matching case returns this empty list.
            IEnumerable<DataRow> breakerWithRCDList = new List<DataRow>();
            // RCD_INTEGRATION is compared with -1 and 0, and RCD_TripUnitId and RCD_BreakerId are
            // compared with -1, using these constants.
            const short shortTrue= -1;
            const short shortFalse= 0;
            
            switch (rcdImplementation)
            {
                // None and InMounted give the same result. All allowed breakers are kept if any
                // RCD row has integration 0; otherwise none are kept.
                case RcdImplementation.None:
                    rcdList = CircuitBreakerRuntimeDatabase.GetDDRByBreakersId(lstBreakerWithAllowedRcd, cbRangeId);

                    if (rcdList.Any(r => ((short)r["RCD_INTEGRATION"]) == shortFalse))
                    {
                        breakerWithRCDList = lstBreakerWithAllowedRcd;
                    }
                    break;

                case RcdImplementation.InMounted:
                    rcdList = CircuitBreakerRuntimeDatabase.GetDDRByBreakersId(lstBreakerWithAllowedRcd, cbRangeId);

                    if (rcdList.Any(r => ((short)r["RCD_INTEGRATION"]) == shortFalse))
                    {
                        breakerWithRCDList = lstBreakerWithAllowedRcd;
                    }

                    break;

                // OutDistinct falls through and is handled exactly like OutTripUnit.
                case RcdImplementation.OutDistinct:

                case RcdImplementation.OutTripUnit:
                    {
                        rcdList = CircuitBreakerRuntimeDatabase.GetDDRByBreakersId(lstBreakerWithAllowedRcd, cbRangeId);

                        List<int> lstRCD = RCDDatabase.GetAllRCD(rcdClass);

                        List<DataRow> lstTemp = new List<DataRow>();

                        // Only RCD rows whose id belongs to the requested class are kept.
                        foreach (DataRow row in rcdList)
                        {
                            if (lstRCD.Contains((int)row["RCD_RCDId"]))
                            {
                                lstTemp.Add(row);
                            }
                        }

                        rcdList = lstTemp;

                        // A breaker is kept when an integrated RCD row has a trip unit id other
                        // than -1 and matches both its breaker id and its trip unit id. Union
                        // drops duplicate rows.
                        breakerWithRCDList = breakerWithRCDList.Union(
                                                            lstBreakerWithAllowedRcd.Select(breaker => new
                                                            {
                                                                breaker = breaker,
                                                                ddrBreaker = rcdList
                                                                            .Where(rcd => ((short)rcd["RCD_INTEGRATION"]) == shortTrue && ((int)rcd["RCD_TripUnitId"]) != shortTrue && ((int)rcd["RCD_BreakerId"]) == ((int)breaker["BREAKER_BreakerId"]) && ((int)rcd["RCD_TripUnitId"]) == ((int)breaker["TU_TripUnitId"]))
                                                                            .Select(rcd => rcd["RCD_BreakerId"])
                                                            })
                                                            .Where(c => c.ddrBreaker.Contains(c.breaker["BREAKER_BreakerId"]))
                                                            .Select(c => c.breaker));
                    }
                    break;

                case RcdImplementation.OutMountedBreaker:
                    rcdList = CircuitBreakerRuntimeDatabase.GetDDRByBreakersId(lstBreakerWithAllowedRcd, cbRangeId);

                    // RCD rows with trip unit id -1 and a breaker id other than -1 select breakers
                    // by id. Both sequences are deferred and are evaluated again whenever the
                    // result is enumerated.
                    IEnumerable<object> RcdBreakerList = rcdList.Where(rcd => ((int)rcd["RCD_TripUnitId"]) == shortTrue && ((int)rcd["RCD_BreakerId"]) != shortTrue).Select(rcd => rcd["RCD_BreakerId"]);

                    breakerWithRCDList = lstBreakerWithAllowedRcd.Where(breaker => RcdBreakerList.Contains(breaker["BREAKER_BreakerId"]));

                    break;
            }

            return breakerWithRCDList;
        }

        /// <summary>
        /// Filters the on with drawability.
        /// </summary>
        /// <param name="lstDataRow">The LST data row.</param>
        /// <param name="isWithdrawable">The isWithdrawable.</param>
        /// <returns></returns>
        private static IEnumerable<DataRow> FilterOnWithDrawability(IEnumerable<DataRow> lstDataRow, WithDrawability isWithdrawable)
        {
            IEnumerable<DataRow> result = null;

            // None, Any and AllowChange mean no requirement, so the rows pass unchanged.
            if (isWithdrawable == WithDrawability.None || isWithdrawable == WithDrawability.Any || isWithdrawable == WithDrawability.AllowChange)
            {
                result = lstDataRow;
            }
            else
            {
                result = lstDataRow.Where(row => IsBreakerCorrespondingToWithdrawabilityRequirement(row, isWithdrawable));
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is breaker corresponding to withdrawability requirement] [the specified row].
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="isWithdrawable">if set to <c>true</c> [is withdrawable].</param>
        /// <returns>
        /// 	<c>true</c> if [is breaker corresponding to withdrawability requirement] [the specified row]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsBreakerCorrespondingToWithdrawabilityRequirement(DataRow row, WithDrawability isWithdrawable)
        {
            // Yes and Withdrawable keep only withdrawable breakers, FixType only fixed ones.
            return (isWithdrawable == WithDrawability.Yes || isWithdrawable == WithDrawability.Withdrawable) == ((bool)row["BREAKER_Withdrawable"]);
        }

        /// <summary>
        /// Filters the on meassures.
        /// </summary>
        /// <param name="lstDataRow">The LST data row.</param>
        /// <param name="mesure">The mesure.</param>
        /// <returns></returns>
        private static IEnumerable<DataRow> FilterOnMesures(IEnumerable<DataRow> lstDataRow, MesureType mesure)
        {
            IEnumerable<DataRow> result = null;

            if (mesure == MesureType.None)
            {
                result = lstDataRow;
            }
            else
            {
                // Compatibility is decided by CircuitBreakerRuntimeDatabase.isMesuresCompatible
                // for each row, at the time the result is enumerated.
                result = lstDataRow.Where(row => CircuitBreakerRuntimeDatabase.isMesuresCompatible(row, mesure));
            }

            return result;
        }

        /// <summary>
        /// Filters the on size.
        /// </summary>
        /// <param name="circuitBreakerList">The circuit breaker list.</param>
        /// <returns></returns>
        private static IEnumerable<DataRow> FilterOnSize(IEnumerable<DataRow> circuitBreakerList)
        {
            // On an empty list the -1 marker matches no row, so the result is empty.
            double minBreakerRating = -1;
            if (circuitBreakerList.Any())
            {
                // Min compares the boxed column values, so every row must hold a double here for
                // the cast and the comparison.
                minBreakerRating = (double)circuitBreakerList.Min(r => r["BREAKER_Rating"]);
            }

            // Every row that ties at the smallest rating is kept.
            return circuitBreakerList.Where(row => (double)row["BREAKER_Rating"] == minBreakerRating);
        }

        /// <summary>
        /// Filters the on lower short circuit.
        /// </summary>
        /// <param name="circuitBreakerList">The circuit breaker list.</param>
        /// <param name="isFiliationPossible">if set to <c>true</c> [is filiation possible].</param>
        /// <returns></returns>
        private static IEnumerable<DataRow> FilterOnLowerShortCircuit(IEnumerable<DataRow> circuitBreakerList,
                                                                    bool isFiliationPossible)
        {
            int minRating = -1;
            IEnumerable<DataRow> circuitBreakersFinal = new List<DataRow>();
            // An empty input returns an empty list.
            if (circuitBreakerList.Any())
            {
                // When filiation is possible the enhanced capacity decides; otherwise the plain
                // capacity does. Ties at the minimum are all kept.
                if (isFiliationPossible)
                {
                    minRating = (int)circuitBreakerList.Min(r => r["BREAKER_EnhancedIcc"]);
                    circuitBreakersFinal = circuitBreakerList.Where(row => (int)row["BREAKER_EnhancedIcc"] == minRating);
                }
                else
                {
                    minRating = (int)circuitBreakerList.Min(r => r["BREAKER_Icc"]);
                    circuitBreakersFinal = circuitBreakerList.Where(row => (int)row["BREAKER_Icc"] == minRating);
                }
            }

            return circuitBreakersFinal;
        }

        /// <summary>
        /// Filters the on thermal control.
        /// </summary>
        /// <param name="lstCircuitBreakerDatarow">The LST circuit breaker datarow.</param>
        /// <param name="wishes">The wishes.</param>
        /// <returns></returns>
        private static List<DataRow> FilterOnThermalControl(IEnumerable<DataRow> lstCircuitBreakerDatarow, CircuitBreakerSizingWishes wishes)
        {            
            List<DataRow> lstCircuitBreaker;

            // TECH_CalculatedIr is written into every input row before the selection, so rows
            // dropped later also carry the value.
            foreach (DataRow finalRow in lstCircuitBreakerDatarow)
            {
                bool isOSNandRequireOSN = IsOSNandRequireOSN(wishes.NeutralPhaseRatio, finalRow);

                // The current used for the setting depends on whether the row is an OSN trip unit
                // with OSN required.
                double wish = wishes.GetCurrentForSetting(isOSNandRequireOSN);

                finalRow["TECH_CalculatedIr"] = GetIrValueFromCircuitBreaker((int)finalRow["BREAKER_BreakerId"], (int)finalRow["TU_TripUnitId"], wish, (double)finalRow["TU_Rating"], (double)finalRow["TU_SettingMin"]);
            }

            Dictionary<string, double> minRatingByGroup = new Dictionary<string, double>();
            foreach (DataRow row in lstCircuitBreakerDatarow)
            {                
                // Rows are grouped by a key made of the TU_Group text followed by the breaker id
                // as text. Each group's minimum TU_Rating is computed once.
                if (!minRatingByGroup.ContainsKey((string)row["TU_Group"] + ((int)row["BREAKER_BreakerId"]).ToString()))
                {
                    double minRating = double.MaxValue;
                    foreach (DataRow row2 in lstCircuitBreakerDatarow)
                    {
                        if ((string)row2["TU_Group"] + ((int)row2["BREAKER_BreakerId"]).ToString() == (string)row["TU_Group"] + ((int)row["BREAKER_BreakerId"]).ToString())
                        {
                            if ((double)row2["TU_Rating"] < minRating)
                            {
                                minRating = (double)row2["TU_Rating"];
                            }
                        }
                    }
                    minRatingByGroup.Add((string)row["TU_Group"] + ((int)row["BREAKER_BreakerId"]).ToString(), minRating);
                }                
            }

            // A row is kept only when its TU_Rating equals the minimum of its group, and ties are
            // all kept.
            lstCircuitBreaker = lstCircuitBreakerDatarow.Where(finalRow => (double)finalRow["TU_Rating"] == minRatingByGroup[(string)finalRow["TU_Group"] + ((int)finalRow["BREAKER_BreakerId"]).ToString()]).ToList();    
            

            // The feeder order wins when feeder and incomer flags are both set. With neither set,
            // the input order is kept. List.Sort is not stable, so rows that compare equal may
            // change places.
            if (wishes.IsBTSFeederProtection || wishes.IsDSFeederProtection || wishes.IsMLVSFeederProtection)
            {
                Neutral.Utilities.FeederMarketingOrderComparer fMOC = new Neutral.Utilities.FeederMarketingOrderComparer(wishes);
                lstCircuitBreaker.Sort(fMOC);
            }
            else if (wishes.IsDSIncomerProtection || wishes.IsMLVSIncomerProtection)
            {
                Neutral.Utilities.IncomerMarketingOrderComparer iMOC = new Neutral.Utilities.IncomerMarketingOrderComparer(wishes);
                lstCircuitBreaker.Sort(iMOC);
            }                
            return lstCircuitBreaker;
        }

        /// <summary>
        /// Determines whether [is OSN and require OSN] [the specified neutral phase ratio].
        /// </summary>
        /// <param name="neutralPhaseRatio">The neutral phase ratio.</param>
        /// <param name="circuitBreaker">The circuit breaker.</param>
        /// <returns>
        /// 	<c>true</c> if [is OSN and require OSN] [the specified neutral phase ratio]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsOSNandRequireOSN(NeutralPhaseRatioEnum neutralPhaseRatio, DataRow circuitBreaker)
        {
            // Only InternationalOSN can give true.
            if (neutralPhaseRatio != NeutralPhaseRatioEnum.InternationalOSN)
            {
                return false;
            }
            else
            {
                // The flags must equal one of the two values exactly. A value that contains them
                // together with other bits does not count.
                return ((int)circuitBreaker["TU_NeutralTypeFlags"] == (int)TripUnitNeutralTypeFlags.FTFROSNFL || (int)circuitBreaker["TU_NeutralTypeFlags"] == (int)TripUnitNeutralTypeFlags.FTFROSNN3);
            }
        }

        /// <summary>
        /// Determines whether two rows have the same breaker and the same trip unit group.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="row2">The row2.</param>
        /// <returns>
        /// 	<c>true</c> if both rows have the same breaker id and trip unit group; otherwise, <c>false</c>.
        /// </returns>
        private static bool CompareTripUnitRating(DataRow row, DataRow row2)
        {
            // Rows match only on both the same breaker id and the same trip unit group, compared
            // as exact strings.
            return ((int)row2["BREAKER_BreakerId"] == (int)row["BREAKER_BreakerId"]) && ((string)row2["TU_Group"] == (string)row["TU_Group"]);
        }  
    }
}
