namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Connection of the primary winding of a power transformer; Empty is 0 and the default.
    /// Callers compare it by name with the ConnectionInput property value.
    /// </summary>
    public enum PowerTransformerConnectionInput
    {
        Empty,
        D,
        Y,
        Z,
        Wye,
        Y_Zig_Zag,
        Z_Zig_Zag,
    }
}
