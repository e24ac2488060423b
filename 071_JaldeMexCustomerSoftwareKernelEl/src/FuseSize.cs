namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Fuse size.
    /// </summary>
    public enum FuseSize : int
    {
        /// <summary>
        /// Any and the fuse classes aM and gG follow the sizes; keep values stable.
        /// </summary>
        Undefined = 0,
        Din000 = 1,
        Din00 = 2,
        Din0 = 3,
        Din1 = 4,
        Din2 = 5,
        Din3 = 6,
        Din4 = 7,
        Din4a = 8,
        Nfc8x31 = 9,
        Nfc10x38 = 10,
        Nfc14x51 = 11,
        Nfc22x58 = 12,
        BSA1 = 13,
        BSA2 = 14,
        BSA3 = 15,
        BSA4 = 16,
        BSB1 = 17,
        BSB2 = 18,
        BSB3 = 19,
        BSB4 = 20,
        BSC1 = 21,
        BSC2 = 22,
        BSC3 = 23,
        BSF1 = 24,
        // used only by the fuse selection to get a fuse off size in the range[0 to 1A]
        Any = 25,
        aM = 26,
        gG = 27,
    }
}
