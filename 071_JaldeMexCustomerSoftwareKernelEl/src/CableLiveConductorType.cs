namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableLiveConductorType : int
    {
        /// <summary>
        /// Zero is Undefined.
        /// </summary>
        Undefined = 0,
        Insulated = 1,
        Single_core = 2,
        Multi_core = 3,
    }
}
