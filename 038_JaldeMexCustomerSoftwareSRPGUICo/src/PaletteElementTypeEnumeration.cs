namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Broad palette categories for diagram elements.
    /// </summary>
    public enum PaletteElementTypeEnumeration
    {
        Source,
        Switchboard,
        Interconnection,
        Load,
        TransfoLVLV,
        Coupler,
        BTSLighting,
        Ups,

        /// <summary>Named by the working screens (039).</summary>
        Interco,

        /// <summary>Named by the working screens (039).</summary>
        IntercoTransfoLVLV,

        /// <summary>Named by the working screens (039).</summary>
        Protection,

        /// <summary>Named by the working screens (039).</summary>
        UPS
    }
}
