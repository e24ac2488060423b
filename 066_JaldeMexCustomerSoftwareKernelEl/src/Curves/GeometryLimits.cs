using System;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Axis-aligned bounds of a plot in X and Y; mins and maxes are plain doubles with no enforced
    /// ordering, so an empty box has min above max.
    /// </summary>
    public struct GeometryLimits
    {
        private double noInfinityMaxY;
        private double noInfinityMaxX;
        private double noInfinityMinY;
        private double noInfinityMinX;

        public GeometryLimits(double noInfinityMinX, double noInfinityMinY, double noInfinityMaxX, double noInfinityMaxY)
        {
            this.noInfinityMinX = noInfinityMinX;
            this.noInfinityMinY = noInfinityMinY;
            this.noInfinityMaxX = noInfinityMaxX;
            this.noInfinityMaxY = noInfinityMaxY;
        }

        public double NoInfinityMaxY
        {
            get { return noInfinityMaxY; }
            set { noInfinityMaxY = value; }
        }

        public double NoInfinityMaxX
        {
            get { return noInfinityMaxX; }
            set { noInfinityMaxX = value; }
        }

        public double NoInfinityMinX
        {
            get { return noInfinityMinX; }
            set { noInfinityMinX = value; }
        }

        public double NoInfinityMinY
        {
            get { return noInfinityMinY; }
            set { noInfinityMinY = value; }
        }

        /// <summary>
        /// Inverted box, min at +infinity and max at -infinity, so Widden with any real box returns
        /// that box unchanged.
        /// </summary>
        public static GeometryLimits Infinity
        {
            get { return new GeometryLimits(Double.PositiveInfinity, Double.PositiveInfinity, Double.NegativeInfinity, Double.NegativeInfinity); }
        }

        /// <summary>
        /// Creates a parent GeometryLimits from two child GeometryLimits
        /// </summary>
        /// <param name="geometryLimits1">The first child GeometryLimits to be widden</param>
        /// <param name="geometryLimits2">The second child GeometryLimits to be widden</param>
        /// <returns>The GeometryLimits formed from the widden child GeometryLimits</returns>
        public static GeometryLimits Widden(GeometryLimits geometryLimits1, GeometryLimits geometryLimits2)
        {
            // Union of two boxes; the result always covers both, and widening with Infinity leaves
            // the other argument as is.
            return new GeometryLimits(Math.Min(geometryLimits1.noInfinityMinX, geometryLimits2.noInfinityMinX),
                                      Math.Min(geometryLimits1.noInfinityMinY, geometryLimits2.noInfinityMinY),
                                      Math.Max(geometryLimits1.noInfinityMaxX, geometryLimits2.noInfinityMaxX),
                                      Math.Max(geometryLimits1.noInfinityMaxY, geometryLimits2.noInfinityMaxY));
        }

        /// <summary>
        /// Takes log10 of each bound; zero or negative bounds map to -4 so the axis stays finite.
        /// For example, a max X of 1000 becomes 3 and a min X of 0 becomes -4.
        /// </summary>
        public static GeometryLimits ConvertToLogLimits(GeometryLimits geometryLimits)
        {
            GeometryLimits result = GeometryLimits.Infinity;
            // The result starts from Infinity, but every field is overwritten below, so no
            // infinite value survives.
            result.noInfinityMaxX = (geometryLimits.noInfinityMaxX <= 0) ? -4 : Math.Log10(geometryLimits.noInfinityMaxX);
            result.noInfinityMaxY = (geometryLimits.noInfinityMaxY <= 0) ? -4 : Math.Log10(geometryLimits.noInfinityMaxY);
            result.noInfinityMinX = (geometryLimits.noInfinityMinX <= 0) ? -4 : Math.Log10(geometryLimits.noInfinityMinX);
            result.noInfinityMinY = (geometryLimits.noInfinityMinY <= 0) ? -4 : Math.Log10(geometryLimits.noInfinityMinY);
            return result;
        }

        /// <summary>
        /// Expects log-scaled bounds and snaps them outward to whole decades, capped to the range
        /// -2 to 4. For example, max 2.3 becomes 3 and min -3.5 becomes -2 after the cap.
        /// </summary>
        public static GeometryLimits TrimLimits(GeometryLimits geometryLimits)
        {
            GeometryLimits result = GeometryLimits.Infinity;
            // Floor plus one always moves the max up, even when it is already an integer: 3
            // becomes 4.
            result.noInfinityMaxX = Math.Min((Math.Floor(geometryLimits.noInfinityMaxX) + 1), 4);
            result.noInfinityMaxY = Math.Min((Math.Floor(geometryLimits.noInfinityMaxY) + 1), 4);
            result.noInfinityMinX = Math.Max(Math.Floor(geometryLimits.noInfinityMinX), -2);
            result.noInfinityMinY = Math.Max(Math.Floor(geometryLimits.noInfinityMinY), -2);
            return result;
        }

        /// <summary>
        /// Slightly enlarges GeometryLimits to make them look square
        /// </summary>
        /// <param name="geometryLimits">The GeometryLimits to be squared</param>
        /// <returns>'Squared' GeometryLimits</returns>
        public static GeometryLimits SquareLimits(GeometryLimits geometryLimits)
        {
            // Pads the shorter axis by the span difference so both spans are equal, leaving the
            // longer axis untouched.
            GeometryLimits result = geometryLimits;
            double width = geometryLimits.noInfinityMaxX - geometryLimits.noInfinityMinX;
            double height = geometryLimits.noInfinityMaxY - geometryLimits.noInfinityMinY;

            if (width > height)
            {
                // The rounded half goes above and the rest below. For example, width 6 and height
                // 3 give above 2 (Math.Round uses banker's rounding, so 1.5 rounds to 2) and under
                // 1.
                double above = Math.Round((width - height) / 2);
                double under = (width - height) - above;
                result.noInfinityMinY = result.noInfinityMinY - under;
                result.noInfinityMaxY = result.noInfinityMaxY + above;
            }
            else
            {
                double above = Math.Round((height - width) / 2);
                double under = (height - width) - above;
                result.noInfinityMinX = result.noInfinityMinX - under;
                result.noInfinityMaxX = result.noInfinityMaxX + above;
            }

            return result;
        }

        public override string ToString()
        {
            return "(" + noInfinityMinX.ToString() + "; " + noInfinityMinY.ToString() + "; " + noInfinityMaxX.ToString() + "; " + noInfinityMaxY.ToString() + ")";
        }

        /// <summary>
        /// Exact floating-point comparison of all four bounds, so values that differ by rounding
        /// are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            GeometryLimits geometryLimit = (GeometryLimits)obj;

            return geometryLimit.NoInfinityMaxX == NoInfinityMaxX && geometryLimit.NoInfinityMaxY == NoInfinityMaxY && geometryLimit.NoInfinityMinX == NoInfinityMinX && geometryLimit.NoInfinityMinY == NoInfinityMinY;
        }

        public static bool operator ==(GeometryLimits bus1, GeometryLimits bus2)
        {
            return bus1.Equals(bus2);
        }

        public static bool operator !=(GeometryLimits bus1, GeometryLimits bus2)
        {
            return !bus1.Equals(bus2);
        }

        public override int GetHashCode()
        {
            // The XOR combination is consistent with Equals, but swapped fields give the same
            // hash.
            return NoInfinityMaxX.GetHashCode() ^ NoInfinityMaxY.GetHashCode() ^ NoInfinityMinX.GetHashCode() ^ NoInfinityMinY.GetHashCode();
        }
    }
}
