using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Protection function whose long-delay band scales with the absolute K setting and whose
    /// short-delay band is taken unscaled from its maximum adjustment curve, built once and then
    /// kept.
    /// </summary>
    [Serializable]
    public class IrAbsFixAbsProtectionFunction : ThermalMagneticProtectionFunction
    {
        #region Constructor

        public IrAbsFixAbsProtectionFunction()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lowest and highest selectable long-delay thresholds, read from the ends of the K
        /// parameter's allowed values.
        /// </summary>
        public override double I1MinValue => this.TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].FirstValue;

        public override double I1MaxValue => this.TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].LastValue;

        public override double I2Value
        {
            get
            {
                // Nested ifs may seem odd, but they are only to avoid an InvalidCastException, whenever I2 access is made
                // and the function has only one fragment.
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).Threshold;
                // A single-fragment curve reports NaN here, while the other I2 properties report
                // 0.
                return double.NaN;
            }
        }

        /// <summary>
        /// Left end of the short-delay band, read from the low curve although the guard checks that
        /// the high curve is non-empty.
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
        /// Right end of the short-delay band, taken from the last point of the high curve; 0 when
        /// there is no short fragment or the curve is still empty.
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
        /// Every parameter change rebuilds both bands and the derived settings.
        /// </summary>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateIrAbs_FixAbsProtectionFunctionAfterParameterChanging;
        }

        public override void Initialize()
        {
            // Null sender and args are accepted because the handler never reads them.
            this.UpdateIrAbs_FixAbsProtectionFunctionAfterParameterChanging(null, null);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Rebuilds the long band from K, builds the short band only if it is still empty, then
        /// joins the two bands. The long band must be complete first because the joining steps read
        /// its last points and asymptotes.
        /// </summary>
        private void UpdateIrAbs_FixAbsProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            var longFragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;
            var kParameter = longFragment.ParameterCollection[ParameterSymbol.K];
            longFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            longFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
            // Change warnings stay off while the points are rebuilt, so listeners never see a
            // half-built curve.
            longFragment.WarnOnChanged = false;
            longFragment.Threshold = kParameter.Value;
            Point myPoint;
            for (int i = 0; i < longFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                // Only X scales with K; trip times stay as stored. For example, K = 2 turns a
                // maximum point (1.05, 7200) into (2.1, 7200). The high and low maximum lists are
                // expected to have the same count.
                myPoint = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, longFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(myPoint);
                myPoint = new Point(kParameter.Value * longFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, longFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(myPoint);
            }
            longFragment.RefineLowCurve();
            longFragment.RefineHighCurve();

            // The vertical asymptotes come from the first points and the horizontal ones from the
            // last points, so the lists must be non-empty after refining.
            longFragment.LowVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            longFragment.HighVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
            int index = longFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            longFragment.LowHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y;
            // The low list's last index is reused for the high list, which assumes refining leaves
            // both lists the same length.
            longFragment.HighHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y;
            longFragment.IMax = longFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X;
            longFragment.Temporization = T1Value;

            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                var shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                // The short band is built only while it is empty, so later parameter changes leave
                // its points unchanged. Only the clamping further down can alter them.
                if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count == 0)
                {
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
                    shortFragment.WarnOnChanged = false;
                    // This threshold is not applied to the points below; they are copied from the
                    // maximum curve unscaled.
                    shortFragment.Threshold = shortFragment.ParameterCollection[ParameterSymbol.K].Value;
                    for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                    {
                        myPoint = new Point(shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(myPoint);
                        myPoint = new Point(shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(myPoint);
                    }

                    shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                    shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                    index = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                    shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y;
                    shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y;
                    shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].X;
                    shortFragment.Temporization = T2Value;
                    shortFragment.WarnOnChanged = true;
                }

                // Check I2 max point is to the left of I1 min
                index = longFragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                // When the long band ends before the short band starts, the long band is extended
                // to the short band's first current. The new time is found by GetY on its last
                // segment, which needs at least two points.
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
                    // IMax is updated only from the high list, never from the low list.
                    longFragment.LowHorizontalAsymptote = newY;
                }

                // Check if short circuit horizontal asymptote is below long time curve
                for (int i = 0; i < shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // Short-band times are capped at the long band's final times so the short band
                    // never sits above the long band. The point Y values are changed in place.
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y = Math.Min(shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y, longFragment.HighHorizontalAsymptote);

                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y = Math.Min(shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y, longFragment.LowHorizontalAsymptote);
                }
            }
            // Warnings come back on before the self-assignment below, so that assignment notifies
            // listeners.
            longFragment.WarnOnChanged = true;

            //Trigger calculation of curve sliding at this moment so as to avoid this point to become first one in display
            longFragment.Threshold = longFragment.Threshold;

            //Set protection settings
            this.BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// The long settings are refreshed first, and the magnetic and instantaneous updates run
        /// even when there is no short fragment.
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
