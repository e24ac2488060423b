namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// FixRelFixAbsProtectionFunction.
    /// </summary>
    [Serializable]
    public class FixRelFixAbsProtectionFunction : ThermalMagneticProtectionFunction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FixRelFixAbsProtectionFunction"/> class.
        /// </summary>
        public FixRelFixAbsProtectionFunction()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the minimum I1 value.
        /// </summary>
        /// <value>
        /// The minimum I1 value.
        /// </value>
        public override double I1MinValue
        {
            // The long lists must be non-empty; an empty list throws ArgumentOutOfRangeException.
            get { return ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X; }
        }

        /// <summary>
        /// Gets the maximum I1 value.
        /// </summary>
        /// <value>
        /// The maximum I1 value.
        /// </value>
        public override double I1MaxValue
        {
            get
            {
                int count = ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;
                return ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListHighWrap[count - 1].X;
            }
        }

        /// <summary>
        /// Gets the value of the short time delay setting.
        /// </summary>
        /// <value>
        /// The value of the short time delay setting.
        /// </value>
        public override double I2Value
        {
            get { return (this.I2MinValue + this.I2MaxValue) / 2; }
        }

        /// <summary>
        /// Gets the minimum value for the short time delay.
        /// </summary>
        /// <value>
        /// The minimum value of the short time delay.
        /// </value>
        public override double I2MinValue
        {
            get
            {
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the maximum value for the short time delay.
        /// </summary>
        /// <value>
        /// The maximum value of the short time delay.
        /// </value>
        public override double I2MaxValue
        {
            get
            {
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    // The short fragment's current lists must already hold points, which
                    // Initialize provides.
                    int count = ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap[count - 1].X;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Subscribes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateFixRelFixAbsProtectionFunctionAfterParameterChanging;
        }

        /// <summary>
        /// Initializes the specified protection function.
        /// </summary>
        public override void Initialize()
        {
            Point point;
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;
            fragment.WarnOnChanged = false;
            fragment.Threshold = this.Rating;
            fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            for (int i = 0; i < fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                // Long fragment X values are relative and are scaled by Threshold, which equals
                // Rating here. For example, 1.05 * 100 gives 105.
                point = new Point(fragment.Threshold * fragment.MaxAdjustmentWrap.PointListHighWrap[i].X, fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                point = new Point(fragment.Threshold * fragment.MaxAdjustmentWrap.PointListLowWrap[i].X, fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
            }

            fragment.RefineLowCurve();
            fragment.RefineHighCurve();

            fragment.LowVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            fragment.HighVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            int maxIntervalIndex = fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            fragment.LowHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y;
            fragment.HighHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].Y;
            fragment.IMax = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].X;

            fragment.Temporization = this.T1Value;

            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                shortFragment.WarnOnChanged = false;
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                // Short fragment X values are copied unscaled, because they are absolute. The
                // current lists are cleared first, so calling this again does not append duplicates.
                for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    point = new Point(shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                    point = new Point(shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                maxIntervalIndex = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;

                shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y;
                shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].Y;
                shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].X;

                // The short threshold is set midway between its two vertical asymptotes.
                shortFragment.Threshold = (shortFragment.LowVerticalAsymptote + shortFragment.HighVerticalAsymptote) / 2;
                shortFragment.Temporization = this.T2Value;
                shortFragment.WarnOnChanged = true;
            }

            fragment.WarnOnChanged = true;
            // Reassigning the threshold after re-enabling WarnOnChanged raises a single
            // notification once both fragments are set.
            fragment.Threshold = fragment.Threshold;
            this.BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Updates the fix rel fix abs protection function.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParameterEventArgs"/> instance containing the event data.</param>
        private void UpdateFixRelFixAbsProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
        }

        /// <summary>
        /// Builds the curve settings from parameters.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            // Each exposed threshold is a single fixed entry, while every delay and instantaneous
            // setting is cleared with null and -1.
            if (this.TrippingCurve.LongFragment != null)
            {
                SortedList<double, ParameterValueEntry> ilongValueEntries = new SortedList<double, ParameterValueEntry>();
                ParameterValueEntry ilongValueEntry = new ParameterValueEntry();
                ilongValueEntry.AddLongParameter(ParameterSymbol.K, this.TrippingCurve.LongFragment.Threshold);
                ilongValueEntries.Add(this.TrippingCurve.LongFragment.Threshold, ilongValueEntry);
                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(ilongValueEntries, this.TrippingCurve.LongFragment.Threshold);
            }
            else
            {
                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
            }

            this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            if (this.TrippingCurve.ShortFragment != null)
            {
                SortedList<double, ParameterValueEntry> isdValueEntries = new SortedList<double, ParameterValueEntry>();
                ParameterValueEntry isdValueEntry = new ParameterValueEntry();
                isdValueEntry.AddShortParameter(ParameterSymbol.K, this.TrippingCurve.ShortFragment.Threshold);
                isdValueEntries.Add(this.TrippingCurve.ShortFragment.Threshold, isdValueEntry);               
                this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(isdValueEntries, this.TrippingCurve.ShortFragment.Threshold);

            }
            else
            {
                this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
            }

            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
