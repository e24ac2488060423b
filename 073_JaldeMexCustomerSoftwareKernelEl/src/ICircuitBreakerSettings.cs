namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Groups the three trip-curve zones of a breaker: long delay, short delay and instantaneous.
    /// </summary>
    public interface ICircuitBreakerSettings
    {
        IThermalSettings ThermalSettings { get; set; }
        IMagneticSettings MagneticSettings { get; set; }
        IInstantaneousSettings InstantaneousSettings { get; set; }
    }
}
