using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// A bypassed coupler element: the per-source clone that really carries the calculation and
    /// the source blocks found upstream of it.
    /// </summary>
    public class CalculationComponentByPass
    {
        public CalculationComponentByPass(CalculationComponent realCalculationComponent, List<SourceBlock> sourceBlockList)
        {
            this.RealCalculationComponent = realCalculationComponent;
            this.SourceBlockList = sourceBlockList;
        }

        public CalculationComponent RealCalculationComponent { get; private set; }

        public List<SourceBlock> SourceBlockList { get; private set; }
    }
}
