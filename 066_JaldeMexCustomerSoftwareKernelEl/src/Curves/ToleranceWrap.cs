using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Represents a sigmoid model of the curve that represents tripping time in the function of fault current in given threshold. This class is abstract.
    /// </summary>
    [Serializable]
    public abstract class ToleranceWrap : Wrap
    {
        #region Private fields

        private double maxValue;

        private double minValue;

        #endregion

        #region Constructors

        protected ToleranceWrap(double min, double max)
        {
            this.minValue = min;
            this.maxValue = max;
        }

        #endregion

        #region Public properties

        public double Min
        {
            get
            {
                return this.minValue;
            }
        }

        public double Max
        {
            get
            {
                return this.maxValue;
            }
        }

        #endregion
    }
}
