using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
		/// <summary>
		/// Checks every energised fuse-switch unit for breaking time under short circuit, fills in
		/// its fusion times and protected cable length, and refreshes its displayed results.
		/// Returns false if at least one unit that is not an incomer fails the breaking-time check.
		/// Returns true when every unit passes, or when no unit is checked at all.
		/// </summary>
		private bool CalculateFusingTimeForShortCircuit()
        {
            bool testDirectProtectionRegardingBreakingTimeResult = true;
			
            foreach (CalculationComponent calculationComponent in this.networkComponentCalculationDictionary.Values)
            {
                CalculationFuseCombinationUnit calculationFuseCombinationUnit = calculationComponent as CalculationFuseCombinationUnit;
                if (calculationFuseCombinationUnit != null && calculationFuseCombinationUnit.ConnectedToPowerSource)
                {
                    IIdentifiableDictionary<CalculationConnexion> ik1minIk2minIfConnectionDictionaryForFuse = getIk1minIk2minIfConnectionDictionaryForFuse(calculationFuseCombinationUnit);
                    // The short-circuit limits computed here feed the fusion times, the
                    // breaking-time check, the error message and the cable-length calculation, so
                    // this call must come before all of them.
                    ShortCircuitImLimit shortCircuitParameters = calculationFuseCombinationUnit.UpdateDefaultCurveNonThermalSetting(ik1minIk2minIfConnectionDictionaryForFuse, true);

                    FuseCombinationUnitSolution calculationFuseCombinationUnitSolution = calculationFuseCombinationUnit.DesignElectricalNetworkComponent.CurrentSolution as FuseCombinationUnitSolution;
                    if (calculationFuseCombinationUnitSolution != null)
                    {
                        if (calculationFuseCombinationUnitSolution.ANSI5051TrippingCurves.Count > 0 && Functionnalities.TestDirectProtectionRegardingBreakingTime)
                        {
                            // Only the first tripping curve is used to get the fusion time at the
                            // fault current used for the earthing-arrangement check.
                            calculationFuseCombinationUnitSolution.FuseFusionIef = calculationFuseCombinationUnitSolution.ANSI5051TrippingCurves.First().FuseTimeForShortCircuit(shortCircuitParameters.ShortCircuitIfToUseForSEA);
                            #region Calcul du  BreakingTime

                            DirectProtectionRegardingBreakingTime directProtectionRegardingBreakingTime = CalculationProtection.GetDirectProtectionStateRegardingBreakingTime(
                                calculationFuseCombinationUnit.DesignElectricalNetworkComponent,
                                calculationFuseCombinationUnitSolution,
                                shortCircuitParameters);

							// When the fuse alone is too slow, upstream residual-current devices
							// may still give the required breaking time.
                            isBreakingTimeOkWithNormativeTimeWithUpstreamRcdProtection(ref directProtectionRegardingBreakingTime, calculationFuseCombinationUnit.DesignElectricalNetworkComponent, shortCircuitParameters);

                            bool resultDirectProtectionRegardingBreakingTime = true;
                            resultDirectProtectionRegardingBreakingTime = resultDirectProtectionRegardingBreakingTime && directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime;
							
                            if (!resultDirectProtectionRegardingBreakingTime)
                            {
                                LocalizedMessage message;
                                // On an incomer a failure only raises a warning and is reset to
                                // passed, so it does not fail the overall result.
                                if (calculationFuseCombinationUnit.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                                {
                                    message = new SizingMessage(calculationFuseCombinationUnit.DesignElectricalNetworkComponent.Id,
                                    calculationFuseCombinationUnitSolution.Id,
                                    "Sizing.CircuitBreaker.Warning.IncomerShouldBeClass2",
                                    ElectricalNetworkCalculationResources.Instance.Dictionary);
                                    resultDirectProtectionRegardingBreakingTime = true;
                                }
                                else
                                {
                                    message = new SizingMessage(calculationFuseCombinationUnit.DesignElectricalNetworkComponent.Id,
                                        calculationFuseCombinationUnitSolution.Id,
                                        "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfied",
                                        ElectricalNetworkCalculationResources.Instance.Dictionary,
                                        new INotifyingParameter[] { 
											ElectricalPropertyBuilder.Build(directProtectionRegardingBreakingTime.BreakingTime, Power10Ratio.Unit, MksaUnit.Second),
											ElectricalPropertyBuilder.Build(shortCircuitParameters.ShortCircuitIfToUseForSEA, Power10Ratio.Unit, MksaUnit.Ampere),
											ElectricalPropertyBuilder.Build(directProtectionRegardingBreakingTime.BreakTimeMax, Power10Ratio.Unit, MksaUnit.Second)});

                                    // Flags the component so its displayed results show the
                                    // calculation error.
                                    calculationFuseCombinationUnit.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                                }
                                MessagesNotifier.Instance.Notify(MessageBehavior.DisplayAndLog,
                                   message);
                            }
                            // A single failure anywhere makes the whole method return false.
                            testDirectProtectionRegardingBreakingTimeResult = testDirectProtectionRegardingBreakingTimeResult && resultDirectProtectionRegardingBreakingTime;

                            #endregion
                            // The Ikmin fusion time is computed only when curves exist and the
                            // check is enabled. Otherwise the value shown below is whatever the
                            // solution already held.
                            calculationFuseCombinationUnitSolution.FuseFusionIkmin = calculationFuseCombinationUnitSolution.ANSI5051TrippingCurves.First().FuseTimeForShortCircuit(shortCircuitParameters.ShortCircuitImSettingLimit);
                        }

                        if (calculationFuseCombinationUnit.SizingWishes != null)
                        {
                            // The protected cable length is computed only for TN-C and TN-S
                            // systems, and only when fault connections were found for this fuse.
                            if (calculationFuseCombinationUnit.SizingWishes.Sea == SystemEarthingArrangementEnumeration.TNC || calculationFuseCombinationUnit.SizingWishes.Sea == SystemEarthingArrangementEnumeration.TNS)
                            {
                                if (ik1minIk2minIfConnectionDictionaryForFuse != null)
                                {
                                    calculationFuseCombinationUnit.CalculateProtectedwiringMaximumLengthInTnsOrTnc(ik1minIk2minIfConnectionDictionaryForFuse, shortCircuitParameters, false);
                                }
                            }
                        }

                        FuseCombinationUnitDisplayResult fuseCombinationUnitDisplayResult = calculationFuseCombinationUnit.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult;
                        if (fuseCombinationUnitDisplayResult != null)
                        {
                            fuseCombinationUnitDisplayResult.FuseFusionTimeIf.Value = calculationFuseCombinationUnitSolution.FuseFusionIef;
                            fuseCombinationUnitDisplayResult.FuseFusionTimeIkmin.Value = calculationFuseCombinationUnitSolution.FuseFusionIkmin;

                            // Runs after the fusion times are set, so the sizing display picks up
                            // the new values.
                            calculationFuseCombinationUnit.DesignElectricalNetworkComponent.SizingResult.UpdateDisplayedValue(
                                calculationFuseCombinationUnit.DesignElectricalNetworkComponent.DisplayedResult,
                                calculationFuseCombinationUnit.DesignElectricalNetworkComponent.ElectricalComponent,
                                calculationFuseCombinationUnit.DesignElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(),
                                calculationFuseCombinationUnit.DesignElectricalNetworkComponent.PhaseConnection);
                        }
                    }
                }
            }
            return testDirectProtectionRegardingBreakingTimeResult;
        }

        /// <summary>
        /// When the protection alone is too slow, upstream residual-current devices may still give
        /// the required breaking time: walks the RCD chain protecting the component and adjusts
        /// the breaking time (and the RCD sensitivity, when short-circuit limits are given).
        /// Returns whether the breaking time is then within the normative time.
        /// </summary>
        public bool isBreakingTimeOkWithNormativeTimeWithUpstreamRcdProtection(ref DirectProtectionRegardingBreakingTime directProtectionRegardingBreakingTime, ElectricalNetworkComponent electricalNetworkComponent,
                                                                               ShortCircuitImLimit shortCircuitParameters = null)
        {
            CalculationComponent calculationComponent = this.GetNotSourceComponentCalculation(electricalNetworkComponent);
            if (directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime || calculationComponent == null)
            {
                return directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime;
            }
            Dictionary<Guid, CalculationRcd> exploitationModeIdToProtectingRcdDictionnary = new Dictionary<Guid, CalculationRcd>();
            foreach (Guid exploitationModeId in exploitationModeCollectionProperty)
            {
                // Every exploitation mode in the collection must have an entry in this
                // component's dictionary, or the indexer throws.
                exploitationModeIdToProtectingRcdDictionnary.Add(
                    exploitationModeId,
                    calculationComponent.ExploitationComponentCalculationDictionary[exploitationModeId].ProtectingRcd);
            }

            Guid mainExploitationModeId = calculationComponent.DesignElectricalNetworkComponent.OwnerElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;

            CalculationRcd firstCalculationRcd = null;
            // RCD credit is given only when every exploitation mode has a
            // protecting RCD. If any mode has none, the search stops with null
            // and the protection is judged on its own. When all modes have one, the
            // RCD kept is the one from the last mode enumerated.
            foreach (CalculationRcd tmpCalculationRcd in exploitationModeIdToProtectingRcdDictionnary.Values)
            {
                if (tmpCalculationRcd == null)
                {
                    firstCalculationRcd = null;
                    break;
                }
                else
                {
                    firstCalculationRcd = tmpCalculationRcd;
                }
            }

            CalculationRcd calculationRcd = firstCalculationRcd;
            // Walks up from that RCD through every upstream RCD, so any device
            // in the chain can bring the breaking time within the limit.
            while (calculationRcd != null)
            {
                // One RCD in the chain that trips within the allowed maximum
                // is enough to mark the check as passed. Later RCDs never set
                // it back to false.
                if (directProtectionRegardingBreakingTime.BreakTimeMax >= calculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.BreakTime.Value)
                {
                    directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime = true;
                }
                // Keeps the shortest breaking time found along the chain. The
                // sensitivity recorded is the one belonging to that fastest
                // RCD. For example, with a fuse at 0.8 s and RCDs at 0.3 s and
                // then 0.1 s, the final time is 0.1 s and the sensitivity
                // comes from the second RCD.
                if (directProtectionRegardingBreakingTime.BreakingTime > calculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.BreakTime.Value)
                {
                    directProtectionRegardingBreakingTime.BreakingTime = calculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.BreakTime.Value;
                    if (shortCircuitParameters != null)
                    {
                        shortCircuitParameters.MinimumAdmissibleShortCircuitLimitForBreakingTimeRcd = calculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.Sensivity.Value;
                    }
                }
                // This is written on every pass, always on the component
                // owning the starting RCD and only for the main exploitation
                // mode. It therefore ends up holding the shortest time found
                // over the whole chain.
                firstCalculationRcd.OwnerCalculationComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[mainExploitationModeId].BreakingTimeDDR.Value = directProtectionRegardingBreakingTime.BreakingTime;

                calculationRcd = calculationRcd.UpstreamCalculationRcd;
            }
            return directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime;
        }
    }
}
