namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Kind of device the user picked manually; selects which choice data applies.
    /// </summary>
    public enum ManualChoiceDeviceType
    {
        CircuitBreaker,
        FuseCombinationUnit,
        Switch
    }
}
