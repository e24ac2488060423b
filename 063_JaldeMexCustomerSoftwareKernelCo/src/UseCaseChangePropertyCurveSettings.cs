using System;
using System.Collections.Generic;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Provides use case provided by kernel controller.
    /// </summary>
    public class UseCaseChangePropertyCurveSettings : UseCaseChangeProperty
    {
        /// <summary>
        /// Create a UseCaseChangePropertyCurveSettings.
        /// </summary>
        /// <param name="theParentController">A KernelController which references project.</param>
        public UseCaseChangePropertyCurveSettings(KernelController theParentController) : base(theParentController) { }

        /// <summary>
        /// Checks preconditions before using this use case.
        /// </summary>
        /// <param name="launchParameters">The use case parameters. 0=IHasElectricalProperty, 1=ElectricalProperty property, 2=Property value</param>
        /// <returns>True if preconditions are ok, otherwise false.</returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            return true;
        }

        /// <summary>
        /// Use case Treatment.
        /// </summary>
        /// <param name="launchParameters">The use case parameters.(0)=IHasElectricalProperty (1)=ElectricalProperty property (2)=Property value (3)=string displayed value (4)=ElectricalApplication context</param>
        /// <returns>True if the application can launch the treatment, otherwise false.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The launch array is positional: 0 owner, 1 property, 2 new value, 3 displayed
            // string, and everything from index 4 on is handed over as optional parameters. A
            // shorter array throws before any change is made.
            return (UseCaseTreatment((IHasElectricalProperty)launchParameters[0], (ElectricalProperty)launchParameters[1], launchParameters[2], (string)launchParameters[3], KernelUseCase.ExtractOptionalParameters(4, launchParameters)));
        }

        /// <summary>
        /// Use case Treatment.
        /// </summary>
        /// <param name="ownerComponent">The properties owner.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new property value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new displayed value to set.</param>
        /// <param name="optionalParameters">Optional parameters.</param>
        /// <returns>True if the application can launch the treatment, otherwise false.</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Dispatches on the owner: CurveSettings of a low-voltage switchgear or of a
            // medium-voltage protection, then a ProtectionFunctionSetting (lock or unlock of a
            // switchgear curve), then an MVRelayProtectionFunctionSetting (rating or lock of a
            // relay curve). Any other owner falls through and returns false without changing
            // anything.
            bool result = false;
            // Despite its name, this holds the new value being set, not the old one; the
            // verifications below test it. It stays -1 when the property is not a
            // DoubleElectricalProperty.
            double oldDouble = -1;

            object valueToSetForLaunchedCommand = null;
            DoubleElectricalProperty propertyToDouble = (theElectricalPropertyToModify as DoubleElectricalProperty);
            CurveSettings curveSettings = (ownerComponent as CurveSettings);
            object oldValue = null;
            // Captured before the base treatment writes the new value, so a rejected short
            // threshold can be rolled back to what the user saw before.
            string oldDisplayedValue = theElectricalPropertyToModify.DisplayedValue;

            if (curveSettings != null)
            {
                List<LocalizedMessage> localizedMessages = new List<LocalizedMessage>();
                if (curveSettings.OwnerCurve is SwitchgearSolution)
                {
                    SwitchgearSolution switchgearSolution = (curveSettings.OwnerCurve as SwitchgearSolution);
                    if (propertyToDouble != null)
                    {
                        oldValue = propertyToDouble.Value;
                        // This cast throws if a double property is handed a value that is not a
                        // boxed double.
                        oldDouble = (double)theNewValueToSet;

                        // For a list-backed property the displayed text picks the key. For
                        // example, if ValueList holds {0.4:"0.4 In", 0.5:"0.5 In"} and the user
                        // chose "0.5 In", 0.5 is used instead of the raw value. Without a matching
                        // text the raw value is kept.
                        DoubleCollectionElectricalProperty doubleCollectionElectricalProperty = (theElectricalPropertyToModify as DoubleCollectionElectricalProperty);
                        if (doubleCollectionElectricalProperty != null)
                        {
                            foreach (KeyValuePair<double, string> pair in doubleCollectionElectricalProperty.ValueList)
                            {
                                if (pair.Value == theNewDisplayValueToSet)
                                {
                                    oldDouble = pair.Key;
                                    break;
                                }
                            }
                        }
                        valueToSetForLaunchedCommand = oldDouble;
                    }
                    else
                    {
                        valueToSetForLaunchedCommand = theNewValueToSet;
                    }

                    // Only the long threshold can veto the change before it is applied; every
                    // other key is checked after the value is written.
                    bool verificationOk = true;
                    // The curve is validated against the network component that owns this
                    // solution. If none owns it, or it is not a circuit breaker, nothing is
                    // written, result stays false and only the (empty) message list is sent.
                    NetCircuitBreaker netCircuitBreaker = (findElectricalNetworkComponentFromSolution(switchgearSolution) as NetCircuitBreaker);
                    if (netCircuitBreaker != null)
                    {
                        NetCable netCable = netCircuitBreaker.OwnerFunctionalBlock.Cable;
                        string key = theElectricalPropertyToModify.Key;
                        switch (key)
                        {
                            case "MAS.MAS.ATT.ILongThreshold":
                                    // A long threshold below the design current is refused: the
                                    // value is never written and the error is reported.
                                    verificationOk = verifyIsettingIdim(oldDouble, netCircuitBreaker, localizedMessages);
                                break;
                            case "MAS.MAS.ATT.TLongDelay":
                                break;
                            case "MAS.MAS.ATT.IShortThreshold":
                                break;
                            case "MAS.MAS.ATT.TShortDelay":
                                break;
                            case "MAS.MAS.ATT.IInstantaneousDelay":
                                break;
                            case "MAS.MAS.ATT.TInstantaneousDelay":
                                break;
                            case "MAS.MAS.ATT.I2T":
                                break;
                            case "MAS.MAS.ATT.SelectedModuleIndex":
                                break;
                        }

                        if (verificationOk)
                        {
                            // Order matters: write the property, rebuild the solution parameters,
                            // then lock the curve so later automatic sizing keeps the user's
                            // setting, and finally refresh the breaker's derived currents from the
                            // new curve.
                            result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, valueToSetForLaunchedCommand, theNewDisplayValueToSet);

                            if (result)
                            {
                                result = switchgearSolution.UpdateParameter();

                                if (result)
                                {
                                    if (netCircuitBreaker != null)
                                    {
                                        CircuitBreakerSizingResult circuitBreakerSizingResult = netCircuitBreaker.SizingResult;
                                        if (circuitBreakerSizingResult != null)
                                        {
                                            circuitBreakerSizingResult.CurveLocked = true;
                                        }

                                        netCircuitBreaker.UpdateIcrIlrFromCurve();
                                    }
                                }
                            }

                            // These checks run even if the write or the parameter update failed,
                            // so their warnings reflect whatever value is now in place.
                            switch (key)
                            {
                                case "MAS.MAS.ATT.TInstantaneousDelay":
                                    break;
                                case "MAS.MAS.ATT.ILongThreshold":
                                        // Only warns; a long threshold above the cable's Iz stays
                                        // applied but marks the network sizing invalid.
                                        verifyIrIzConstraint(oldDouble, netCircuitBreaker, netCable, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.TLongDelay":
                                    // The thermal check's outcome becomes the network-wide sizing
                                    // validity flag, so a passing check also sets the flag back to
                                    // true.
                                    ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = verifyThermalConstraint(netCircuitBreaker, netCable, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.IShortThreshold":
                                    // A short threshold that breaks the maximum breaking time is
                                    // the one post-write rejection: the previous value is written
                                    // back and the use case reports failure.
                                    if (!verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages))
                                    {
                                        restorePreviousValue(theElectricalPropertyToModify, ownerComponent, switchgearSolution, netCircuitBreaker, oldValue, oldDisplayedValue);
                                        result = false;
                                        break;
                                    }
                                    // double.MaxValue means "no positive value found"; currents of
                                    // zero or less count as not calculated and are skipped.
                                    double minIfMin = double.MaxValue;
                                    double minIFmin2 = double.MaxValue;
                                    double minIK1Min = double.MaxValue;
                                    double minIK2Min = double.MaxValue;

                                    // Scans every exploitation mode known to selectivity, but only
                                    // modes in which this breaker's switch is closed and energised
                                    // count toward the smallest fault currents. The dictionary
                                    // lookup throws if the breaker has no entry for a mode.
                                    foreach (Guid key1 in ParentController.CurrentProject.NetworkSelectivityController.SelectivityNetworkDictionary.Keys)
                                    {
                                        IExploitationModeSwitch exploitationModeSwitch = netCircuitBreaker.ExploitationElectricalComponentDictionary[key1] as IExploitationModeSwitch;
                                        if (exploitationModeSwitch.IsClosed.Value && exploitationModeSwitch.IsVoltageDefined.Value)
                                        {
                                            List<ProtectionCouple> protectionCouples = ParentController.CurrentProject.NetworkSelectivityController.GetProtectionCouple(key1, netCircuitBreaker.ElectricalComponent.Id);
                                            if (protectionCouples != null)
                                            {
                                                foreach (ProtectionCouple protectionCouple in protectionCouples)
                                                {
                                                    if (protectionCouple.If2minShortCircuit > 0)
                                                    {
                                                        minIFmin2 = Math.Min(minIFmin2, protectionCouple.If2minShortCircuit);
                                                    }
                                                    if (protectionCouple.IfShortCircuit > 0)
                                                    {
                                                        minIfMin = Math.Min(minIfMin, protectionCouple.IfShortCircuit);
                                                    }
                                                    if (protectionCouple.Ik1MinShortCircuit > 0)
                                                    {
                                                        minIK1Min = Math.Min(minIK1Min, protectionCouple.Ik1MinShortCircuit);
                                                    }
                                                    if (protectionCouple.Ik2MinShortCircuit > 0)
                                                    {
                                                        minIK2Min = Math.Min(minIK2Min, protectionCouple.Ik2MinShortCircuit);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The Im limit is evaluated only if at least one of the four
                                    // minimum fault currents was found in some mode.
                                    if (minIFmin2 != double.MaxValue || minIfMin != double.MaxValue || minIK1Min != double.MaxValue || minIK2Min != double.MaxValue)
                                    {
                                        ShortCircuitImLimit shortCircuitImLimit = CalculationCircuitBreaker.GetScImSettingLimit(netCircuitBreaker.ElectricalComponent.SystemEarthingArrangement.Value, netCircuitBreaker.ElectricalComponent.PolarityAsEnum, minIFmin2, minIfMin, minIK1Min, minIK2Min);
                                        // NaN means no usable limit could be derived for this
                                        // earthing arrangement and polarity, so no warning is
                                        // raised.
                                        if (!double.IsNaN(shortCircuitImLimit.ShortCircuitImSettingLimit))
                                        {
                                            // Warns when the normative rule on the Im setting is
                                            // not satisfied against the limit found; the message shows the short-circuit
                                            // current used and the limit in amperes.
                                            if ((CalculationCircuitBreaker.VerifyNormativeRuleRegardingImSetting(netCircuitBreaker.CurrentSolution as CircuitBreakerSolution, shortCircuitImLimit, false) & CalculationCircuitBreaker.NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied) != CalculationCircuitBreaker.NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied)
                                            {
                                                LocalizedMessage localizedMessage3 = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Warning.ImMustBeLesserThanIk1minIk2minIf", ParentController.MessagesLocalizer,
                                                                                                                    ElectricalPropertyBuilder.Build(shortCircuitImLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting),
                                                                                                                    ElectricalPropertyBuilder.Build(shortCircuitImLimit.ShortCircuitImSettingLimit, Power10Ratio.Unit, MksaUnit.Ampere));
                                                localizedMessages.Add(localizedMessage3);
                                            }
                                        }
                                    }

                                    // The thermal constraint is checked again because the
                                    // short-time setting changes how the cable is protected.
                                    ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = verifyThermalConstraint(netCircuitBreaker, netCable, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.SelectedModuleIndex":
                                        // The selected-fragment key is checked only when it
                                        // belongs to magnetic settings; fragments of other curve
                                        // parts need no breaking-time check.
                                        if (!(theElectricalPropertyToModify.OwnerObject is MagneticSettings))
                                            break;
                                        // From here on the breaking-time results are only
                                        // reported: the new value stays applied and result is not
                                        // changed.
                                        verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages);
                                        break;
                                case "MAS.MAS.ATT.I2T":
                                        verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.TShortDelay":
                                        verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.IsInhibited":
                                        // Inhibiting a function affects breaking time only for the
                                        // instantaneous part.
                                        if (!(theElectricalPropertyToModify.OwnerObject is InstantaneousSettings))
                                            break;
                                    verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages);
                                    break;
                                case "MAS.MAS.ATT.IInstantaneousThreshold":
                                    verifyDirectProtection(switchgearSolution, netCircuitBreaker, localizedMessages);
                                    break;
                            }
                        }
                    }
                    // Notify all the allocated messages
                    foreach (LocalizedMessage localizedMessage in localizedMessages)
                    {
                        // All warnings and errors are sent together after every step, including
                        // errors from a refused change.
                        MessagesNotifier.Instance.Notify(MessageBehavior.ProjectFault, localizedMessage);
                    }
                }
                else
                {
                    // This branch also runs when the owner curve is neither switchgear nor MV
                    // protection. mvProtectionSolution is then null, no component matches it, and
                    // nothing is written.
                    MVProtectionSolution mvProtectionSolution = (curveSettings.OwnerCurve as MVProtectionSolution);
                    if (mvProtectionSolution != null)
                    {
                        if (propertyToDouble != null)
                        {
                            oldValue = propertyToDouble.Value;
                            oldDouble = (double)theNewValueToSet;

                            DoubleCollectionElectricalProperty doubleCollectionElectricalProperty = (theElectricalPropertyToModify as DoubleCollectionElectricalProperty);
                            if (doubleCollectionElectricalProperty != null)
                            {
                                foreach (KeyValuePair<double, string> pair in doubleCollectionElectricalProperty.ValueList)
                                {
                                    if (pair.Value == theNewDisplayValueToSet)
                                    {
                                        oldDouble = pair.Key;
                                        break;
                                    }
                                }
                            }
                            valueToSetForLaunchedCommand = oldDouble;
                        }
                        else
                        {
                            valueToSetForLaunchedCommand = theNewValueToSet;
                        }
                    }

                    // The medium-voltage path does no verification and has no rollback;
                    // verificationOk is always true here.
                    bool verificationOk = true;
                    NetMVProtection netMvProtection = (findElectricalNetworkComponentFromSolution(mvProtectionSolution) as NetMVProtection);

                    if (netMvProtection != null)
                    {
                        if (verificationOk)
                        {
                            result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, valueToSetForLaunchedCommand, theNewDisplayValueToSet);

                            if (result)
                            {
                                result = mvProtectionSolution.UpdateParameter();

                                if (result)
                                {
                                    if (netMvProtection != null)
                                    {
                                        MVProtectionSizingResult mvProtectionSizingResult = netMvProtection.SizingResult;
                                        if (mvProtectionSizingResult != null)
                                        {
                                            // Locking after a successful update stops later sizing
                                            // from overriding the user's relay curve.
                                            mvProtectionSizingResult.CurveLocked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Notify all the allocated messages
                    foreach (LocalizedMessage localizedMessage in localizedMessages)
                    {
                        MessagesNotifier.Instance.Notify(MessageBehavior.ProjectFault, localizedMessage);
                    }
                }
            }
            else
            {
                // Here the edited property is the lock flag of a protection function. True locks
                // the curve as it stands; false resets it to the computed one.
                ProtectionFunctionSetting protectionFunctionSetting = (ownerComponent as ProtectionFunctionSetting);
                if (protectionFunctionSetting != null)
                {
                    SwitchgearSolution switchgearSolution = (protectionFunctionSetting.ThermalSettings.OwnerCurve as SwitchgearSolution);

                    if (switchgearSolution != null)
                    {
                        // The flag is compared through its string form, so a boolean true and the
                        // string "True" both count as locking.
                        if (theNewValueToSet.ToString() == true.ToString())
                        {
                            // Locking rebuilds parameters but never calls the base treatment, so
                            // result stays false on this path.
                            switchgearSolution.UpdateParameter();
                            ElectricalNetworkComponent netChangeOverElectricalComponent = findElectricalNetworkComponentFromSolution(switchgearSolution);
                            if (netChangeOverElectricalComponent != null)
                            {
                                // When the source block shares settings with more than one
                                // synchronised block, every matching component in those blocks is
                                // locked and updated so the copies stay identical.
                                if (netChangeOverElectricalComponent.OwnerFunctionalBlock is SourceBlock && ((netChangeOverElectricalComponent.OwnerFunctionalBlock) as SourceBlock).ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                {
                                    foreach (ElectricalNetworkComponent sameComponent in ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(netChangeOverElectricalComponent))
                                    {
                                        ICurveLockable curveLockable = (sameComponent.SizingResult as ICurveLockable);
                                        if (curveLockable != null)
                                        {
                                            curveLockable.CurveLocked = true;
                                        }
                                        if (sameComponent is NetCircuitBreaker)
                                        {
                                            CircuitBreakerSolution netCircuitBreakerSolution = (sameComponent.CurrentSolution as CircuitBreakerSolution);
                                            if (netCircuitBreakerSolution != null)
                                            {
                                                netCircuitBreakerSolution.UpdateParameter();
                                            }
                                        }
                                        else if (sameComponent is NetFuseCombinationUnit)
                                        {
                                            FuseCombinationUnitSolution netCircuitBreakerSolution = (sameComponent.CurrentSolution as FuseCombinationUnitSolution);
                                            if (netCircuitBreakerSolution != null)
                                            {
                                                netCircuitBreakerSolution.UpdateParameter();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ICurveLockable curveLockable = (netChangeOverElectricalComponent.SizingResult as ICurveLockable);
                                    if (curveLockable != null)
                                    {
                                        curveLockable.CurveLocked = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The reset must succeed before the unlock is written; if it fails,
                            // the flag keeps its old value.
                            result = switchgearSolution.ResetCurveParameter();
                            if (result)
                            {
                                result &= base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
                                NetInterconnectionSwitch netInterconnectionSwitch = (findElectricalNetworkComponentFromSolution(switchgearSolution) as NetInterconnectionSwitch);
                                if (netInterconnectionSwitch != null)
                                {
                                    // Unlocking spreads to synchronised copies only if the write
                                    // succeeded. Each copy is reset and, for breakers, gets its
                                    // derived currents refreshed from the curve.
                                    if (netInterconnectionSwitch.OwnerFunctionalBlock is SourceBlock && (netInterconnectionSwitch.OwnerFunctionalBlock as SourceBlock).ParentManager.SynchronizedFunctionalBlocks.Count > 1 && result)
                                    {
                                        foreach (ElectricalNetworkComponent sameComponent in ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(netInterconnectionSwitch))
                                        {
                                            CircuitBreakerSizingResult circuitBreakerSizingResult = (sameComponent.SizingResult as CircuitBreakerSizingResult);
                                            if (circuitBreakerSizingResult != null)
                                            {
                                                circuitBreakerSizingResult.CurveLocked = false;
                                            }

                                            if (sameComponent is NetCircuitBreaker)
                                            {
                                                ((sameComponent as NetCircuitBreaker)).UpdateIcrIlrFromCurve();
                                                CircuitBreakerSolution netCircuitBreakerSolution = (sameComponent.CurrentSolution as CircuitBreakerSolution);
                                                if (netCircuitBreakerSolution != null)
                                                {
                                                    netCircuitBreakerSolution.ResetCurveParameter();
                                                }
                                            }
                                            else if (sameComponent is NetFuseCombinationUnit)
                                            {
                                                FuseCombinationUnitSolution netCircuitBreakerSolution = (sameComponent.CurrentSolution as FuseCombinationUnitSolution);
                                                if (netCircuitBreakerSolution != null)
                                                {
                                                    netCircuitBreakerSolution.ResetCurveParameter();
                                                }
                                            }
                                        }
                                    }
                                    else if (result)
                                    {
                                        // A lone switch can hold either a breaker or a
                                        // fuse-combination sizing result; whichever is present is
                                        // unlocked.
                                        CircuitBreakerSizingResult circuitBreakerSizingResult = (netInterconnectionSwitch.SizingResult as CircuitBreakerSizingResult);
                                        FuseCombinationUnitSizingResult fuseCombinationUnitSizingResult = (netInterconnectionSwitch.SizingResult as FuseCombinationUnitSizingResult);
                                        if (circuitBreakerSizingResult != null)
                                        {
                                            circuitBreakerSizingResult.CurveLocked = false;
                                        }
                                        else if (fuseCombinationUnitSizingResult != null)
                                        {
                                            fuseCombinationUnitSizingResult.CurveLocked = false;
                                        }

                                        if (netInterconnectionSwitch is NetCircuitBreaker)
                                        {
                                            ((netInterconnectionSwitch as NetCircuitBreaker)).UpdateIcrIlrFromCurve();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    MVRelayProtectionFunctionSetting mvProtectionFunctionSetting = (ownerComponent as MVRelayProtectionFunctionSetting);
                    if (mvProtectionFunctionSetting != null)
                    {
                        MVProtectionSolution mvProtectionSolution = (mvProtectionFunctionSetting.OwnerCurve as MVProtectionSolution);
                        NetMVProtection netMvProtection = (findElectricalNetworkComponentFromSolution(mvProtectionSolution) as NetMVProtection);
                        // A new rating invalidates a generic relay curve, so it is reset first.
                        // VIP relay curves keep their parameters.
                        if (theElectricalPropertyToModify.Key == "CRV.MVRCFS.ATT.RatingCurrentValue")
                        {
                            result = true;
                            if (!(mvProtectionSolution.RelayCurve is MVRelayVIPCurve) && mvProtectionSolution.RelayCurve is MVRelayCurve)
                            {
                                result = mvProtectionSolution.ResetCurveParameter();
                            }

                            if (result)
                            {
                                result &= base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);

                                if (mvProtectionSolution != null)
                                {
                                    mvProtectionSolution.UpdateParameter();

                                    if (netMvProtection != null)
                                    {
                                        MVProtectionSizingResult mvProtectionSizingResult = netMvProtection.SizingResult;
                                        if (mvProtectionSizingResult != null)
                                        {
                                            mvProtectionSizingResult.CurveLocked = true;
                                        }
                                    }
                                }
                            }
                            // The rating is assigned even when the reset or the write failed; this
                            // line throws if the owner curve is not an MV protection solution.
                            mvProtectionSolution.Rating = (double)theNewValueToSet;
                            // Update sizing result displayed value.
                            if (netMvProtection != null)
                            {
                                // The sizing result's displayed values are refreshed so the shown
                                // rating matches the one just set. This throws if the protection
                                // has no sizing result.
                                netMvProtection.SizingResult.UpdateDisplayedValue(netMvProtection.DisplayedResult, netMvProtection.ElectricalComponent, netMvProtection.BuildThreePhasesExploitationModeCurrentDemandDictionary(), netMvProtection.PhaseConnection);
                            }
                        }
                        else if (theElectricalPropertyToModify.Key == "CRV.MVRCFS.ATT.IsLocked")
                        {
                            if (theNewValueToSet.ToString() == true.ToString())
                            {
                                mvProtectionSolution.UpdateParameter();
                                ElectricalNetworkComponent netMvProtectionElectricalComponent = findElectricalNetworkComponentFromSolution(mvProtectionSolution);
                                if (netMvProtectionElectricalComponent != null)
                                {
                                    ICurveLockable curveLockable = (netMvProtectionElectricalComponent.SizingResult as ICurveLockable);
                                    if (curveLockable != null)
                                    {
                                        curveLockable.CurveLocked = true;
                                    }
                                }
                            }
                            else
                            {
                                result = mvProtectionSolution.ResetCurveParameter();
                                // Unlocking restores the initial rating before the flag is
                                // written; the outcome of this write is ignored.
                                base.UseCaseTreatment(ownerComponent, mvProtectionFunctionSetting.RatingCurrentValue, mvProtectionFunctionSetting.InitialRatingCurrentValueProperty, mvProtectionFunctionSetting.InitialRatingCurrentValueProperty.ToString(CultureInfo.InvariantCulture));
                                if (result)
                                {
                                    result &= base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
                                    if (result && netMvProtection != null)
                                    {
                                        MVProtectionSizingResult mvProtectionSizingResult = netMvProtection.SizingResult;
                                        if (mvProtectionSizingResult != null)
                                        {
                                            mvProtectionSizingResult.CurveLocked = false;
                                        }
                                    }
                                }
                                // The curve is regenerated even when the reset failed, so the
                                // curve shown follows the current parameters.
                                mvProtectionSolution.GenerateCurve();
                            }
                        }
                        else
                        {
                            // Any other relay setting edit just locks the curve without writing
                            // the value; result stays false. This throws if no component owns the
                            // solution.
                            MVProtectionSizingResult mvProtectionSizingResult = netMvProtection.SizingResult;
                            if (mvProtectionSizingResult != null)
                            {
                                mvProtectionSizingResult.CurveLocked = true;
                            }
                        }
                    }
                }
            }

            return (result);
        }

        /// <summary>
        /// Restore a previous value for this electrical property and its solution parameters.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="ownerComponent">The properties owner.</param>
        /// <param name="switchgearSolution">The switchgear component solution</param>
        /// <param name="netCircuitBreaker">The circuit breaker component.</param>
        /// <param name="previousValue">The previous property value to restore.</param>
        /// <param name="previousDisplayedValue">The previous displayed value to restore.</param>
        private void restorePreviousValue(ElectricalProperty theElectricalPropertyToModify, IHasElectricalProperty ownerComponent, SwitchgearSolution switchgearSolution, NetCircuitBreaker netCircuitBreaker, object previousValue,
                                          string previousDisplayedValue)
        {
            // Goes through the base treatment again, so the rollback follows the same write path
            // as the rejected value. The curve is re-locked and the derived currents refreshed
            // only if the rollback write succeeded.
            bool result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, previousValue, previousDisplayedValue);
            if (result)
            {
                switchgearSolution.UpdateParameter();

                if (netCircuitBreaker != null)
                {
                    CircuitBreakerSizingResult circuitBreakerSizingResult = netCircuitBreaker.SizingResult;
                    if (circuitBreakerSizingResult != null)
                    {
                        circuitBreakerSizingResult.CurveLocked = true;
                    }
                    netCircuitBreaker.UpdateIcrIlrFromCurve();
                }
            }
        }

        /// <summary>
        /// Verify direct protection normative rules : Break time max protection.
        /// </summary>
        /// <param name="switchgearSolution">Switchgear solution.</param>
        /// <param name="netCircuitBreaker">Circuit breaker</param>
        /// <param name="localizedMessages">Localized messages</param>
        /// <returns>True if verify is ok.</returns>
        private bool verifyDirectProtection(SwitchgearSolution switchgearSolution, ElectricalNetworkComponent netCircuitBreaker, List<LocalizedMessage> localizedMessages)
        {
            // Without a component, on an IT earthing arrangement, or with no selectivity
            // controller, the check is skipped and passes.
            bool result = true;
            if (netCircuitBreaker != null)
            {
                if (netCircuitBreaker.ElectricalComponent.SystemEarthingArrangement.DisplayedValue != SystemEarthingArrangementEnumeration.IT.ToString() &&
                    ParentController.CurrentProject.NetworkSelectivityController != null)
                {
                    NetworkCalculationController networkCalculationController = ParentController.CurrentProject.NetworkCalculationController;

                    IIdentifiableDictionary<CalculationConnexion> Ik1minIk2minIfConnectionDictionary = networkCalculationController.GetIk1minIk2minIfConnectionDictionaryForCircuitBreaker(netCircuitBreaker as NetCircuitBreaker);

                    // The minimum fault currents seen by this breaker set the Im limit; the
                    // breaking time at that current is then compared with the normative maximum.
                    double IfMin = CalculationCircuitBreaker.IfMin(Ik1minIk2minIfConnectionDictionary);
                    double Ik1Min = CalculationCircuitBreaker.Ik1Min(Ik1minIk2minIfConnectionDictionary);
                    double Ik2Min = CalculationCircuitBreaker.Ik2Min(Ik1minIk2minIfConnectionDictionary);
                    double If2Min = CalculationCircuitBreaker.If2Min(Ik1minIk2minIfConnectionDictionary);

                    ShortCircuitImLimit shortCircuitImLimit = CalculationCircuitBreaker.GetScImSettingLimit(netCircuitBreaker.ElectricalComponent.SystemEarthingArrangement.Value, netCircuitBreaker.ElectricalComponent.PolarityAsEnum, If2Min,
                                                                                            IfMin, Ik1Min, Ik2Min);

                    DirectProtectionRegardingBreakingTime directProtectionRegardingBreakingTime = CalculationProtection.GetDirectProtectionStateRegardingBreakingTime(netCircuitBreaker as NetCircuitBreaker, switchgearSolution,
                                                                                                                                                         shortCircuitImLimit);

                    // An upstream residual-current device can still make the breaking time
                    // acceptable, so the result is adjusted by reference before it is tested.
                    networkCalculationController.isBreakingTimeOkWithNormativeTimeWithUpstreamRcdProtection(ref directProtectionRegardingBreakingTime, netCircuitBreaker);

                    if (directProtectionRegardingBreakingTime.BreakingTimeOkWithNormativeTime == false)
                    {
                        // The message shows the breaking time, the fault current used for the
                        // earthing arrangement and the allowed maximum, all in SI units.
                        LocalizedMessage localizedMessage3 = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Error.DirectProtectionNotSatisfied", ParentController.MessagesLocalizer,
                                                                                                ElectricalPropertyBuilder.Build(directProtectionRegardingBreakingTime.BreakingTime, Power10Ratio.Unit, MksaUnit.Second),
                                                                                                ElectricalPropertyBuilder.Build(shortCircuitImLimit.ShortCircuitIfToUseForSEA, Power10Ratio.Unit, MksaUnit.Ampere),
                                                                                                ElectricalPropertyBuilder.Build(directProtectionRegardingBreakingTime.BreakTimeMax, Power10Ratio.Unit, MksaUnit.Second));
                        localizedMessages.Add(localizedMessage3);

                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Non-adjustable or adjustable circuit-breaker: Isetting> Idim
        /// </summary>
        /// <param name="theDoubleCorrectedNewValueToSet">New Isetting value.</param>
        /// <param name="netComponent">Circuit breaker</param>
        /// <param name="localizedMessages">Localized messages</param>
        /// <returns>True if verify is ok.</returns>
        private bool verifyIsettingIdim(double theDoubleCorrectedNewValueToSet, ElectricalNetworkComponent netComponent, List<LocalizedMessage> localizedMessages)
        {
            bool result = true;
            if (netComponent != null)
            {
                // This throws if the component's solution is not a CircuitBreakerSolution. Note
                // the test is for Ratio200, like the Ir/Iz check below.
                bool isOverSizedNeutral = ((netComponent.CurrentSolution as CircuitBreakerSolution).NeutralPhaseRatio == NeutralPhaseRatioEnum.Ratio200);
                double current = GetCurrentForSetting(isOverSizedNeutral, netComponent);
                // Equality passes; only a value strictly below the design current fails.
                if (theDoubleCorrectedNewValueToSet < current)
                {
                    result = false;
                    LocalizedMessage localizedMessage2 = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Error.IrMustBeGreatterThanIdim", ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(theDoubleCorrectedNewValueToSet, Power10Ratio.Unit, MksaUnit.Ampere),
                                                                              ElectricalPropertyBuilder.Build(current, Power10Ratio.Unit, MksaUnit.Ampere));
                    localizedMessages.Add(localizedMessage2);
                }
            }
            return result;
        }

        /// <summary>
        /// Get the current the Isetting value is checked against.
        /// </summary>
        /// <param name="isOverSizedNeutral">True if over sized.</param>
        /// <param name="netComponent">Circut Breaker component.</param>
        /// <returns>The current for isetting</returns>
        public static double GetCurrentForSetting(bool isOverSizedNeutral, ElectricalNetworkComponent netComponent)
        {
            CircuitBreakerSolution circuitBreakerSolution = (netComponent.CurrentSolution as CircuitBreakerSolution);
            // With an oversized neutral the neutral current is scaled by 0.63 before taking the
            // larger one. For example, ISizePhase 100 A and neutral 200 A give max(100, 126) = 126
            // A; without it the result is max(100, 200) = 200 A.
            double neutralCurrent = WishesHelper.GetSizingNeutralCurrent(WishesHelper.GetSizingConductor(netComponent), netComponent, circuitBreakerSolution.ISizePhase);
            if (isOverSizedNeutral)
            {
                double current1 = neutralCurrent * 0.63;
                return Math.Max(circuitBreakerSolution.ISizePhase, current1);
            }
            return Math.Max(circuitBreakerSolution.ISizePhase, neutralCurrent);
        }

        /// <summary>
        /// upstream cable phase conductor : Irsetting <= Iz and downstream cable phase neutral : Iz >= Irsetting
        /// </summary>
        /// <param name="theDoubleCorrectedNewValueToSet">New Irsetting value.</param>
        /// <param name="netCircuitBreaker">Circuit Breaker</param>
        /// <param name="netCable">Net Cable</param>
        /// <param name="localizedMessages">Localized messages.</param>
        private void verifyIrIzConstraint(double theDoubleCorrectedNewValueToSet, NetCircuitBreaker netCircuitBreaker, NetCable netCable, List<LocalizedMessage> localizedMessages)
        {
            // Nothing is checked until the cable has a sized active-conductor result.
            if (netCable != null && netCable.CurrentSolution != null && netCable.CurrentSolution.ActiveConductorResult != null)
            {
                // An over-limit phase conductor is reported first; the neutral is checked only
                // when the phase passes.
                if (netCable.CurrentSolution.PhaseConductorResult != null && netCable.CurrentSolution.PhaseConductorResult.RealIz < theDoubleCorrectedNewValueToSet)
                {
                    LocalizedMessage localizedMessage = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Warning.IrMustBeLowerThanCablePhaseIz", ParentController.MessagesLocalizer, netCable.Name,
                                                                             ElectricalPropertyBuilder.Build(theDoubleCorrectedNewValueToSet, Power10Ratio.Unit, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(netCable.CurrentSolution.PhaseConductorResult.RealIz, Power10Ratio.Unit, MksaUnit.Ampere));
                    localizedMessages.Add(localizedMessage);
                    ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = false;
                }
                else if (netCable.CurrentSolution.NeutralConductorResult != null)
                {
                    bool isOverSizedNeutral = false;
                    if (netCircuitBreaker != null && netCircuitBreaker.CurrentSolution != null)
                    {
                        SwitchgearSolution switchgearSolution = (netCircuitBreaker.CurrentSolution as SwitchgearSolution);
                        if (switchgearSolution != null && switchgearSolution.NeutralPhaseRatio == NeutralPhaseRatioEnum.Ratio200)
                        {
                            isOverSizedNeutral = true;
                        }
                    }

                    if (isOverSizedNeutral)
                    {
                        // With a 200% neutral ratio the neutral is compared with half the setting.
                        // For example, Ir 200 A against neutral Iz 90 A warns, since 90 < 100.
                        if (netCable.CurrentSolution.NeutralConductorResult.RealIz < theDoubleCorrectedNewValueToSet / 2)
                        {
                            LocalizedMessage localizedMessage1 = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Warning.IrMustBeLowerThanCableNeutralIz", ParentController.MessagesLocalizer, netCable.Name,
                                                                                      ElectricalPropertyBuilder.Build(theDoubleCorrectedNewValueToSet, Power10Ratio.Unit, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(netCable.CurrentSolution.NeutralConductorResult.RealIz, Power10Ratio.Unit, MksaUnit.Ampere));
                            localizedMessages.Add(localizedMessage1);
                            ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = false;
                        }
                    }
                    else if (netCable.CurrentSolution.NeutralConductorResult.RealIz < theDoubleCorrectedNewValueToSet)
                    {
                        LocalizedMessage localizedMessage1 = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Warning.IrMustBeLowerThanCableNeutralIz", ParentController.MessagesLocalizer, netCable.Name,
                                                                                  ElectricalPropertyBuilder.Build(theDoubleCorrectedNewValueToSet, Power10Ratio.Unit, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(netCable.CurrentSolution.NeutralConductorResult.RealIz, Power10Ratio.Unit, MksaUnit.Ampere));
                        localizedMessages.Add(localizedMessage1);
                        ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Verify Thermal constraint : Iz >= Irsetting
        /// </summary>
        /// <param name="electricalNetworkComponent">Circuit breaker</param>
        /// <param name="netCable">Directive cable</param>
        /// <param name="localizedMessages">Localized messages</param>
        /// <returns>True if verifycation is ok, false otherwise.</returns>
        private bool verifyThermalConstraint(ElectricalNetworkComponent electricalNetworkComponent, NetCable netCable, List<LocalizedMessage> localizedMessages)
        {
            if (netCable != null && ParentController.CurrentProject.NetworkSelectivityController != null)
            {
                // Only the main exploitation mode is checked, unlike the per-mode scan for the
                // short threshold.
                List<ProtectionCouple> protectionCouples = ParentController.CurrentProject.NetworkSelectivityController.GetProtectionCouple(ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id,
                                                                                                    electricalNetworkComponent.ElectricalComponent.Id);
                if (protectionCouples != null)
                {
                    foreach (ProtectionCouple protectionCouple in protectionCouples)
                    {
                        if (protectionCouple != null && protectionCouple.VerifyCableThermalConstraintProtectionByCoupleDownstreamProtection(netCable) == false)
                        {
                            LocalizedMessage localizedMessage = new LocalizedMessage("SRPController.UseCaseChangePropertyCurveSettings.Warning.CableThermalConstraintNotSatisfied", ParentController.MessagesLocalizer, (netCable.Name),
                                                                                 (electricalNetworkComponent.Name));
                            localizedMessages.Add(localizedMessage);
                            // Stops at the first protection couple that fails, so at most one
                            // thermal warning is added per call.
                            return (false);
                        }
                    }
                }
            }
            return (true);
        }

        /// <summary>
        /// Look after component in electrical network.
        /// </summary>
        /// <param name="solution">Solution to search.</param>
        /// <returns>The electrical network component that contains this solution as current solution.</returns>
        private ElectricalNetworkComponent findElectricalNetworkComponentFromSolution(Solution solution)
        {
            // Matches by reference on the current solution, so a solution that is not current on
            // any component finds nothing and returns null.
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                if (electricalNetworkComponent != null)
                {
                    if (electricalNetworkComponent.CurrentSolution == solution)
                        return electricalNetworkComponent;
                }
            }
            return null;
        }


        /// <summary>
        /// Checks postconditions after using this use case.
        /// </summary>
        /// <param name="launchParameters">The use case parameters. 0=IHasElectricalProperty, 1=ElectricalProperty property, 2=Property value</param>
        /// <returns>True if postconditions are ok, otherwise false.</returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            return true;
        }
    }
}
