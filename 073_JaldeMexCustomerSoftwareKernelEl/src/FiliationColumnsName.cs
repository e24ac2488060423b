namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Column names of the cascading (filiation) catalogue table; the strings must match the data
    /// source exactly, so renaming a constant is safe but changing a value breaks lookups.
    /// </summary>
    public static class FiliationColumnsName
    {
        public const string UpstreamBreaker = "FILIATION_UpCBBreaker";
        public const string UpstreamTripUnitRatingMin = "FILIATION_UPCBTripUnitRatingMin";
        public const string UpstreamTripUnitRatingMax = "FILIATION_UPCBTripUnitRatingMax";
        /// <summary>
        /// Second upstream rating bounds, used where a row is matched against two upstream
        /// breakers.
        /// </summary>
        public const string UpstreamTripUnitRatingMin2 = "FILIATION_UPCBTripUnitRatingMin2";
        public const string UpstreamTripUnitRatingMax2 = "FILIATION_UPCBTripUnitRatingMax2";
        public const string DownstreamBreaker = "FILIATION_DownCBBreaker";
        public const string DownstreamTripUnitRatingMin = "FILIATION_DownCBTripUnitRatingMin";
        public const string DownstreamTripUnitRatingMax = "FILIATION_DownCBTripUnitRatingMax";
        public const string VoltageMin = "FILIATION_VoltageMin";
        public const string VoltageMax = "FILIATION_VoltageMax";
        public const string EnhancedBreakingCapacity = "FILIATION_EnhancedBrkCap";
        /// <summary>
        /// Marks rows that only apply when the breaker is combined with a residual-current device.
        /// </summary>
        public const string IsWithRcd = "FILIATION_CBWithRCD";
        public const string IsHeader= "FILIATION_IsHeader";
    }
}
