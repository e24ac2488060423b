namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Medium-voltage cable entry offered for selection, with read-only catalogue values.
    /// </summary>
    public interface IMVCableOfferData
    {
        string ConductorCore { get; }
        double CrossSectionArea { get; }
		double RatedVoltage { get;}
		int ConductorNumber { get; }
		double RatedCurrent { get; }
		double IccMax { get; }
		string Designation { get; }
		string LiveConductorType { get; }
    }
}
