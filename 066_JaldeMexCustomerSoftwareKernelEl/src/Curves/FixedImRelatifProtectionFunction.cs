namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// FixedImRelatifProtectionFunction.
    /// </summary>
    [Serializable]
    public class FixedImRelatifProtectionFunction : ThermalMagneticProtectionFunction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedImRelatifProtectionFunction"/> class.
        /// </summary>
        public FixedImRelatifProtectionFunction()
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
            get
            {
                // I1 shares the short fragment's range, since this function has only one
                // adjustable threshold.
                return this.I2MinValue;
            }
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
                return this.I2MaxValue;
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
            // A fixed midpoint is reported, so I2 cannot be set independently.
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
                double minValue = 0;
                // This returns 0 with a single fragment or before the current points have been
                // built.
                if (this.TrippingCurve.FragmentCollection.Count > 1 && ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count > 0)
                {
                    minValue = ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
                }            

                return minValue;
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
                double maxValue = 0;
                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                    Parameter k = fragment.ParameterCollection[ParameterSymbol.K];

                    if (k != null)
                    {
                        // Dividing by and then multiplying by k.LastValue cancels out apart from
                        // rounding. The result is Rating times the first max high X, for example
                        // 100 * 8 = 800.
                        maxValue = this.Rating * (fragment.MaxAdjustmentWrap.PointListHighWrap[0].X / k.LastValue) * k.LastValue;
                    }
                }

                return maxValue;
            }
        }

        #endregion

        /// <summary>
        /// Subscribes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateFixedImRelatifProtectionFunctionAfterParameterChanging;
        }

        /// <summary>
        /// Initializes the specified protection function.
        /// </summary>
        public override void Initialize()
        {
            this.UpdateFixedImRelatifProtectionFunctionAfterParameterChanging(null, null);
        }

        /// <summary>
        /// Updates the fixed Im relatif protection function.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParameterEventArgs"/> instance containing the event data.</param>
        private void UpdateFixedImRelatifProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;

            // The points are built only once, when the current list is empty; later parameter
            // changes only rebuild the settings. The max X values are relative and are scaled by
            // Rating.
            if (fragment.CurrentAdjustmentWrap.PointListHighWrap.Count == 0)
            {
                fragment.WarnOnChanged = false;
                fragment.Threshold = this.Rating;
                fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                for (int i = 0; i < fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    Point point = new Point(this.Rating * fragment.MaxAdjustmentWrap.PointListHighWrap[i].X, fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                    point = new Point(this.Rating * fragment.MaxAdjustmentWrap.PointListLowWrap[i].X, fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                fragment.LowVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                fragment.HighVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

                int maxIntervalIndex = fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                fragment.LowHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y;
                fragment.HighHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].Y;
                fragment.IMax = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].X;

                fragment.Temporization = this.T2Value;

                // The threshold is written after WarnOnChanged is re-enabled, so the midpoint
                // change is notified once.
                fragment.WarnOnChanged = true;
                fragment.Threshold = (fragment.LowVerticalAsymptote + fragment.HighVerticalAsymptote) / 2;
            }

            this.BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Builds the curve settings from parameters.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            if (this.TrippingCurve.LongFragment != null)
            {
                // A single-entry list makes the threshold fixed at the fragment's current value.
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

            // Passing null and -1 clears the setting, because this function exposes no long delay.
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

            // The short delay and instantaneous settings are always cleared; only the two
            // thresholds are exposed.
            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
