namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Read-only snapshot of a switch picked by hand, with its ratings and fitted options.
    /// </summary>
    public interface ISwitchManualChoiceData
    {
        string Range { get; }
        int SwitchId { get; }
        string Designation { get; }
        double Rating { get; }
        int InterruptedPoles { get; }
        double Icm { get; }
        double Icw { get; }
        double IcwBreakingTime { get; }
        bool Withdrawable { get; }
        bool BreakVisible { get; }
        bool RemoteOpening { get; }
        bool MotorMechanism { get; }
    }
}
