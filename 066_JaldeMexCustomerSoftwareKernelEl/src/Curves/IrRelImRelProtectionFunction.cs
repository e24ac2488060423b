using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Thermal-magnetic protection whose long and short thresholds are both set as multiples K of
    /// Rating; rebuilds both tolerance bands whenever a parameter changes.
    /// </summary>
    [Serializable]
    public class IrRelImRelProtectionFunction : ThermalMagneticProtectionFunction
    {
        public IrRelImRelProtectionFunction()
        {
        }

        /// <summary>
        /// Lowest selectable I1: Rating times the first K value, or Rating alone when the long
        /// fragment has no K parameter.
        /// </summary>
        public override double I1MinValue
        {
            get
            {
                var value = Rating;
                var parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
                if (parameter != null)
                {
                    value *= parameter.FirstValue;
                }
            
                return value;
            }
        }

        /// <summary>
        /// Highest selectable I1: Rating times the last K value; without K it falls back to Rating.
        /// </summary>
        public override double I1MaxValue
        {
            get
            {
                var value = Rating;
                var parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
                if (parameter != null)
                {
                    value *= parameter.LastValue;
                }
                return value;
            }
        }

        /// <summary>
        /// Returns 0 when the curve has only one fragment or the short fragment has no K, so
        /// callers cannot tell "absent" from a zero threshold.
        /// </summary>
        public override double I2Value
        {
            get
            {
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    var parameter = ((ThermalMagneticFragment)TrippingCurve.ShortFragment).ParameterCollection[ParameterSymbol.K];
                    if (parameter != null)
                    {
                        return parameter.Value*Rating;
                    }
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scales the first low-band X of the full-range band by FirstValue/LastValue. For example,
        /// with X = 2000, LastValue 10 and FirstValue 5 this gives 1000.
        /// </summary>
        public override double I2MinValue
        {
            get
            {
                double value = 0;
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    var fragment = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                    var parameter = fragment.ParameterCollection[ParameterSymbol.K];
                    if(parameter != null)
                    {
                        // Divides by LastValue, so a K whose last value is zero yields infinity or
                        // NaN here.
                        value = fragment.MaxAdjustmentWrap.PointListLowWrap[0].X / (parameter.LastValue) * (parameter.FirstValue);
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Returns 0 unless a second fragment with a K parameter exists.
        /// </summary>
        public override double I2MaxValue
        {
            get
            {
                double value = 0;
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    var fragment = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                    var parameter = fragment.ParameterCollection[ParameterSymbol.K];
                    if (parameter != null)
                    {
                        value = fragment.MaxAdjustmentWrap.PointListHighWrap[0].X / (parameter.LastValue) * (parameter.LastValue);
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Every subscribed parameter change reruns the whole rebuild of both fragments.
        /// </summary>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += UpdateIrRel_ImRelProtectionFunctionAfterParameterChanging;
        }

        /// <summary>
        /// Passes null sender and args, so the handler must never read them.
        /// </summary>
        public override void Initialize()
        {
            UpdateIrRel_ImRelProtectionFunctionAfterParameterChanging(null, null);
        }
        
        /// <summary>
        /// Rebuilds both current bands from the full-range bands, clamps the short band under the
        /// long one, then republishes the settings; both fragments are cast to
        /// ThermalMagneticFragment.
        /// </summary>
        private void UpdateIrRel_ImRelProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            Mathematics.Point point;
            var long_fragment = (ThermalMagneticFragment)TrippingCurve.LongFragment;
            var parameter = long_fragment.ParameterCollection[ParameterSymbol.K];
            if (parameter != null)
            {
                long_fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                long_fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                // Suppresses change warnings while points are half rebuilt; they are turned back
                // on at the end.
                long_fragment.WarnOnChanged = false;
                long_fragment.Threshold = parameter.Value*Rating;

                // Assumes the high and low full-range lists have equal length, because both are
                // indexed by i.
                for (int i = 0; i < long_fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // The long band X values are stored per unit of threshold, so multiplying by
                    // Threshold gives amperes. For example, Threshold 100 and X 1.05 give 105.
                    point = new Mathematics.Point(long_fragment.Threshold*long_fragment.MaxAdjustmentWrap.PointListHighWrap[i].X,
                                                  long_fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    long_fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                    point = new Mathematics.Point(long_fragment.Threshold*long_fragment.MaxAdjustmentWrap.PointListLowWrap[i].X,
                                                  long_fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    long_fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                // Refinement may change the point count, so the asymptotes are read afterwards.
                long_fragment.RefineLowCurve();
                long_fragment.RefineHighCurve();
                long_fragment.LowVerticalAsymptote = long_fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                long_fragment.HighVerticalAsymptote = long_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                // Uses the last index of the low list for the high list too, so both must still be
                // the same length after refinement.
                var count = long_fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                long_fragment.LowHorizontalAsymptote = long_fragment.CurrentAdjustmentWrap.PointListLowWrap[count].Y;
                long_fragment.HighHorizontalAsymptote = long_fragment.CurrentAdjustmentWrap.PointListHighWrap[count].Y;
                long_fragment.IMax = long_fragment.CurrentAdjustmentWrap.PointListHighWrap[count].X;

                // Temporization is read from T1Value, which is not derived from these points.
                long_fragment.Temporization = T1Value;
            }

            var short_fragment = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
            var parameter2 = short_fragment != null ? short_fragment.ParameterCollection[ParameterSymbol.K] : null;
            if (parameter2 != null)
            {
                short_fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                short_fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                short_fragment.WarnOnChanged = false;
                short_fragment.Threshold = parameter2.Value*Rating;

                for (int i = 0; i < short_fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // Short band X values are stored at the maximum setting, so they are rescaled
                    // by Value/LastValue and then by Rating. For example, with X 10, LastValue 10,
                    // Value 5 and Rating 100 this gives 500.
                    point = new Mathematics.Point(Rating*(short_fragment.MaxAdjustmentWrap.PointListHighWrap[i].X/parameter2.LastValue)*parameter2.Value,
                                                  short_fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    short_fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                    point = new Mathematics.Point(Rating*(short_fragment.MaxAdjustmentWrap.PointListLowWrap[i].X/parameter2.LastValue)*parameter2.Value,
                                                  short_fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    short_fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                // Unlike the long fragment, the short band is not refined before its asymptotes
                // are taken.
                short_fragment.LowVerticalAsymptote = short_fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                short_fragment.HighVerticalAsymptote = short_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

                var count = short_fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                short_fragment.LowHorizontalAsymptote = short_fragment.CurrentAdjustmentWrap.PointListLowWrap[count].Y;
                short_fragment.HighHorizontalAsymptote = short_fragment.CurrentAdjustmentWrap.PointListHighWrap[count].Y;
                short_fragment.IMax = short_fragment.CurrentAdjustmentWrap.PointListHighWrap[count].X;

                short_fragment.Temporization = T2Value;

                /*
                 * While changing I2 or In the curve must not intersect with the other curve.
                 * If either happens, it is possible to change I2 or In from the limit so that they do not intersect.
                 */
                short_fragment.WarnOnChanged = true;

                /*
                 * We must also check if curve 2 is totally outside the bounds of curve 1. STRPROC-583
                 * In this case we must add cut segments of curve 1 to its bounds so that they don't intersect.
                 */
                //curve 1 last element
                var len = long_fragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                // If the long band ends left of where the short band starts, it is extended to
                // that X. The added Y is read from the line through its last two points, so at
                // least two points are required.
                if (long_fragment.CurrentAdjustmentWrap.PointListHighWrap[len].X < short_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X)
                {
                    var p1 = long_fragment.CurrentAdjustmentWrap.PointListHighWrap[len - 1];
                    var p2 = long_fragment.CurrentAdjustmentWrap.PointListHighWrap[len];

                    var y = GetY(short_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, p1, p2);

                    long_fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(
                        new Mathematics.Point(short_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, y));
                    //update Asymptote
                    long_fragment.HighHorizontalAsymptote = y;
                    // Only the high branch moves IMax; the low branch extension leaves it
                    // unchanged.
                    long_fragment.IMax = short_fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }
                
                //curve 1 last element
                if (long_fragment.CurrentAdjustmentWrap.PointListLowWrap[len].X < short_fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X)
                {
                    // Reuses len from the high list, which assumes the low list has the same
                    // count.
                    var p1 = long_fragment.CurrentAdjustmentWrap.PointListLowWrap[len - 1];
                    var p2 = long_fragment.CurrentAdjustmentWrap.PointListLowWrap[len];

                    var y = GetY(short_fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, p1, p2);

                    long_fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(
                        new Mathematics.Point(short_fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X,
                                              y));
                    //update Asymptote
                    long_fragment.LowHorizontalAsymptote = y;
                } 

                //I only need to update the curve 2 points to its asymptote otherwise they would be outside it's boundries
                for (var i = 0; i < short_fragment.CurrentAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // Caps short band Y at the long band horizontal asymptote, so the short
                    // section never rises above the long section.
                    if(short_fragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y > long_fragment.HighHorizontalAsymptote)
                    {
                        short_fragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y = long_fragment.HighHorizontalAsymptote;
                    }

                    if (short_fragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y > long_fragment.LowHorizontalAsymptote)
                    {
                        short_fragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y = long_fragment.LowHorizontalAsymptote;
                    }
                }
            }

            // Reassigning Threshold to itself with warnings enabled presumably raises the change
            // check again after the rebuild.
            long_fragment.WarnOnChanged = true;
            long_fragment.Threshold = long_fragment.Threshold;

            // Settings are rebuilt on every call, even when neither fragment has a K parameter.
            BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Publishes the derived thresholds and delays to ProtectionFunctionSetting; -1 with null
        /// parameters clears an entry.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            var frag1 = (ThermalMagneticFragment) TrippingCurve.LongFragment;
            IrRelToRating(TrippingCurve, frag1, Rating);
            TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            if (TrippingCurve.FragmentCollection.Count > 1)
            {
                var frag2 = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                ImRelToRating(TrippingCurve, frag2, Rating); 
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }
            else
            {
                // A single-fragment curve publishes the short threshold as its own K entry, keyed
                // by the threshold itself.
                if(TrippingCurve.ShortFragment != null)
                {
                    var parameters = new System.Collections.Generic.SortedList<double, ParameterValueEntry>();
                    var entry = new ParameterValueEntry();
                    entry.AddShortParameter(ParameterSymbol.K,
                                       TrippingCurve.ShortFragment.Threshold);
                    parameters.Add(TrippingCurve.ShortFragment.Threshold, entry);
                    TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(parameters,
                                                                                                   TrippingCurve.
                                                                                                       ShortFragment.
                                                                                                       Threshold);
                }
                else
                {
                     TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
                }
                 TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }

            // This function never has an instantaneous section, so those settings are always
            // cleared.
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
