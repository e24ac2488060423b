namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Object names under which the runtime databases keep their entries in the cache managers.
    /// </summary>
    public static class CatchName
    {
        public const string FuseRuntimeDatabase = "FuseRuntimeDatabase";
        public const string FuseCombinationUnitRuntimeDatabase = "FuseCombinationUnitRuntimeDatabase";
    }
}
