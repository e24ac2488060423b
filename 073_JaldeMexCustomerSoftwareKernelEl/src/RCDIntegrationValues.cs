namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Residual-current device integration codes stored as text in catalogue data; values must
    /// match exactly.
    /// </summary>
    public static class RCDIntegrationValues
    {
        public const string Efpd = "Efpd";
        public const string Efpi_cb = "Efpi_cb";
        public const string Efpi_sw = "Efpi_sw";
        public const string Efpi_tu = "Efpi_tu";
        public const string Efps = "Efps";
    }
}
