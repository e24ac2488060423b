namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Long-delay (thermal) zone: pickup current and its delay.
    /// </summary>
    public interface IThermalSettings : ICurveSettings
    {
        double ILongDelay { get; set; }
        double TLongDelay { get; set; }
    }
}
