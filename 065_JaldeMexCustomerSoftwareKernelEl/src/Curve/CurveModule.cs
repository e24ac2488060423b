using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable]
    public class CurveModule
    {
        /// <summary>
        /// The empty key stands for no module.
        /// </summary>
        public const string Empty = "";

        public const string I2T = "I2T";
        public const string VitIec = "VitIec";
        public const string UitIec = "UitIec";
        public const string SitIec = "SitIec";
        public const string RitIec = "RitIec";
        public const string Rit = "Rit";
        /// <summary>
        /// An alias whose value equals UitIec, so the two cannot be told apart.
        /// </summary>
        public const string Uit = UitIec;
        public const string LtiIec = "LtiIec";
        public const string EitIec = "EitIec";
        public const string DT = "DT";
        public const string RI = "RI";
        public const string Ansi49Cold = "Ansi49Cold";
        public const string Ansi49Hot = "Ansi49Hot";
        public const string PT = "PT";

        public string Module { get; private set; }

        public CurveModule(string module)
        {
            this.Module = module;
        }
    }
}
