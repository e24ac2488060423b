/*
 * Decides whether a protection couple is selective (Total, Limited or None) and up to what
 * current, by combining a selectivity table lookup with geometric checks of the two curves. The
 * override of updateCoupleSelectivityState first queries the table; when no entry exists the
 * couple is marked None and nothing else runs. Otherwise the table result is applied, the curves
 * may be intersected (with the MV-scaled upstream curves for LV-to-MV couples), and several
 * conditions decide whether the table result then replaces the curve result. The void table helper
 * writes the shared base-class state Selectivity, SelectivityLimit and IsSelectivityFoundInDb.
 */
using System;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    public class ProtectionCoupleCbt : ProtectionCouple
    {
        /// <summary>
        /// Passes every argument to the base unchanged; the geometry curves and
        /// MaxShortCircuitCurrent used below are base-class members.
        /// </summary>
        public ProtectionCoupleCbt(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves, int dhruvasVoltage, LVToMVCoupleInformation lvtoMvCoupleInformation, bool withoutSettingChange, bool hto)
            : base(downStreamHasCurves, upStreamHasCurves, dhruvasVoltage, lvtoMvCoupleInformation, withoutSettingChange, hto)
        {
        }

        protected override SelectivityStates updateCoupleSelectivityState()
        {
            // These defaults stand if either geometry curve is null, and Selectivity is then
            // returned as it was.
            IsSelectivityFoundInDb = true;
            SelectivityLimit = Double.PositiveInfinity;
            if (UpStreamGeometryCurve != null && DownStreamGeometryCurve != null)
            {
                // Either cast yields null when its holder is not a SwitchgearSolution; the table
                // reapplication near the end needs both to be non-null.
                var upstreamSwitchgearSolution = upStreamHasCurves as SwitchgearSolution;
                var downStreamSwitchgearSolution = downStreamHasCurves as SwitchgearSolution;
                if (upstreamSwitchgearSolution != null && downStreamSwitchgearSolution != null)
                {
                    LogMessages("Downstream:" + downStreamSwitchgearSolution.SolutionLabel);
                    LogMessages("Upstream:" + upstreamSwitchgearSolution.SolutionLabel);
                }

                var doSettingChangeCheck = true;
                bool doTableLookup = false;
                // limitComp stays at double.MinValue unless an upstream instantaneous or magnetic
                // threshold is found during the curve check.
                double limitComp = double.MinValue;

                // Evaluated up front but used only after the curve check, to force a table lookup
                // when the result is Limited.
                bool areBothCurvesDisabled = AreBothCurvesDisabled();


                var isEnhancedSelectivityLimitStatus = false;
                // The out flag is later copied to IsSelectivityLimitEnhancedByFiliation.
                var dbSelectivityLimit = getSelectivityResultFromTable(upstreamSwitchgearSolution, downStreamSwitchgearSolution, out isEnhancedSelectivityLimitStatus);

                // Negative infinity means no table entry: the couple is None and every later step,
                // including the filiation flag, is skipped.
                if (Double.IsNegativeInfinity(dbSelectivityLimit))
                {
                    IsSelectivityFoundInDb = false;
                    Selectivity = SelectivityStates.None; 
                }
                else
                {
                    // Applies the table limit now, so Selectivity and SelectivityLimit hold table
                    // values before any curve check. For example, a limit of 6000 against a
                    // maximum short-circuit current of 10000 gives Limited, while 12000 or exactly
                    // 10000 gives Total.
                    getSelectivityResultFromTable(upstreamSwitchgearSolution, downStreamSwitchgearSolution, isEnhancedSelectivityLimitStatus, 
                        limitComp, dbSelectivityLimit);
                
                    // When the downstream tripping curve has no long fragment, the curve check is
                    // skipped and a lookup is forced, so the table result is kept.
                    var downStreamTrippingCurve = downStreamHasCurves.CurveUsedForDownDiscriminationDevice as ITrippingCurve;
                    if (downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null && downStreamTrippingCurve != null && downStreamTrippingCurve.LongFragment == null)
                    {
                        doSettingChangeCheck = false;
                        doTableLookup = true;
                        LogMessages("Search DB because downStreamTrippingCurve.LongFragment is null");
                    }

                // Two fuse combination units are likewise decided by the table alone.
                if (downStreamHasCurves != null && upStreamHasCurves != null && downStreamHasCurves is FuseCombinationUnitSolution && upStreamHasCurves is FuseCombinationUnitSolution)
                {
                    doSettingChangeCheck = false;
                    doTableLookup = true;
                    LogMessages("Search DB because both Upstream and downstream is Fuse Solution");
                }
                    // withoutSettingChange also skips the curve check, but unlike the cases above
                    // it does not force a lookup.
                    if (doSettingChangeCheck && !withoutSettingChange)
                    {
                        // The ref arguments start from the table-derived state and limit; whatever
                        // CheckIntersection leaves in them replaces both.
                        var selectivityState = Selectivity;
                        var selectivityLimit = SelectivityLimit;

                        //Find the discrimination status using the geometrical intercepts
                        CheckIntersection(DownStreamGeometryCurve, UpStreamGeometryCurve, MaxShortCircuitCurrent, ref selectivityState, ref selectivityLimit);
                        Selectivity = selectivityState;
                        SelectivityLimit = selectivityLimit;

                        LogMessages(string.Format(CultureInfo.InvariantCulture, "Curve Intersection finds {0} with limit {1}", Selectivity, SelectivityLimit));
                        // For LV-to-MV couples the downstream curve is also intersected with the
                        // X-scaled and Y-scaled upstream MV curves. Only their limits are used,
                        // and the smallest of the three wins: limits of 9000, 7000 and 8000 give
                        // 7000. The state from the first intersection stays.
                        if (lvToMVCoupleInformation.IsLVToMVCouple)
                        {
                            SelectivityStates selectivityStateX = SelectivityStates.None;
                            SelectivityStates selectivityStateY = SelectivityStates.None;

                            double selectivityLimitX = double.PositiveInfinity;
                            double selectivityLimitY = double.PositiveInfinity;

                            CheckIntersection(DownStreamGeometryCurve, upStreamGeometryMVCurveXScaled, MaxShortCircuitCurrent, ref selectivityStateX, ref selectivityLimitX);

                            CheckIntersection(DownStreamGeometryCurve, upStreamGeometryMVCurveYScaled, MaxShortCircuitCurrent, ref selectivityStateY, ref selectivityLimitY);

                            SelectivityLimit = Math.Min(Math.Min(selectivityLimitX, selectivityLimitY), SelectivityLimit);
                        }

                        // The ratio is read from the resources factory on each evaluation and
                        // scales the last upstream threshold into limitComp.
                        var curveLimit = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateCurveLimitRatioReader();
                        var limitRatio = curveLimit.ReadLimitValue();

                        // Instantaneous thresholds take precedence; magnetic ones are used only
                        // when there are no instantaneous values. Keys.Last() takes the last key
                        // in enumeration order.
                        if (upStreamHasCurves.CurveUsedForDownDiscriminationDevice != null && upStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting != null)
                        {
                            ProtectionFunctionSetting upStreamProtectionSetting = upStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;

                            if (upStreamProtectionSetting.InstantaneousSettings != null && upStreamProtectionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Count > 0)
                            {
                                limitComp = limitRatio * upStreamProtectionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last();
                                LogMessages(string.Format(CultureInfo.InvariantCulture, "Limit computation for Check: Selectivity limit {0}, trip unit instantaneous limit {1} and limitComp is {2}",
                                                        SelectivityLimit, upStreamProtectionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last(), limitComp));
                                // Example: a ratio of 0.8 and a last threshold of 4000 give
                                // limitComp 3200. A non-Total result with a limit of 3500 then
                                // forces a lookup, while a Total result never does.
                                if (Selectivity != SelectivityStates.Total && SelectivityLimit > limitComp)
                                {
                                    LogMessages(string.Format(CultureInfo.InvariantCulture, "Search DB as Selectivity limit {0} > trip unit instantaneous limit {1} and Selectivity is {2}",
                                                        SelectivityLimit, limitComp, Selectivity));
                                    doTableLookup = true;
                                }
                            }
                            else if (upStreamProtectionSetting.MagneticSettings != null && upStreamProtectionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Count > 0)
                            {
                                limitComp = limitRatio * upStreamProtectionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last();
                                LogMessages(string.Format(CultureInfo.InvariantCulture, "Limit computation for Check: Selectivity limit {0}, trip unit magnetic limit {1} and limitComp is {2}",
                                                        SelectivityLimit, upStreamProtectionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last(), limitComp));

                                if (Selectivity != SelectivityStates.Total && SelectivityLimit > limitComp)
                                {
                                    LogMessages(string.Format(CultureInfo.InvariantCulture, "Search DB as Selectivity limit {0} > trip unit magnetic limit {1} and Selectivity is {2}",
                                                        SelectivityLimit, limitComp, Selectivity));
                                    doTableLookup = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        LogMessages(string.Format(CultureInfo.InvariantCulture, ".Net curve verification not done"));
                    }

                    // This check applies whether or not the curve check ran.
                    if (areBothCurvesDisabled && Selectivity == SelectivityStates.Limited)
                    {
                        doTableLookup = true;
                        LogMessages(string.Format(CultureInfo.InvariantCulture, "Bypassing all logic to look into DB as the trip unit settings are disabled and Selectivity is limited"));

                    }

                    // A lookup also happens when the result is Total with an unbounded maximum
                    // current, or when the limit exceeds the maximum current, e.g. 12000 against
                    // 10000.
                    if (doTableLookup || (((Selectivity == SelectivityStates.Total) && double.IsPositiveInfinity(MaxShortCircuitCurrent)) ||
                          SelectivityLimit > MaxShortCircuitCurrent))
                    {
                        if (upstreamSwitchgearSolution != null && downStreamSwitchgearSolution != null)
                        {
                            // Reapplies the table limit fetched at the start, overwriting the
                            // curve result. This is skipped when either holder is not a
                            // SwitchgearSolution.
                            getSelectivityResultFromTable(upstreamSwitchgearSolution, downStreamSwitchgearSolution, isEnhancedSelectivityLimitStatus,
                                limitComp, dbSelectivityLimit);
                        }
                    }
                    else
                    {
                        LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity not searched in DB"));
                    }

                    // A Limited result whose limit lies above the maximum current is promoted, so
                    // a limit of 8000 with a maximum of 6000 becomes Total; equal values stay
                    // Limited.
                    if (Selectivity == SelectivityStates.Limited && MaxShortCircuitCurrent < SelectivityLimit)
                    {
                        Selectivity = SelectivityStates.Total;
                        LogMessages(string.Format(CultureInfo.InvariantCulture, "If Selectivity is limited with MaxShortCircuitCurrent < SelectivityLimit => Selectivity=Total"));

                    }

                    // Set only on the path where a table entry was found; otherwise the property
                    // keeps its prior value.
                    IsSelectivityLimitEnhancedByFiliation = isEnhancedSelectivityLimitStatus;
                }
            }
            LogMessages(string.Format(CultureInfo.InvariantCulture, "Finally: Selectivity => {0} and Selectivity Limit is {1}", Selectivity, SelectivityLimit));
            // Logging is turned off after the final message on each normal return from this
            // method.
            Logger.DisableLogging(); 
            return Selectivity;
        }

        /// <summary>
        /// Writes the table outcome into the shared state. A limit other than negative infinity
        /// sets SelectivityLimit, giving Limited when it is below MaxShortCircuitCurrent and Total
        /// otherwise. Negative infinity leaves Selectivity alone and takes the limit from the
        /// upstream instantaneous threshold, else the magnetic one, else limitComp; it also clears
        /// IsSelectivityFoundInDb.
        /// </summary>
        private void getSelectivityResultFromTable(SwitchgearSolution upstreamSwitchgearSolution, SwitchgearSolution downstreamSwitchgearSolution, bool enhancedSelectivityLimit,
            double limitComp, double dbSelectivityLimit)
        {
            if (!double.IsNegativeInfinity(dbSelectivityLimit))
            {
                SelectivityLimit = dbSelectivityLimit;
                LogMessages(string.Format(CultureInfo.InvariantCulture, "DB Selectivity limit found as {0}", dbSelectivityLimit));
                if (dbSelectivityLimit < MaxShortCircuitCurrent)
                {
                    Selectivity = SelectivityStates.Limited;
                    LogMessages(string.Format(CultureInfo.InvariantCulture, "DB Selectivity limit less than MaxShortCircuitCurrent"));
                }
                else
                {
                    Selectivity = SelectivityStates.Total;
                    LogMessages(string.Format(CultureInfo.InvariantCulture, "DB Selectivity limit grater than or equal to MaxShortCircuitCurrent"));
                }
            }

            else
            {
                LogMessages(string.Format(CultureInfo.InvariantCulture, "DB Selectivity is -ve infinity so discrimination is Limited"));
                // Unlike limitComp, the thresholds in this branch are used without the limit
                // ratio.
                double finalLimit = limitComp;
                var upstreamProtectionSetting = upStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;
                if (upstreamProtectionSetting.InstantaneousSettings != null && upstreamProtectionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Count > 0)
                {
                    finalLimit = upstreamProtectionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last();
                    LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity limit is upstream curve IInstantaneous Threshold"));
                }
                else if (upstreamProtectionSetting.MagneticSettings != null && upstreamProtectionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Count > 0)
                {
                    finalLimit = upstreamProtectionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last();
                    LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity limit is upstream curve Magnetic Threshold"));
                }
                SelectivityLimit = finalLimit;
                
                LogMessages(string.Format(CultureInfo.InvariantCulture, "DB Selectivity is -ve infinity so final limit is {0}", finalLimit));
                IsSelectivityFoundInDb = false;
            }
        }

        /// <summary>
        /// Returns the table limit and the filiation flag without writing any state.
        /// </summary>
        private double getSelectivityResultFromTable(SwitchgearSolution upstreamSwitchgearSolution, SwitchgearSolution downstreamSwitchgearSolution, out bool enhancedSelectivityLimit)
        {
            double value;
            // With no upstream protection the constructor's voltage is used; otherwise the
            // upstream component's Vr value is used.
            if (UpStreamProtection == null)
            {
                value = SelectivityRuntimeDatabase.GetSelectivityLimit(upstreamSwitchgearSolution, downstreamSwitchgearSolution, dhruvasVoltage, out enhancedSelectivityLimit);
            }
            else
            {
                value = SelectivityRuntimeDatabase.GetSelectivityLimit(upstreamSwitchgearSolution, downstreamSwitchgearSolution, UpStreamProtection.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value, out enhancedSelectivityLimit);
            }

            return value;
        }
    }
}
