namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The user current typed and locked on a device (`ISizePhaseUser`), as the grid and its lock column set it.</summary>
    [Collection("RegulationArea")]
    public class SwitchgearUserCurrentTests
    {
        [Fact]
        public void AFuseIsSizedOnTheUserCurrentLockedOnIt_AndItsCableFollowsItsRating()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock load = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType)[2];
                var fuse = (FuseCombinationUnit)load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ElectricalComponent;
                Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit)).LaunchUseCase(fuse, fuse.ISizePhaseUser, 32.0, "32"));
                Assert.True(((UseCaseChangePropertyLocked)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked)).LaunchUseCase(fuse.ISizePhaseUser, true));

                // The 1.37 A lighting load's fuse is sized on the 32 A locked (it took 16 A on the load's current) and its cable on the fuse's rating.
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var solution = (FuseCombinationUnitSolution)load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution;
                Assert.Equal(new object[] { 32.0, 32.0 }, new object[] { solution.ISizePhase, solution.PhaseRating });
                Assert.True(((CableSolution)load.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution).PhaseCsa > 1.5e-6);
            }
        }

        [Fact]
        public void AUserCurrentTypedOnABreakerLocksAndSizesIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock load = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType)[2];
                NetCircuitBreaker breaker = load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();

                // Typed in the grid, it locks before 063 writes the breaker's Ir, whose demand pass wrote the 1.37 A computed back over it.
                breaker.ElectricalComponent.ISizePhaseUser.DisplayedValue = "32";
                Assert.Equal(new object[] { 32.0, true }, new object[] { breaker.ElectricalComponent.ISizePhaseUser.Value, breaker.ElectricalComponent.ISizePhaseUser.IsLocked });
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase()).Message);
                var solution = (CircuitBreakerSolution)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution;
                Assert.Equal(32.0, solution.ISizePhase);
            }
        }
    }
}
