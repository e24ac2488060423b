using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class CircuitBreakerSensitivityAndBreaktimeNormativeInfo
    {
        /// <summary>
        /// The level of the breaker's block for the RCD normative tables: a final circuit (load,
        /// lighting, socket, motor) is the lowest level, a source block is an incomer, any other
        /// block is a distribution level.
        /// </summary>
        private RcdFunctionnalBlock GetRcdFunctionnalBlock(FunctionalBlock block)
        {
            switch (CalculationRcd.GetRcdFunctionnalBlock(block))
            {
                case RcdFunctionnalBlock.BloEclairages:
                case RcdFunctionnalBlock.BloPrises:
                case RcdFunctionnalBlock.BloTerminal:
                    return RcdFunctionnalBlock.Lowest;
                case RcdFunctionnalBlock.BloSourceRef:
                    return RcdFunctionnalBlock.INCOMER;
                default:
                    return RcdFunctionnalBlock.Other;
            }
        }
    }
}
