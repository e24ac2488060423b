using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// The constants are the data type keys accepted by the constructor. Note the case differences
    /// between the names and their values, such as Kasv mapping to "KAsV". Keys are compared as
    /// strings, so the exact casing matters.
    /// </summary>
    [Serializable]
    public class CurveData
    {
        public const string X0 = "X0";
        public const string X1 = "X1";
        public const string X2 = "X2";
        public const string X3 = "X3";
        public const string Y0 = "Y0";
        public const string Y1 = "Y1";
        public const string Y2 = "Y2";
        public const string Y3 = "Y3";
        public const string Kasv = "KAsV";
        public const string Kt = "KT";
        public const string KtInf = "KTinf";
        public const string KtSup = "KTsup";
        public const string Kash = "KAsH";
        public const string KasvInf = "KAsVinf";
        public const string KasvSup = "KAsVsup";
        public const string Tsup = "Tsup";
        public const string Tinf = "Tinf";
        public const string User = "User";
        public const string Kad = "Kad";
        public const string Ta = "Ta";
        public const string Kb = "Kb";
        public const string Alpha = "Alpha";
        public const string Kc = "Kc";
        /// <summary>
        /// The value is "Tcnst", not "Tconst".
        /// </summary>
        public const string Tconst = "Tcnst";
        public const string K0 = "K0";
        public const string K = "K";
        public const string T = "T";
        public const string TmOff = "TmOff";
        public const string TmOn = "TmOn";
        public const string S = "S";
        public const string Te = "Te";
        public const string BT = "BT";
        public const string Es = "Es";
        public const string K1 = "K1";
        public const string K2 = "K2";
        public const string T1 = "T1";
        public const string T2 = "T2";
        public const string PTx = "PTx";
        public const string PTy = "PTy";
        public const string LowA = "LowA";
        public const string LowB = "LowB";
        public const string LowC = "LowC";
        public const string HighA = "HighA";
        public const string HighB = "HighB";
        public const string HighC = "HighC";

        public string DataType { get; private set; }

        public CurveData(string dataType)
        {
            this.DataType = dataType;
        }
    }
}
