using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties
{
    /// <summary>
    /// Serializable holder of optional bounds. MinimumValue and MaximumValue only mean something
    /// when the matching Has flag is true. Otherwise they keep whatever was last set, zero by
    /// default.
    /// </summary>
    [Serializable]
    public class ValueRange
    {
        private bool hasAMaximumValue;
        private bool hasAMinimumValue;
        private bool isMaximumAuthorizedValue;
        private bool isMinimumAuthorizedValue;
        private double maximumValue;
        private double minimumValue;

        public bool HasAMaximumValue
        {
            get
            {
                return hasAMaximumValue;
            }
            set
            {
                hasAMaximumValue = value;
            }
        }

        public bool HasAMinimumValue
        {
            get
            {
                return hasAMinimumValue;
            }
            set
            {
                hasAMinimumValue = value;
            }
        }

        /// <summary>
        /// These two flags are only stored here. How a bound marked as authorized is applied is
        /// decided by the code that reads them.
        /// </summary>
        public bool IsMaximumAuthorizedValue
        {
            get
            {
                return isMaximumAuthorizedValue;
            }
            set
            {
                isMaximumAuthorizedValue = value;
            }
        }

        public bool IsMinimumAuthorizedValue
        {
            get
            {
                return isMinimumAuthorizedValue;
            }
            set
            {
                isMinimumAuthorizedValue = value;
            }
        }

        public double MaximumValue
        {
            get
            {
                return maximumValue;
            }
            set
            {
                maximumValue = value;
            }
        }

        public double MinimumValue
        {
            get
            {
                return minimumValue;
            }
            set
            {
                minimumValue = value;
            }
        }
    }
}
