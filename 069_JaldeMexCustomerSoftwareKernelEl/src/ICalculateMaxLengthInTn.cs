namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// A wiring system whose maximum length protected in TN-S or TN-C can be calculated.
    /// </summary>
    public interface ICalculateMaxLengthInTn
    {
        void CalculateMaximumLengthInTNSorTNC(double minimumAdmissibleShortCircuitLimit, CalculationConnexion downstreamCalculationConnexion, double voltage, bool isIfAdmissibleShortCircuitLimitMustBeTested, bool isIkminAdmissibleShortCircuitLimitMustBeTested);
    }
}
