namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// No member has value 1; Switch starts at 2.
    /// </summary>
    public enum PolarityTableComponentName
    {
        Undefined = 0,

        Switch = 2,

        Contactor = 3,

        MotorThermalRelay = 4,

        FuseCombinationUnit = 5,

        CircuitBreaker = 6
    }
}
