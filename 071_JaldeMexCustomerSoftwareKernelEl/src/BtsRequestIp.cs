namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Request IP
    /// </summary>
    public enum BtsRequestIp : int
    {
        /// <summary>
        /// Zero is Unknown, so an unset field means no request given.
        /// </summary>
        Unknown = 0,
        Standard = 1,
        Enhanced = 2,
        Reinforced = 3,
        Outdoor = 4,
        Ip44 = 5,
        Ip55 = 6,
        None = 7,
        OutDoor = 8,
    }
}
