using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The phase and neutral impedances used for the voltage drop of a component when they are
    /// fixed by the user.
    /// </summary>
    [Serializable]
    public class VoltageDropImpedanceSet
    {
        public VoltageDropImpedanceSet()
        {
            this.ZPhase = new ComplexImpedance(0, 0);
            this.ZNeutral = new ComplexImpedance(0, 0);
        }

        public ComplexImpedance ZPhase { get; set; }

        public ComplexImpedance ZNeutral { get; set; }

        public void CopyTo(VoltageDropImpedanceSet target)
        {
            target.ZPhase = this.ZPhase;
            target.ZNeutral = this.ZNeutral;
        }
    }
}
