namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    using System;
    using System.Globalization;

    /// <summary>
    ///  Bounds<int> for integer numbers.
    /// </summary>
    [Serializable]
    public class IntBounds : Bounds<int>
    {
        /// <summary>
        ///  IntBounds class constructor.
        /// </summary>
        public IntBounds()
            : base()
        {
        }

        /// <summary>
        /// IntBounds class constructor.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public IntBounds(int min, int max)
            : base(min, max)
        {
        }

        /// <summary>
        /// IntBounds class constructor.
        /// </summary>
        /// <param name="stringBounds"> the string Bounds<int>.</param>
        public IntBounds(StringBounds stringBounds)
            : this(int.Parse(stringBounds.Min, CultureInfo.InvariantCulture), int.Parse(stringBounds.Max, CultureInfo.InvariantCulture))
        {
        }

        /// <summary>
        /// Returns true if the <see cref="value"/> is within the range, both ends included.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>true if value is inside False otherwise.</returns>
        public bool ValueIsInside(int value)
        {
            return (value >= this.Min) && (value <= this.Max);
        }
    }
}
