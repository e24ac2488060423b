namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum MVCableChoice : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None = 0,
        MVCable = 1,
        NoMVCable,
        XLPESingleCore = 3,
        XLPETriple = 4
    }
}
