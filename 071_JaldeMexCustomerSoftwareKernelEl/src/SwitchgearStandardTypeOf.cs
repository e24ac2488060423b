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
        AssociationType2,
        Household,
        IEC_SERVICEBREAKING = 8,
        Iec = 9,
        PrefabricatedAssembly = 10,
        Ul,
        Unknown,
        ANSI = 13,
        NotSet = 14
    }
}
