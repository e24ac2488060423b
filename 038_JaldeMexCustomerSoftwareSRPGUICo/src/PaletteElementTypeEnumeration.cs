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
    }
}
