namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The current a cable is sized on, as the network's sizing-current choice (Ir or In) asks, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class CableSizingCurrentTests
    {
        [Fact]
        public void AMotorCableAskedToBeSizedOnInIsSizedOnItsBreakersRating()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                var load = (LoadBlock)blocks[2];
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                // The choice the project settings offer (071: Ir, In) and hand to every cable (074's DefaultPropertyManager).
                cable.ElectricalComponent.SizingCurrentChoice.DisplayedValue = "In";
                // The cables are sized before the breakers' curve geometry (WPF's) is reached.
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The motor's breaker (63 A) gives its cable no thermal protection: asked for In, the cable is sized on that rating, as its
                // sizing information says ("Sized on the rated current In of the protection"); 069 read another version's IOverload, set by none, and sized it on the motor's 21 A.
                var calculations = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                NetCircuitBreaker netBreaker = load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var breaker = (CircuitBreakerSolution)((CalculationCircuitBreaker)calculations.Single(c => c.DesignElectricalNetworkComponent == netBreaker)).ComponentSizingResult.CurrentSolution;
                var calculation = (CalculationCable)calculations.Single(c => c.DesignElectricalNetworkComponent == cable);
                Assert.Equal(breaker.BreakerRating.Value, calculation.SizingWishes.ISizePhase);
            }
        }
    }
}
