namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Undefined is -1, so the default value 0 is Industrial, not Undefined.
    /// </summary>
    public enum SwitchgearStandardTypeOf
    {
        Industrial,
        HouseholdOrAnalog,
        Undefined = -1,
        VIGInstDevice = 2,
        ANSI_NEMA = 3,
        IEC = 4,
        UL = 5,
    }
}
