namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableIsSymmetric : int
    {
        /// <summary>
        /// Symmetrical is the default at zero.
        /// </summary>
        Symmetrical=0,
        NonSymmetrical=1,
        NA = 2,
        Symmetric = 3,
    }
}
