using System;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class ThermalMagneticTrippingCurve
        : TrippingCurve<ThermalMagneticFragment>
    {

        #region Constructors

        #region Public constructors

        public ThermalMagneticTrippingCurve(IHasCurves owner) :
            base(owner)
        {
        }
        #endregion
        #endregion

        #region Public methods

        /// <summary>
        /// Midpoint of the low and high band delays at x.
        /// </summary>
        public override double GetTimeDelay(double x)
        {
            double upperTimeDelay = GetLowTimeDelay(x);
            double lowerTimeDelay = GetHighTimeDelay(x);
            return (upperTimeDelay + lowerTimeDelay) / 2;
        }

        /// <summary>
        /// Walks fragments in order and keeps the delay of the last fragment whose low vertical
        /// asymptote is at or below x, clamped from below by its low horizontal asymptote.
        /// Fragments must be ordered by rising asymptote. Below the first asymptote the result is
        /// positive infinity (no trip).
        /// </summary>
        public override double GetLowTimeDelay(double x)
        {
            double y = double.PositiveInfinity;
            int fragmentIndex = 0;
            ThermalMagneticFragment fragment = null;
            for (fragmentIndex = 0; fragmentIndex < this.FragmentCollection.Count; fragmentIndex++)
            {
                fragment = (ThermalMagneticFragment)this.FragmentCollection[fragmentIndex];
                if (x < fragment.LowVerticalAsymptote)
                {
                    break;
                }
                else
                {
                    y = fragment.GetLowTimeDelay(x);
                    if (y < fragment.LowHorizontalAsymptote)
                    {
                        y = fragment.LowHorizontalAsymptote;
                    }
                }
            }
            return y;
        }

        /// <summary>
        /// Same walk as GetLowTimeDelay using the high asymptotes.
        /// </summary>
        public override double GetHighTimeDelay(double x)
        {
            double y = double.PositiveInfinity;
            int fragmentIndex = 0;
            ThermalMagneticFragment fragment = null;
            for (fragmentIndex = 0; fragmentIndex < this.FragmentCollection.Count; fragmentIndex++)
            {
                fragment = (ThermalMagneticFragment)this.FragmentCollection[fragmentIndex];
                if (x < fragment.HighVerticalAsymptote)
                {
                    break;
                }
                else
                {
                    y = fragment.GetHighTimeDelay(x);
                    if (y < fragment.HighHorizontalAsymptote)
                    {
                        y = fragment.HighHorizontalAsymptote;
                    }
                }
            }
            return y;
        }

        #endregion


        #region AbstractTrippingCurve overrides

        /// <summary>
        /// Samples both bands from the smallest low vertical asymptote up to the largest high
        /// vertical asymptote of the present fragments.
        /// </summary>
        public override void Generate()
        {
            Logger.Indent();
            double maxCurrent = double.MaxValue;
            double minCurrent = 0;

            // Setting bounds
            if (this.LongFragment != null)
            {
                maxCurrent = Math.Min(this.LongFragment.LowVerticalAsymptote, maxCurrent);
                minCurrent = Math.Max(this.LongFragment.HighVerticalAsymptote, minCurrent);
                // Fixing a rule where IMax for long delay is always set to INS of the lowest rating
                if (FragmentCollection.Count == 1)
                    minCurrent = ((ThermalMagneticFragment)this.LongFragment).IMax;
            }
            if (this.ShortFragment != null)
            {
                maxCurrent = Math.Min(this.ShortFragment.LowVerticalAsymptote, maxCurrent);
                minCurrent = Math.Max(this.ShortFragment.HighVerticalAsymptote, minCurrent);
            }
            if (this.InstantenousFragment != null)
            {
                maxCurrent = Math.Min(this.InstantenousFragment.LowVerticalAsymptote, maxCurrent);
                minCurrent = Math.Max(this.InstantenousFragment.HighVerticalAsymptote, minCurrent);
            }

            // Low Points
            this.LowPointCollection.Clear();

            Logger.Indent();
            double x = maxCurrent;
            do
            {
                double y = this.GetLowTimeDelay(x);
                Point point = new Point(x, y);
                this.LowPointCollection.Add(point);
                // The step is one decade's power of ten times 10 / CurvePointsPerDecade, e.g. with
                // 10 points per decade x = 350 steps by 100. The do loop always adds at least one
                // point even when minCurrent is below maxCurrent.
                x = x + (Math.Pow(10, Math.Floor(Math.Log10(x))) / Convert.ToInt32(Settings.Default.CurvePointsPerDecade, CultureInfo.CurrentCulture) * 10);
            }
            while (x < minCurrent);
            Logger.Unindent();

            // High Points
            this.HighPointCollection.Clear();

            x = maxCurrent;
            do
            {
                double y = this.GetHighTimeDelay(x);
                Point point = new Point(x, y);
                this.HighPointCollection.Add(point);
                x = x + (Math.Pow(10, Math.Floor(Math.Log10(x))) / Convert.ToInt32(Settings.Default.CurvePointsPerDecade, CultureInfo.CurrentCulture) * 10);
            }
            while (x < minCurrent);


            OnGenerated();
            Logger.Unindent();
        }

        //Insures the most close discriminency with NELA-management.
        public override double CalculateUpperIsd()
        {
            if (this.ShortFragment == null)
            {
                return double.MinValue;
            }
            if (this.InstantenousFragment == null)
            {
                return this.ShortFragment.HighVerticalAsymptote;
            }
            double x = double.MinValue;
            double currentSlope = double.MinValue;
            double maxSlope = double.MinValue;
            int maxIndex = -1;

            double start = ShortFragment.LowVerticalAsymptote;
            double end = ShortFragment.HighVerticalAsymptote;
            for (int index = 1; index < this.HighPointCollection.Count; index++)
            {
                if (start <= this.HighPointCollection[index].X)
                {
                    currentSlope = Math.Abs((this.HighPointCollection[index].Y - this.HighPointCollection[index - 1].Y)
                                            / (this.HighPointCollection[index].X - this.HighPointCollection[index - 1].X));
                    if (currentSlope > maxSlope)
                    {
                        maxSlope = currentSlope;
                        maxIndex = index;
                    }
                    if (end < this.HighPointCollection[index].X)
                    {
                        break;
                    }
                }
            }
            if (maxIndex >= 0)
            {
                x = this.HighPointCollection[maxIndex].X;
            }
            return x;
        }

        #endregion
    }
}
