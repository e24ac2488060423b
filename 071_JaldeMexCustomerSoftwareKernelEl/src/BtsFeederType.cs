namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum BtsFeederType : int
    {
        /// <summary>
        /// Zero is Unknown, so an unset field reads as no type chosen.
        /// </summary>
        Unknown = 0,
        Withdrawable = 1,
        Fixed = 2,
    }
}
