using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable]
    public class CurveFragmentModuleCode
    {
        public const string DT = "DT";
        public const string EIT = "EIT";
        /// <summary>
        /// The values contain a space, such as "I2t Off", and must be matched exactly.
        /// </summary>
        public const string I2tOff = "I2t Off";
        public const string I2tOn = "I2t On";
        public const string SIT = "SIT";
        public const string VIT = "VIT";
        public const string UIT = "UIT";
        public const string RI = "RI";
        public const string Ansi49Hot = "Ansi49Hot";
        public const string Ansi49Cold = "Ansi49Cold";

        public string FragmentModuleCode { get; private set; }

        public CurveFragmentModuleCode(string code)
        {
            this.FragmentModuleCode = code;
        }
    }
}
