using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Protection function with an absolute long-delay threshold and a short-delay band whose
    /// threshold is K times Rating and whose curve scales with the long threshold.
    /// </summary>
    [Serializable]
    public class IrAbsFixRelProtectionFunction : ThermalMagneticProtectionFunction
    {
        #region Constructor

        public IrAbsFixRelProtectionFunction()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Limits of the long-delay threshold, taken from the ends of the K parameter's allowed
        /// values.
        /// </summary>
        public override double I1MinValue => ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).ParameterCollection[ParameterSymbol.K].FirstValue;

        public override double I1MaxValue => ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).ParameterCollection[ParameterSymbol.K].LastValue;

        public override double I2Value
        {
            get
            {
                // Nested ifs may seem odd, but they are only to avoid an InvalidCastException, whenever I2 access is made
                // and the function has only one fragment.
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).Threshold;
                // With only one fragment this returns 0 rather than NaN.
                return 0;
            }
        }

        /// <summary>
        /// Left end of the short-delay band, read from the low curve although the guard checks the
        /// high curve.
        /// </summary>
        public override double I2MinValue
        {
            get
            {
                // Nested ifs may seem odd, but they are only to avoid an InvalidCastException, whenever I2 access is made
                // and the function has only one fragment.
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count > 0 ?
                        ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X : 0;
                return 0;
            }
        }

        /// <summary>
        /// Right end of the short-delay band, or 0 when it is absent or empty.
        /// </summary>
        public override double I2MaxValue
        {
            get
            {
                // Nested ifs may seem odd, but they are only to avoid an InvalidCastException, whenever I2 access is made
                // and the function has only one fragment.
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    var nHigh = ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;
                    return nHigh > 0 ? ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap[nHigh - 1].X : 0;
                }
                return 0;
            }
        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// Each parameter change rebuilds both bands.
        /// </summary>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateIrAbs_FixRelProtectionFunctionAfterParameterChanging;
        }

        public override void Initialize()
        {
            // Null arguments are accepted; the handler does not read them.
            this.UpdateIrAbs_FixRelProtectionFunctionAfterParameterChanging(null, null);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Unlike the fixed variant, this rebuilds the short band on every change. Its points
        /// depend on the long threshold, so the long band must be rebuilt first.
        /// </summary>
        private void UpdateIrAbs_FixRelProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            var longFragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;
            var kParameter = longFragment.ParameterCollection[ParameterSymbol.K];
            longFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            longFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
            longFragment.WarnOnChanged = false;
            longFragment.Threshold = kParameter.Value;
            Point p;
            for (int i = 0; i < longFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                // Long points scale in X by K with times unchanged. For example, K = 0.8 maps X =
                // 1.2 to 0.96.
                p = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, longFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);
                p = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, longFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
            }
            longFragment.RefineLowCurve();
            longFragment.RefineHighCurve();

            longFragment.LowVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            longFragment.HighVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
            // The low list's last index also serves the high list, so refining must keep both
            // lists the same length.
            int index = longFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            longFragment.LowHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y;
            longFragment.HighHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y;
            longFragment.IMax = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X;
            longFragment.Temporization = T1Value;

            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                var shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
                shortFragment.WarnOnChanged = false;
                // The stored threshold is K times Rating. For example, K = 10 and Rating = 100
                // give 1000.
                shortFragment.Threshold = shortFragment.ParameterCollection[ParameterSymbol.K].Value * Rating;
                for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // Points scale by the long threshold, not by the short threshold set above.
                    // For example, a long threshold of 80 and X = 8 give 640.
                    p = new Point(longFragment.Threshold * shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);
                    p = new Point(longFragment.Threshold * shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
                }

                shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                index = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y;
                shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y;
                shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X;
                shortFragment.Temporization = T2Value;

                // Check I2 max point is to the left of I1 min
                index = longFragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                // A gap between the bands is bridged by extending the long band, with its time
                // interpolated on the last segment. This needs at least two long points.
                if (longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X < shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X)
                {
                    Point currentPoint = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index - 1];
                    Point lastPoint = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index];
                    double newY = GetY(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, currentPoint, lastPoint);
                    longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, newY));
                    longFragment.HighHorizontalAsymptote = newY;
                    longFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }

                // Check I2 max point is to the left of I1 min
                if (longFragment.CurrentAdjustmentWrap.PointListLowWrap[index].X < shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X)
                {
                    Point currentPoint = longFragment.CurrentAdjustmentWrap.PointListLowWrap[index - 1];
                    Point lastPoint = longFragment.CurrentAdjustmentWrap.PointListLowWrap[index];
                    double newY = GetY(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, currentPoint, lastPoint);
                    longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, newY));
                    longFragment.LowHorizontalAsymptote = newY;
                }

                // Check if short circuit horizontal asymptote is below long time curve
                for (int i = 0; i < shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // Short-band times are capped in place at the long band's final times.
                    if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y > longFragment.HighHorizontalAsymptote)
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y = longFragment.HighHorizontalAsymptote;

                    if (shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y > longFragment.LowHorizontalAsymptote)
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y = longFragment.LowHorizontalAsymptote;
                }

                shortFragment.WarnOnChanged = true;
            }
            // Warnings are switched back on once the bands are rebuilt.
            longFragment.WarnOnChanged = true;

            //Trigger calculation of curve sliding at this moment so as to avoid this point to become first one in display
            longFragment.Threshold = longFragment.Threshold;

            //Set protection settings
            this.BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// The short setting is relative to Rating and is computed only when the short fragment
        /// exists; the delay updates always run.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            var longFragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;
            IrAbsSimple(this.TrippingCurve, longFragment);

            //Update thermal settings
            this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            //Update magnetic settings if it exists
            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                var shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                ImRelToRating(this.TrippingCurve, shortFragment, Rating);
            }
            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);

            //Update instantaneous settings
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
        #endregion
    }
}
