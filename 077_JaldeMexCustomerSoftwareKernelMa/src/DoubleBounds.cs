namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    using System;
    using System.Globalization;

    /// <summary>
    ///  Bounds<double> for floating point numbers.
    /// </summary>
    [Serializable]
    public class DoubleBounds : Bounds<double>
    {
        /// <summary>
        ///  DoubleBounds class constructor. 
        /// </summary>
        public DoubleBounds()
            : base()
        {
        }

        /// <summary>
        /// Equal.
        /// </summary>
        /// <param name="other">Other value.</param>
        /// <returns>Is equal.</returns>
        public bool Equals(Bounds<double> other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }

            // double.Equals treats two NaN limits as equal, unlike the == operator on doubles.
            if (other.Min.Equals(this.Min))
            {
                return other.Max.Equals(this.Max);
            }

            return false;
        }

        /// <summary>
        /// Equal.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>Is equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // obj is typed as object, so this is a reference comparison and the overloaded
            // operator is not used.
            if (this == obj)
            {
                return true;
            }

            // Only DoubleBounds instances pass, so a plain Bounds<double> with the same limits is
            // not equal.
            if ((obj as DoubleBounds) == null)
            {
                return false;
            }

            return this.Equals((Bounds<double>)obj);
        }

        /// <summary>
        /// HashCode.
        /// </summary>
        /// <returns>HashCode.</returns>
        public override int GetHashCode()
        {
            // Equal bounds must keep producing equal hashes if the equality rule above changes.
            return base.GetHashCode();
        }

        /// <summary>
        /// Overload of the operator == for the class DoubleBounds.
        /// </summary>
        /// <param name="left">left operand.</param>
        /// <param name="right">right operand.</param>
        /// <returns>if they are Equal.</returns>
        public static bool operator ==(DoubleBounds left, DoubleBounds right)
        {
            // Object.Equals returns true for two nulls and false for one null, and otherwise calls
            // the virtual Equals. This avoids recursing into this operator.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Overload of the operator != for the class DoubleBounds.
        /// </summary>
        /// <param name="left">left operand.</param>
        /// <param name="right">right operand.</param>
        /// <returns>if they are not Equal.</returns>
        public static bool operator !=(DoubleBounds left, DoubleBounds right)
        {
            return Object.Equals(left, right) == false;
        }

        /// <summary>
        /// DoubleBounds class constructor.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public DoubleBounds(double min, double max)
            : base(min, max)
        {
        }

        /// <summary>
        /// DoubleBounds class constructor.
        /// </summary>
        /// <param name="stringBounds"> the string Bounds<double>.</param>
        public DoubleBounds(StringBounds stringBounds)
            : this(Double.Parse(stringBounds.Min, CultureInfo.InvariantCulture), Double.Parse(stringBounds.Max, CultureInfo.InvariantCulture))
        {
        }

        /// <summary>
        /// Returns true if the <see cref="value"/> is within the range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>true if value is inside False otherwise.</returns>
        public bool ValueIsInside(double value)
        {
            // Both ends are inclusive. A NaN value is never inside, and nothing is inside when Min
            // > Max.
            return (value >= this.Min) && (value <= this.Max);
        }

        /// <summary>
        /// Returns true if the <see cref="value"/> is within the range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>true if value is stricly inside False otherwise.</returns>
        public bool ValueIsStricklyInside(double value)
        {
            // Both ends are excluded, so with Min == Max no value is strictly inside.
            return (value > this.Min) && (value < this.Max);
        }

        /// <summary>
        /// Parse a string to make a DoubleBounds object.
        /// </summary>
        /// <param name="boundsString">The input string.</param>
        /// <returns>the DoubleBounds.</returns>
        public static DoubleBounds Parse(string boundsString)
        {
            // Splits on brackets and commas with empty entries dropped, so "[1.5,3]" gives {"1.5",
            // "3"}. The comma is a separator, so decimals must use '.', parsed with the invariant
            // culture. Fewer than two parts throws IndexOutOfRangeException, and a null string
            // throws NullReferenceException.
            string[] parsedBounds = boundsString.Split(new char[] { '[', ']', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // "..." marks an open lower end and is stored as double.MinValue. It must match
            // exactly: " ..." with a leading space goes to Double.Parse and throws
            // FormatException.
            double minimum = (parsedBounds[0] == "...") ? double.MinValue : Double.Parse(parsedBounds[0], CultureInfo.InvariantCulture);
            // "..." marks an open upper end and is stored as double.MaxValue. Parts after the
            // second are ignored.
            double maximum = (parsedBounds[1] == "...") ? double.MaxValue : Double.Parse(parsedBounds[1], CultureInfo.InvariantCulture);

            return new DoubleBounds(minimum, maximum);
        }

        /// <summary>
        /// ToString override.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // Open ends, held as double.MaxValue or double.MinValue, print as NA. For example, Min
            // 1.5 and Max double.MaxValue give "[1.50 ; NA]" in a culture that uses '.'.
            string minimumString = "NA";
            string maximumString = "NA";

            if (this.Max < double.MaxValue)
            {
                // Two decimals in the current culture, so a comma may appear as the decimal
                // separator.
                maximumString = string.Format(CultureInfo.CurrentCulture, "{0:0.00}", this.Max);
            }
            
            if (this.Min > double.MinValue)
            {
                minimumString = string.Format(CultureInfo.CurrentCulture, "{0:0.00}", this.Min);
            }

            return "[" + minimumString + " ; " + maximumString + "]";
        }
    }
}
