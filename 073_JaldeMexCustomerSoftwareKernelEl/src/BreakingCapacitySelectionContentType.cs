namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Part of a breaking capacity selection text, such as "25 (220v-->240V)", to extract.
    /// </summary>
    public enum BreakingCapacitySelectionContentType
    {
        BreakingCapacityValue,
        VoltageMinValue,
        VoltageMaxValue
    }
}
