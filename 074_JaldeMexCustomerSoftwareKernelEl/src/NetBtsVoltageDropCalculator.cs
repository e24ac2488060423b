using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Voltage drop of a transmission busbar trunking: the load is taken at its end.
    /// </summary>
    public class NetBtsVoltageDropCalculator : BaseBtsVoltageDropCalculator
    {
        protected override BtsVoltageDropCalculator CreateSpecificVoltageDropCalculator()
        {
            TransmissionBtsVoltageDropCalculator calculator = new TransmissionBtsVoltageDropCalculator();
            calculator.Initialize(this.Bts.Length.Value, this.BtsImpedance);
            return calculator;
        }
    }
}
