namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// FixedAbsoluteProtectionFunction.
    /// </summary>
    [Serializable]
    public class FixedAbsoluteProtectionFunction : FixRelFixRelProtectionFunction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedAbsoluteProtectionFunction"/> class.
        /// </summary>
        public FixedAbsoluteProtectionFunction()
        {
        }

        /// <summary>
        /// Initializes the specified protection function.
        /// </summary>
        public override void Initialize()
        {
            double axisX = 0;
            Point point;
            ThermalMagneticFragment fragment = (ThermalMagneticFragment)this.TrippingCurve.LongFragment;
            fragment.WarnOnChanged = false;
            fragment.Threshold = this.Rating;
            fragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            fragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            // The low list is indexed with the high list's count, so both max lists must have the
            // same length. X values are copied unscaled, meaning the points are absolute currents.
            for (int i = 0; i < fragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
            {
                axisX = fragment.MaxAdjustmentWrap.PointListHighWrap[i].X;
                point = new Point(axisX, fragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                axisX = fragment.MaxAdjustmentWrap.PointListLowWrap[i].X;
                point = new Point(axisX, fragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
            }

            fragment.RefineLowCurve();
            fragment.RefineHighCurve();

            // The first points give the vertical asymptotes and the last points give the
            // horizontal asymptotes and IMax. This requires both lists to be non-empty and ordered
            // by X.
            fragment.LowVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            fragment.HighVerticalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            int maxIntervalIndex = fragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            fragment.LowHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y;
            fragment.HighHorizontalAsymptote = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].Y;
            fragment.IMax = fragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].X;

            // When the low band ends above the high band, high points below that level are
            // removed. The high curve is then closed where it crosses the low band's final time,
            // so both bands end at the same horizontal asymptote.
            if (fragment.LowHorizontalAsymptote > fragment.HighHorizontalAsymptote)
            {
                axisX = 0;

                // This returns the first index whose Y is at or below y, scanning from the start;
                // it returns Count when none is found.
                int pointIndex = GetPointIndex(fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y, fragment.CurrentAdjustmentWrap.PointListHighWrap);

                if (pointIndex > 0 && pointIndex < fragment.CurrentAdjustmentWrap.PointListHighWrap.Count)
                {
                    if (fragment.CurrentAdjustmentWrap.PointListHighWrap[pointIndex].Y == fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y)
                    {
                        axisX = fragment.CurrentAdjustmentWrap.PointListHighWrap[pointIndex].X;
                    }
                    else
                    {
                        // This interpolates linearly in log-log space between the neighbouring
                        // high points. For example, points (10,100) and (100,1) give slope -2, so
                        // y=10 maps to x about 31.6.
                        axisX = this.GetX(fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y, fragment.CurrentAdjustmentWrap.PointListHighWrap[pointIndex - 1], fragment.CurrentAdjustmentWrap.PointListHighWrap[pointIndex]);
                    }
                }

                for (int i = fragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1; i >= 0; i--)
                {
                    if (fragment.CurrentAdjustmentWrap.PointListHighWrap[i].Y < fragment.LowHorizontalAsymptote)
                    {
                        fragment.CurrentAdjustmentWrap.PointListHighWrap.RemoveAt(i);
                    }
                }

                // axisX stays 0 when no crossing was found, and then no closing point is added.
                if (axisX != 0)
                {
                    point = new Point(axisX, fragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y);
                    fragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                    fragment.IMax = axisX;
                }

                fragment.HighHorizontalAsymptote = fragment.LowHorizontalAsymptote;
            }

            fragment.Temporization = this.T1Value;

            // The short fragment's current lists are cleared and then refilled from its max lists.
            if (this.TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment shortFragment = (ThermalMagneticFragment)this.TrippingCurve.ShortFragment;
                shortFragment.WarnOnChanged = false;
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();
                double value = 1;   // only able to charge the first phase

                for (int i = 0; i < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; i++)
                {
                    // A multiplier of 1 keeps the short points in absolute current.
                    axisX = value * shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].X;
                    point = new Point(axisX, shortFragment.MaxAdjustmentWrap.PointListHighWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);
                    axisX = value * shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].X;
                    point = new Point(axisX, shortFragment.MaxAdjustmentWrap.PointListLowWrap[i].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                maxIntervalIndex = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;

                shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[maxIntervalIndex].Y;
                shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].Y;
                shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[maxIntervalIndex].X;
                // The threshold is set midway between the low and high vertical asymptotes. For
                // example, 800 and 1200 give 1000.
                shortFragment.Threshold = (shortFragment.LowVerticalAsymptote + shortFragment.HighVerticalAsymptote) / 2;
                shortFragment.Temporization = this.T2Value;
                shortFragment.WarnOnChanged = true;
            }

            fragment.WarnOnChanged = true;
            // Reassigning the same value after re-enabling WarnOnChanged is meant to raise the
            // change notification once, after all fields are consistent.
            fragment.Threshold = fragment.Threshold;
        }

        /// <summary>
        /// Gets the x.
        /// </summary>
        /// <param name="y">The y.</param>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>Double value.</returns>
        private double GetX(double y, Point p1, Point p2)
        {
            double a = 0;
            double b = 0;
            double x = 0;

            // Equal X or equal Y makes the log-log slope zero or undefined, so that case is
            // handled separately.
            if (Math.Log10(p1.X) == Math.Log10(p2.X) || Math.Log10(p1.Y) == Math.Log10(p2.Y))
            {
                x = this.GetParticularX(p1, p2);
            }
            else
            {
                a = (Math.Log10(p1.Y) - Math.Log10(p2.Y)) / (Math.Log10(p1.X) - Math.Log10(p2.X));
                b = Math.Log10(p1.Y) - (a * Math.Log10(p1.X));
                x = Math.Pow(10, (Math.Log10(y) - b) / a);
            }

            return x;
        }

        /// <summary>
        /// Gets the index of the point.
        /// </summary>
        /// <param name="y">The y.</param>
        /// <param name="pointList">The point list.</param>
        /// <returns>Integer value.</returns>
        private static int GetPointIndex(double y, List<Point> pointList)
        {
            int index = 0;

            // This assumes Y decreases along the list.
            while ((index < pointList.Count) && (y < pointList[index].Y))
            {
                index++;
            }

            return index;
        }
    }
}
