namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Insulate is 0 and the default; All covers both other values.
    /// </summary>
    public enum TypeFunctionRequired
    {
        Insulate,
        DoNotInsulate,
        All
    }
}
