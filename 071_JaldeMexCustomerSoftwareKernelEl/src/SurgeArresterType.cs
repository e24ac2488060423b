namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Undefined is 0 and therefore the default; TypeI_II is the last value, 4.
    /// </summary>
    public enum SurgeArresterType
    {
        Undefined,
        TypeI,
        TypeII,
        TypeIII,
        TypeI_II,
        Mixed,
        None,
        Type1,
        Type2,
        Type3,
        Class3,
        Class1Or2,
        Unknown,
        TypeII_50kA,
        NotDetermined = 14
    }
}
