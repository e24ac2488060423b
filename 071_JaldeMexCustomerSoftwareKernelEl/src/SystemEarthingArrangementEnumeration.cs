namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// System earthing arrangement
    /// </summary>
    public enum SystemEarthingArrangementEnumeration
    {
        /// <summary>
        /// Undefined is 0, so an unset value reads as Undefined rather than TNS.
        /// </summary>
        Undefined=0,
        /// <summary>
        /// TNS
        /// </summary>
        TNS=1,
        /// <summary>
        /// TNC
        /// </summary>
        TNC=2,
        /// <summary>
        /// TT
        /// </summary>
        TT=3,
        /// <summary>
        /// IT
        /// </summary>
        IT=4,
        TN = 5,
        TN_S = 6,
        Undetermined = 7,
        It = 8,
        None,
        Unknown,
        IT_Distributed = 11,
        NeutralDistributed = 12,
        TN_C = 13,
        TncsSystem = 14,
        TnsystemCscheme = 15,
        Item1IT,
        Item3TN,
        Item2TN,
        Item2ITWithoutNeutral,
        IT_Earth_Distributed = 20,
        TNCS = 21,
        TN_S_TT = 22,
        TT_Earth_Distributed = 23,
        Tn = 24,
        TnEarthSeparate = 25,
        Tnc = 26,
        Tncs = 27,
        Tns = 28,
        Tnsc = 29,
        Generator = 30,
        GeneratorDownstreamElementsSEAMatchingLocation = 31,
        TN_CS = 32,
        TnC = 33,
        UndefinedSchemeType = 34
    }
}
