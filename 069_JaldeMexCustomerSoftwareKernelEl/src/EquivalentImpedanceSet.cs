using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The equivalent (Thevenin) impedances seen at a connection for the maximum three-phase and
    /// single-phase faults.
    /// </summary>
    [Serializable]
    public class EquivalentImpedanceSet
    {
        public ComplexImpedance ZEquivalentIk3Max { get; set; }

        public ComplexImpedance ZEquivalentIk1Max { get; set; }
    }
}
