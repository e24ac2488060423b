using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable]
    public class CurveSetting
    {
        public const string Ir = "Ir";
        public const string Im = "Im";
        public const string Electronic1 = "Electronic1";
        public const string Electronic2 = "Electronic2";
        public const string Electronic3 = "Electronic3";
        /// <summary>
        /// These two values name the setting type that ReadGabaritFile assigns to distrib and motor
        /// library curves.
        /// </summary>
        public const string MotorArgos = "Motor";
        public const string DistribArgos = "Distrib";

        public string Setting { get; private set; }

        public CurveSetting(string setting)
        {
            this.Setting = setting;
        }
    }
}
