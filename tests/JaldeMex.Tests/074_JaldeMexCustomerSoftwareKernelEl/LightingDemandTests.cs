using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A car park's lighting circuit of ten fluorescent lights (cos phi 0.5) on a 150 m cable, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class LightingDemandTests
    {
        [Fact]
        public void ALightingsDemandAndItsCablesDropTakeTheLampsCosPhi()
        {
            using (var project = new KernelNetworkScope())
            {
                var block = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType)[2];
                NetCable cable = block.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "150";

                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The demand's power is that of the current the lighting asks on its most loaded phase (Ir, 4 of the
                // 10 lights), at the lamps' cos phi; it took the 10 lights' Pr (396 W) with that current's Qr, cos phi 0.43.
                var lighting = (Lighting)block.LoadItem.ElectricalComponent;
                Assert.Equal(0.5, lighting.CosPhiRated.Value);
                Assert.Equal(0.5, cable.PowerDemand.CosPhi, 9);
                // By hand: sqrt 3 Ir (R cos phi + X sin phi) / 400 V, 0.71 % (it read 0.62 %).
                var solution = cable.SizingResult.CurrentSolution;
                double drop = Math.Sqrt(3) * lighting.Ir.Value * (solution.NeutralOrPENResistance * 0.5 + solution.NeutralOrPENReactance * Math.Sqrt(0.75)) / 400 * 100;
                Assert.Equal(drop, solution.MaxThreePhasesVoltageDrop, 6);
            }
        }
    }
}
