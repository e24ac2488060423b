using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable]
    public class CurveFragmentCode
    {
        /// <summary>
        /// The string values differ from the constant names, for example EarthFault maps to
        /// "Earth_Leakage". Compare against the values, not the names.
        /// </summary>
        public const string ShortTime = "Short_Time";
        public const string Instantaneous = "Instantaneous";
        public const string LongTime = "Long_Time";
        public const string EarthFault = "Earth_Leakage";

        // custom fragments
        public const string Fragment0 = "Fragment0";
        public const string Fragment1 = "Fragment1";
        public const string Ansi49Hot = "Ansi49Hot";
        public const string Ansi49Cold = "Ansi49Cold";

        public const string EarthFault1 = "Earth_Leakage1";
        public const string EarthFault2 = "Earth_Leakage2";

        public const string AllFragments = "AllFragments";

        public string FragmentCode { get; private set; }

        public CurveFragmentCode(string fragment)
        {
            this.FragmentCode = fragment;
        }
    }
}
