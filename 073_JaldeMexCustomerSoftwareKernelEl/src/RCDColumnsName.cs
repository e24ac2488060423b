namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Column names of the residual-current device table; values must match the data source.
    /// </summary>
    public static class RCDColumnsName
    {
        public const string RCD_Class = "Class";
        public const string RCD_SubClass = "Subclass";
        public const string RCD_ID = "RCDid";
    }
}
