using System;
using System.Linq;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Defines the Fix Rel Fix Rel protection function.
    /// </summary>
    [Serializable]
    public class FixRelFixRelProtectionFunction : ThermalMagneticProtectionFunction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FixRelFixRelProtectionFunction"/> class.
        /// </summary>
        public FixRelFixRelProtectionFunction()
            : base()
        {
        }

        #region Properties
        /// <summary>
        /// Lowest current of the long-part low band: its first point after Initialize has scaled it
        /// by the threshold, which is the rating.
        /// </summary>
        public override double I1MinValue
        {
            get
            {
                return ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
            }
        }

        /// <summary>
        /// Highest current of the long-part high band, taken from its last point; this may be the
        /// point Initialize appends at the start of the short part.
        /// </summary>
        public override double I1MaxValue
        {
            get
            {
                // This is a count, not an index, so the next line subtracts one; an empty high
                // band makes that index -1 and throws.
                int lastIndex = ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;

                return ((ThermalMagneticFragment)this.TrippingCurve.LongFragment).CurrentAdjustmentWrap.PointListHighWrap[lastIndex - 1].X;
            }
        }

        /// <summary>
        /// Midpoint of the short-part band start currents, e.g. a minimum of 800 and a maximum of
        /// 1200 give 1000. It is 0 when there is no short part.
        /// </summary>
        public override double I2Value
        {
            get
            {
                return (I2MinValue + I2MaxValue) * 0.5;
            }
        }

        public override double I2MinValue
        {
            get
            {
                // The short part exists only when the curve holds more than one fragment;
                // otherwise 0 stands for "no short threshold".
                if (this.TrippingCurve.FragmentCollection.Count > 1)//This FixRel has shortPart
                {
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
                }
                return 0;
            }
        }

        public override double I2MaxValue
        {
            get
            {
                if (this.TrippingCurve.FragmentCollection.Count > 1)//This FixRel has shortPart
                {
                    return ((ThermalMagneticFragment)this.TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Subscribes the specified observer.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Subscribe(Parameter parameter)
        {
            // Every parameter change lands in a handler with an empty body, so changing a setting
            // does not rebuild the curve here.
            parameter.Changed += this.UpdateFixRel_FixRelProtectionFunctionAfterParameterChanging;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // Logger.Unindent near the end must pair with this call; an exception in between
            // leaves the indent unbalanced.
            JaldeMex.CustomerSoftware.Kernel.Logging.Logger.Indent();

            Point p;
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;

            // Change events stay off while the bands are rebuilt, so observers never see a
            // half-built curve. The final Threshold assignment raises a single event once events
            // are back on.
            fragment.WarnOnChanged = false;
            // The long threshold is always the rating; this type has no adjustable long setting.
            fragment.Threshold = Rating;
            fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            // wraps initialization
            // Wraps are defined in Per Unit values and relative to In.
            // Y axis value is absolute
            for (int i = 0; i < fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                // The maximum bands are stored per unit of In, so X is scaled by the threshold
                // while Y, the time, is kept as is. For example, 1.05 per unit at a 100 A rating
                // gives 105 A.
                p = new Point(fragment.Threshold * fragment.MaxAdjustmentWrap.PointListHighWrap[i].X, fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);

                // The loop is bounded by the high list's count, so the low list must have at least
                // as many points.
                p = new Point(fragment.Threshold * fragment.MaxAdjustmentWrap.PointListLowWrap[i].X, fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
            }

            // Refinement runs before the asymptotes are read, so the values below come from the
            // refined point lists.
            fragment.RefineLowCurve();
            fragment.RefineHighCurve();

            fragment.LowVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            fragment.HighVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            // The low list's last index is reused for the high list, so both lists must still be
            // the same length after refinement.
            int lastIndex = fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;

            fragment.LowHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex].Y;
            fragment.HighHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].Y;

            fragment.IMax = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].X;

            fragment.Temporization = T1Value;

            // Everything from here on touches the short fragment, so it runs only when one exists.
            if (this.TrippingCurve.FragmentCollection.Count > 1)//FRFR can have only one fragment
            {
                ThermalMagneticFragment shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                shortFragment.WarnOnChanged = false;
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                // wraps initialization
                // Wraps are defined in Per Unit values and relative to In.
                // Y axis value is absolute
                for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // The short band is scaled by the rating, not by I2Value. The short threshold
                    // is therefore set after the band is built.
                    p = new Point(Rating * shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(p);

                    p = new Point(Rating * shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X, shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(p);
                }

                // I2Value reads the first points of the bands just built, so this line must stay
                // after the loop.
                shortFragment.Threshold = I2Value;

                shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

                lastIndex = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;

                shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex].Y;

                // Unlike the long part, the high list's last index is taken from its own count
                // here, so the two short lists may differ in length.
                lastIndex = shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].Y;

                shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].X;

                shortFragment.Temporization = T2Value;

                // In the Fix Fix RelProtection, there is no horizontal limit used to calculate X axis value
                // If we choose Hor and Hor adjust then we don't display correctly the curve, cf RTC 113538
                lastIndex = fragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                // If the long high band ends before the short band starts, the long band is
                // extended by linear interpolation of its last segment up to the short start
                // current. This leaves no gap between the two parts. At least two points are
                // needed, since lastIndex - 1 is read.
                if (fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex].X < shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X)
                {

                    // lastIndex comes from the high list, but the low check below reuses it, so
                    // the low list must be at least as long.
                    Point pStartHighHorizontalAsymtote = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex - 1];
                    Point pEndHighHorizontalAsymtote = fragment.CurrentAdjustmentWrap.PointListHighWrap[lastIndex];
                    var newYhighHorizontalAsymtote = ProtectionFunction<ThermalMagneticFragment>.GetY(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, pStartHighHorizontalAsymtote, pEndHighHorizontalAsymtote);

                    fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, newYhighHorizontalAsymtote));
                    fragment.HighHorizontalAsymptote = newYhighHorizontalAsymtote;
                    fragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }
                // The low band is extended the same way, but IMax keeps the high-band value.
                if (fragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex].X < shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X)
                {
                    Point pStartLowHorizontalAsymtote = fragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex - 1];
                    Point pEndLowHorizontalAsymtote = fragment.CurrentAdjustmentWrap.PointListLowWrap[lastIndex];
                    var newYlowHorizontalAsymtote = ProtectionFunction<ThermalMagneticFragment>.GetY(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, pStartLowHorizontalAsymtote, pEndLowHorizontalAsymtote);

                    fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, newYlowHorizontalAsymtote));
                    fragment.LowHorizontalAsymptote = newYlowHorizontalAsymtote;
                }
                //Constrain shortFragment high point Y value with longFragment Y value, when used horizontalAdjust
                for (int i = 0; i < shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y > fragment.HighHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y = fragment.HighHorizontalAsymptote;
                    }
                    if (shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y > fragment.LowHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap[i].Y = fragment.LowHorizontalAsymptote;
                    }
                }
                shortFragment.WarnOnChanged = true;
            }
            fragment.WarnOnChanged = true;
            // Assigning the threshold to itself raises one Changed event now that warnings are
            // back on.
            fragment.Threshold = fragment.Threshold;

            JaldeMex.CustomerSoftware.Kernel.Logging.Logger.Unindent();
            // The settings are rebuilt after Unindent and after every threshold is final, because
            // they read Fragment.Threshold.
            BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Updates the FixRel_FixRel protection function after parameter changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events.ParameterEventArgs"/> instance containing the event data.</param>
        private void UpdateFixRel_FixRelProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
        }

        /// <summary>
        /// Builds the curve settings from parameters.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            // Long part
            if (this.TrippingCurve.LongFragment != null)
            {
                // I_Long Threshold
                SortedList<double, ParameterValueEntry> iLongThreshold = new SortedList<double, ParameterValueEntry>();
                ParameterValueEntry currentParameterValueEntry = new ParameterValueEntry();
                // K and K' for FRFR protection class
                currentParameterValueEntry.AddLongParameter(ParameterSymbol.K, this.TrippingCurve.LongFragment.Threshold);
                // A single entry keyed by the threshold value records that the long threshold is
                // fixed, with no range of choices.
                iLongThreshold.Add(this.TrippingCurve.LongFragment.Threshold, currentParameterValueEntry);

                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(iLongThreshold, this.TrippingCurve.LongFragment.Threshold);
            }
            else
            {
                // -1 and null record that there is no long threshold.
                this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
            }

            // This type records no long delay setting, so the delay is always cleared.
            this.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            // Short part
            if (this.TrippingCurve.ShortFragment != null)
            {
                // I_Short Threshold
                SortedList<double, ParameterValueEntry> iShortThreshold = new SortedList<double, ParameterValueEntry>();
                ParameterValueEntry currentParameterValueEntry = new ParameterValueEntry();
                // K and K' for FRFR protection class
                currentParameterValueEntry.AddShortParameter(ParameterSymbol.K, this.TrippingCurve.ShortFragment.Threshold);
                iShortThreshold.Add(this.TrippingCurve.ShortFragment.Threshold, currentParameterValueEntry);

                this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(iShortThreshold, this.TrippingCurve.ShortFragment.Threshold);
            }
            else
            {
                this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
            }

            // The short delay is always cleared, even when a short part exists.
            this.TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);

            // Inst
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            this.TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
