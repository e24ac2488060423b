namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Load usage categories; Undefined is the first member and so the default value.
    /// </summary>
    public enum LVLoadTypeEnumeration
    {
        Undefined,
        Lighting,
        HVAC,
        PowerSockets,
        ProcessUtility,
        Motion,
        ElectroThermicProcess,
        Welding,
        Other,
        div
    }
}
