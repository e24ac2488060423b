using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Class for long fragment settings
    /// NOTE: Not fill when reading LongTime settings in Circuit Breaker but when reading in Generator and Transformer
    /// </summary>
    [Serializable]
    public class ArgosLVTripUnitSetting : LVTripUnitSetting
    {
        /// <summary>
        /// Switches the I2t option written to the threshold file.
        /// </summary>
        public bool IsI2tOn
        {
            get;
            set;
        }

        public bool HasLongFragment
        {
            get;
            set;
        }

        /// <summary>
        /// Used as the long-time current in the threshold file only when HasLongFragment is true.
        /// </summary>
        public double I0Rms
        {
            get;
            set;
        }

        public double IrFactorI0
        {
            get;
            set;
        }
    }
}
