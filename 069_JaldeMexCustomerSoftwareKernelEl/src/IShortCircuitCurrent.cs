namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Carried by a sizing controller or a calculation component that knows the short-circuit
    /// currents at its upstream and downstream terminals.
    /// </summary>
    public interface IShortCircuitCurrent
    {
        ComplexCurrent UpstreamShortCircuitCurrent { get; set; }

        ComplexCurrent DownstreamShortCircuitCurrent { get; set; }
    }
}
