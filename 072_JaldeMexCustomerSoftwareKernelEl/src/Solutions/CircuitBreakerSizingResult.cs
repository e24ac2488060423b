namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Defines sizing of a Circuit breaker during an incomer or a feeder calculation.
    /// </summary>
    [Serializable]
    public class CircuitBreakerSizingResult : ComponentSizingResult, ICurveLockable, IHasMotorStarterDisplayResult
    {
        /// <summary>
        /// Defines the curveLocked value.
        /// </summary>
        private Boolean curveLocked;

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        public new CircuitBreakerSolution CurrentSolution
        {
            // Returns null when the base solution is not a CircuitBreakerSolution, so every caller
            // that dereferences it must tolerate null.
            get
            {
                return base.CurrentSolution as CircuitBreakerSolution;
            }

            set
            {
                base.CurrentSolution = value;
            }
        }

        /// <summary>
        /// Gets or sets the curve locked value.
        /// </summary>
        public Boolean CurveLocked
        {
            get
            {
                return this.curveLocked;
            }

            set
            {
                // Only a real change runs the logic, so setting the same value twice cannot toggle
                // the choice type back and forth.
                if (this.curveLocked != value)
                {
                    this.curveLocked = value;
                    if (this.curveLocked)
                    {
                        // Locking the curve while the choice is automatic turns it into a manual
                        // alternate choice and records, through CalculatedSolutionLocked, that the
                        // lock caused the switch.
                        if (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice)
                        {
                            this.CalculatedSolutionLocked = true;
                            this.SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice;
                        }
                    }
                    else
                    {
                        // Unlocking reverts to automatic only when the lock itself made the choice
                        // manual; a choice the user set manually stays manual.
                        if (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice && this.CalculatedSolutionLocked)
                        {
                            this.SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice;
                            this.CalculatedSolutionLocked = false;
                        }
                    }
                }
            }
        }

    /// <summary>
    /// Fills the breaker display from the current solution, then always calls the base update, even
    /// when there is no solution or the display is not a CircuitBreakerDisplayResult.
    /// </summary>
    public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
    {
      if(this.CurrentSolution != null)
      {
        var tempCircuitBreakerDisplayResult = displayResult as CircuitBreakerDisplayResult;
        if(tempCircuitBreakerDisplayResult != null)
        {
          tempCircuitBreakerDisplayResult.StandardTypeOf.Value = this.CurrentSolution.StandardTypeOf.ToString();
          tempCircuitBreakerDisplayResult.BreakerRangeName.Value = this.CurrentSolution.IBreakDevice.Range.Value;
          tempCircuitBreakerDisplayResult.ProtectionDesignation.Value = this.CurrentSolution.IProtectDesignation.Value;
          tempCircuitBreakerDisplayResult.BreakerDesignation.Value = this.CurrentSolution.IBreakDesignation.Value;
          tempCircuitBreakerDisplayResult.RangeName.Value = this.CurrentSolution.IBreakDevice.Range.Value;
          tempCircuitBreakerDisplayResult.BreakerRating.Value = this.CurrentSolution.BreakerRating.Value;
          if(this.CurrentSolution.IProtectRating != null)
          {
            tempCircuitBreakerDisplayResult.ProtectionRating.Value = this.CurrentSolution.IProtectRating.Value;
          }

          // Only IEC and UL set the breaking capacity; for any other standard it keeps its
          // previous value. 068's manual choice and 071's list name them Industrial (Icu) and
          // Household or HouseholdOrAnalog (Icn).
          if(this.CurrentSolution.StandardTypeOf == SwitchgearStandardTypeOf.IEC || this.CurrentSolution.StandardTypeOf == SwitchgearStandardTypeOf.Industrial)
          {
            tempCircuitBreakerDisplayResult.BreakingCapacity.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value;
          }
          if(this.CurrentSolution.StandardTypeOf == SwitchgearStandardTypeOf.UL || this.CurrentSolution.StandardTypeOf == SwitchgearStandardTypeOf.Household || this.CurrentSolution.StandardTypeOf == SwitchgearStandardTypeOf.HouseholdOrAnalog)
          {
            tempCircuitBreakerDisplayResult.BreakingCapacity.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value;
          }

          // one pole can be equal to zero that we want show as infinity (for non-applicable in designer)
          if(component.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.IT)
          {
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityTns.IsApplicable = false;
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityTns.Value = 0;
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityIT.IsApplicable = true;
            // Polarity is matched by its enum name, so renaming an enum member silently drops
            // these branches and the one-pole value is not written.
            if(component.Polarity.ToString() == "OnePhase" || component.Polarity.ToString() == "OnePhaseNeutral" || component.Polarity.ToString() == "TwoPhases")
            {
              // For one-phase or two-phase circuits the one-pole capacity is the full breaking
              // capacity, so this must run after BreakingCapacity is set above.
              tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityIT.Value = tempCircuitBreakerDisplayResult.BreakingCapacity.Value;
            }
            else if(component.Polarity.ToString() == "ThreePhases" || component.Polarity.ToString() == "ThreePhasesNeutral")
            {
              // A database one-pole value of zero is shown as NaN, for example 0 becomes NaN and
              // 25 stays 25.
              tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityIT.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value == 0 ? Double.NaN : this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value;
            }
          }
          else
          {
            // In a non-IT system the IT field is hidden and zeroed, and the TN/TT field takes the
            // value instead.
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityIT.IsApplicable = false;
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityIT.Value = 0;
            tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityTns.IsApplicable = true;
            if(component.Polarity.ToString() == "OnePhase" || component.Polarity.ToString() == "OnePhaseNeutral" || component.Polarity.ToString() == "TwoPhases")
            {
              tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityTns.Value = tempCircuitBreakerDisplayResult.BreakingCapacity.Value;
            }
            else if(component.Polarity.ToString() == "ThreePhases" || component.Polarity.ToString() == "ThreePhasesNeutral")
            {
              tempCircuitBreakerDisplayResult.OnePoleBreakingCapacityTns.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value == 0 ? Double.NaN : this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value;
            }
          }

          // Hide empty value and bloc data modification if the value is not one of the authorized values
          tempCircuitBreakerDisplayResult.EnhancedBreakingCapacity.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value;
          // A zero or negative enhanced capacity means none, so the field is hidden rather than
          // shown as 0.
          if(tempCircuitBreakerDisplayResult.EnhancedBreakingCapacity.Value <= 0)
          {
            tempCircuitBreakerDisplayResult.EnhancedBreakingCapacity.IsApplicable = false;
          }
          else
          {
            tempCircuitBreakerDisplayResult.EnhancedBreakingCapacity.IsApplicable = true;
          }

          tempCircuitBreakerDisplayResult.Polarity.Value = this.CurrentSolution.Poles;

          // The Ir field is shown only when the first curve has a long-time fragment; an empty
          // curve list hides it.
          if(this.CurrentSolution.ANSI5051TrippingCurves.Count == 0 || this.CurrentSolution.ANSI5051TrippingCurves[0].LongFragment == null)
          {
            tempCircuitBreakerDisplayResult.ILr.IsApplicable = false;
          }
          else
          {
                        tempCircuitBreakerDisplayResult.ILr.IsApplicable = true;
                        tempCircuitBreakerDisplayResult.ILr.Value = this.CurrentSolution.IBreakDevice.CircuitBreakerComponent.Ir.Value;
          }

          // Both branches below test for a solution, but CurrentSolution is already non-null here,
          // so Ib always comes from the solution.
          var wishes = SizingWishes as CircuitBreakerSizingWishes;

          if(this.CurrentSolution != null)
          {
            // we got an solution
             tempCircuitBreakerDisplayResult.Ib.Value = this.CurrentSolution.ISizePhase;
          }
          else if(wishes != null)
          {
            // else we take the sizing paramters
            tempCircuitBreakerDisplayResult.Ib.Value = wishes.ISizePhase;
          }

            // Everything below reads curve index 0; with no curves only the factor strings are
            // cleared.
            if (this.CurrentSolution.ANSI5051TrippingCurves.Count != 0)
                {
          if(this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.IsApplicable)
                    {
                        tempCircuitBreakerDisplayResult.ICr.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value;
                        if (this.CurrentSolution.StorageCurve == ElectricalDataApi.Curve.CurveStorage.Embedded)
                        {
                            // A zero threshold gives an empty Isd factor instead of a factor for a
                            // zero value.
                            if (!tempCircuitBreakerDisplayResult.ICr.Value.Equals(0))
                            {
                                tempCircuitBreakerDisplayResult.IsdFactor = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IsdFactor;
                            }
                            else
                            {
                                tempCircuitBreakerDisplayResult.IsdFactor = String.Empty;
                            }
                        }
                        else
                        {
                            // Factors are shown only for embedded curves; for other storage they
                            // are cleared.
                            tempCircuitBreakerDisplayResult.IsdFactor = String.Empty;
                        }
                    }
                    else
                    {
                        if (this.CurrentSolution.ANSI5051TrippingCurves[0].ShortFragment != null)
                  {
                    // With no magnetic setting, Icr is the midpoint of the short fragment's
                    // asymptotes, for example (10 + 6) / 2 = 8. If there is no short fragment, Icr
                    // keeps its previous value.
                    tempCircuitBreakerDisplayResult.ICr.Value = (this.CurrentSolution.ANSI5051TrippingCurves[0].ShortFragment.HighVerticalAsymptote + this.CurrentSolution.ANSI5051TrippingCurves[0].ShortFragment.LowVerticalAsymptote) / 2;
                  }
                  tempCircuitBreakerDisplayResult.IsdFactor = String.Empty;
                    }

              if(this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.IsApplicable)
                {
                    tempCircuitBreakerDisplayResult.ILr.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value;
                    if (this.CurrentSolution.StorageCurve == ElectricalDataApi.Curve.CurveStorage.Embedded)
                    {
                        if (!tempCircuitBreakerDisplayResult.ILr.Value.Equals(0))
                        {
                            tempCircuitBreakerDisplayResult.IrFactor = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.IrFactor;
                        }
                        else
                        {
                            tempCircuitBreakerDisplayResult.IrFactor = String.Empty;
                        }
                    }
                    else
                    {
                        tempCircuitBreakerDisplayResult.IrFactor = String.Empty;
                    }  

                }
                else
                {
                    if (this.CurrentSolution.ANSI5051TrippingCurves[0].LongFragment != null)
                {
                        // With no thermal setting, Ir comes from the long fragment's vertical
                        // asymptote; if there is no fragment, the earlier value from
                        // CircuitBreakerComponent.Ir stays.
                        tempCircuitBreakerDisplayResult.ILr.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].LongFragment.VerticalAsymptote;
                }
                tempCircuitBreakerDisplayResult.IrFactor = String.Empty;
                }
 
                // Manage TCr's visualisation
                if (this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.IsApplicable)
                {
                  tempCircuitBreakerDisplayResult.TCr.IsApplicable = true;
                  tempCircuitBreakerDisplayResult.TCr.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value;
                }
                else
                {
                    tempCircuitBreakerDisplayResult.TCr.IsApplicable = false;
                }

                // Manage TLr's visualisation
                if (this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.IsApplicable)
                {
                  tempCircuitBreakerDisplayResult.TLr.IsApplicable = true;
                  tempCircuitBreakerDisplayResult.TLr.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value;
                }
                else
                {
                    tempCircuitBreakerDisplayResult.TLr.IsApplicable = false;
                }  

                // Manage Ii's visualisation
                if (this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable)
                {
                    tempCircuitBreakerDisplayResult.Ii.IsApplicable = true;
                    tempCircuitBreakerDisplayResult.Ii.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value;
                }
                else
                {
                    tempCircuitBreakerDisplayResult.Ii.IsApplicable = false;
                }  

                // Manage Ti's visualisation
                if (this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.IsApplicable)
                {
                    tempCircuitBreakerDisplayResult.Ti.IsApplicable = true;
                    tempCircuitBreakerDisplayResult.Ti.Value = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value;
                }
                else
                {
                    tempCircuitBreakerDisplayResult.Ti.IsApplicable = false;
                }  

                // The Ii factor is cleared when it equals zero written in the current UI culture,
                // so the display must format it with that same culture.
                if (this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable)
                {
                    if (this.CurrentSolution.StorageCurve == ElectricalDataApi.Curve.CurveStorage.Embedded)
                    {
                      tempCircuitBreakerDisplayResult.IiFactor = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IiFactor;
                      double value = 0;
                      // Zero formats as "0" in every culture, but the string comparison still
                      // depends on the culture.
                      if(tempCircuitBreakerDisplayResult.IiFactor.Equals(string.Format(CultureInfo.CurrentUICulture, "{0}", value), StringComparison.CurrentCulture))
                      {
                        tempCircuitBreakerDisplayResult.IiFactor = string.Empty;
                      }
                    }
                    else
                    {
                        tempCircuitBreakerDisplayResult.IiFactor = String.Empty;
                    }
                }
                else
                {
                    tempCircuitBreakerDisplayResult.IiFactor = String.Empty;
                }
                }
                else
                {
                  tempCircuitBreakerDisplayResult.IsdFactor = String.Empty;
                  tempCircuitBreakerDisplayResult.IrFactor = String.Empty;
                  tempCircuitBreakerDisplayResult.IiFactor = String.Empty;
                }
 
                // Update Withdrawable Flag
                tempCircuitBreakerDisplayResult.IsWithdrawable.Value = this.CurrentSolution.IsWithdrawable;

          // update motor Starter display result
          tempCircuitBreakerDisplayResult.HasMotorMechanism.Value = this.CurrentSolution.HasMotorMechanism;
        }

        // Runs after the settings above, so its Ti, TCr, ICr, Ii and TLr applicability overrides
        // the values set earlier.
        this.updateCircuitBreakerDisplayResult(tempCircuitBreakerDisplayResult);
        this.AssociatedDisplayResult = tempCircuitBreakerDisplayResult;
      }

      base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
    }

    /// <summary>
    /// Method Used to Update Circuit Breaker Display Result.
    /// </summary>
    /// <param name="tempCircuitBreakerDisplayResult">Used Circuit Breaker Display result in update por the display value</param>
    private void updateCircuitBreakerDisplayResult(CircuitBreakerDisplayResult tempCircuitBreakerDisplayResult)
    {
      if(this.CurrentSolution.ANSI5051TrippingCurves.Count > 0)
      {
        // A setting is editable only when more than one value is allowed; a single fixed value is
        // locked.
        tempCircuitBreakerDisplayResult.Ti.IsApplicable = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.AllowedDisplayedValues.Count > 1 ? true : false;
        tempCircuitBreakerDisplayResult.TCr.IsApplicable = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.AllowedDisplayedValues.Count > 1 ? true : false;
        tempCircuitBreakerDisplayResult.ICr.IsApplicable = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.AllowedDisplayedValues.Count > 1 ? true : false;
        tempCircuitBreakerDisplayResult.Ii.IsApplicable = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.AllowedDisplayedValues.Count > 1 ? true : false;
        tempCircuitBreakerDisplayResult.TLr.IsApplicable = this.CurrentSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.AllowedDisplayedValues.Count > 1 ? true : false;
       }
    }

    /// <summary>
    /// Overriden method to test if a solution already exists in the solution collection list.
    /// </summary>
    /// <param name="parameters">Used to pass Circuit Breaker solution used to test.</param>
    /// <returns> True if the solution is found.</returns>
    public override Boolean isTestedSolutionInSolutionCollection(object parameters)
    {
      CircuitBreakerSolution cbSolution = null;
            // Matching is by trimmed label text, so two solutions with the same label count as a
            // duplicate.
            String solutinLabelToTest = parameters.ToString().Trim();
            foreach (Solution solution in this.SolutionList)
            {
                cbSolution = solution as CircuitBreakerSolution;
                // Every item in SolutionList is assumed to be a CircuitBreakerSolution; any other
                // type makes cbSolution null here.
                if (cbSolution.SolutionLabel == solutinLabelToTest)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method used to update the componants values to be displayed by the motor Starter Component.
        /// </summary>
        public void UpdateMotorStarterDisplayResult()
        {
            (this.AssociatedDisplayResult as CircuitBreakerDisplayResult).UpstreamProtectionImplementation.IsApplicable = this.CurrentSolution.HasIntegratedUpstreamProtection;
            (this.AssociatedDisplayResult as CircuitBreakerDisplayResult).ContactorImplementation.IsApplicable = this.CurrentSolution.HasIntegratedContactor;
        }
    }
}
