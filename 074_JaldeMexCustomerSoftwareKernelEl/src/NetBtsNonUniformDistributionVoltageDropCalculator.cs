using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Voltage drop of a distribution busbar trunking whose loads are not spread evenly: the load
    /// is taken whole (kc 1 unless a factor is given) from the supply point.
    /// </summary>
    public class NetBtsNonUniformDistributionVoltageDropCalculator : NetBtsDistributionVoltageDropCalculator
    {
        protected override double DefaultDistributionFactor
        {
            get { return 1; }
        }
    }
}
