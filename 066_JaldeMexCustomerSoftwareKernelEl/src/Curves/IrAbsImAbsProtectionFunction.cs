using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Protection function where both the long and the short thresholds are absolute K values.
    /// </summary>
    [Serializable]
    public class IrAbsImAbsProtectionFunction : ThermalMagneticProtectionFunction
    {
        #region Constructor

        public IrAbsImAbsProtectionFunction()
        {
        }
        #endregion

        #region Properties

        public override double I1MinValue => this.TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].FirstValue;

        public override double I1MaxValue => this.TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].LastValue;

        /// <summary>
        /// Threshold of the short fragment, or 0 when the curve has only one fragment, like the
        /// other I2 properties.
        /// </summary>
        public override double I2Value => this.TrippingCurve.FragmentCollection.Count > 1 ? ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).Threshold : 0;

        /// <summary>
        /// Left end of the short band, read from the low curve while the guard checks the high
        /// curve.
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
        /// Right end of the short band, or 0 when it is absent or empty.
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
        /// Every change to a parameter rebuilds both bands.
        /// </summary>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateIrAbs_ImAbsProtectionFunctionAfterParameterChanging;
        }

        public override void Initialize()
        {
            this.UpdateIrAbs_ImAbsProtectionFunctionAfterParameterChanging(null, null);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Rebuilds the long band scaled by its K, then the short band scaled by its own K, then
        /// joins the two. The join reads final long points, so that order must stay.
        /// </summary>
        private void UpdateIrAbs_ImAbsProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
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
                p = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, longFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);
                p = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, longFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
            }
            longFragment.RefineLowCurve();
            longFragment.RefineHighCurve();

            longFragment.LowVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            longFragment.HighVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
            int index = longFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            longFragment.LowHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y;
            longFragment.HighHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y;
            longFragment.IMax = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X;
            longFragment.Temporization = T1Value;

            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                var shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                // The short K's LastValue is used as a divisor and must be non-zero.
                var incompleteFunctionKParameter = shortFragment.ParameterCollection[ParameterSymbol.K];
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
                shortFragment.WarnOnChanged = false;
                shortFragment.Threshold = incompleteFunctionKParameter.Value;
                for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // The maximum curve is stored for the largest K, so X is rescaled by Value /
                    // LastValue. For example, X = 12000 with K = 5000 of 10000 gives 6000.
                    p = new Point(shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X / incompleteFunctionKParameter.LastValue * incompleteFunctionKParameter.Value,
                        shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);
                    p = new Point(shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X / incompleteFunctionKParameter.LastValue * incompleteFunctionKParameter.Value,
                        shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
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
                    // Short-band times are capped at the long band's final times, changing the
                    // points in place.
                    if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y > longFragment.HighHorizontalAsymptote)
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y = longFragment.HighHorizontalAsymptote;

                    if (shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y > longFragment.LowHorizontalAsymptote)
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y = longFragment.LowHorizontalAsymptote;
                }

                shortFragment.WarnOnChanged = true;
                //Trigger calculation of curve sliding at this moment so as to avoid this point to become first one in display
                shortFragment.Threshold = shortFragment.Threshold;
            }
            longFragment.WarnOnChanged = true;

            //Trigger calculation of curve sliding at this moment so as to avoid this point to become first one in display
            longFragment.Threshold = longFragment.Threshold;

            //Set protection settings
            this.BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Both settings are absolute; the short one is computed only when a second fragment
        /// exists.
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
                ImAbsSimple(this.TrippingCurve, shortFragment); 
            }
            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);

            //Update instantaneous settings
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
        #endregion
    }
}
