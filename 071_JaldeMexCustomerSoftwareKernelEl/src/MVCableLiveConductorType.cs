namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum MVCableLiveConductorType : int
    {
        /// <summary>
        /// Numbers differ from CableLiveConductorType for the same names.
        /// </summary>
        Undefined = 0,
        Single_core = 1,
        Multi_core = 2,
    }
}
