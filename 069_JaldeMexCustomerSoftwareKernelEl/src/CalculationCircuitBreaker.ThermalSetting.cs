using System;
using System.Collections.Generic;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Performs all calculations for circuit breaker component
    /// </summary>
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        #region UpdateDefaultCurveSettingForThermalPart
        /// <summary>
        /// Sets the long-time pickup and delay on the first tripping curve from the allowed values.
        /// Always returns true; a null solution or an empty or null first curve leaves everything
        /// unchanged.
        /// </summary>
        private bool UpdateDefaultCurveSettingForThermalPart(CircuitBreakerSolution cbs)
        {
            bool result = true;
            if(cbs != null && cbs.ANSI5051TrippingCurves.Any() && cbs.ANSI5051TrippingCurves[0] != null)
            {
                if (cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.IsApplicable)
                {
                    bool shouldApplyNeutralSetting = cbs.NeutralPhaseRatio == NeutralPhaseRatioEnum.FourPoleSwitch_4_4R;
                    double currentForSetting = SizingWishes.GetCurrentForSetting(shouldApplyNeutralSetting);
                    
                    // The pickup becomes the first allowed key that is at least the required
                    // current, so the key order decides which value wins. With keys 100, 125, 160
                    // and a current of 110, the pickup is 125. If no key reaches the current, the
                    // pickup keeps its old value.
                    foreach (double value in cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThresholdPropertyParameterValues.Keys)
                        if (value >= currentForSetting)
                        {
                            cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value = value;
                            break;
                        }
                }

                // Refreshes the curve fragments after the pickup change and before the delay is
                // chosen, so the delay is set against the updated curve.
                cbs.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);

                if (cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.IsApplicable)
                {
                    // A load block gets the first allowed delay, a source block the last, and any
                    // other block the middle one.
                    if (DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsLoadBlock())
                    {
                        // first value
                        cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value = cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues.Keys.First();
                    }
                    else if (DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock())
                    {
                        // last value
                        cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value = cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues.Keys.Last();
                    }
                    else
                    {
                        //middle value
                        int midCount = cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues.Count / 2;
                        // With 5 allowed delays, midCount is 2, which is the third value. With 4
                        // it is also 2, the upper of the two middle values. An empty list throws
                        // here, while First() and Last() in the branches above throw on an empty
                        // list as well.
                        KeyValuePair<double, ParameterValueEntry> myVar = cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues.ElementAt(midCount);
                        cbs.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value = myVar.Key;
                    }
                }

                // Refreshes the fragments again so they reflect the new delay.
                cbs.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);

            }
            return result;
        }

        #endregion

        #region IsApplyMagnetic Settings Satisfied
        /// <summary>
        /// Determines if previously calculated values of Ithr, Itd values are still meeting the requirements 
        /// with given circuitBreakerSolution object.
        /// </summary>
        /// <param name="circuitBreakerSolution">Former calculated circuitBreakerSolution.</param>
        /// <param name="previousValues">Previous values from the former calculation.</param>
        /// <param name="shortCircuitLimit">Contains info of maximum and minimum ceiling value of fault currents.</param>
        /// <param name="buswayConnected">Whether or not the current projecct is connected to busway</param>
        /// <param name="buswayIef">Ief of the busway in the current project</param>
        /// <returns>Boolean value indicating whether or not the Ithr/Ith values still meet the requirements.</returns>
        private bool IsApplyMagneticSettingsSatisfied(CircuitBreakerSolution circuitBreakerSolution, List<double> previousValues, ShortCircuitImLimit shortCircuitLimit, bool buswayConnected, double buswayIef)
        {
            bool result = false;
            // Tries the previous short-circuit pickups in list order and stops at the first one
            // that passes. If none passes, the last one tried stays set on the curve. An empty
            // list returns false and leaves the setting unchanged.
            foreach (double previousValue in previousValues)
            {
                circuitBreakerSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value = previousValue;
                circuitBreakerSolution.ANSI5051TrippingCurves[0].UpdateFragmentParameters(false);

                // The breaking-time state has to be computed for this pickup before the normative
                // rule is checked against it.
                GetDirectProtectionStateRegardingBreakingTime((DesignElectricalNetworkComponent as NetCircuitBreaker), circuitBreakerSolution, shortCircuitLimit);
                // Passes only when the "satisfied" flag is present in the returned flags.
                result = (VerifyNormativeRuleRegardingImSetting(circuitBreakerSolution, shortCircuitLimit, true) & NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied) == NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied;

                // Second check to reject an Im value greater than Ief if connected to busway
                if (result && buswayConnected && previousValue > buswayIef)
                    result = false;

                if (result)
                    break;
            }

            return result;
        }
        #endregion
    }
}
