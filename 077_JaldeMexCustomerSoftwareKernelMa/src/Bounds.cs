namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    using System;

    /// <summary>
    ///  A minimum and a maximum of one type.
    /// </summary>
    [Serializable]
    public class Bounds<T>
    {
        /// <summary>
        ///  Bounds class constructor.
        /// </summary>
        public Bounds()
        {
        }

        /// <summary>
        ///  Bounds class constructor.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public Bounds(T min, T max)
        {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Gets or sets the min.
        /// </summary>
        public T Min { get; set; }

        /// <summary>
        /// Gets or sets the max.
        /// </summary>
        public T Max { get; set; }

        /// <summary>
        /// HashCode from both limits.
        /// </summary>
        /// <returns>HashCode.</returns>
        public override int GetHashCode()
        {
            int minHash = this.Min == null ? 0 : this.Min.GetHashCode();
            int maxHash = this.Max == null ? 0 : this.Max.GetHashCode();
            return minHash ^ (maxHash * 31);
        }
    }
}
