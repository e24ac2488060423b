namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Ir is 0 and therefore the default.
    /// </summary>
    public enum SizingCurrent
    {
        Ir=0,
        In=1,
        IOverload = 2,
        Nb = 3
    }
}
