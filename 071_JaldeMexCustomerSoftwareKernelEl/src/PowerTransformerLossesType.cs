namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 9; keep existing numbers when adding a kind.
    /// </summary>
    public enum PowerTransformerLossesType
    {
        Normal = 0,
        Reduced = 1,   
        Baprime = 2,
        Bcprime = 3,
        Ccprime = 4,
        NFC = 5,
        Edprime = 6,
        Acprime = 7,
        B0Ak = 8,
        MEPS=9
    }
}
