using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;
using InternationalIecLocation = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop.BtsPowerSupplyLocation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Voltage drop of a distribution busbar trunking whose loads are spread evenly along it: the
    /// drop is weighted by the distribution factor kc (the busway's Kc over its tap-offs, as its
    /// sizing takes it, unless a factor is given) and halved when the trunking is supplied at its centre.
    /// </summary>
    public class NetBtsDistributionVoltageDropCalculator : BaseBtsVoltageDropCalculator
    {
        protected virtual double DefaultDistributionFactor
        {
            get { NetBtsDistribution distribution = this.Netbts as NetBtsDistribution; return distribution != null && distribution.ReadFeederNumber() > 0 ? distribution.CalculateKc() : 0.5; }
        }

        protected override BtsVoltageDropCalculator CreateSpecificVoltageDropCalculator()
        {
            bool isCentral = IsCentral(this.Bts.PowerSupplyLocation.Value);

            double kc = this.DefaultDistributionFactor;
            object[] parameters = this.VoltageDropParameters;
            if (parameters != null)
            {
                foreach (object parameter in parameters)
                {
                    if (parameter is Enum)
                    {
                        isCentral = IsCentral(parameter.ToString());
                    }
                    else if (parameter is double)
                    {
                        kc = (double)parameter;
                    }
                }
            }

            DistributionBtsVoltageDropCalculator calculator = new DistributionBtsVoltageDropCalculator();
            calculator.Initialize(isCentral ? InternationalIecLocation.Central : InternationalIecLocation.Extremity, kc, this.Bts.Length.Value, this.BtsImpedance);
            return calculator;
        }

        /// <summary>
        /// A supply at the centre (or middle) of the trunking; any other place feeds it from an end.
        /// </summary>
        private static bool IsCentral(string powerSupplyLocation)
        {
            return powerSupplyLocation == "Central" || powerSupplyLocation == "Middle";
        }
    }
}
