using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Based on the Word documents margins which are in points.
    /// </summary>
    public class PageMargins
    {
        #region Private Attributes

        /// <summary>
        /// Bottom margin
        /// </summary>
        private Double bottom;

        /// <summary>
        /// Top margin
        /// </summary>
        private Double top;

        /// <summary>
        /// Left margin
        /// </summary>
        private Double left;

        /// <summary>
        /// Right margin
        /// </summary>
        private Double right;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor giving all the margins the same value.
        /// </summary>
        public PageMargins()
        {
            bottom = Double.Parse("71", CultureInfo.InvariantCulture);
            top = Double.Parse("71", CultureInfo.InvariantCulture);
            right = Double.Parse("71", CultureInfo.InvariantCulture);
            left = Double.Parse("71", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bottom">Bottom margin</param>
        /// <param name="top">Top margin</param>
        /// <param name="right">Right margin</param>
        /// <param name="left">Left margin</param>
        public PageMargins(double bottom, double top, double right, double left)
        {
            this.bottom = bottom;
            this.top = top;
            this.right = right;
            this.left = left;
        }

        #endregion

        #region Public Properties

        public Double Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        public Double Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        public Double Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        public Double Right
        {
            get { return this.right; }
            set { this.right = value; }
        }

        #endregion
    }
}
