namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// The sensibility level of the direct contact of the load
    /// </summary>
    public enum AbstractPassiveLoadDirectContact : int
    {
        /// <summary>
        /// Values are powers of two, so they can be combined bitwise although the enum has no Flags
        /// attribute.
        /// </summary>
        None = 0,
        HighSensitivity = 1,
        MediumSensitivity = 1 << 1,
    }
}
