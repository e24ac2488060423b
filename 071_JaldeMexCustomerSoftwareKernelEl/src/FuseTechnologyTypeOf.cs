namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum FuseTechnologyTypeOf : int
    {
        /// <summary>
        /// Any is 100, apart from the sequential values.
        /// </summary>
        Undefined = 0,
        DIN =1,
        NFC=2,
        BS=3,
        DIN_DIAZED =4,
        HRC=5,
        Any = 100,
        UnknownType = 101,
        cylindrical,
        Diazed,
        DiazedG,
        MerlinGerin,
        IEC60269_4 = 106,
        aM = 107,
        aR = 108,
        gF1 = 109,
        gG = 110
    }
}
