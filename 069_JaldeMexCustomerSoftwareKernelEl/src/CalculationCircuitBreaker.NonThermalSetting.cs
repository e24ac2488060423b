namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// Manages the sizing and verification of circuit breakers.
    /// </summary>
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        #region Methods
        #region Private Methods
        /// <summary>
        /// Update Ii and Im default setting.
        /// </summary>
        /// <param name="circuitBreakerSolution">The circuit breaker solution.</param>
        /// <param name="shortCircuitConnexions">The short circuit connexions.</param>
        /// <param name="verrifyDirectProtection">Re-check protection level.</param>
        /// <param name="upstreamCalculationRcds">The upstream calculation RCDs.</param>
        /// <param name="isCurveFixed">Indicates whether the curve is fixed or not (in order to be modified).</param>
        /// <param name="addMessages">if set to <c>true</c> [add messages].</param>
        /// <returns></returns>
        private bool UpdateDefaultCurveNonThermalSetting(CircuitBreakerSolution circuitBreakerSolution,
            IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions, bool verrifyDirectProtection,
            Dictionary<Guid, CalculationRcd> upstreamCalculationRcds, bool isCurveFixed, bool addMessages)
        {
            // Returns true when no warning about protection remains for this solution. A caller
            // recursing through a C to B curve switch uses it to decide whether to adopt the
            // alternative.
            var addTip = true;
            // Everything below works on the first ANSI 50/51 curve only. A null solution or a
            // missing curve leaves the settings untouched and returns true.
            if (circuitBreakerSolution != null && circuitBreakerSolution.ANSI5051TrippingCurves.Any() && circuitBreakerSolution.ANSI5051TrippingCurves[0] != null)
            {
                var breakerNonInstantTrigger = false;
                var minimumIcc = IfMin(shortCircuitConnexions);
                var ik1Min = Ik1Min(shortCircuitConnexions);
                var ik2Min = Ik2Min(shortCircuitConnexions);
                var if2Min = If2Min(shortCircuitConnexions);
                // Works out the Im limits from the earthing arrangement and polarity, using the
                // minimum fault and short-circuit currents. The same limit object is later updated
                // with the RCD sensitivity and read by the message builders.
                var currentScImLimit = GetScImSettingLimit(DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value, DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum, if2Min,minimumIcc, ik1Min,ik2Min);

                var rcd = false;
                var rcdCalculationList = new List<CalculationRcd>();

                foreach (var calculationRcd in upstreamCalculationRcds.Values)
                {
                    if (calculationRcd != null)
                    {
                        rcdCalculationList.Add(calculationRcd);
                        rcd = true;
                    }
                }

                // The settings below are only defaults, so they are skipped when the curve is
                // fixed.
                if (!isCurveFixed && circuitBreakerSolution != null && circuitBreakerSolution.ANSI5051TrippingCurves.Any() && circuitBreakerSolution.ANSI5051TrippingCurves[0] != null)
                {
                    if (circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable)
                    {
                        // I2T is turned off before the thresholds are chosen, so the fragment
                        // update that follows uses the flat short-time characteristic.
                        circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T.Value = false;
                    }

                    // The fragment parameters are refreshed after each setting change, so later
                    // reads see curve fragments that match the current values.
                    circuitBreakerSolution.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);

                    //Inst threshold
                    if (circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable)
                    {
                        var minimumIccMax = MinIccMax();
                        // The threshold options are assumed to be in ascending order; the default
                        // is the last option, so if every option lies at or below MinIccMax the
                        // largest one is kept.
                        double minimumValue = circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last();

                        // Walks up the sorted options and keeps the highest one not exceeding
                        // MinIccMax. If the first option already exceeds it, the fallback from
                        // above is kept, not the first option.
                        foreach (var option in circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys)
                        {
                            if (option > minimumIccMax)
                            {
                                break;
                            }

                            minimumValue = option;
                        }

                        circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value = minimumValue;
                    }

                    circuitBreakerSolution.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);
                }

                var applyBreakingTimeMaxForTt = false;

                // When the short-time threshold can be set, it is chosen against the limits here.
                // Otherwise the existing settings are only checked for the earthing arrangement
                // rule.
                if (!isCurveFixed && circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.IsApplicable)
                {
                    var possibleImsettings = GetPossibleValueforCircuitBreakerMagneticSetting(circuitBreakerSolution, isCurveFixed, currentScImLimit.ShortCircuitImSettingLimit);

                    double largestLenght;
                    var hasLargestLengt = HasBuswayAttachedDownStream(out largestLenght);
                    applyBreakingTimeMaxForTt = IsApplyMagneticSettingsSatisfied(
                        circuitBreakerSolution, possibleImsettings, currentScImLimit, hasLargestLengt, largestLenght);

                    // A busway downstream that the magnetic setting cannot protect raises a TT
                    // warning and suppresses the later direct-protection messages, because
                    // addMessages and addTip are cleared together.
                    if (hasLargestLengt && !applyBreakingTimeMaxForTt)
                    {
                        var errorKey = "Sizing.CircuitBreaker.Error.ProtectionNotSatisfiedForTT";
                        var message = new SizingMessage(
                            this.DesignElectricalNetworkComponent.Id,
                            circuitBreakerSolution.Id,
                            errorKey,
                            MessagesLocalizer,
                            this.DesignElectricalNetworkComponent.Name,
                            ElectricalPropertyBuilder.Build(largestLenght, Power10Ratio.None, MksaUnit.Ampere2));

                        addMessages = addTip = false;
                        MessagesNotifier.Instance.Notify(MessageBehavior.Warning, message);
                    }

                }
                else
                {
                    GetDirectProtectionStateRegardingBreakingTime(
                        this.DesignElectricalNetworkComponent as NetCircuitBreaker,
                        circuitBreakerSolution, currentScImLimit);
                    // Only the SEA bit of the returned flags matters here. The bitwise test is
                    // true when the Im setting trips fast enough for the earthing arrangement
                    // fault current.
                    breakerNonInstantTrigger = (VerifyNormativeRuleRegardingImSetting(circuitBreakerSolution, currentScImLimit, true) &
                NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingForSEASatisfied) ==
                NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingForSEASatisfied;
                }

                if (!isCurveFixed)
                {
                    if (circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.IsApplicable)
                    {
                        // Designations containing "Micrologic" get the last short-delay option,
                        // and all others get the first. This assumes the option keys are ordered.
                        if (circuitBreakerSolution.IProtectDesignation.ToString().Contains("Micrologic"))
                        {
                            circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value = circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues.Keys.Last();
                        }
                        else
                        {
                            circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value = circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues.Keys.First();
                        }
                    }

                    circuitBreakerSolution.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);
                }

                // Re-Verify protection
                if (verrifyDirectProtection)
                {
                    var directProtection = GetDirectProtectionStateRegardingBreakingTime(
                        this.DesignElectricalNetworkComponent as NetCircuitBreaker,
                        circuitBreakerSolution,
                        currentScImLimit);
                    breakerNonInstantTrigger = (VerifyNormativeRuleRegardingImSetting(circuitBreakerSolution, currentScImLimit, false) &
                NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingForSEASatisfied) ==
                NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingForSEASatisfied;

                    var exploitationModeId = this.DesignElectricalNetworkComponent.OwnerElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;

                    //Search the upstream rcds for the minimum break time
                    var rcdMimimumTime = double.PositiveInfinity;

                    foreach (var calculationRcd in rcdCalculationList)
                    {
                        // Follows each RCD up through its upstream chain, so an RCD further
                        // upstream can also give the shortest break time.
                        for (var tempCalculationRcd = calculationRcd; tempCalculationRcd != null; tempCalculationRcd = tempCalculationRcd.UpstreamCalculationRcd)
                        {
                            var brTime = tempCalculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.BreakTime.Value;
                            // One RCD anywhere in the chain tripping within BreakTimeMax is enough
                            // to count the breaking time as compliant. The flag is only ever set
                            // to true here, never cleared.
                            if (directProtection.BreakTimeMax >= brTime)
                            {
                                directProtection.BreakingTimeOkWithNormativeTime = true;
                            }

                            // Tracks the fastest RCD across all chains. Only when a new minimum is
                            // found are the sensitivity limit and the stored breaking time
                            // overwritten, so both end up taken from that fastest RCD.
                            if (rcdMimimumTime > brTime)
                            {
                                rcdMimimumTime = brTime;
                                // The breaker's own breaking time is lowered to the RCD time but
                                // never raised, because the faster device governs fault clearance.
                                if (directProtection.BreakingTime > rcdMimimumTime)
                                {
                                    directProtection.BreakingTime = rcdMimimumTime;
                                }
                                currentScImLimit.MinimumAdmissibleShortCircuitLimitForBreakingTimeRcd = tempCalculationRcd.RcdDisplayedResultOwner.RcdDisplayedResult.Sensivity.Value;

                                //Save Rcd ddr
                                calculationRcd.OwnerCalculationComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId].BreakingTimeDDR.Value = rcdMimimumTime;
                            }
                        }
                    }

                    addTip &= directProtection.BreakingTimeOkWithNormativeTime;

                    // The maximum protected wiring length is only computed for the TN
                    // arrangements, and only when short-circuit data exists.
                    if (this.SizingWishes.Sea == SystemEarthingArrangementEnumeration.TNC
                        || this.SizingWishes.Sea == SystemEarthingArrangementEnumeration.TNS)
                    {
                        if (shortCircuitConnexions != null)
                        {
                            CalculateProtectedwiringMaximumLengthInTnsOrTnc(shortCircuitConnexions, currentScImLimit, true);
                        }
                    }

                    if (!addTip)
                    {
                        LocalizedMessage message;
                        // An incomer cannot fall back to another curve, so it only gets a class 2
                        // recommendation. That warning is treated as resolving the tip.
                        if (this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                        {
                            message = new SizingMessage(this.DesignElectricalNetworkComponent.Id, circuitBreakerSolution.Id, "Sizing.CircuitBreaker.Warning.IncomerShouldBeClass2", MessagesLocalizer);
                            addTip = true;
                            MessagesNotifier.Instance.Notify(MessageBehavior.Warning, message);
                        }
                        else
                        {
                            // A failing C-curve breaker is retried with the first B-curve solution
                            // in the sizing result. The lower magnetic threshold of a B curve may
                            // satisfy the breaking time.
                            if (circuitBreakerSolution.IProtectDesignation.ToString().Equals("C"))
                            {
                                var tempSolution = ComponentSizingResult.SolutionList.Where(
                                    solution => ((solution as CircuitBreakerSolution).IProtectDesignation).ToString().Equals("B")).FirstOrDefault();
                                if (tempSolution != null)
                                {
                                    ThermalRelaySolution thermalRelaySolution = null;
                                    ThermalRelayStartClass jmStartClass = ThermalRelayStartClass.None;

                                    if (MotorStarterSizingResultGroup != null && MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult != null)
                                    {
                                        thermalRelaySolution = MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult.CurrentSolution;
                                    }

                                    if (SizingWishes.MotorStarterWishes != null)
                                    {
                                        jmStartClass = SizingWishes.MotorStarterWishes.TripClass;
                                    }

                                    if ((ProtectionFunctionType)this.SizingWishes.ApplicationType == ProtectionFunctionType.MotorProtection)
                                    {
                                        CurveController.UpdateSolutionCurve(tempSolution as SwitchgearSolution, true, thermalRelaySolution, jmStartClass);
                                    }
                                    else
                                    {
                                        CurveController.UpdateSolutionCurve(tempSolution as SwitchgearSolution, false, thermalRelaySolution, jmStartClass);
                                    }

                                    // This is a recursive check of the B solution with messages
                                    // disabled. Because the designation is then "B", it cannot
                                    // recurse again. On success the B solution becomes current,
                                    // and this method returns early.
                                    if (UpdateDefaultCurveNonThermalSetting(
                                        tempSolution as CircuitBreakerSolution, shortCircuitConnexions, verrifyDirectProtection, upstreamCalculationRcds, isCurveFixed, false))
                                    {
                                        this.ComponentSizingResult.CurrentSolution = tempSolution;
                                        addTip = true;
                                        return addTip;
                                    }

                                    // The B attempt failed, so the curve of the current solution
                                    // is restored before the warning is reported.
                                    CurveController.UpdateSolutionCurve(this.ComponentSizingResult.CurrentSolution as SwitchgearSolution, (ProtectionFunctionType)this.SizingWishes.ApplicationType == ProtectionFunctionType.MotorProtection, thermalRelaySolution, jmStartClass);

                                    string errorKey = GetDirectProtectionErrorKey(currentScImLimit);

                                    message = new SizingMessage(
                                        this.DesignElectricalNetworkComponent.Id,
                                        circuitBreakerSolution.Id,
                                        errorKey,
                                        MessagesLocalizer,
                                        ElectricalPropertyBuilder.Build(directProtection.BreakingTime, Power10Ratio.None, MksaUnit.SecondTime21),
                                        ElectricalPropertyBuilder.Build(currentScImLimit.ShortCircuitIfToUseForSEA, Power10Ratio.None, MksaUnit.Ampere2),
                                        ElectricalPropertyBuilder.Build(directProtection.BreakTimeMax, Power10Ratio.None, MksaUnit.SecondTime21));
                                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, message);
                                }
                                else
                                {
                                    // With no B alternative available, no message is raised and
                                    // the tip is considered satisfied.
                                    addTip = true;
                                }
                            }
                            else if (addMessages)
                            {
                                string errorKey = GetDirectProtectionErrorKey(currentScImLimit);

                                message = new SizingMessage(
                                    this.DesignElectricalNetworkComponent.Id,
                                    circuitBreakerSolution.Id,
                                    errorKey,
                                    MessagesLocalizer,
                                    ElectricalPropertyBuilder.Build(directProtection.BreakingTime, Power10Ratio.None, MksaUnit.SecondTime21),
                                    ElectricalPropertyBuilder.Build(currentScImLimit.ShortCircuitIfToUseForSEA, Power10Ratio.None, MksaUnit.Ampere2),
                                    ElectricalPropertyBuilder.Build(directProtection.BreakTimeMax, Power10Ratio.None, MksaUnit.SecondTime21));
                                MessagesNotifier.Instance.Notify(MessageBehavior.Warning, message);
                            }
                        }
                    }

                    // The protection warning is raised only when no tripping path exists at all:
                    // no instantaneous SEA compliance, no upstream RCD, and no built-in RCD.
                    if ((!breakerNonInstantTrigger && !rcd && !((NetCircuitBreaker)DesignElectricalNetworkComponent).ElectricalComponent.HasRcd.Value) && addMessages)
                    {
                        string errorKey = GetProtectionErrorKey(currentScImLimit);
                        var message = new SizingMessage(
                            this.DesignElectricalNetworkComponent.Id,
                            circuitBreakerSolution.Id,
                            errorKey,
                            MessagesLocalizer,
                            this.DesignElectricalNetworkComponent.Name,
                            ElectricalPropertyBuilder.Build(currentScImLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting, Power10Ratio.None, MksaUnit.Ampere2));
                        MessagesNotifier.Instance.Notify(MessageBehavior.Warning, message);
                        addTip = false;
                    }

                    // The resulting settings become the initial values of the protection function,
                    // so later resets return to these defaults.
                    circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.SetInitialSettingValues();
                }
            }

            return addTip;
        }

        /// <summary>
        /// The message key depends on which short-circuit current drove the Im rule. The
        /// fault-current cases ("If2Min" or "If") are split by earthing arrangement, and any other
        /// value is reported as Ik1min.
        /// </summary>
        private string GetDirectProtectionErrorKey(ShortCircuitImLimit shortCircuitLimit)
        {
            if (shortCircuitLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting == "If2Min" || shortCircuitLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting == "If")
            {
                if (this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TNS || this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.IT)
                {
                    return "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTNSandIT";
                }
                else if (this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TNC)
                {
                    return "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTNC";
                }
                else
                {
                    return "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTT";
                }
            }
            else
            {
                return "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForIk1min";
            }
        }

        /// <summary>
        /// This follows the same selection as GetDirectProtectionErrorKey, but returns the keys for
        /// the general protection warning.
        /// </summary>
        private string GetProtectionErrorKey(ShortCircuitImLimit shortCircuitLimit)
        {
            if (shortCircuitLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting == "If2Min" || shortCircuitLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting == "If")
            {
                if (this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TNS || this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.IT)
                {
                    return "Sizing.CircuitBreaker.Error.ProtectionNotSatisfiedForTNSandIT";
                }
                else if (this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TNC)
                {
                    return "Sizing.CircuitBreaker.Error.ProtectionNotSatisfiedForTNC";
                }
                else
                {
                    return "Sizing.CircuitBreaker.Error.ProtectionNotSatisfiedForTT";
                }
            }
            else
            {
                return "Sizing.CircuitBreaker.Error.ProtectionNotSatisfiedForIk1min";
            }
        }
        #endregion
                /// <summary>
        /// Whether a busway hangs directly downstream of the breaker. The longest one is kept and
        /// its earth-fault current (the smallest If at its far end over the operating modes) is
        /// returned, since the magnetic threshold must stay below it.
        /// </summary>
        private bool HasBuswayAttachedDownStream(out double buswayIef)
        {
            buswayIef = 0;
            double largestLength = -1;
            foreach (CalculationConnexion connexion in this.DownstreamConnectionDictionary.Values)
            {
                CalculationBts bts = connexion.DownstreamConnectedComponent as CalculationBts;
                Bts busway = bts == null ? null : bts.DesignElectricalNetworkComponent.ElectricalComponent as Bts;
                if (busway == null || busway.Length.Value <= largestLength)
                {
                    continue;
                }
                double ief = double.MaxValue;
                foreach (CalculationConnexion end in bts.DownstreamConnectionDictionary.Values)
                {
                    foreach (ExploitationCalculationConnexion mode in end.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if (mode.ShortCircuitSetValue.If > 0)
                        {
                            ief = Math.Min(ief, mode.ShortCircuitSetValue.If);
                        }
                    }
                }
                if (ief < double.MaxValue)
                {
                    largestLength = busway.Length.Value;
                    buswayIef = ief;
                }
            }
            return largestLength >= 0;
        }
        #endregion
    }
}
