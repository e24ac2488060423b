namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Kind of discrimination required
    /// </summary>
    public enum DiscriminationType : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None  =0,
        Total =1,
        Partial =2,
    }
}
