namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum IBreakFaultList : int
    {
        /// <summary>
        /// Overload is the default at zero.
        /// </summary>
        Overload = 0,
        ShortCircuit = 1,
        InsulationFault = 2,
    }
}
