using System;
using Logger = JaldeMex.CustomerSoftware.Kernel.Logging.Logger;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Shared base for electronic trip units. Each current accessor returns NaN when its fragment
    /// or curve is absent, rather than 0.
    /// </summary>
    [Serializable]
    public abstract class MicrologicStrProtectionFunction : ElectronicProtectionFunction
    {
        protected MicrologicStrProtectionFunction()
        {
        }

        /// <summary>
        /// Gets the value of the current I1
        /// </summary>
        public override double I1Value
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.LongFragment != null)
                    return TrippingCurve.LongFragment.Threshold;
                else 
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the minimum possible value for the current I1
        /// </summary>
        public override double I1MinValue
        {
            // Min I1 = Rating × first K0 (if present) × first K. For example, 100 × 0.5 × 0.4 =
            // 20. K itself is required and is not null-checked.
            get
            {
                if (TrippingCurve != null && TrippingCurve.LongFragment != null)
                {
                    var value = Rating;
                    var parameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K0];
                    if (parameter != null)
                        value *= parameter.FirstValue;
                    var prop = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K];
                    value *= prop.FirstValue;
                    return value;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the maximum possible value for the current I1
        /// </summary>
        public override double I1MaxValue
        {
            // Max I1 = Rating × last K0 (if present) × last K.
            get
            {
                if (TrippingCurve != null && TrippingCurve.LongFragment != null)
                {
                    var value = Rating;
                    var parameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K0];
                    if (parameter != null)
                        value *= parameter.LastValue;
                    var prop = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K];
                    value *= prop.LastValue;
                    return value;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the value of the current T1
        /// </summary>
        public override double T1Value
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.LongFragment != null)
                    return TrippingCurve.LongFragment.Temporization;
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the value of the current I2
        /// </summary>
        public override double I2Value
        {
            // I2 is Kasv times I1 when a long fragment exists, or times Rating otherwise; Kasv is
            // not null-checked.
            get
            {
                if (TrippingCurve != null && TrippingCurve.ShortFragment != null)
                {
                    var param = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.Kasv];
                    if (TrippingCurve.LongFragment != null)
                        return I1Value*param.Value;
                    else
                        return Rating*param.Value;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the minimum possible value for the current I2
        /// </summary>
        public override double I2MinValue
        {
            // Min I2 is based on min I1. For example, I1 min 20 × Kasv first 1.5 gives 30.
            get
            {
                if (TrippingCurve != null && TrippingCurve.ShortFragment != null)
                {
                    var param = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.Kasv];
                    if (TrippingCurve.LongFragment != null)
                        return I1MinValue*param.FirstValue;
                    else
                        return Rating*param.FirstValue;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the maximum possible value for the current I2
        /// </summary>
        public override double I2MaxValue
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.ShortFragment != null)
                {
                    var param = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.Kasv];
                    if (TrippingCurve.LongFragment != null)
                        return I1MaxValue*param.LastValue;
                    else
                        return Rating*param.LastValue;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the value of the current T2
        /// </summary>
        public override double T2Value
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.ShortFragment != null)
                    return TrippingCurve.ShortFragment.Temporization;
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the value of the current I3
        /// </summary>
        public override double I3Value
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.InstantenousFragment != null)
                    return TrippingCurve.InstantenousFragment.Threshold;
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the minimum possible value for the current I3
        /// </summary>
        public override double I3MinValue
        {
            // I3 is relative to Rating, not to I1.
            get
            {
                if (TrippingCurve != null && TrippingCurve.InstantenousFragment != null)
                {
                    var param = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.K];
                    return Rating*param.FirstValue;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the maximum possible value for the current I3
        /// </summary>
        public override double I3MaxValue
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.InstantenousFragment != null)
                {
                    var param = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.K];
                    return Rating*param.LastValue;
                }
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Gets the value of the current T3
        /// </summary>
        public override double T3Value
        {
            get
            {
                if (TrippingCurve != null && TrippingCurve.InstantenousFragment != null)
                    return TrippingCurve.InstantenousFragment.Temporization;
                else
                    return double.NaN;
            }
        }

        /// <summary>
        /// Fragments may be missing independently; each missing section clears its settings with
        /// null and -1.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            if (TrippingCurve.LongFragment != null)
            {
                IrMicrologicRelToRating(TrippingCurve, TrippingCurve.LongFragment, Rating);
                TrAbsSimple(TrippingCurve, TrippingCurve.LongFragment);
            }
            else
            {
                TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
                TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);
            }

            if (TrippingCurve.ShortFragment != null)
            {
                // Passes the long threshold as the reference for I2, or Rating when there is no
                // long fragment.
                ImMicrologicRelToI1(TrippingCurve, TrippingCurve.ShortFragment,
                    TrippingCurve.LongFragment != null ? TrippingCurve.LongFragment.Threshold : Rating);
                TmAbsSimple(TrippingCurve, TrippingCurve.ShortFragment);
            }
            else
            {
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }

            if (TrippingCurve.InstantenousFragment != null)
            {
                IiMicrologicRelToRating(TrippingCurve, TrippingCurve.InstantenousFragment, Rating);
                TInstAbsSimple(TrippingCurve, TrippingCurve.InstantenousFragment);
            }
            else
            {
                TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
                TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
            }
        }
    }
}
