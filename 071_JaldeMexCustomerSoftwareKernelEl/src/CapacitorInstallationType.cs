namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Capacitor banks with fixed capacitors and standiline controllers are for non-automatic use.
    /// When individual capacitor or rapid automatic controllers are used, 
    /// they must be indicated on the electrical diagram (Choke, inrush...).
    /// </summary>
    public enum CapacitorInstallationType : int
    {
        /// <summary>
        /// Capacitors are within the capacitor bank and not an external associated device.
        /// </summary>
        Separated = 0,
        /// <summary>
        /// Capacitors are external associated devices.
        /// </summary>
        Integrated = 1,
        /// <summary>
        /// Undefined is 2, not zero; an unset field reads as Separated.
        /// </summary>
        Undefined = 2,
        NotIntegrated,
        NotApply = 4,
    }
}
