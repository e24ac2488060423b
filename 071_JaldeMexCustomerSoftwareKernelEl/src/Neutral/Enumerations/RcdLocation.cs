namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// CircuitBreaker is 0 and therefore the default.
    /// </summary>
    public enum RcdLocation
    {
        CircuitBreaker = 0,
        Switch = 1,
        Fuse = 2,
        DOWNSTREAM_OR_EQUIVALENT_TO_TERMINAL = 3,
        INCOMER = 4,
        NO_DOWNSTREAM = 5,
        DownStreamCircuitBreaker = 6,
        DownStreamSwitch = 7,
        Undefined = 8,
        ENCLOSURE = 9,
        SeparatedRcd = 10,
        Downstream = 11,
        Fcu = 12,
        upstream = 13
    }
}
