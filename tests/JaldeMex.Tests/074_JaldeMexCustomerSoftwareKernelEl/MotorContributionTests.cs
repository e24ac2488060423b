using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>The motors on a busbar feed its short circuit through 069's Km, read from the motor demand at the transformer.</summary>
    [Collection("RegulationArea")]
    public class MotorContributionTests
    {
        /// <summary>
        /// A 90 kW passive load marked as containing a motor (112.5 kVA at cos phi 0.8, over a quarter of 250 kVA) is motor
        /// demand as a motor is: the busbar's Ik3max is 8907 A divided by Km = 5 x 250 / (5 x 250 + 1.1 x 112.5), 9789 A
        /// (it gave none: the mark, which 069 reads as the load's motor, reached no demand).
        /// </summary>
        [Fact]
        public void APassiveLoadContainingAMotorFeedsTheBusbarsShortCircuit()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (AbstractPassiveLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "90000";
                load.ContainsMotor.DisplayedValue = "True";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                var busbar = (BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0, 0) * ((5 * 250000) + (1.1 * 112500)) / (5 * 250000), busbar.Ik3max.Value, 3);
            }
        }
    }
}
