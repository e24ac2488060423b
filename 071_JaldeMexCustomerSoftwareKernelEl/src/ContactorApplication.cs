namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// application of the contactor
    /// </summary>
    public enum ContactorApplication : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None = 0,
        Distribution = 1,
        Motor = 2,
        Lighting = 3,
        Heating = 4,
        Transformer = 5,
    }
}
