namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Units of property values; undefined, the default, differs from none.
    /// </summary>
    public enum MKSAUnits
    {
        undefined,
        none,
        m,
        mm2,
        s,
        V,
        A,
        VA,
        W,
        VAr,
        Percentage,
        Hz,
        degreeC
    }
}
