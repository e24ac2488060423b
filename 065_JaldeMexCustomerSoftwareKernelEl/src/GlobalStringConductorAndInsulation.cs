namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Holds the fixed identifiers for cable conductor materials; the private constructor keeps it
    /// from being instantiated.
    /// </summary>
    public sealed class GlobalStringCableConductor
    {
        public const string Alu = "Alu";
        public const string Copper = "Copper";

        private GlobalStringCableConductor()
        {
        }
    }

    /// <summary>
    /// Fixed identifiers for cable insulation types; the two short "hal" values sit beside the
    /// longer halogen-free names as separate identifiers.
    /// </summary>
    public sealed class GlobalStringCableInsulation
    {
        public const string Pvc = "Pvc";
        public const string Rubber70 = "Rubber70";
        public const string Rubber85 = "Rubber85";
        public const string Halogenfree70db = "hal70";
        public const string Halogenfree90db = "hal90";
        public const string Halogenfree70 = "Halogenfree70";
        public const string Halogenfree90 = "Halogenfree90";
        public const string MineralWithPvc = "MineralWithPvc";
        public const string NakedMineral = "NakedMineral";
        public const string PR = "PR";

        private GlobalStringCableInsulation()
        {
        }
    }
}
