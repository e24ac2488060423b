namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Holds only the thermal relay id used to look up its curve.
    /// </summary>
    public class ThermalRelayCurveParameter
    {
        public int ThermalRelayId { get; set; }
    }
}
