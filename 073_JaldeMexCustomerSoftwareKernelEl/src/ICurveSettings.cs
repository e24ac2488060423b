namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Common base for each trip-curve zone; IsEnabled tells whether that zone applies at all.
    /// </summary>
    public interface ICurveSettings
    {
        bool IsEnabled { get; set; }
        string CurveModule { get; set; }
    }
}
