namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Identifies catalogue queries. The data source may map these by name or by position, so
    /// renaming, removing or reordering members can change which query runs.
    /// </summary>
    public enum RequestCodeName
    {
        GetCircuitBreakersByRangeAndTUFamily,

        GetCircuitBreakersOptimized,

        GetFiliationByUpstreamCBAndVoltage,

        GetFiliationByUpstreamFuseAndVoltage,

        GetBtsRangeBreaker,

        GetCircuitBreakerLvTransformerTable,

        GetRcdToBreaker,

        GetInputCircuitBreakerUpsTable,

        GetOutputCircuitBreakerUpsTable,

        GetFiliationByTwoUpstreamCBAndVoltage,

        GetCircuitBreakersBySPDToCBLink,

        GetCircuitBreakersBySPDToFuseLink,
    }
}
