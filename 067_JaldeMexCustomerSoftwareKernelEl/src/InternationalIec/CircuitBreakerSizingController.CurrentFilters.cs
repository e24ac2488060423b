using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public partial class CircuitBreakerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        #region Methods

        private void CreateAndCheckMotorStarterResultForCircuitBreaker(ProtectionSizingWishes cbWishes,
           RangeCircuitBreakerTripUnitCoupleDictionary motorStarterCbRangeDictionary,
           CircuitBreakerSolution currentSolution)
        {
            // The result group is replaced on every call. A null group with a non-null solution
            // means the breaker and trip-unit pair was absent from the motor starter dictionary,
            // and that is reported as an error.
            MotorStarterSizingResultGroup = CreateMotorStarterResultForCircuitBreaker(currentSolution,
                motorStarterCbRangeDictionary, cbWishes.MotorStarterWishes);

            if (currentSolution != null && MotorStarterSizingResultGroup == null)
            {
                GenerateMessage("Sizing.CircuitBreaker.Exception.CircuitBreakerTripUnitNotRetrievedInMotorStarterDictionary",
                     SizedComponentId, Guid.Empty, MessageType.Error);
            }
        }

        private List<CircuitBreakerSolution> ConvertCircuitBreakerDatarowToObjet(IEnumerable<DataRow> lstSelectedCircuitBreaker,
           CircuitBreakerSizingWishes wishes)
        {
            var newSolutionList = new List<CircuitBreakerSolution>();

            foreach (var selectedCircuitBreaker in lstSelectedCircuitBreaker)
            {
                var circuitBreakerSolution = ConvertCircuitBreakerEntityToCircuitBreakerSolution(selectedCircuitBreaker, wishes);
                // The neutral ratio is set before the warning keys are added, because the
                // pole-number message later builds its allowed polarity from this ratio.
                circuitBreakerSolution.NeutralPhaseRatio = ConvertToNeutralPhaseRatio((int)selectedCircuitBreaker["TU_NeutralTypeFlags"]);
                circuitBreakerSolution = AddWarningKeysToSolution(circuitBreakerSolution, selectedCircuitBreaker);

                newSolutionList.Add(circuitBreakerSolution);
            }
            return newSolutionList;
        }

        /// <summary>
        /// Database flags 0 and 1 both map to HalfNeutral, 2 maps to FullNeutral and 4 maps to
        /// NoNeutral. Any other value is treated as incoherent catalogue data and throws.
        /// </summary>
        private static NeutralPhaseRatioEnum ConvertToNeutralPhaseRatio(int dataBaseFlag)
        {
            var neutralPhaseRatio = NeutralPhaseRatioEnum.None;
            switch (dataBaseFlag)
            {
                case 0:
                case 1:
                    neutralPhaseRatio = NeutralPhaseRatioEnum.HalfNeutral;
                    break;
                case 2:
                    neutralPhaseRatio = NeutralPhaseRatioEnum.FullNeutral;
                    break;
                case 4:
                    neutralPhaseRatio = NeutralPhaseRatioEnum.NoNeutral;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("dataBaseFlag", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.CircuitBreaker.Exception.IncoherenveDataNeutralPhaseRatio"));
            }
            return neutralPhaseRatio;
        }

        /// <summary>
        /// Flags are read only when WARNING_COUNT is positive. Each flag column must hold a short,
        /// because a different boxed type makes the cast throw. Keys are appended in a fixed order,
        /// and that order sets the order of the messages later.
        /// </summary>
        private static CircuitBreakerSolution AddWarningKeysToSolution(CircuitBreakerSolution cbSolution, DataRow datarow)
        {
            if (datarow != null && (int)datarow["WARNING_COUNT"] > 0)
            {
                if (ConvertDbBool((short)datarow["WARNING_ON_CEP"]))
                {
                    cbSolution.WarningList.Add(WarningKeyCep);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_ICC"]))
                {
                    cbSolution.WarningList.Add(WarningKeyIcc);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_ONEPOLECAPACITY_IT_2P2D"]))
                {
                    cbSolution.WarningList.Add(WarningKeyOnePoleCapacityTns2P2D);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_NBPOLE"]))
                {
                    cbSolution.WarningList.Add(WarningKeyPoleNumbers);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_FILIATION"]))
                {
                    cbSolution.WarningList.Add(WarningKeyFiliation);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_FILIATION_LVLVTRANSFORMER"]))
                {
                    cbSolution.WarningList.Add(WarningKeyFiliationLvTransformerBetween);
                }

                if (ConvertDbBool((short)datarow["WARNING_ON_SWITCHBOARD"]))
                {
                    cbSolution.WarningList.Add(WarningKeySwitchboard);
                }
            }

            return cbSolution;
        }

        private void GenerateSizingMessageCollection(CircuitBreakerSolution cbSolution, CircuitBreakerSizingWishes wishes)
        {
            foreach (var warningKey in cbSolution.WarningList)
            {
                switch (warningKey)
                {
                    case WarningKeyPoleNumbers:
                        string polarityListInString = ConvertListPolaritiesToString(wishes.PolarityList);
                        
                        // With no protect device, zero detected poles is used to describe the
                        // allowed polarity.
                        var polarityForSizingAllowed = new PolarityForSizing(cbSolution.IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value
                                        , cbSolution.IProtectDevice == null ? 0 :cbSolution.IProtectDevice.TripUnitComponent.DetectedPoles.Value
                                        , cbSolution.NeutralPhaseRatio
                                        , false);

                        GenerateMessage(WarningKeyPoleNumbers, SizedComponentId, cbSolution.Id, MessageType.Warning,
                            ElectricalPropertyBuilder.Build(polarityListInString),
                            ElectricalPropertyBuilder.Build(ConvertListPolaritiesToString(new List<PolarityForSizing>(){polarityForSizingAllowed})));
                        break;
                    case WarningKeyFiliation:
                        // The per-solution filiation error is suppressed when the
                        // mutualized-source filiation warning was raised. In that case
                        // GenerateSizingWarning reports that issue once for the component instead.
                        if (!listWarningMessageKeys.Contains(CircuitBreakerSizingMessageKey.WarningOnFiliationWithMutualizedSource))
                        {
                            GenerateMessage(WarningKeyFiliation, SizedComponentId, cbSolution.Id, MessageType.Cascading);
                        }
                        break;
                    case WarningKeyCep:
                        GenerateMessage(WarningKeyCep, SizedComponentId, cbSolution.Id, MessageType.Warning,
                            cbSolution.IBreakDesignation,
                            ElectricalPropertyBuilder.Build(wishes.BtsSolutionRangeName));
                        break;
                    case WarningKeySwitchboard:
                        GenerateMessage(WarningKeySwitchboard, SizedComponentId, cbSolution.Id, MessageType.Warning,
                            ElectricalPropertyBuilder.Build(cbSolution.SolutionLabel),
                            ElectricalPropertyBuilder.Build(wishes.TheLVSwitchBoardRangeName));
                        break;
                    case WarningKeyFiliationLvTransformerBetween:
                        GenerateMessage(WarningKeyFiliationLvTransformerBetween, SizedComponentId, cbSolution.Id, MessageType.Cascading);
                        break;
                    case WarningKeyOnePoleCapacityTns2P2D:
                        GenerateMessage(WarningKeyOnePoleCapacityTns2P2D, SizedComponentId,
                            cbSolution.Id, MessageType.Warning,
                            ElectricalPropertyBuilder.Build(cbSolution.SolutionLabel),
                            ElectricalPropertyBuilder.Build(wishes.Ik1max, Power10Ratio.Milli, MksaUnit.Ampere));
                        break;
                }
            }
        }

        private void GenerateMessage(string key, Guid electricalComponentId, Guid componentSolutionId, MessageType messageType,
            params INotifyingParameter[] parameters)
        {
            var sizingMessage = new SizingMessage(
                                     electricalComponentId, componentSolutionId,
                                     key,
                                     InternationalIecDictionaryAccessor.Instance,
                                     messageType,
                                     parameters);

            ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
        }

        private void GenerateSizingWarning()
        {
            if (listWarningMessageKeys != null && listWarningMessageKeys.Count > 0)
            {
                // Distinct ensures each component-level key produces a single message, even if it
                // was queued many times.
                var distinctWarningKey = listWarningMessageKeys.Distinct();
                foreach (CircuitBreakerSizingMessageKey warningMessageKey in distinctWarningKey)
                {
                    switch (warningMessageKey)
                    {
                        case CircuitBreakerSizingMessageKey.WarningOnFiliationWithMutualizedSource:
                            GenerateMessage("Sizing.CircuitBreaker.Warning.FiliationWithUpstreamMutualizedSource", SizedComponentId, Guid.Empty, MessageType.Cascading);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The check uses Math.Abs, so a database value of 1 or -1 reads as true and any other
        /// value reads as false.
        /// </summary>
        public static Boolean ConvertDbBool(short shortValue)
        {
            if (Math.Abs(shortValue) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Narrows breaker ranges to those whose maximum rating covers isize and whose application
        /// flags allow applicationType, then keeps ranges whose minimum setting lies within isize
        /// plus the margin. If no allowed range is that close, the ranges with the smallest minimum
        /// setting are kept and isCurrentTooWeak is set, so the current can still be handled by the
        /// lowest setting available. When nothing passes the first filter, the empty sequence is
        /// returned and the flag is left unchanged.
        /// </summary>
        private static IEnumerable<DataRow> FilterBreakerRangeOnCurrentAndApplication(IEnumerable<DataRow> lstBreakerRange, double isize, IProtectApplication applicationType, ref bool isCurrentTooWeak)
        {
            var filteredBreakerRange = lstBreakerRange.Where(breakerRange => ((double)breakerRange["BREAKERRANGE_RatingMax"] >= isize)
                                                                          && CircuitBreakerRuntimeDatabase.isApplicationTypeAllowed(breakerRange, applicationType, "ApplicationFlags"));

            if (filteredBreakerRange.Any())
            {
                double margin = CalculateAbsoluteMargingValue(isize, applicationType);
                var filteredWithCourantDimMargin = filteredBreakerRange.Where(breakerRange => (double)breakerRange["BREAKERRANGE_SettingMin"] <= isize + margin);

                if (!filteredWithCourantDimMargin.Any())
                {
                    var minValues = filteredBreakerRange.Select(breakerRange => (double)breakerRange["BREAKERRANGE_SettingMin"]);

                    if (minValues.Any())
                    {
                        double minSettingValue = minValues.Min();
                        // Exact equality is used here because minSettingValue was read from these
                        // same rows, so at least one row always matches.
                        filteredWithCourantDimMargin = filteredBreakerRange.Where(breakerRange => (double)breakerRange["BREAKERRANGE_SettingMin"] == minSettingValue);
                        isCurrentTooWeak = true;
                    }
                }

                filteredBreakerRange = filteredWithCourantDimMargin;
            }

            return filteredBreakerRange;
        }

        private static IEnumerable<DataRow> FilterOnUsage(IEnumerable<DataRow> circuitBreakerDataRow, SwitchgearStandardTypeOf usage)
        {
            return circuitBreakerDataRow.Where(row => IsUsage(row, usage)).ToList();
        }

        private static IEnumerable<DataRow> FilterOnMotorMechanism(IEnumerable<DataRow> circuitBreakerDataRow, bool motorMechanismRequired)
        {
            if (!motorMechanismRequired)
            {
                return circuitBreakerDataRow;
            }
            // This cast assumes BREAKER_MotorMechanism is a non-null bool. A DBNull value would
            // throw.
            return circuitBreakerDataRow.Where(row => (bool)row["BREAKER_MotorMechanism"]);
        }

        private static bool IsUsage(DataRow circuitBreakerDataRow, SwitchgearStandardTypeOf usage)
        {
            var usageFieldName = String.Empty;
            // IEC usage reads the industrial column, and every other standard reads the
            // household-or-analog column.
            if (usage.Equals(SwitchgearStandardTypeOf.IEC))
            {
                usageFieldName = "BREAKER_Industrial";
            }
            else
            {
                usageFieldName = "BREAKER_HouseHoldOrAnalog";
            }
            return (bool)circuitBreakerDataRow[usageFieldName];
        }

        /// <summary>
        /// In the normal case a row must satisfy the larger of the phase and neutral currents. When
        /// the current was flagged too weak, the sizing check is skipped: only the rows with the
        /// smallest breaker rating are kept, and among them only those with the smallest trip-unit
        /// rating. This picks the lowest device rather than rejecting everything.
        /// </summary>
        private static List<DataRow> FilterOnCurrentSizing(IEnumerable<DataRow> breakerList, double isizePhase, double isizeNeutral, bool isWeakCurrent, IProtectApplication applicationType)
        {
            List<DataRow> resultBreakerList;


            if (!isWeakCurrent)
            {
                double idim = Math.Max(isizePhase, isizeNeutral);

                resultBreakerList = breakerList.Where(row => IsCorrespondingToCurrentSizing(row, idim, applicationType)).ToList();

            }
            else
            {
                // Min throws on an empty sequence, so this branch needs breakerList to hold at
                // least one row.
                double minRating = breakerList.Select(row => (double)row["BREAKER_Rating"]).Min();
                resultBreakerList = breakerList.Where(row => (double)row["BREAKER_Rating"] == minRating).ToList();

                if (resultBreakerList.Count > 0)
                {
                    minRating = resultBreakerList.Select(row => (double)row["TU_Rating"]).Min();
                    resultBreakerList = resultBreakerList.Where(row => (double)row["TU_Rating"] == minRating).ToList();
                }
            }

            // An oversized neutral needs its own check in addition to the filter above. For
            // example, phase 40 A with neutral 60 A forces every row through
            // IsCircuitBreakerValidForOversizedCurrent.
            if (isizePhase < isizeNeutral)
            {
                resultBreakerList = resultBreakerList.
                            Where(row => IsCircuitBreakerValidForOversizedCurrent(isizePhase, isizeNeutral, row, applicationType)).ToList();
            }

            return resultBreakerList;
        }

        private static bool IsCircuitBreakerValidForOversizedCurrent(double isizePhase, double isizeNeutral, DataRow dataRow, IProtectApplication applicationType)
        {
            // For trip units whose neutral type flag is ProtectedNP or UnProtectedNP, three
            // conditions must all hold. The phase must be below 63% of the trip-unit rating, and
            // both ratings must strictly exceed the neutral current. For example, TU 100 A gives
            // 63 A, which accepts phase 50 A with neutral 80 A. Other neutral types fall back to
            // the ordinary sizing check on the neutral current.
            if (((int)dataRow["TU_NeutralTypeFlags"]).Equals((int)TripUnitNeutralTypeFlags.ProtectedNP) ||
                                ((int)dataRow["TU_NeutralTypeFlags"]).Equals((int)TripUnitNeutralTypeFlags.UnProtectedNP))
            {
                if (((double)dataRow["TU_Rating"]) * 0.63 > isizePhase
                    && (double)dataRow["TU_Rating"] > isizeNeutral
                    && (double)dataRow["BREAKER_Rating"] > isizeNeutral)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return IsCorrespondingToCurrentSizing(dataRow, isizeNeutral, applicationType);
            }
        }

        private static bool IsCorrespondingToCurrentSizing(DataRow circuitBreakerDataRow, double idim, IProtectApplication applicationType)
        {
            var isImposedFixedTripUnit = IsTripUnitRatingFixed(circuitBreakerDataRow);
            var isValid = false;

            // A fixed trip unit has a rating that equals its minimum setting and keeps thermal
            // protection. Its rating must be at least idim but no higher than the cap that
            // CircuitBreakerRuntimeDatabase allows for idim. Motor starters only need the rating
            // to reach idim. Every other case also needs the minimum setting to be within idim
            // plus the margin, so the setting range can reach the required current.
            if (isImposedFixedTripUnit)
            {
                isValid = ((double)circuitBreakerDataRow["TU_Rating"] >= idim) &&
                            ((double)circuitBreakerDataRow["TU_Rating"]
                                        <= CircuitBreakerRuntimeDatabase.GetMaximumFixedTripUnitRating(idim));
            }
            else if (applicationType == IProtectApplication.MotorStarter)
            {
                isValid = (double)circuitBreakerDataRow["TU_Rating"] >= idim;
            }
            else
            {
                double margin = CalculateAbsoluteMargingValue(idim, applicationType);
                isValid = ((double)circuitBreakerDataRow["TU_SettingMin"] <= idim + margin)
                                            && ((double)circuitBreakerDataRow["TU_Rating"] >= idim);
            }
            return isValid;
        }

        private static bool IsTripUnitRatingFixed(DataRow circuitBreakerDatarow)
        {
            if ((double)circuitBreakerDatarow["TU_Rating"]
                                                    == (double)circuitBreakerDatarow["TU_SettingMin"]
                                                    && !(bool)circuitBreakerDatarow["TU_NoThermalProtection"])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Motor applications get a margin so large that, in practice, the minimum-setting bound
        /// never rejects a row. Other applications get a margin interpolated from idim using the
        /// fixed arguments 16, 100, 100 and 5.
        /// </summary>
        private static double CalculateAbsoluteMargingValue(double idimDisjoncteur, IProtectApplication theApplicationType)
        {
            if (theApplicationType == IProtectApplication.Motor)
            {
                return 999999.99;
            }
            return SizingController.CalculateInterpolatedMarginValue(idimDisjoncteur, 16.0, 100.0, 100.0, 5.0);
        }

        private static IEnumerable<DataRow> FilterOnVoltage(IEnumerable<DataRow> circuitBreakerDataRow, double voltage)
        {
            return circuitBreakerDataRow.Where(row => isOnVoltage(row, voltage));
        }

        private static bool isOnVoltage(DataRow breakerDataRow, double voltage)
        {
            return (int)breakerDataRow["BREAKER_UMax"] >= voltage && (int)breakerDataRow["BREAKER_Umin"] <= voltage;
        }

        /// <summary>
        /// FullNeutral excludes the ProtectedNP and UnProtectedNP neutral types, and HalfNeutral
        /// keeps only FullNF. These filters apply before the pole search. If no row matches the
        /// requested polarities, the alternative list is tried instead and every row it returns is
        /// flagged with a pole-number warning. That means the warned rows are always alternatives,
        /// never exact matches.
        /// </summary>
        private static IEnumerable<DataRow> FilterOnPoleNumber(IEnumerable<DataRow> circuitBreakerDataRow,
            List<PolarityForSizing> polarityList, List<PolarityForSizing> alternativePolarityList,
            NeutralPhaseRatioEnum ratio, out bool isWarningOnPolarityList)
        {
            IEnumerable<DataRow> filteredPoleList = null;
            if (ratio == NeutralPhaseRatioEnum.FullNeutral)
            {
                circuitBreakerDataRow = circuitBreakerDataRow.Where(row => ((int)row["TU_NeutralTypeFlags"] != (int)TripUnitNeutralTypeFlags.ProtectedNP) &&
                            (!((int)row["TU_NeutralTypeFlags"] == (int)TripUnitNeutralTypeFlags.UnProtectedNP)));
            }
            else if (ratio == NeutralPhaseRatioEnum.HalfNeutral)
            {
                circuitBreakerDataRow = circuitBreakerDataRow.Where(row => (int)row["TU_NeutralTypeFlags"] == (int)TripUnitNeutralTypeFlags.FullNF);
            }
            filteredPoleList = SearchCorrespondingPoleNumber(circuitBreakerDataRow, polarityList);

            if (!filteredPoleList.Any())
            {

                isWarningOnPolarityList = true;
                filteredPoleList = SearchCorrespondingPoleNumber(circuitBreakerDataRow, alternativePolarityList);
                foreach (var row in filteredPoleList)
                {
                    // This writes into the shared DataRow, so the flag and count persist for every
                    // later reader of that row. AddWarningKeysToSolution reads them later to
                    // attach WarningKeyPoleNumbers.
                    row["WARNING_ON_NBPOLE"] = true;
                    row["WARNING_COUNT"] = ((int)row["WARNING_COUNT"]) + 1;
                }
            }
            else
            {
                isWarningOnPolarityList = false;
            }

            return filteredPoleList;
        }

        /// <summary>
        /// A row can match several polarities, so Distinct removes the duplicates by reference. A
        /// null polarity list yields an empty result.
        /// </summary>
        private static IEnumerable<DataRow> SearchCorrespondingPoleNumber(IEnumerable<DataRow> circuitBreakerList, List<PolarityForSizing> polarityList)
        {
            var correspondingList = new List<DataRow>();
            if (polarityList != null)
            {
                foreach (PolarityForSizing thePolarityForSizingAllowed in polarityList)
                {
                    correspondingList.AddRange(circuitBreakerList.Where(row => thePolarityForSizingAllowed.
                        Equals(new PolarityForSizing((int)row["BREAKER_InterruptedPoles"]
                                           , (int)row["TU_DetectedPoles"]
                                           , ConvertToNeutralPhaseRatio((int)row["TU_NeutralTypeFlags"])
                                           , false))).ToList());
                }
            }
            correspondingList = correspondingList.Distinct().ToList();
            return correspondingList;
        }

        private static IEnumerable<DataRow> FilterOnLVTransformerCoordination(IEnumerable<DataRow> circuitBreakerList, CircuitBreakerSizingWishes wishes)
        {
            return JoinFilterOnTransformerCoordination(circuitBreakerList, wishes);
        }
        #endregion
    }
}
