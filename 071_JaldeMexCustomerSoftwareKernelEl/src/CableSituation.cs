namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Installation method (IEC: Reference method)
    /// </summary>
    public enum CableSituation : int
    {
        /// <summary>
        /// Overhead is zero, so an unset field reads as the Overhead method.
        /// </summary>
        Overhead=0,
        Surface_mounted=1,
        Cable_channel=2,
        Embedded_in_structure=3,
        Buried_in_ground=4,
        Building_voids = 5,
    }
}
