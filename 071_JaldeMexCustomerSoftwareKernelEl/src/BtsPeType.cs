namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum BtsPeType : int
    {
        /// <summary>
        /// Any is the default at zero.
        /// </summary>
        Any = 0,
        PE = 1,
        PEI = 2,
        PER = 3,
        Insulated = 4,
        Standard = 5,
        Connected = 6,
        Iso = 7,
        None = 8,
        NotNecessary = 9
    }
}
