using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// This class concretizes a possible value of discrete parmeter
    /// </summary>
    [Serializable]
    public class DiscreteValue
    {
        #region Fields

        /// <summary>
        /// displayed wrap of this discrete value
        /// </summary>
        string displayedValueValue;

        /// <summary>
        /// discrete value value
        /// </summary>
        double valueValue;

        /// <summary>
        /// discrete value's wrap collection
        /// </summary>
        Wrap wrapItem;
        #endregion

        #region Properties

        /// <summary>
        /// Isntance constructor
        /// </summary>
        /// <param name="displayedValue">displayed value</param>
        /// <param name="value">value</param>
        public DiscreteValue(string displayedValue, double value)
            :this(value)
        {
            this.displayedValueValue = displayedValue;
        }

        /// <summary>
        /// Isntance constructor
        /// </summary>
        /// <param name="value">value</param>
        public DiscreteValue(double value)
        {
            this.valueValue = value;
        }

        /// <summary>
        /// This discrete value displayed's value
        /// </summary>
        public string DisplayedValue
        {
            get
            {
                // When no display text is set, the value is formatted with the current culture, so
                // 2.5 may show as "2,5".
                if (this.displayedValueValue != null)
                {
                    return this.displayedValueValue;
                }

                return this.valueValue.ToString(CultureInfo.CurrentCulture);
            }

            set
            {
                this.displayedValueValue = value;
            }
        }

        /// <summary>
        /// This discrete value's value
        /// </summary>
        public double Value
        {
            get
            {
                return this.valueValue;
            }

            set
            {
                this.valueValue = value;
            }
        }

        /// <summary>
        /// This discrete value's associated wrap
        /// </summary>
        public Wrap Wrap
        {
            get
            {
                return this.wrapItem;
            }

            set
            {
                this.wrapItem = value;
            }
        }
        #endregion
    }
}
