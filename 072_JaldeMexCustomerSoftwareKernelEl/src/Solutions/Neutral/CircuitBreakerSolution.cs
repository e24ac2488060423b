using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Serializable, so every field here travels with the solution; the curve storage default B2D
    /// applies only when a value is not set afterwards.
    /// </summary>
    [Serializable]
    public class CircuitBreakerSolution : SwitchgearSolution
    {
        #region Methods

        /// <summary>
        /// WarningList starts empty rather than null, so callers can add warnings without a null
        /// check.
        /// </summary>
        public CircuitBreakerSolution() { WarningList = new List<string>(); }
        /// <summary>
        /// Updates the component with solution
        /// </summary>
        /// <param name="electricalComponent">The electrical component.</param>
        public override void UpdateComponentWithSolution(ElectricalEquipment.ElectricalComponent electricalComponent)
        {
        }

        /// <summary>
        /// Column headers for the tab-separated debug row; the order must match ToDebugString field
        /// for field, or the columns shift.
        /// </summary>
        public override string TitleDebugString()
        {
            string tab = "\t";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("CB_Range");                               //0
            stringBuilder.Append(tab + "CB_Designation");                   //1
            stringBuilder.Append(tab + "CB_Rating");                        //2
            stringBuilder.Append(tab + "CB_InterruptedPoles");              //3
            stringBuilder.Append(tab + "TU_Designation");                   //4
            stringBuilder.Append(tab + "TU_Rating");                        //5
            stringBuilder.Append(tab + "TU_DetectedPoles");                 //6
            stringBuilder.Append(tab + "CB_IccEnhanced");                   //7
            stringBuilder.Append(tab + "CB_Icu");                           //8
            stringBuilder.Append(tab + "CB_OnePoleBreakingCapacity");       //9
            stringBuilder.Append(tab + "CBBreaker_CBBreakerId");            //10
            stringBuilder.Append(tab + "CBTripUnit_CBTripUnitId");          //11
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Emits one tab-separated row in the same column order as TitleDebugString. IBreakDevice
        /// and IProtectDevice are dereferenced without checks, so both must be set before calling.
        /// </summary>
        public override string ToDebugString()
        {
            string tab = "\t";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.Range.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(IBreakDesignation.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(BreakerRating.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(IProtectDesignation);
            stringBuilder.Append(tab);
            stringBuilder.Append(IProtectDevice.TripUnitComponent.Ir);
            stringBuilder.Append(tab);
            stringBuilder.Append(IProtectDevice.TripUnitComponent.DetectedPoles.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value);
            stringBuilder.Append(tab);
            // Column 8 holds Icu under IEC and Icn under ANSI/NEMA; for any other standard it
            // stays empty, but the tab after it is still written so later columns keep their
            // position.
            if (StandardTypeOf == SwitchgearStandardTypeOf.IEC)
            {
                stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.Icu.Value);
            }
            else if (StandardTypeOf == SwitchgearStandardTypeOf.ANSI_NEMA)
            {
                stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.Icn.Value);
            }
            stringBuilder.Append(tab);
            stringBuilder.Append(IBreakDevice.CircuitBreakerComponent.OnePoleIcu.Value);
            stringBuilder.Append(tab);
            stringBuilder.Append(BddBreakerId);
            stringBuilder.Append(tab);
            stringBuilder.Append(BddTripUnitId);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Rebuilds the Argos definition on each Argos curve from the protect device designation,
        /// its phase rating and the curve's own setting type. Curves of other types are left
        /// unchanged. IProtectDevice must be non-null if any Argos curve is present.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X22Compatibity()
        {
            foreach (ITrippingCurve curve in ANSI5051TrippingCurves)
            {
                var argosCurve = curve as ArgosTrippingCurve;
                if (argosCurve != null)
                {
                    var argosTripUnitDef = new ArgosTripUnitDefinition(IProtectDevice.Designation.Value, IProtectDevice.TripUnitComponent.InPhase.Value, argosCurve.SettingType);
                    argosCurve.ArgosDefinition = argosTripUnitDef;
                }
            }
        }

        #endregion

        #region Properties

        public CurveStorage StorageCurve
        {
            get
            {
                return _curveStorage;
            }
            set
            {
                _curveStorage = value;
            }
        }
        public NeutralPhaseRatioCapacityEnum NeutralPhaseRatioCapacity { get; set; }

        /// <summary>
        /// Empty unless a break device with assembly resources exists. Example: "Range - Breaker -
        /// TripUnit - 100A", where the rating part is added only when IProtectRating is set.
        /// </summary>
        public override string SolutionLabel
        {
            get
            {
                string label = "";
                if (IBreakDevice != null && IBreakDevice.Range.AssemblyResources != null)
                {
                    label += IBreakDevice.Range.Value;
                    label += " - " + IBreakDesignation;
                    label += " - " + IProtectDesignation;
                    if (IProtectRating != null)
                    {
                        label += " - " + IProtectRating.DisplayedValue + IProtectRating.UnitLabel;
                    }
                }
                return label;
            }
        }

        /// <summary>
        /// Gets the polarity for the circuit breaker in the selected configuration
        /// begin by the number of poles by phase, suffixed by phase ratio
        /// </summary>
        public override string Poles
        {
            // Phase poles come from the breaker's interrupted poles. Neutral poles are the trip
            // unit's detected poles, plus one when the neutral is protected. With no protect
            // device the neutral count stays 0, and with no break device the result is an empty
            // string.
            get
            {
                if (IBreakDevice != null)
                {
                    var numPolePhase = IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value;
                    
                    var numPoleNeutral = 0;

                    if (IProtectDevice != null)
                    {
                        numPoleNeutral = IProtectDevice.TripUnitComponent.DetectedPoles.Value;
                        if (NeutralPhaseRatio != NeutralPhaseRatioEnum.Unprotected)
                        {
                            numPoleNeutral++;
                        }
                    }
                    return (new Polarity(numPolePhase, numPoleNeutral, NeutralPhaseRatio, false)).ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// A circuit breaker always carries its protection in the same device, so this is fixed at
        /// Integrated.
        /// </summary>
        public override IBreakProtectionTypeOf IBreakProtectionTypeOf
        {
            get
            {
                return IBreakProtectionTypeOf.Integrated;
            }
        }

        public List<string> WarningList { get; set; }

        public int BddBreakerRangeId { get; set; }

        public int BddBreakerId { get; set; }

        public int BddTripUnitId { get; set; }

        /// <summary>
        /// Throws if IBreakDevice is null; unlike Poles there is no guard.
        /// </summary>
        public double IcuEnhanced
        {
            get
            {
                return IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value;
            }
        }

        /// <summary>
        /// size the sum of the sizes of the phase conductor = x * IMD or  x* Ir
        /// </summary>
        public double ISizePhase
        {
            get
            {
                return iSizePhase;
            }
            set
            {
                iSizePhase = value;
            }
        }

        public SystemEarthingArrangementEnumeration SystemEarthingArrangement
        {
            get
            {
                return _systemEarthingArrangement;
            }
            set
            {
                _systemEarthingArrangement = value;
            }
        }

        [Obsolete("used for functional tests compatibility")]
        public ITrippingCurve TrippingCurve
        {
            get
            {
                // Built fresh on each call from ANSI5051TrippingCurves; index 0 is the trip unit
                // curve whenever that curve is present.
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        /// <summary>
        /// Returns a new list on every call, so adding to it changes nothing. The trip unit curve
        /// goes first and the thermal relay curve second, and each is added only if its whole chain
        /// is non-null. The list is empty when neither is present.
        /// </summary>
        public override List<ITrippingCurve> ANSI5051TrippingCurves
        {
            get
            {
                List<ITrippingCurve> curves = new List<ITrippingCurve>();
                if (IProtectDevice != null && IProtectDevice.TripUnitComponent != null && IProtectDevice.TripUnitComponent.Ansi5051ProtectionFunction != null)
                {
                    curves.Add(IProtectDevice.TripUnitComponent.Ansi5051ProtectionFunction.TrippingCurve);
                }


                if (IThermalRelayDevice != null && IThermalRelayDevice.ThermalRelayItem != null && IThermalRelayDevice.ThermalRelayItem.Ansi5051ProtectionFunction != null)
                {
                    curves.Add(IThermalRelayDevice.ThermalRelayItem.Ansi5051ProtectionFunction.TrippingCurve);
                }
                return curves;
            }
        }

        /// <summary>
        /// All of the curve selectors below return the first curve, or null when there is none.
        /// That makes them depend on the trip unit curve coming first in the list.
        /// </summary>
        public override ITrippingCurve SwitchProtectionCurve
        {
            get
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        public override ICurve CurveUsedForDownDiscriminationDevice
        {
            get
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    // For standard 2 maximum ANSI51Protection function (ANSI23 and LTD)
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        public override ICurve CurveUsedForUpDiscriminationDevice
        {
            get
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    // For standard 2 maximum ANSI51Protection function (ANSI23 and LTD)
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        public override ITrippingCurve CurveUsedForDirectProtectionBreakingTime
        {
            get
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    // For standard 2 maximum ANSI51Protection function (ANSI23 and LTD)
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        public override ITrippingCurve CurveUsedToVerifyNormativeRuleRegardingImSetting
        {
            get
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    // For standard 2 maximum ANSI51Protection function (ANSI23 and LTD)
                    return ANSI5051TrippingCurves[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the switchgear standard (IEC, ANSI/NEMA)
        /// </summary>
        /// <value>The switchgear standard.</value>
        public SwitchgearStandardTypeOf StandardTypeOf
        {
            get
            {
                return standardTypeOf;
            }
            set
            {
                standardTypeOf = value;
            }
        }

        /// <summary>
        /// Gets or sets the marketing order of the range
        /// </summary>
        public int RangeMarketingOrder { get; set; }

        /// <summary>
        /// Gets or sets the breakingCapacity position of the breaker
        /// </summary>
        public int BreakingCapacityOrder { get; set; }

        /// <summary>
        /// Gets or sets the marketing order of the incomer unit
        /// </summary>
        public int IncomerMarketingOrder { get; set; }

        /// <summary>
        /// Gets or sets the marketing order of the option
        /// </summary>
        public int OptionOrder { get; set; }

        #endregion

        #region Attributs
        /// <summary>
        /// A zero size means no phase size has been assigned yet.
        /// </summary>
        private double iSizePhase = 0;
        private SwitchgearStandardTypeOf standardTypeOf;
        private SystemEarthingArrangementEnumeration _systemEarthingArrangement;
        private CurveStorage _curveStorage = CurveStorage.B2D;
        #endregion
    }

    /// <summary>
    /// Plain pair of pole counts, separate from the Poles string property on the solution.
    /// </summary>
    public class Poles
    {
        public int InterruptedPole { get; set; }
        public int DetectedPole { get; set; }
    }
}
