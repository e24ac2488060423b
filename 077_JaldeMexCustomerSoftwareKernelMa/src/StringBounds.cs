namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    using System;

    /// <summary>
    ///  Bounds<string>: the limits as read from a text, before parsing.
    /// </summary>
    [Serializable]
    public class StringBounds : Bounds<string>
    {
        /// <summary>
        /// StringBounds class constructor.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public StringBounds(string min, string max)
            : base(min, max)
        {
        }
    }
}
