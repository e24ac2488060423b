namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The parts of the network calculation that are switched on for a run.
    /// </summary>
    public class CalculationFunctionnalities
    {
        public bool ComputeCumulatedVoltageDrop { get; set; }

        public bool TestFiliation { get; set; }

        public bool VerifyTopologyRules { get; set; }

        public bool SizeSwitch { get; set; }

        public bool VerifyCompensationRules { get; set; }

        public bool ErrorMessageWhenComponentWithNoSolution { get; set; }

        public bool IsInitialLVNetwokFeederVoltageDropMustBeTakenInCare { get; set; }

        public bool IsOptimizedCircuitBreakerSizingDisabled { get; set; }

        public bool TestDirectProtectionRegardingBreakingTime { get; set; }
    }
}
