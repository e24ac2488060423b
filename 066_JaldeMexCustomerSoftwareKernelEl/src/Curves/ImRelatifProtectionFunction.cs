using System;
using System.Linq;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Defines the Im relatif protection function.
    /// </summary>
    [Serializable]
    public class ImRelatifProtectionFunction : ThermalMagneticProtectionFunction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImRelatifProtectionFunction"/> class.
        /// </summary>
        public ImRelatifProtectionFunction()
            : base()
        {
        }

        #region Properties
        /// <summary>
        /// This type has only a short part, so the long limits mirror the short ones.
        /// </summary>
        public override double I1MinValue
        {
            get
            {
                return I2MinValue;
            }
        }

        public override double I1MaxValue
        {
            get
            {
                return I2MaxValue;
            }
        }

        public override double I2Value
        {
            get
            {
                // The short threshold is K times the rating, e.g. K = 10 at 100 A gives 1000 A.
                // This throws if the short fragment has no K.
                return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).ParameterCollection[ParameterSymbol.K].Value * Rating;
            }
        }

        public override double I2MinValue
        {
            get
            {
                double iMinShort = 0;

                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                    Parameter longThreshold = fragment.ParameterCollection[ParameterSymbol.K];

                    if (longThreshold != null)
                    {
                        // The band's first X is defined at the largest K (LastValue) and is
                        // rescaled to the smallest K (FirstValue). For example, 12 / 15 × 5 × 100
                        // A gives 400 A.
                        iMinShort = Rating * (fragment.MaxAdjustmentWrap.PointListLowWrap[0].X / longThreshold.LastValue) * longThreshold.FirstValue;
                    }
                }

                return iMinShort;                
            }
        }

        public override double I2MaxValue
        {
            get
            {
                double iMaxShort = 0;

                if (this.TrippingCurve.FragmentCollection.Count > 1)
                {
                    ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                    Parameter longThreshold = fragment.ParameterCollection[ParameterSymbol.K];

                    if (longThreshold != null)
                    {
                        // Dividing by LastValue and then multiplying by LastValue cancel out, so
                        // this is Rating times the high band's first X at the largest K.
                        iMaxShort = Rating * (fragment.MaxAdjustmentWrap.PointListHighWrap[0].X / longThreshold.LastValue) * longThreshold.LastValue;
                    }
                }
                
                return iMaxShort;
            }
        }
        #endregion

        /// <summary>
        /// Subscribes the specified observer.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += this.UpdateImRelatifProtectionFunctionAfterParameterChanging;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // Initializing is the same rebuild a parameter change triggers; null sender and args
            // are accepted because neither is read.
            UpdateImRelatifProtectionFunctionAfterParameterChanging(null, null);
        }

        /// <summary>
        /// Updates the ImRelatif protection function after parameter changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events.ParameterEventArgs"/> instance containing the event data.</param>
        private void UpdateImRelatifProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
            Parameter threshold = fragment.ParameterCollection[ParameterSymbol.K];

            fragment.WarnOnChanged = false;
            // Events stay off while the bands are rebuilt, and line 967 then raises one change
            // event.
            fragment.Threshold = threshold.Value * Rating;
            fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            // wraps initialization
            // Wraps are defined in Per Unit values and relative to In.
            // Y axis value is absolute
            for (int i = 0; i < fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                // Each point is rescaled from the largest K to the current K and then made
                // absolute. For example, X = 15 at K max 15, K 10 and 100 A gives 1000 A. Y is an
                // absolute time.
                Point p = new Point(Rating * (fragment.MaxAdjustmentWrap.PointListHighWrap[i].X / threshold.LastValue) * threshold.Value, fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);

                p = new Point(Rating * (fragment.MaxAdjustmentWrap.PointListLowWrap[i].X / threshold.LastValue) * threshold.Value, fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
            }

            fragment.LowVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            fragment.HighVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            // The low list's last index is reused for the high list, so both must have the same
            // length.
            int lastIndex = fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;

            fragment.LowHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex].Y;
            fragment.HighHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].Y;

            fragment.IMax = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].X;

            // This fragment takes the short delay T2Value, not T1Value.
            fragment.Temporization = T2Value;
            fragment.WarnOnChanged = true;

            fragment.Threshold = fragment.Threshold;
            BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Builds the curve settings from parameters.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            // The short fragment is cast up front, so this method assumes a short part always
            // exists, even though the long part is checked for null.
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;

            // Long part
            if (this.TrippingCurve.LongFragment != null)
            {
                // I_Long Threshold
                SortedList<double, ParameterValueEntry> iLongThreshold = new SortedList<double, ParameterValueEntry>();
                ParameterValueEntry currentParameterValueEntry = new ParameterValueEntry();
                // K and K' for ImRel protection class
                currentParameterValueEntry.AddLongParameter(ParameterSymbol.K, this.TrippingCurve.LongFragment.Threshold);
                iLongThreshold.Add(this.TrippingCurve.LongFragment.Threshold, currentParameterValueEntry);

                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(iLongThreshold, this.TrippingCurve.LongFragment.Threshold);
            }
            else
            {
                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
            }

            this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            // Long & Short part
            ImRelToRating(this.TrippingCurve, fragment, Rating);

            // we just want to define the short time delay value, not the threshold.
            // Instantaneous short value has been already updated by the previous function.
            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);

            // Inst is single part like Long
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
