namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableSizingConstraint : int
    {
        /// <summary>
        /// Iz is the default constraint at zero.
        /// </summary>
        Iz=0,
        VoltageDrop=1,
        None = 2,
        ByAmpacity = 3,
        ByVoltageDrop = 4,
    }
}
