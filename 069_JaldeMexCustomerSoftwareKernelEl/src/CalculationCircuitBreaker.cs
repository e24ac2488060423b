using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        public CalculationCircuitBreaker(NetCircuitBreaker myElectricalComponent,
                                         Collection<Guid> exploitationModeCollection,
                                         Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        /// <summary>
        /// These redeclare the base members with the breaker-specific types. When the stored object
        /// is of another type, the as casts give null.
        /// </summary>
        public new CircuitBreakerSizingWishes SizingWishes
        {
            get { return base.SizingWishes as CircuitBreakerSizingWishes; }
            set { base.SizingWishes = value; }
        }

        public new CircuitBreakerSizingController SizingController
        {
            get { return base.SizingController as CircuitBreakerSizingController ; }
            protected set { base.SizingController = value; }
        }
        protected override void FindSolutionList()
        {
            if (SolutionRequired)
            {
                CircuitBreakerSizingResult cbSizingResult = ComponentSizingResult as CircuitBreakerSizingResult;
                if (IsFixedSizing)
                {
                    // A curve that is not locked gets its thermal-part default recalculated before
                    // the adjustable-settings notice and the RCD preference are handled.
                    if (cbSizingResult != null && !cbSizingResult.CurveLocked)
                    {
                        UpdateDefaultCurveSettingForThermalPart(ComponentSizingResult.CurrentSolution as CircuitBreakerSolution);
                    }
                    // A fixed sizing keeps the existing solution and returns early. When no
                    // breaker solution exists, the method falls through and ends without running a
                    // new sizing.
                    if (ComponentSizingResult.CurrentSolution is CircuitBreakerSolution cbSolution)
                    {
                        if (cbSolution.StorageCurve == CurveStorage.MasterSlave)
                        {
                            var message = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                            cbSolution.Id,
                                                            "Sizing.CircuitBreaker.Information.CircuitBreakerHasAdjustableSettings",
                                                            MessagesLocalizer);
                            MessagesNotifier.Instance.Notify(MessageBehavior.Buffer, message);
                        }
                        SetRCDPreference(cbSolution);
                        return;
                    }
                }
                else
                {
                    // A new controller is created for each sizing and stored in SizingController.
                    // The magnetic checks later read their solution from this controller.
                    CircuitBreakerSizingController sizingController = ElectricalEquipmentSizingFactory.Instance.CreateCircuitBreakerSizingController();
                    sizingController.FunctionalBlockName = DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                    sizingController.ComponentName = DesignElectricalNetworkComponent.Name.Value;
                    sizingController.SizingTracking = SizingTracking;
                    SizingController = sizingController;

                    // The contactor result is cleared first, so a choice from an earlier run is
                    // not reused. It is passed on only for a manual or alternate choice.
                    sizingController.ModularContactorDisplayResult = null;
                    var cb = DesignElectricalNetworkComponent as NetCircuitBreaker;
                    if ((cb != null) && (cb.ModularContactorDisplayedResult != null) && (cb.ModularContactorDisplayedResult.IsManualOrAlternateChoice)) 
                    {
                        sizingController.ModularContactorDisplayResult = cb.ModularContactorDisplayedResult;
                    }
                    // Size returns whether the displayed result is a cached solution.
                    DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value = sizingController.Size(SizingWishes,
                                                                                                                    DesignElectricalNetworkComponent.Id,
                                                                                                                    DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                                                                                                                    DesignElectricalNetworkComponent.Name.Value,
                                                                                                                    IsFixedSizing);
                    //If we have the information about number of bypass
                    if (cbSizingResult != null)
                    {
                        // These messages come from the previous sizing result, and the NbR2
                        // warning is copied into the new controller's result.
                        foreach (SizingMessage sizingMessage in cbSizingResult.SizingMessageCollection)
                        {
                            if (sizingMessage.Identifier == "Sizing.CircuitBreaker.Warning.SizingWithNbR2")
                            {
                                //We can have the Nr2 information so we don't have to display from all the circuit breaker that have a sizing with Nbr2.
                                sizingController.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                                CircuitBreakerDisplayResult dr = DesignElectricalNetworkComponent.DisplayedResult as CircuitBreakerDisplayResult;
                                foreach (Guid exploitationcomponentKey in ExploitationComponentCalculationDictionary.Keys)
                                {                                   
                                    // The display result is flagged NbR2-applicable when any
                                    // exploitation mode has at least one bypass. Further matches
                                    // set the same values again.
                                    if (GetNumberOfBypass(exploitationcomponentKey) >= 1 && dr!=null)
                                    {
                                        dr.SizingWithNbR2 = sizingMessage.Text;
                                        dr.Nbr2IsApplicable = true;
                                    }
                                }
                            }
                        }
                    }

                    if (cbSizingResult != null && !cbSizingResult.CurveLocked)
                    {
                        // This uses the newly sized solution while checking the lock on the
                        // previous result.
                        UpdateDefaultCurveSettingForThermalPart(sizingController.ComponentSizingResult.CurrentSolution);
                    }

                    if (sizingController.ComponentSizingResult.CurrentSolution is CircuitBreakerSolution newCbSolution)
                    {
                        if (newCbSolution.StorageCurve == CurveStorage.MasterSlave)
                        {
                            var message = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                            newCbSolution.Id,
                                                            "Sizing.CircuitBreaker.Information.CircuitBreakerHasAdjustableSettings",
                                                            MessagesLocalizer);
                            MessagesNotifier.Instance.Notify(MessageBehavior.Buffer, message);
                        }
                        SetRCDPreference(newCbSolution);
                    }
                }
            }
        }

        /// <summary>
        /// Update the default preferences used in Residual Current Device selection for the solution choosen by the user.
        /// </summary>
        /// <param name="cbSolution">The solution of the circuit breaker</param>
        private void SetRCDPreference(CircuitBreakerSolution cbSolution)
        {
            // The cast assumes the component is a NetCircuitBreaker; any other type throws here.
            if ((DesignElectricalNetworkComponent as NetCircuitBreaker).ElectricalComponent.HasRcd.Value)
            {
                // A preference is added only once per breaker id, so an existing entry, including
                // one chosen earlier, is kept.
                if (!RcdSolutionRepository.Instance.CurrentRcdPreferenceList.ContainsKey(cbSolution.BddBreakerId))
                {
                    // Find returns null when nothing matches, and that null is still stored under
                    // the breaker id.
                    var rcdPreference = RcdSolutionRepository.Instance.RcdPreferenceList.Find(x => x.DeviceRange == cbSolution.IBreakDevice.Range.Value &&
                                                                                              x.DeviceName == cbSolution.IBreakDesignation.Value &&
                                                                                              x.DeviceType == ElectricalEquipmentSizing.Neutral.DeviceType.CB);
                    RcdSolutionRepository.Instance.CurrentRcdPreferenceList.Add(cbSolution.BddBreakerId, rcdPreference);
                }
            }
        }

        /// <summary>
        /// Update the IShort dialed result regarding of the calculation parameter and apply it to the simulated solution.
        /// </summary>
        /// <param name="shortCircuitConnexions">List of connexion with short circuit calculation data. </param>
        /// <param name="verrifyDirectProtection">Define if we have to verrify the direct protection.</param>
        /// <returns>TRUE if the default setting was a correct one or was fixed during update process, FALSE otherwise.</returns>
        public bool UpdateDefaultCurveNonThermalSetting(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions, bool verrifyDirectProtection, Dictionary<Guid, CalculationRcd> upstreamCalculationRcds)
        {
            CircuitBreakerSizingResult cbSizingResult = ComponentSizingResult as CircuitBreakerSizingResult;
            CircuitBreakerSolution cbSolution = GetCircuitBreakerSolution();
            // With no solution or sizing result there is nothing to adjust, so the check counts as
            // passed.
            if (cbSolution == null || cbSizingResult == null) return true;

            return UpdateDefaultCurveNonThermalSetting(cbSolution, shortCircuitConnexions, verrifyDirectProtection, upstreamCalculationRcds, cbSizingResult.CurveLocked, true);
        }

        /// <summary>
        /// Method to retreive Circuit breaker solution
        /// </summary>
        /// <returns>circuit breaker sizing solution</returns>
        private CircuitBreakerSolution GetCircuitBreakerSolution()
        {
            if (SolutionRequired)
            {
                CircuitBreakerSizingResult cbSizingResult = ComponentSizingResult as CircuitBreakerSizingResult;
                if (IsFixedSizing)
                {
                    // A simulated fixed sizing yields no solution here, so callers treat it as
                    // nothing to verify.
                    if (!IsSimulatedSizing && cbSizingResult != null)
                    {
                        return ComponentSizingResult.CurrentSolution as CircuitBreakerSolution;
                    }
                }
                else
                {
                    if (SizingController != null && cbSizingResult != null)
                    {
                        return SizingController.ComponentSizingResult.CurrentSolution;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Method to check whether to accept i>1 vs i2min
        /// </summary>
        /// <param name="shortCircuitConnexions">short circuit connections</param>
        /// <param name="upstreamProtectionComponent">upstream protection component</param>
        /// <returns>True if the circuit breaker protection is satisfied</returns>
        public bool VerifyIsdAgainstIk1Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions, CalculationProtection upstreamProtectionComponent)
        {
            bool verifyImSetting = false;

            CircuitBreakerSizingResult cbSizingResult = ComponentSizingResult as CircuitBreakerSizingResult;
            CircuitBreakerSolution cbSolution = GetCircuitBreakerSolution();
            // With nothing sized there is nothing to verify, so this returns true and no message
            // is raised.
            if (cbSolution == null )return true;
            if (cbSizingResult == null)return true;

            double ifMin = IfMin(shortCircuitConnexions);
            double ik1Min = Ik1Min(shortCircuitConnexions);
            double ik2Min = Ik2Min(shortCircuitConnexions);
            double if2Min = If2Min(shortCircuitConnexions);
            // The earthing arrangement and polarity are taken from the first connexion only, and
            // the dictionary is assumed to be non-empty.
            string sea =shortCircuitConnexions.FirstValue.SystemEarthingArrangement.ToString();

            ShortCircuitImLimit shortCircuitLimit = GetScImSettingLimit(sea,
                                                                        shortCircuitConnexions.FirstValue.Polarity,
                                                                        if2Min,
                                                                        ifMin,
                                                                        ik1Min,
                                                                        ik2Min); 

            // The list can hold a setting above the limit when no setting lies below it. The Where
            // in the unlocked branch filters that setting out, so the loop then tries nothing and
            // the protection stays unsatisfied.
            List<double> possibleMagneticSettings = GetPossibleValueforCircuitBreakerMagneticSetting(cbSolution, false, shortCircuitLimit.ShortCircuitIfToUseForSEA);

            double solutionValue = cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value;

            if (!cbSizingResult.CurveLocked)
            {
                // if the magnetic setting not lock, we look all possible magnetic settings until find one who satisfying the protection
                var possibleMagneticSettingList = possibleMagneticSettings.Where(currentSetting => currentSetting <= shortCircuitLimit.ShortCircuitIfToUseForSEA);

                foreach (var possibleMagneticSetting in possibleMagneticSettingList)
                {
                    // The list runs from the highest setting down. Settings above the current
                    // threshold are skipped, so the threshold is only ever lowered, and the first
                    // setting that passes is the highest one that satisfies the rule.
                    if (solutionValue < possibleMagneticSetting) continue;

                    cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value = possibleMagneticSetting;
                    // The fragment parameters are refreshed before the normative check, so the
                    // check sees the trial threshold rather than the previous one.
                    cbSolution.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);
                    // The check succeeds only when the Satisfied flag is set in the returned
                    // flags. Other flags may be set alongside it.
                    verifyImSetting = (VerifyNormativeRuleRegardingImSetting(cbSolution, shortCircuitLimit, true) & NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied)
                                      == NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied;                    
                    if (verifyImSetting) break; // we have found a solution so we quit the loop
                }
            }
            else
            {
                // if the magnetic setting is lock, we only check the actual value to determine is the protection is satisfied 
                if (solutionValue <= shortCircuitLimit.ShortCircuitIfToUseForSEA)
                {
                    verifyImSetting = (VerifyNormativeRuleRegardingImSetting(cbSolution, shortCircuitLimit, true) & NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied)
                                      == NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied;  
                }
            }

            // if we didn't found a solution, we check with the RCD's upstream Id2max
            if (!verifyImSetting &&
                ((NetCircuitBreaker)upstreamProtectionComponent.DesignElectricalNetworkComponent).ElectricalComponent.HasRcd.Value &&
                ((NetCircuitBreaker)upstreamProtectionComponent.DesignElectricalNetworkComponent).RcdSizingResult.CurrentSolution.SensitivitiesInsideBound.Max() < shortCircuitLimit.ShortCircuitIfToUseForSEA)
            {
                verifyImSetting = true;
            }

            // if we found no solution we inform the user
            if (!verifyImSetting)
            {
                var messageIImMin = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                      cbSolution.Id,
                                                      "Sizing.CircuitBreaker.Error.ProtectionNotSatisfied",
                                                      MessagesLocalizer,
                                                      DesignElectricalNetworkComponent.Name,
                                                      ElectricalPropertyBuilder.Build(shortCircuitLimit.ShortCircuitIfToUseForSEA, Power10Ratio.None, MksaUnit.Ampere));
                MessagesNotifier.Instance.Notify(MessageBehavior.Buffer, messageIImMin);
                // When no setting passes, the magnetic setting goes back to its initial values, so
                // a trial value written in the loop does not stay on the solution.
                cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.SetInitialSettingValues();
            }
            return verifyImSetting;
        }

        /// <summary>
        /// Gets the possible value for circuit breaker magnetic setting.
        /// </summary>
        /// <param name="circuitBreakerSolution">The circuit breaker solution.</param>
        /// <param name="isCurveFixed">if set to <c>true</c> [is curve fixed].</param>
        /// <param name="shortCktValueToCompare">The short CKT value to compare.</param>
        /// <returns>List or Possible magnetic settings</returns>
        private static List<double> GetPossibleValueforCircuitBreakerMagneticSetting(
            CircuitBreakerSolution circuitBreakerSolution, 
            bool isCurveFixed, 
            double shortCktValueToCompare)
        {
            var result = new List<double>();
            if (circuitBreakerSolution == null) return result;
            if (circuitBreakerSolution.ANSI5051TrippingCurves.Any() && (circuitBreakerSolution.ANSI5051TrippingCurves[0] != null))
            {
                //Check if curve is fixed
                if (!isCurveFixed && circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.IsApplicable)
                {
                    // Get the possible value for magnetic settings
                    foreach (var magneticSetting in circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Keys)
                    {
                        if (magneticSetting > shortCktValueToCompare) break;
                        // Each accepted key is inserted at the front, so the list comes out
                        // largest first. The loop stops at the first key above the limit, which
                        // assumes the keys run in ascending order. For example, keys 400, 800,
                        // 1600 with a limit of 1000 give [800, 400].
                        result.Insert(0, magneticSetting);
                    }
                    //This case happens when no magnetic setting is below the value to compare
                    //In this case return smallest magnetic setting
                    if(result.Count == 0)
                    {
                        // This is the fallback when every setting is above the limit. The smallest
                        // setting found by a full scan is returned as the only candidate, and an
                        // empty key set leaves the list empty.
                        double? smallestMagneticSetting = null;
                        foreach (var magneticSetting in circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Keys)
                        {
                            if ((smallestMagneticSetting == null) || (smallestMagneticSetting.Value  > magneticSetting))
                            {
                                smallestMagneticSetting = magneticSetting;
                            }
                        }
                        if (smallestMagneticSetting != null)
                        {
                            result.Insert(0, smallestMagneticSetting.Value);
                        }
                    }
                }
            }
            return result;
        }
    }
}
