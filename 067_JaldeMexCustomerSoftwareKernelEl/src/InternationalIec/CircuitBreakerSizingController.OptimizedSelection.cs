using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// This class is used to compute sizing of a Circuit Breaker (specific for International/IEC) It also compute the magnetic adaptation
    /// </summary>
    public partial class CircuitBreakerSizingController : ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        /// <summary>
        /// Keeps only ranges whose id is a key of the motor starter dictionary, preserving their
        /// input order; an empty dictionary yields an empty list.
        /// </summary>
        private static List<DataRow> FilterBreakerRangeForMotor(RangeCircuitBreakerTripUnitCoupleDictionary motorStarterCbRangeDictionary, IEnumerable<DataRow> lstRangeBreaker)
        {
            List<DataRow> lstFilteredBreakerRange = new List<DataRow>();
            foreach (DataRow breakerRange in lstRangeBreaker)
            {
                if (motorStarterCbRangeDictionary.Keys.Contains((int)breakerRange[CircuitBreakerColumnsName.BREAKERRANGE_RangeId]))
                {
                    lstFilteredBreakerRange.Add(breakerRange);
                }
            }
            return lstFilteredBreakerRange;
        }


        /// <summary>
        /// Internal function to get the optimized query
        /// </summary>
        private List<DataRow> GetSelectedCircuitBreakerOptimized(CircuitBreakerSizingWishes wishes, IEnumerable<DataRow> lstRangeBreaker, RangeCircuitBreakerTripUnitCoupleDictionary theRangeCircuitBreakerTripUnitCoupleDictionary, bool isCurrentTooWeakForAllRange, double maxIsizePhase, ref bool isWarningOnPoleList, ref List<int> emptyOptimizedRangeCB, Dictionary<string, string> excludedCircuitBreakerDictionary, out Dictionary<string, string> treatedCircuitBreakerDictionary)
        {
            // With no poles and no alternative poles nothing can match, so the error is recorded
            // and an empty selection returned; the out dictionary must still be assigned before
            // returning.
            if (wishes.PolarityList.Count == 0 && wishes.PolarityListAlternative.Count == 0)
            {
                listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnEmptyPolesList);
                treatedCircuitBreakerDictionary = new Dictionary<string, string>();
                isWarningOnPoleList = false;
                return new List<DataRow>();
            }

            if (SizingTracking != null) SizingTracking.StartTracking("CBO_Query");
            List<DataRow> lstSelectedCircuitBreaker = new List<DataRow>();
            // One query fetches candidates for all ranges at once; rows are grouped by range below
            // instead of querying per range.
            var lstCircuitBreakerRuntimeDatabase = CircuitBreakerRuntimeDatabase.GetCircuitBreakersOptimized(lstRangeBreaker.ToList().Select(range => (int)range[CircuitBreakerColumnsName.BREAKERRANGE_RangeId]).ToArray(), theRangeCircuitBreakerTripUnitCoupleDictionary, wishes.Voltage, wishes.IsWithdrawable, wishes.Usage, wishes.Mesures, wishes.ApplicationType, wishes.ISizePhase, maxIsizePhase, CalculateAbsoluteMargingValue(wishes.ISizePhase, wishes.ApplicationType), wishes.IsMotorMechanismRequired, wishes.IsBTSDownstreamCoordinateWithCB, wishes.Ikmax, wishes.BtsIdForCB).ToList();
            var dictionaryCircuitBreakerByRange = new Dictionary<int, List<DataRow>>();
            treatedCircuitBreakerDictionary = new Dictionary<string, string>();

            if (SizingTracking != null) SizingTracking.EndTracking("CBO_Query");
            if (SizingTracking != null) SizingTracking.StartTracking("CBO_DictionaryByRange");
            foreach (DataRow circuitBreakerRuntimeDatabase in lstCircuitBreakerRuntimeDatabase)
            {
                // A candidate is identified by the breaker and trip unit pair, so the same breaker
                // with another trip unit is a separate entry in both the excluded and treated
                // dictionaries.
                string treatedKey = circuitBreakerRuntimeDatabase[CircuitBreakerColumnsName.BREAKER_BreakerId] + "_" + circuitBreakerRuntimeDatabase[CircuitBreakerColumnsName.TU_TripUnitId];
                int rangeId = (int)circuitBreakerRuntimeDatabase[CircuitBreakerColumnsName.BREAKER_RangeId];
                // The range entry is created before the exclusion check, so a range whose
                // candidates are all excluded still gets an empty list and is not reported in
                // emptyOptimizedRangeCB.
                if (!dictionaryCircuitBreakerByRange.Keys.Contains(rangeId)) dictionaryCircuitBreakerByRange.Add(rangeId, new List<DataRow>());
                if (excludedCircuitBreakerDictionary == null || (excludedCircuitBreakerDictionary != null && !excludedCircuitBreakerDictionary.Keys.Contains(treatedKey)))
                {
                    dictionaryCircuitBreakerByRange[rangeId].Add(circuitBreakerRuntimeDatabase);
                    // Add throws on a duplicate key, so the query must return each breaker and
                    // trip unit pair at most once.
                    treatedCircuitBreakerDictionary.Add(treatedKey, null);
                }
            }
            if (SizingTracking != null) SizingTracking.EndTracking("CBO_DictionaryByRange");

            // Ranges are processed in the order of lstRangeBreaker, so selected breakers are
            // appended range by range in that order.
            foreach (DataRow breakerRange in lstRangeBreaker)
            {
                int currentRange = (int)breakerRange[CircuitBreakerColumnsName.BREAKERRANGE_RangeId];
                if (SizingTracking != null) SizingTracking.StartTracking("CBO_Range");
                if (dictionaryCircuitBreakerByRange.Keys.Contains(currentRange))
                {
                    IEnumerable<DataRow> lstCircuitBreakerByRange = dictionaryCircuitBreakerByRange[(int)breakerRange[CircuitBreakerColumnsName.BREAKERRANGE_RangeId]];
                    
                    if (ExecuteOptimizedSizingByBreakerRange(currentRange, breakerRange[CircuitBreakerColumnsName.BREAKERRANGE_Range].ToString(), wishes, ref lstCircuitBreakerByRange, ref isWarningOnPoleList, isCurrentTooWeakForAllRange))
                    {
                        // Only ranges that pass the optimized sizing go on to thermal control and
                        // protection placement; the sizing may narrow lstCircuitBreakerByRange
                        // through the ref argument.
                        ExecuteStep17Step18Step19(wishes, lstCircuitBreakerByRange, lstSelectedCircuitBreaker);
                    }
                }
                else
                {
                    // A range with no row from the query is reported to the caller;
                    // emptyOptimizedRangeCB is appended to, never cleared, so the caller owns its
                    // contents.
                    emptyOptimizedRangeCB.Add((int)breakerRange[CircuitBreakerColumnsName.BREAKERRANGE_RangeId]);
                }
                if (SizingTracking != null) SizingTracking.EndTracking("CBO_Range");
            }

            return lstSelectedCircuitBreaker;
        }

        /// <summary>
        /// Converts a line voltage to the phase voltage by dividing by the square root of 3, e.g.
        /// 400 V gives about 230.9 V.
        /// </summary>
        private void CalculateSinglePoleComputedVoltage(double voltage, out double singlePoleComputedVoltage)
        {
            double sqrt = Math.Sqrt(3);
            double temporaryValue = 1.0 / sqrt;
            singlePoleComputedVoltage = temporaryValue * voltage;

        }

        /// <summary>
        /// Execute Step 17, 18 and 19 on grouped selection
        /// </summary>
        /// <param name="wishes">CB wishes</param>
        /// <param name="lstCircuitBreakerByRange">List of CB that aren't sure to be picked</param>
        /// <param name="lstSelectedCircuitBreaker">List of already picked CB</param>
        private void ExecuteStep17Step18Step19(CircuitBreakerSizingWishes wishes, IEnumerable<DataRow> lstCircuitBreakerByRange, List<DataRow> lstSelectedCircuitBreaker)
        {
            // STEP 17: Thermal control
            lstCircuitBreakerByRange = FilterOnThermalControl(lstCircuitBreakerByRange, wishes);

            // Step 18 : Check protection implementation
            CheckProtectionImplementation(lstCircuitBreakerByRange, wishes.ProtectionSituation, wishes.TheLVSwitchBoardRangeId, wishes.BtsRangeId);

            // The filtered sequence is enumerated here, after the placement check, and the
            // survivors join earlier ranges' picks.
            lstSelectedCircuitBreaker.AddRange(lstCircuitBreakerByRange);
        }
    }
}
