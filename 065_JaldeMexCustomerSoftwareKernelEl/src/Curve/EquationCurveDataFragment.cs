namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    public class EquationCurveDataFragment : CurveDataFragment
    {
        public EquationCurveDataFragment() : base()
        {
        }

        public EquationCurveDataFragment(CurveFragment settingType) : base(settingType)
        {
        }

        public EquationCurveDataFragment(CurveFragment settingType, bool isCurvePointAbsolute, bool isAdjustable, bool isSettingsAbsolute)
            :
            base(settingType,isCurvePointAbsolute,isAdjustable,isSettingsAbsolute)
        {
        }

        /// <summary>
        /// Low and high coefficient sets, each used between its own minimum and maximum current
        /// factor.
        /// </summary>
        public double LowA { get; set; }
        public double LowB { get; set; }
        public double LowC { get; set; }
        public double HighA { get; set; }
        public double HighB { get; set; }
        public double HighC { get; set; }
        public double LowIMinFactor { get; set; }
        public double LowIMaxFactor { get; set; }
        public double HighIMinFactor { get; set; }
        public double HighIMaxFactor { get; set; }
        /// <summary>
        /// Rating the current factors are scaled by.
        /// </summary>
        public double Rating { get; set; }
    }
}
