using System;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// This is a mutable reference type. Copies share state, unlike the power structs.
    /// </summary>
    [Serializable()]
    public class Point
    {
        private double x;
        private double y;

        #region Constructor

        /// <summary>
        /// Both coordinates default to 0.
        /// </summary>
        public Point()
        {
        }

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        #endregion

        #region properties

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
        #endregion
    }
}
