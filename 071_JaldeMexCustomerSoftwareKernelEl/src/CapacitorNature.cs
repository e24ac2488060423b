namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// DEPRECATED: Use instead CapacitorInstallationType enum. This one write/read error.
    /// </summary>
    public enum CapacitorNature : int
    {
        /// <summary>
        /// Members are declared out of numeric order; Fixed is the zero default.
        /// </summary>
        Automatic = 1,
        Fixed = 0,
        Free = 2,
        Capacitor,
        Choke,
        automatic,
        fix,
        HembyDH = 7,
        StandardSP = 8,
    }
}
