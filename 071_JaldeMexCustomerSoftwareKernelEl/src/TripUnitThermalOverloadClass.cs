namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Undefined is 0 and None is last, 8; classes lie between them.
    /// </summary>
    public enum TripUnitThermalOverloadClass
    {
        Undefined,
        C5,
        C10A,
        C10,
        C15,
        C20,
        C25,
        C30,
        None,
        Class10,
        Class10A,
        Class10D,
        Class20,
        Class20D,
        Class30,
        Class30D,
    }
}
