using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        /// <summary>
        /// Override the base method.
        /// Checks if the manually chosen circuit breaker solution fits the sizing wishes of the design network component.
        /// </summary>
        /// <returns>True if no error was found.</returns>
        public override bool CheckFixedSolution()
        {
            // Starts true and only ever goes false. Warnings added further down (switchboard,
            // busbar trunking, UPS, surge arrester, shared-source filiation) do not clear it, so
            // the caller sees true when the only messages are warnings.
            bool toReturn = true;

            // theSolution is dereferenced without a null test at the standard check below, so this
            // method relies on the current solution being a CircuitBreakerSolution by the time it
            // is called.
            CircuitBreakerSolution theSolution = ComponentSizingResult.CurrentSolution as CircuitBreakerSolution;

            CircuitBreakerSizingWishes theWishes = SizingWishes;
            Double currentForSetting;

            // The chosen reference's standard (IEC or domestic) must match the standard of the
            // breaker placed in the design. On a mismatch the message names the other market, and
            // the refresh below is skipped.
            if ( theSolution.IBreakDevice.CircuitBreakerComponent.StandardTypeOf.Value != (DesignElectricalNetworkComponent.ElectricalComponent as CircuitBreaker).StandardTypeOf.Value)
            {
                // The design component is IEC (industrial), so the picked reference belongs to the
                // domestic standard. The "ForHouse" message says the reference only fits the
                // domestic market.
                if ( (DesignElectricalNetworkComponent.ElectricalComponent as CircuitBreaker).StandardTypeOf.Value == SwitchgearStandardTypeOf.IEC.ToString())
                {
                    SizingMessage theError = new SizingMessage(
                    DesignElectricalNetworkComponent.Id,
                    theSolution.Id,
                    "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionForHouse",
                    MessagesLocalizer,
                    DesignElectricalNetworkComponent.Name);

                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                    toReturn = false;
                }                
                else
                {                
                    // The design component is not IEC, so the picked reference is industrial and
                    // does not fit.
                    SizingMessage theError = new SizingMessage(
                    DesignElectricalNetworkComponent.Id,
                    theSolution.Id,
                    "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionForIndustrial",
                    MessagesLocalizer,
                    DesignElectricalNetworkComponent.Name);

                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                    toReturn = false;
                }
            }

            // Stored data is refreshed only when the standards matched. On a mismatch, Icu, Icn
            // and OnePoleIcu keep whatever values the solution already held, and the checks below
            // use those old values.
            if (theSolution != null && toReturn)
            {
                theSolution.IBreakDevice.CircuitBreakerComponent.StandardTypeOf.Value = theWishes.Usage.ToString();
                theSolution.StandardTypeOf = theWishes.Usage;
                
                // Icu and Icn depend on the network voltage. Each is read again for the wished
                // voltage, since a reference carries a different breaking capacity at each
                // voltage. Later checks read Icu, so this must run before them.
                theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value = ManualChoiceSwitchgearRuntimeDatabase.GetCircuitBreakerIndustrialBreakingCapacity(theSolution.BddBreakerId, (Int32)theWishes.Voltage);
                theSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value = ManualChoiceSwitchgearRuntimeDatabase.GetCircuitBreakerDomesticBreakingCapacity(theSolution.BddBreakerId, (Int32)theWishes.Voltage);

                // Outside IT, a single pole breaks a phase-to-neutral fault, so the one-pole
                // capacity is looked up at phase-to-neutral voltage. For example, 400 V / √3 ≈
                // 230.9 V.
                if (theWishes.Sea != SystemEarthingArrangementEnumeration.IT)
                {
                    theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value = ManualChoiceCableRuntimeDatabase.GetCircuitBreakerOnePoleBreakingCapacity(Convert.ToString(theSolution.BddBreakerId), (Int32)theWishes.Voltage / Math.Sqrt(3));
                }
                else
                {
                    // In IT a single pole can see a double fault at full phase-to-phase voltage,
                    // so the line voltage is used unchanged.
                    theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value = ManualChoiceCableRuntimeDatabase.GetCircuitBreakerOnePoleBreakingCapacity(Convert.ToString(theSolution.BddBreakerId), Convert.ToDouble((Int32)theWishes.Voltage));
                }

                theSolution.ISizePhase = theWishes.ISizePhase;
            }

            // With FourP3DOverload, the neutral is counted when choosing the current the setting
            // must reach. That choice depends on the solution's neutral ratio, not only on the
            // wishes.
            currentForSetting = theWishes.GetCurrentForSetting(theSolution.NeutralPhaseRatio == NeutralPhaseRatioEnum.FourP3DOverload);

            // The comparison uses Ir or Ilr, depending on whether the trip unit is adjustable. The
            // message reports the required current in amperes.
            if (ReadIrOrIlrAccordingToCBSettability(theSolution) < currentForSetting)
            {
                // Rated current of chosen reference is lower than the needed current
                // => error
                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionRating",
                                                           MessagesLocalizer,
                                                           DesignElectricalNetworkComponent.Name,
                                                           ElectricalPropertyBuilder.Build(currentForSetting, Power10Ratio.Unit, MksaUnit.Ampere));
                ComponentSizingResult.SizingMessageCollection.Add(theError);
                toReturn = false;
            }


            // The bounds are inclusive. A voltage exactly equal to VoltageMin or VoltageMax is
            // accepted.
            if (theWishes.Voltage < theSolution.IBreakDevice.VoltageMin || theWishes.Voltage > theSolution.IBreakDevice.VoltageMax)
            {
                // Voltage is outside the range of the chosen reference
                // => error
                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionVoltageRange",
                                                           MessagesLocalizer,
                                                           DesignElectricalNetworkComponent.Name,
                                                           ElectricalPropertyBuilder.Build(theWishes.Voltage, Power10Ratio.Unit, MksaUnit.Volt));
                ComponentSizingResult.SizingMessageCollection.Add(theError);
                toReturn = false;
            }

            Boolean matching = false;

            // A reference is accepted if its detected poles, interrupted poles and neutral ratio
            // all match one entry of the main list, or failing that one entry of the alternative
            // list.
            foreach (PolarityForSizing polarity in theWishes.PolarityList)
            {
                if (theSolution.IProtectDevice.TripUnitComponent.DetectedPoles.Value == polarity.Pole.DetectedPoles &&
                   theSolution.IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value == polarity.Pole.InterruptedPoles &&
                   theSolution.NeutralPhaseRatio == polarity.Pole.NeutralPhaseCsaRatio)
                {
                    matching = true;
                    break;
                }
            }
            if (!matching)
            {
                foreach (PolarityForSizing polarity in theWishes.PolarityListAlternative)
                {
                    if (theSolution.IProtectDevice.TripUnitComponent.DetectedPoles.Value == polarity.Pole.DetectedPoles &&
                      theSolution.IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value == polarity.Pole.InterruptedPoles &&
                      theSolution.NeutralPhaseRatio == polarity.Pole.NeutralPhaseCsaRatio)
                    {
                        matching = true;
                        break;
                    }

                }
            }

            if (!matching)
            {
                // Poles of chosen reference do not match the needed poles
                // => error
                string detectedPolesString = "";
                string separator = "";

                // Builds the list of accepted polarities for the message as "ratio{pole}" items
                // joined by commas. Alternative entries already in the text are not added again.
                foreach (PolarityForSizing polarity in theWishes.PolarityList)
                {

                    detectedPolesString = detectedPolesString + separator + polarity.Pole.NeutralPhaseCsaRatio.ToString() + "{" + polarity.Pole.ToString() + "}";
                    separator = ",";
                }

                foreach (PolarityForSizing polarity in theWishes.PolarityListAlternative)
                {
                    String conca = separator + polarity.Pole.NeutralPhaseCsaRatio.ToString() + "{" + polarity.Pole.ToString() + "}";
                    // The containment test includes the leading separator. For this reason the
                    // first alternative item after an empty main list is compared without a comma.
                    if (!detectedPolesString.Contains(conca))
                    {
                        detectedPolesString = detectedPolesString + conca;
                        separator = ",";
                    }
                }

                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionPoles",
                                                           MessagesLocalizer,
                                                           DesignElectricalNetworkComponent.Name,
                                                           ElectricalPropertyBuilder.Build(detectedPolesString));
                ComponentSizingResult.SizingMessageCollection.Add(theError);
                toReturn = false;
            }

            // Modular contactor protection is never rejected here. It is checked on its own
            // through the contactor tables further down. The cast relies on both enumerations
            // sharing the same integer values.
            if (!theSolution.IProtectDevice.TripUnitComponent.Applications.HasValue((IProtectApplication)(Int32)theWishes.ApplicationType) && (Int32)theWishes.ApplicationType != (Int32)IProtectApplication.ModularContactorProtection)
            {
                // Application is not supported by the chosen reference
                // => error
                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionApplication",
                                                           MessagesLocalizer,
                                                           DesignElectricalNetworkComponent.Name,
                                                           ElectricalPropertyBuilder.Build(theWishes.ApplicationType));
                ComponentSizingResult.SizingMessageCollection.Add(theError);
                toReturn = false;
            }



            // Filiation means cascading: an upstream device raises this breaker's breaking
            // capacity. When filiation succeeds, the plain breaking-capacity checks below are
            // skipped.
            Boolean isFiliationCoordinationOk = false;

            // Check filiation coordination
            if (theWishes.IsFiliation)
            {
                // Without an upstream list no cascading can be checked, so the plain
                // breaking-capacity checks below run.
                isFiliationCoordinationOk = theWishes.UpstreamProtectionSolutionList != null;

                if (theWishes.UpstreamProtectionSolutionList != null)
                {
                    // Walks back from each input terminal of this component to the block feeding
                    // it, then to that block's own inputs. Only a source two blocks upstream is
                    // inspected.
                    foreach (Terminal myTerminal in DesignElectricalNetworkComponent.AllTerminals.Values.Select(x => x).Where(y => y.Type == TerminalType.Input))
                    {
                        if (myTerminal.ConnectedConnection != null)
                        {
                            // Case Source upstream  
                            foreach (Terminal terminal in myTerminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock.AllTerminals.Values.Select(x => x).Where(y => y.Type == TerminalType.Input))
                            {
                                if (terminal.ConnectedConnection != null && terminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock is SourceBlock)
                                {
                                    // When more than one functional block is synchronised on the
                                    // source, the source is shared. Cascading tables do not cover
                                    // that case, so filiation is dropped with a warning.
                                    if ((terminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock as SourceBlock).ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                    {
                                        // Upstream source is shared
                                        // => warning
                                        SizingMessage theWarning = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                                     theSolution.Id,
                                                                                     "CRTL.CheckCircuitBreakerSolution.Warning.FiliationWithUpstreamMutualizedSource",
                                                                                     MessagesLocalizer,
                                                                                     DesignElectricalNetworkComponent.Name);
                                        ComponentSizingResult.SizingMessageCollection.Add(theWarning);
                                        isFiliationCoordinationOk = false;
                                    }
                                }
                            }
                        }
                    }
                }



            }

            // Check if it can be supported by the upstream CBs
            theSolution.IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value = 0;

            // isFiliationCoordinationOk is true only when filiation is wished and
            // UpstreamProtectionSolutionList is set, so otherwise the && stops Count from being
            // read.
            if (isFiliationCoordinationOk && theWishes.UpstreamProtectionSolutionList.Count > 0)
            {

                Nullable<Double> theIcuEnhanced = new Nullable<Double>();
                int index = 0;
                // Tries the upstream devices in list order and stops at the first one whose
                // enhanced capacity reaches Ikmax. If none reaches it, theIcuEnhanced holds the
                // last value looked up, which may be null.
                while ((!theIcuEnhanced.HasValue || theIcuEnhanced.Value < theWishes.Ikmax) && index < theWishes.UpstreamProtectionSolutionList.Count)
                {

                    ProtectionSolutionForFiliation aSolution = theWishes.UpstreamProtectionSolutionList[index];
                    FuseCombinationUnitSolution theFCUSolution = aSolution.SolutionSwitchgear as FuseCombinationUnitSolution;

                    // The upstream device is a circuit breaker when it is not a fuse combination
                    // unit, and the cascading table for breakers is used. Fuses have their own
                    // table, keyed by fuse type.
                    if (theFCUSolution == null)
                    {
                        // The polarity is compared through ToString because the two enumerations
                        // differ. For a FourP3D device outside TN, the table is read at the
                        // device's rated voltage Vr rather than the network voltage.
                        if (theWishes.SwitchgearItem.Polarity.ToString() == PolarityEnumeration.FourP3D.ToString())
                        {
                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamCB(theWishes.SwitchgearItem.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.Tn ?
                                theWishes.Voltage : theWishes.SwitchgearItem.Vr.Value, aSolution.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                aSolution.SolutionSwitchgear.IProtectRating.Value, theSolution.IBreakDevice.Designation.Value,
                                theSolution.IProtectRating.Value, theWishes.IsDDRAssociation, theWishes.IsHeader);
                        }
                        else
                        {

                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamCB(theWishes.Voltage, aSolution.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                aSolution.SolutionSwitchgear.IProtectRating.Value, theSolution.IBreakDevice.Designation.Value,
                                theSolution.IProtectRating.Value, theWishes.IsDDRAssociation, theWishes.IsHeader);

                        }
                    }
                    else
                    {
                        if (theWishes.SwitchgearItem.Polarity.ToString() == PolarityEnumeration.FourP3D.ToString())
                        {
                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamFuse(theWishes.SwitchgearItem.Vr.Value,
                                theFCUSolution.FuseType.ToString(),
                                                aSolution.SolutionSwitchgear.IProtectRating.Value,
                                                theSolution.IBreakDevice.Designation.Value,
                                                theSolution.IProtectRating.Value);
                        }
                        else
                        {
                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamFuse(theWishes.Voltage,
                                theFCUSolution.FuseType.ToString(),
                                                aSolution.SolutionSwitchgear.IProtectRating.Value,
                                                theSolution.IBreakDevice.Designation.Value,
                                                theSolution.IProtectRating.Value);
                        }
                    }
                    index++;
                }

                if (theIcuEnhanced.HasValue)
                {
                    theSolution.IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value = theIcuEnhanced.Value;
                }

                if (!theIcuEnhanced.HasValue || theIcuEnhanced.Value < theWishes.Ikmax)
                {
                    isFiliationCoordinationOk = false;

                    // Only under the French NFC regulation, a double cascade with the two nearest
                    // upstream devices is tried when single cascading failed. Index 0 is taken as
                    // the lower device and index 1 as the upper.
                    if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc" && theWishes.UpstreamProtectionSolutionList.Count > 1)
                    {
                        ProtectionSolutionForFiliation upper = theWishes.UpstreamProtectionSolutionList[1];
                        ProtectionSolutionForFiliation lower = theWishes.UpstreamProtectionSolutionList[0];

                        if (theWishes.SwitchgearItem.Polarity.ToString() == PolarityEnumeration.FourP3D.ToString())
                        {
                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithTwoUpstreamCB(theWishes.SwitchgearItem.Vr.Value, upper.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                                    upper.SolutionSwitchgear.IProtectRating.Value, lower.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                                    lower.SolutionSwitchgear.IProtectRating.Value, theSolution.IBreakDevice.Designation.Value,
                                                    theSolution.IProtectRating.Value);
                        }
                        else
                        {
                            theIcuEnhanced = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithTwoUpstreamCB(theWishes.Voltage, upper.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                                    upper.SolutionSwitchgear.IProtectRating.Value, lower.SolutionSwitchgear.IBreakDevice.Designation.Value,
                                                    lower.SolutionSwitchgear.IProtectRating.Value, theSolution.IBreakDevice.Designation.Value,
                                                    theSolution.IProtectRating.Value);

                        }
                        // Filiation becomes valid again, and the enhanced value is stored, only
                        // when the two-device cascade reaches Ikmax.
                        if (theIcuEnhanced.HasValue && theIcuEnhanced.Value >= theWishes.Ikmax)
                        {
                            isFiliationCoordinationOk = true;
                            theSolution.IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value = theIcuEnhanced.Value;
                        }

                    }

                }

                // No table entry exists for any upstream pairing. The user gets a warning, and the
                // plain breaking-capacity checks below still run.
                if (!theIcuEnhanced.HasValue)
                {
                    // Return warning - coordination not checked because upstream CB is unknown
                    SizingMessage theWarning = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                 theSolution.Id,
                                                                 "CRTL.CheckCircuitBreakerSolution.Warning.Filiation",
                                                                 MessagesLocalizer,
                                                                 MessageType.Warning,
                                                                 DesignElectricalNetworkComponent.Name);
                    ComponentSizingResult.SizingMessageCollection.Add(theWarning);
                }


            }

            // Without valid cascading, the breaker's own Icu must cover the prospective fault for
            // the circuit's polarity. Three-phase uses Ik3max, two-phase uses Ik2max, and
            // single-phase uses Ik1max.
            if (!isFiliationCoordinationOk)
            {
                // Check currents coordination
                if (theWishes.Polarity.ToString() == "ThreePhasesNeutral" || theWishes.Polarity.ToString() == "ThreePhases")
                {
                    // A NaN Icu, meaning no capacity is known at this voltage, always fails. An
                    // Icu of 0 or less is never reported. Because && binds tighter than ||, this
                    // reads as NaN || (positive && below the need).
                    if (Double.IsNaN(theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value) ||
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value > 0 &&
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value < theWishes.Ik3max
                        )
                    {

                        string label = "Ik3Max";
                        // Breakings capacity are lower than needed
                        // => error
                        SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                   theSolution.Id,
                                                                   "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIk3Max",
                                                                   MessagesLocalizer,
                                                                   DesignElectricalNetworkComponent.Name,
                                                                   ElectricalPropertyBuilder.Build(theWishes.Ik3max, Power10Ratio.Kilo, MksaUnit.Ampere),
                                                                   ElectricalPropertyBuilder.Build(label));
                        ComponentSizingResult.SizingMessageCollection.Add(theError);
                        toReturn = false;
                    }
                }

                else if (theWishes.Polarity.ToString() == "TwoPhases")
                {
                    if (Double.IsNaN(theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value) ||
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value > 0 &&
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value < theWishes.Ik2max
                        )
                    {
                        // Breakings capacity are lower than needed
                        // => error
                        SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                   theSolution.Id,
                                                                    "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIk2Max",
                                                                   MessagesLocalizer,
                                                                   DesignElectricalNetworkComponent.Name,
                                                                   ElectricalPropertyBuilder.Build(theWishes.Ik2max, Power10Ratio.Kilo, MksaUnit.Ampere));
                        ComponentSizingResult.SizingMessageCollection.Add(theError);
                        toReturn = false;
                    }
                }
                else if (theWishes.Polarity.ToString() == "OnePhase" || theWishes.Polarity.ToString() == "OnePhaseNeutral")
                {
                    if (Double.IsNaN(theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value) ||
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value > 0 &&
                        theSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value < theWishes.Ik1max
                        )
                    {
                        // Breakings capacity are lower than needed
                        // => error
                        SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                   theSolution.Id,
                                                                   "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIk1Max",
                                                                   MessagesLocalizer,
                                                                   DesignElectricalNetworkComponent.Name,
                                                                   ElectricalPropertyBuilder.Build(theWishes.Ik1max, Power10Ratio.Kilo, MksaUnit.Ampere));
                        ComponentSizingResult.SizingMessageCollection.Add(theError);
                        toReturn = false;
                    }
                }
            }

            //To check IEF Max regarding the one pole breaking capacity
            String iefmaxString = "IefMax";
            // In IT, the one-pole capacity is checked against a share of Ik3max instead of Iefmax.
            // This applies only to three-phase circuits rated 100 A or less.
            if (theWishes.SwitchgearItem.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
            {

                if (theWishes.Polarity.ToString() == "ThreePhasesNeutral" || theWishes.Polarity.ToString() == "ThreePhases")
                {
                    if (theWishes.ISize <= 100)
                    {
                        // Ik3max is in kA. Up to 10 kA, one pole must break 15 % of it. For
                        // example, Ik3max 8 kA needs a one-pole capacity of at least 1.2 kA.
                        if (theWishes.Ik3max > 0 && theWishes.Ik3max <= 10 && theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value > 0 && theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value < theWishes.Ik3max*0.15)
                        {
                            SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                       theSolution.Id,
                                                                      "CRTL.CheckCircuitBreakerSolution.Error.InvalidIk3maxOnePolePercentage",
                                                                       MessagesLocalizer,
                                                                       DesignElectricalNetworkComponent.Name,
                                                                       ElectricalPropertyBuilder.Build(theWishes.Ik3max * 0.15, Power10Ratio.Kilo, MksaUnit.Ampere));
                            ComponentSizingResult.SizingMessageCollection.Add(theError);
                            toReturn = false;
                        }

                        // Above 10 kA the share rises to 25 %. For example, Ik3max 20 kA needs at
                        // least 5 kA on one pole.
                        if (theWishes.Ik3max > 0 && theWishes.Ik3max > 10 && theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value > 0 && theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value < theWishes.Ik3max*0.25)
                        {
                            SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                       theSolution.Id,
                                                                      "CRTL.CheckCircuitBreakerSolution.Error.InvalidIk3maxOnePolePercentage",
                                                                       MessagesLocalizer,
                                                                       DesignElectricalNetworkComponent.Name,
                                                                       ElectricalPropertyBuilder.Build(theWishes.Ik3max * 0.25, Power10Ratio.Kilo, MksaUnit.Ampere));
                            ComponentSizingResult.SizingMessageCollection.Add(theError);
                            toReturn = false;
                        }
                    }

                }

            }

            else
            {
                // Outside IT, each pole must break the maximum earth-fault current. The check is
                // skipped when either value is 0 or less.
                if (theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value > 0 && theWishes.iefmax > 0 && theSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value < theWishes.iefmax)
                {
                    SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                               theSolution.Id,
                                                               "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIefMax",
                                                               MessagesLocalizer,
                                                               DesignElectricalNetworkComponent.Name,
                                                               ElectricalPropertyBuilder.Build(theWishes.iefmax, Power10Ratio.Kilo, MksaUnit.Ampere),

                                                               ElectricalPropertyBuilder.Build(iefmaxString));
                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                    toReturn = false;
                }
            }


            if (theWishes.SwitchgearItem.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
            {
                // The guard tests IcIT, and the comparison uses IcIT against If2max, which is in
                // amperes.
                if (theSolution.IBreakDevice.CircuitBreakerComponent.IcIT.Value > 0 && theSolution.IBreakDevice.CircuitBreakerComponent.IcIT.Value < theWishes.If2max)
                {
                    // Breakings capacity are lower than needed
                    // => error
                    SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                               theSolution.Id,
                                                               "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIf2Max",
                                                               MessagesLocalizer,
                                                               DesignElectricalNetworkComponent.Name,
                                                               ElectricalPropertyBuilder.Build(theWishes.If2max, Power10Ratio.Unit, MksaUnit.Ampere));
                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                    toReturn = false;
                }
            }

            // Fit with the switchboard range only raises a warning. toReturn is left unchanged.
            if (theWishes.ProtectionSituation == ProtectionSituation.Switchboard &&
               !CircuitBreakerRuntimeDatabase.IsBreakerAllowedWithSwitchboard(theSolution.BddBreakerId, theWishes.TheLVSwitchBoardRangeId))
            {
                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "Sizing.CircuitBreaker.Warning.SwitchBoard",
                                                           MessagesLocalizer,
                                                           ElectricalPropertyBuilder.Build(theSolution.SolutionLabel),
                                                           ElectricalPropertyBuilder.Build(theWishes.TheLVSwitchBoardRangeName));

                ComponentSizingResult.SizingMessageCollection.Add(theError);
            }

            // A breaker that takes no Vigi module cannot serve a residual current association, so
            // this is an error.
            if (theWishes.IsDDRAssociation && CircuitBreakerRuntimeDatabase.NoVigiAllowed(theSolution.BddBreakerId))
            {
                SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionForRCD",
                                                           MessagesLocalizer,
                                                           DesignElectricalNetworkComponent.Name);
                ComponentSizingResult.SizingMessageCollection.Add(theError);
                toReturn = false;
            }

            // Fit with the busbar trunking range is checked per breaker range and case size, and
            // only raises a warning.
            if (theWishes.ProtectionSituation == ProtectionSituation.Btssb &&
                       !CircuitBreakerRuntimeDatabase.IsBreakerAllowedWithBTS(theSolution.BddBreakerRangeId, theWishes.BtsRangeId, theSolution.CaseSize))
            {
                SizingMessage theWarning = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "Sizing.CircuitBreaker.Warning.CEP",
                                                           MessagesLocalizer,
                                                           ElectricalPropertyBuilder.Build(theSolution.IBreakDesignation.Value),
                                                           ElectricalPropertyBuilder.Build(theWishes.BtsSolutionRangeName));

                ComponentSizingResult.SizingMessageCollection.Add(theWarning);
            }

            // The message key says Error, but toReturn is not changed, so this works as a warning.
            if (theWishes.IsUpsIncomerProtection && !CircuitBreakerRuntimeDatabase.IsBreakerAllowedUpstreamUps(theSolution.BddBreakerId
                            , theWishes.TheDownstreamUpsId, theSolution.BddTripUnitId, theSolution.IProtectRating.Value))
            {
                SizingMessage theWarning = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                           theSolution.Id,
                                                           "Sizing.CircuitBreaker.Error.CbUpsUpstreamCoordination",
                                                           MessagesLocalizer);

                ComponentSizingResult.SizingMessageCollection.Add(theWarning);
            }
            // Only a stand-alone LV circuit breaker block is checked against surge arresters. An
            // empty downstream list always produces the message, and toReturn is never changed
            // here.
            if (DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.FctBlockLVCircuitBreaker)
            {
                Boolean matchingFound = false;
                Int64 cbId = CircuitBreakerRuntimeDatabase.IsBreakerAllowedWithSpd(theSolution.BddBreakerId, theSolution.BddTripUnitId);

                foreach (AssociatedProtection associatedProtection in theWishes.DownstreamSurgeArresterSolution)
                {
                    if (cbId == associatedProtection.CBLinkId)
                    {
                        matchingFound = true;
                    }

                }
                if (!matchingFound)
                {
                    // Chosen reference is not coordinated with the surge arrester
                    // => error
                    SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                               theSolution.Id,
                                                               "Sizing.CircuitBreaker.Error.CbSpdCoordination",
                                                               MessagesLocalizer);
                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                }
            }

            // For motors
            if (toReturn && theWishes.ApplicationType == IProtectApplication.MotorStarter)
            {
                RangeCircuitBreakerTripUnitCoupleDictionary correctMrsAndNrv = CircuitBreakerSizingController.ReadCbTripunitForMotors(theWishes.MotorStarterWishes, DesignElectricalNetworkComponent.Id);

                // Use of invalid Vr as a specific warning if user makes a mistake in Motor Starter wizard start voltage 
                if (theWishes.ApplicationType == IProtectApplication.MotorStarter && theWishes.MotorStarterWishes != null && correctMrsAndNrv.Count == 0 &&
                    theWishes.MotorStarterWishes.Vr > 0 && theWishes.MotorStarterWishes.Vr != theWishes.MotorStarterWishes.MotorStarterWizardLaunchVr)
                {
                    SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                               theSolution.Id,
                                                               "CRTL.CheckCircuitBreakerSolution.Error.ErrorOnMotorStarterVoltageChanged",
                                                               MessagesLocalizer,
                                                               ElectricalPropertyBuilder.Build(theWishes.MotorStarterWishes.Vr, Power10Ratio.Unit, MksaUnit.Volt));

                    ComponentSizingResult.SizingMessageCollection.Add(theError);
                    toReturn = false;
                }
                else
                {
                    MotorStarterSizingResultGroup = CircuitBreakerSizingController.CreateMotorStarterResultForCircuitBreaker(theSolution, correctMrsAndNrv, theWishes.MotorStarterWishes);

                    if (MotorStarterSizingResultGroup == null)
                    {
                        // No motor starter solution found for the chosen reference
                        // => error
                        SizingMessage theError = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                   theSolution.Id,
                                                                   "CRTL.CheckCircuitBreakerSolution.Error.InvalidMotorStarterSolution",
                                                                   MessagesLocalizer,
                                                                   DesignElectricalNetworkComponent.Name);

                        ComponentSizingResult.SizingMessageCollection.Add(theError);
                        toReturn = false;
                    }
                }
            }

            // For Modular Contactor
            if (toReturn && (Int32)theWishes.ApplicationType == (Int32)IProtectApplication.ModularContactorProtection && theWishes.ModularContactorSizingWishes != null)
            {
                // The contactor must offer a pole set that is compatible with this circuit. It
                // must also be rated at least at the wished calibre and list this breaker as
                // compatible.
                List<JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.Poles> solCache = getCompatiblePoles(SizingWishes);
                if (theWishes.ModularContactorSizingWishes.SelectedLamp.Value == "LEDModuleWithElectronicDriver")
                {
                    ModularContactorSolutionDictionary modConSolDictionary = new ModularContactorSolutionDictionary();

                    // For LED lamps, the lamp power must match exactly, and the lamp count must
                    // fall within the contactor's min and max.
                    List<ModularContactorSolution> ModularcontactorDictionary = ModularContactorRuntimeDatabase.ReadModularContactorForLEDSolutionDictionary().Values.Cast<ModularContactorSolution>()
                                        .Where(modConSol => solCache.Cast<Poles>().Where(pole => pole.InterruptedPole.ToString() == modConSol.ModularContactorInterruptedPoles.ToString()
                                            && pole.DetectedPole.ToString() == modConSol.ModularContactorDetectedPoles.ToString()).Count() > 0
                                            && modConSol.ModularContactorRating >= theWishes.ModularContactorSizingWishes.Calibre.Value
                                            && modConSol.LAMPPower == theWishes.ModularContactorSizingWishes.LampPower.Value
                                            && modConSol.MinLampCount <= theWishes.ModularContactorSizingWishes.LampCount.Value
                                            && modConSol.MaxLampCount >= theWishes.ModularContactorSizingWishes.LampCount.Value
                                            && theSolution.BddBreakerId.ToString() == modConSol.ModularContactorCompatibleBreakerId.ToString())
                                        .OrderBy(x => x.ModularContactorRating).OrderBy(x => x.MarketingOrder).ToList();
                    SetModularContactor(ref toReturn, theSolution, ref ModularcontactorDictionary);
                }
                else
                {
                    ModularContactorSolutionDictionary modConSolDictionary = new ModularContactorSolutionDictionary();

                    List<ModularContactorSolution> ModularcontactorDictionary = ModularContactorRuntimeDatabase.ReadModularContactorForNonLEDSolutionDictionary().Values.Cast<ModularContactorSolution>()
                                        .Where(modConSol => solCache.Cast<Poles>().Where(pole => pole.InterruptedPole.ToString() == modConSol.ModularContactorInterruptedPoles.ToString()
                                            && pole.DetectedPole.ToString() == modConSol.ModularContactorDetectedPoles.ToString()).Count() > 0
                                            && modConSol.ModularContactorRating >= theWishes.ModularContactorSizingWishes.Calibre.Value
                                            && theSolution.BddBreakerId.ToString() == modConSol.ModularContactorCompatibleBreakerId.ToString())
                                        .OrderBy(x => x.ModularContactorRating).OrderBy(x => x.MarketingOrder).ToList();
                    SetModularContactor(ref toReturn, theSolution, ref ModularcontactorDictionary);
                }
            }

            // The curve is rebuilt only for an accepted solution. Motor starter thermal relay data
            // is used when present, and otherwise the Class_5Safe trip class is the default.
            if (toReturn && theSolution != null)
            {
                ThermalRelaySolution curveMotorStarterThermalRelaySolution = null;
                if (MotorStarterSizingResultGroup != null && MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult != null)
                {
                    curveMotorStarterThermalRelaySolution = MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult.CurrentSolution;
                }

                ThermalRelayStartClass trtriateclass = ThermalRelayStartClass.Class_5Safe;
                if (theWishes.MotorStarterWishes != null)
                {
                    trtriateclass = theWishes.MotorStarterWishes.TripClass;
                }

                CurveController.UpdateSolutionCurve(theSolution, theWishes.ApplicationType == IProtectApplication.MotorProtection, curveMotorStarterThermalRelaySolution, trtriateclass);
            }

            return toReturn;
        }
    }
}
