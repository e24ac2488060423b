using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Holds the low and high point lists of one adjustment; the lists are created once and only
    /// their contents change.
    /// </summary>
    [Serializable]
    public class ThermalMagneticWrap
    {
        #region Protected fields

        private List<Point> pointListHighWrapItem;
        private List<Point> pointListLowWrapItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ThermalMagneticWrap class.
        /// </summary>
        public ThermalMagneticWrap()
            : base()
        {
            this.pointListLowWrapItem = new List<Point>();
            this.pointListHighWrapItem = new List<Point>();
        }
        #endregion

        #region Public properties
        
        public List<Point> PointListLowWrap
        {
            get { return this.pointListLowWrapItem; }
        }
        
        public List<Point> PointListHighWrap
        {
            get { return this.pointListHighWrapItem; }
        }

        #endregion
    }
}
