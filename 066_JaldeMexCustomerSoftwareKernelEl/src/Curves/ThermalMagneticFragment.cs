using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties;
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Fragment of a thermal-magnetic tripping curve holding a low and a high time-versus-current
    /// point list for the current and the maximum adjustment.
    /// </summary>
    [Serializable]
    public class ThermalMagneticFragment
        : Fragment
    {
        #region Protected fields

        private ThermalMagneticWrap currentAdjustmentWrapItem;
        private double highHorizontalAsymptoteValue;
        private double highVerticalAsymptoteValue;
        private double iMaxValue;
        private double lowHorizontalAsymptoteValue;
        private double lowVerticalAsymptoteValue;
        private ThermalMagneticWrap maxAdjustmentWrapItem;

        #endregion

        #region Constructors

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the ThermalMagneticFragment class.
        /// </summary>
        public ThermalMagneticFragment()
            : base()
        {
            this.currentAdjustmentWrapItem = new ThermalMagneticWrap();
            this.maxAdjustmentWrapItem = new ThermalMagneticWrap();
        }

        /// <summary>
        /// Initializes a new instance of the ThermalMagneticFragment class.
        /// </summary>
        public ThermalMagneticFragment(string label, ThermalMagneticWrap maxAdjustmentWrap, ThermalMagneticWrap currentAdjustmentWrap)
            : this()
        {
            // Null wraps are replaced by empty ones so the point-list lookups below can always
            // dereference CurrentAdjustmentWrap and MaxAdjustmentWrap.
            this.Label = label;
            if (maxAdjustmentWrap == null)
            {
                this.maxAdjustmentWrapItem = new ThermalMagneticWrap();
            }
            else
            {
                this.maxAdjustmentWrapItem = maxAdjustmentWrap;
            }
            if (currentAdjustmentWrap == null)
            {
                this.currentAdjustmentWrapItem = new ThermalMagneticWrap();
            }
            else
            {
                this.currentAdjustmentWrapItem = currentAdjustmentWrap;
            }
        }

        #endregion

        #endregion

        #region Public properties

        public ThermalMagneticWrap MaxAdjustmentWrap
        {
            get { return this.maxAdjustmentWrapItem; }
            set { this.maxAdjustmentWrapItem = value; }
        }

        public ThermalMagneticWrap CurrentAdjustmentWrap
        {
            get { return this.currentAdjustmentWrapItem; }
            set { this.currentAdjustmentWrapItem = value; }
        }

        /// <summary>
        /// Always reports Threshold; assigned values are ignored, so setting it has no effect on
        /// this fragment.
        /// </summary>
        public override double VerticalAsymptote
        {
            get
            {
                return this.Threshold; // Note: No set.
            }
            set
            {
                //doNothing
            }
        }

        public override double LowVerticalAsymptote
        {
            get
            {
                return this.lowVerticalAsymptoteValue;
            }
            set
            {
                this.lowVerticalAsymptoteValue = value;
            }
        }

        public override double HighVerticalAsymptote
        {
            get
            {
                return this.highVerticalAsymptoteValue;
            }
            set
            {
                this.highVerticalAsymptoteValue = value;
            }
        }

        public override double LowHorizontalAsymptote
        {
            get
            {
                return this.lowHorizontalAsymptoteValue;
            }
            set
            {
                this.lowHorizontalAsymptoteValue = value;
            }
        }

        public override double HighHorizontalAsymptote
        {
            get
            {
                return this.highHorizontalAsymptoteValue;
            }
            set
            {
                this.highHorizontalAsymptoteValue = value;
            }
        }

        public double IMax
        {
            get
            {
                return this.iMaxValue;
            }
            set
            {
                this.iMaxValue = value;
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Returns the midpoint of the low and high delays, e.g. 2 s and 6 s give 4 s; both calls
        /// may add a point to their list.
        /// </summary>
        internal override double GetTimeDelay(double x)
        {
            double lowTimeDelay = this.GetLowTimeDelay(x);
            double highTimeDelay = this.GetHighTimeDelay(x);
            return (lowTimeDelay + highTimeDelay) / 2;
        }

        /// <summary>
        /// Looks up the low-band delay at x, interpolating when x is not an existing point, and
        /// caches the result by inserting it into the low list.
        /// </summary>
        internal override double GetLowTimeDelay(double x)
        {
            double y = GetY(x, this.CurrentAdjustmentWrap.PointListLowWrap);

            // Taking care of interpolation.
            if (Math.Abs(y + 1) <= double.Epsilon)
            {
                int index = GetPointIndex(x, this.CurrentAdjustmentWrap.PointListLowWrap);
                // Before the first point the first delay is used, past the last point the last
                // delay; neither side extrapolates. An empty list leaves -1 and inserts nothing.
                if (index == 0)
                {
                    if (this.CurrentAdjustmentWrap.PointListLowWrap.Count > 0)
                    {
                        y = this.CurrentAdjustmentWrap.PointListLowWrap[0].Y;
                    }
                }
                else
                {
                    if (index == this.CurrentAdjustmentWrap.PointListLowWrap.Count)
                    {
                        y = this.CurrentAdjustmentWrap.PointListLowWrap[index - 1].Y;
                    }
                    else
                    {
                        y = GetY(x, this.CurrentAdjustmentWrap.PointListLowWrap[index - 1], this.CurrentAdjustmentWrap.PointListLowWrap[index]);
                    }
                }
                if (Math.Abs(y + 1) > double.Epsilon)
                {
                    // Inserting at the index from GetPointIndex keeps the list sorted by X, which
                    // GetPointIndex and the interpolation rely on.
                    Point insert = new Point(x, y);
                    this.CurrentAdjustmentWrap.PointListLowWrap.Insert(index, insert);
                }
            }

            return y;
        }

        /// <summary>
        /// Same lookup, interpolation and caching as GetLowTimeDelay, applied to the high-band
        /// list.
        /// </summary>
        internal override double GetHighTimeDelay(double x)
        {
            double y = GetY(x, this.CurrentAdjustmentWrap.PointListHighWrap);

            // Taking care of interpolation.
            if (Math.Abs(y + 1) <= double.Epsilon)
            {
                int index = GetPointIndex(x, this.CurrentAdjustmentWrap.PointListHighWrap);
                if (index == 0)
                {
                    if (this.CurrentAdjustmentWrap.PointListHighWrap.Count > 0)
                    {
                        y = this.CurrentAdjustmentWrap.PointListHighWrap[0].Y;
                    }
                }
                else
                {
                    if (index == this.CurrentAdjustmentWrap.PointListHighWrap.Count)
                    {
                        y = this.CurrentAdjustmentWrap.PointListHighWrap[index - 1].Y;
                    }
                    else
                    {
                        y = GetY(x, this.CurrentAdjustmentWrap.PointListHighWrap[index - 1], this.CurrentAdjustmentWrap.PointListHighWrap[index]);
                    }
                }
                if (Math.Abs(y + 1) > double.Epsilon)
                {
                    Point insert = new Point(x, y);
                    this.CurrentAdjustmentWrap.PointListHighWrap.Insert(index, insert);
                }
            }

            return y;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exact-match search on X within double.Epsilon; returns -1 when no point matches.
        /// </summary>
        private static double GetY(double x, List<Point> pointList)
        {
            double y = -1;

            int i = 0;
            while ((i < pointList.Count) && (Math.Abs(x - pointList[i].X) > double.Epsilon))
            {
                i++;
            }
            if (i < pointList.Count)
            {
                y = pointList[i].Y;
            }
            return y;
        }

        /// <summary>
        /// Interpolates on the straight line through p1 and p2 in log-log space, i.e. y = 10^b *
        /// x^a. With p1 (10, 100) and p2 (100, 10), a is -1 and x = 20 gives 50. Coincident X
        /// values fall back to the average of the two Y values; zero or negative coordinates give
        /// NaN from Log10.
        /// </summary>
        private static double GetY(double x, Point p1, Point p2)
        {
            double a = 0;
            double b = 0;
            double y = 0;

            if (Math.Abs(p1.X - p2.X) < double.Epsilon || Math.Log10(p1.X) - Math.Log10(p2.X) == 0)
            {
                y = (p1.Y + p2.Y) / 2;
            }
            else
            {
                a = (Math.Log10(p1.Y) - Math.Log10(p2.Y)) / (Math.Log10(p1.X) - Math.Log10(p2.X));
                b = Math.Log10(p1.Y) - a * Math.Log10(p1.X);
                y = Math.Pow(10, a * Math.Log10(x) + b);
            }

            return y;
        }

        /// <summary>
        /// Returns the first index whose X exceeds x, so it is the insertion point after any equal
        /// X values; it equals Count when x is at or past the last point.
        /// </summary>
        private static int GetPointIndex(double x, List<Point> pointList)
        {
            int index = 0;
            while (index < pointList.Count && x >= pointList[index].X)
            {
                index++;
            }
            return index;
        }

        public virtual void RefineHighCurve()
        {
            RefineCurve(this.CurrentAdjustmentWrap.PointListHighWrap);
        }

        public virtual void RefineLowCurve()
        {
            RefineCurve(this.CurrentAdjustmentWrap.PointListLowWrap);
        }

        /// <summary>
        /// Refine the curve with an interpolation from the Markov's algorithm.
        /// </summary>
        private static void RefineCurve(List<Point> pointList)
        {
            double u1 = 0;
            double u2 = 0;

            // Vector of angles
            ArrayList teta = new ArrayList();

            // Vector of sin-from-angles
            ArrayList s = new ArrayList();

            // Vector of cos-from-angles
            ArrayList c = new ArrayList();

            // Vector of radii
            ArrayList r = new ArrayList();


            // Insert the sampled points.
            List<Point> interp = new List<Point>();

            // Original coordinates, put back when no interpolation replaces the list.
            List<Point> original = new List<Point>();

            // Passing the mesurement space to log-log.
            for (int i = 0; i < pointList.Count; i++)
            {
                original.Add(new Point(pointList[i].X, pointList[i].Y));
                pointList[i].X = Math.Log10(pointList[i].X);
                pointList[i].Y = Math.Log10(pointList[i].Y);
            }

            // First tangent angle is fixed near pi/2, i.e. a vertical start; interior angles
            // average the negated slopes of the two adjacent segments.
            teta.Add(1.570795);
            for (int i = 1; i < pointList.Count - 1; i++)
            {
                double delta = pointList[i].X - pointList[i - 1].X;
                // A non-increasing X step is replaced by 0.1 so the slope division never divides
                // by zero or runs backwards.
                if (delta <= 0)
                {
                    delta = 0.1;
                }
                u1 = -Math.Atan((pointList[i].Y - pointList[i - 1].Y) / (delta));
                delta = pointList[i + 1].X - pointList[i].X;
                if (delta <= 0)
                {
                    delta = 0.10000000149011612;
                }
                u2 = -Math.Atan((pointList[i + 1].Y - pointList[i].Y) / (delta));
                teta.Add((u1 + u2) / 2);
            }
            // Last angle reuses the slope of the final segment; with two points u2 is still 0,
            // giving a horizontal end.
            teta.Add((1) * u2 - 0 * u1);

            for (int i = 0; i < pointList.Count; i++)
            {

                s.Add(Math.Sin((double)teta[i]));
                c.Add(Math.Cos((double)teta[i]));
                // Each point's tangent is stored in normal form x*sin + y*cos + r = 0 so
                // neighbouring tangents can be intersected.
                r.Add((-1) * (pointList[i].X * (double)s[i] + pointList[i].Y * (double)c[i]));
            }

            // Cut and find the sections limits.
            for (int i = 0; i < pointList.Count - 1; i++)
            {
                // Get x,y_i,j for the j+1 vector:
                double X1 = pointList[i].X;
                double Y1 = pointList[i].Y;
                double X2 = X1;
                double Y2 = Y1;
                // Determinant of the two tangent lines; zero means they are parallel, and the
                // method then returns with the original points restored.
                double ds = (double)s[i] * (double)c[i + 1] - (double)s[i + 1] * (double)c[i];
                if (ds != 0)
                {
                    // Solve the linear sys.
                    X2 = (-1 * (double)r[i] * (double)c[i + 1] + (double)c[i] * (double)r[i + 1]) / ds;
                    Y2 = (-1 * (double)s[i] * (double)r[i + 1] + (double)s[i + 1] * (double)r[i]) / ds;
                }
                else
                {
                    RestorePoints(pointList, original);
                    return;
                }

                // Midpoints between the segment ends and the tangent intersection (X2, Y2) build a
                // smoothed path; ad/bd and af/bf weight these midpoints 3:1.
                double ah = (X1 + X2) / 2;
                double bh = (Y1 + Y2) / 2;
                double ch = (X2 + pointList[i + 1].X) / 2;
                double dh = (Y2 + pointList[i + 1].Y) / 2;
                double am = (pointList[i].X + ah) / 2;
                double bm = (pointList[i].Y + bh) / 2;
                double ae = (ch + pointList[i + 1].X) / 2;
                double be = (dh + pointList[i + 1].Y) / 2;
                //
                // Zadeh and Markov composition.
                //
                double ad = (3 * ah + ch) / 4;
                double bd = (3 * bh + dh) / 4;
                double af = (3 * ch + ah) / 4;
                double bf = (3 * dh + bh) / 4;

                Point a = new Point(Math.Pow(10, pointList[i].X),
                                       Math.Pow(10, pointList[i].Y));
                Point b = new Point(Math.Pow(10, am),
                                       Math.Pow(10, bm));
                Point d = new Point(Math.Pow(10, ad),
                                       Math.Pow(10, bd));
                Point f = new Point(Math.Pow(10, af),
                                       Math.Pow(10, bf));
                Point e = new Point(Math.Pow(10, ae),
                                       Math.Pow(10, be));
                Point g = new Point(Math.Pow(10, pointList[i + 1].X),
                                       Math.Pow(10, pointList[i + 1].Y));

                // Shared end points are added twice, once as g of one segment and once as a of the
                // next, so the result contains duplicate X values.
                interp.Add(a);
                interp.Add(b);
                interp.Add(d); //d
                interp.Add(f); //f
                interp.Add(e);
                interp.Add(g);
            }

            if (interp.Count > 0)
            {
                pointList.Clear();
                pointList.AddRange(interp);
            }
            else
            {
                RestorePoints(pointList, original);
            }
        }

        private static void RestorePoints(List<Point> pointList, List<Point> original)
        {
            for (int i = 0; i < original.Count; i++)
            {
                pointList[i].X = original[i].X;
                pointList[i].Y = original[i].Y;
            }
        }

        #endregion
        #region ProtectionFunction overrides

        /// <summary>
        /// The steepest part of this fragment is taken to be its high vertical asymptote.
        /// </summary>
        public override double CalculateXOfMostVerticalPart()
        {
            return HighVerticalAsymptote;
        }

        #endregion

    }
}
