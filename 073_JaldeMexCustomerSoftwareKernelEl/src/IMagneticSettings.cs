namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Short-delay zone; IsI2T selects the constant I²t shape for the delay.
    /// </summary>
    public interface IMagneticSettings : ICurveSettings
    {
        double IShortDelay { get; set; }
        double TShortDelay { get; set; }
        bool IsI2T { get; set; }
    }
}
