namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Instantaneous zone of the trip curve: pickup current and its time.
    /// </summary>
    public interface IInstantaneousSettings : ICurveSettings
    {
        double IInstantaneous { get; set; }
        double TInstantaneous { get; set; }
    }
}
