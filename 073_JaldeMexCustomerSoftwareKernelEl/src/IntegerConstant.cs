namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Named integer values used as defaults and bounds when reading catalogue rows.
    /// </summary>
    public static class IntegerConstant
    {
        public const int MINUS_ONE = -1;
        public const int ZERO = 0;
        public const int ONE = 1;
    }
}
