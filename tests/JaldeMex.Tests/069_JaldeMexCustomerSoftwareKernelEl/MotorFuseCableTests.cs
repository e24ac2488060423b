namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The cable behind a motor's fuse, sized through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class MotorFuseCableTests
    {
        [Fact]
        public void AMotorsAmFuseGivesItsCableNoGgFuseK3()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The 90 kW motor's starter keeps the 160 A aM fuse, which guards its cable against short circuits only
                // (its thermal relay carries the overload): K3 is the gG fuse's (071 Coefficients.param), so the cable asks
                // 160 A of the table, 35 mm2, not 1.1 x 160 A (50 mm2).
                var fuse = (FuseCombinationUnitSolution)blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution;
                Assert.Equal(FuseTypeOf.aM, fuse.FuseType);
                var result = ((CableSolution)blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution).PhaseConductorResult;
                Assert.Equal(new double[] { 1, 160, 35 }, new[] { result.K3, result.MinimalIz, result.NormativeConductorSection });
            }
        }
    }
}
