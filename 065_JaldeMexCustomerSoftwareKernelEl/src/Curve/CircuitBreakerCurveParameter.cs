namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Empty strings rather than null are the defaults for the designation and plug type.
    /// </summary>
    public class CircuitBreakerCurveParameter
    {
        public int BreakerId { get; set; }

        public int TripUnitId { get; set; }

        public string TripUnitDesignation { get; set; }

        public double TripUnitRating { get; set; }

        /// <summary>
        /// Null means no thermal start class is given.
        /// </summary>
        public ThermalRelayStartClass? ThermalClass { get; set; }

        public string PlugType { get; set; }

        public CircuitBreakerCurveParameter()
        {
            this.ThermalClass          = null;
            this.TripUnitDesignation  = string.Empty;
            this.PlugType              = string.Empty;
        }
    }
}
