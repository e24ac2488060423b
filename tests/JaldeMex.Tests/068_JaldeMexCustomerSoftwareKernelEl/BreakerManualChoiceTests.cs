namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A breaker chosen by hand in 039's wizard (068), checked by 069 against the short circuit where it stands.</summary>
    [Collection("RegulationArea")]
    public class BreakerManualChoiceTests
    {
        [Fact]
        public void AHandChosenCatalogueBreakerShowsItsBreakingCapacityAndIsRefusedBelowTheIk3maxWhereItStands()
        {
            using (var project = new KernelNetworkScope())
            {
                // A locked 630 kVA transformer (TT) and a 20 kW load on its busbar, where Ik3max is about 22 kA.
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                transformer.Sr.DisplayedValue = "630000";
                transformer.Sr.IsLocked = true;
                transformer.SystemEarthingArrangement.DisplayedValue = "TT";
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());

                // The wizard shows the chosen miniature breaker's breaking capacity at 400 V, its Icu as the sizing reads it
                // (it stayed 0: 068 read the catalogue's standard Industrial as Iec; then 10 kA, 073 reading the Icn for Industrial).
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                var choice = (SwitchgearManualChoiceController)create.CreatedManualChoiceController;
                choice.BreakDeviceDesignation.Value = "MiniB32";
                Assert.Equal(15000, choice.BreakingCapacity.Value);
                Assert.True(((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(breaker, choice, true, false));

                // 069 checks it as the industrial breaker it is, and refuses its 15 kA below the busbar's Ik3max (it was
                // refused as a household breaker, 068 naming the standard Iec where the breaker and 069 read IEC).
                MessagesNotifier.Instance.ClearAll();
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());
                Assert.DoesNotContain(breaker.SizingResult.SizingMessageCollection, m => m.Identifier.StartsWith("CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionFor", StringComparison.Ordinal));
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIk3Max" && m.SizedElectricalNetworkComponentID == breaker.Id);
                // The Ik3max it is checked against, by hand: the 500 MVA network seen through (410/20000)², X/Z 0.995, R/X 0.1,
                // and the transformer's 4 % and 6500 W, at 1.05 x 400 V: 22.03 kA.
                double zNetwork = 20000.0 * 20000 / 500e6 * Math.Pow(410 / 20000.0, 2), z = 0.04 * 410 * 410 / 630000, r = 6500 * Math.Pow(410 / 630000.0, 2);
                var wishes = ((CalculationCircuitBreaker)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == breaker)).SizingWishes;
                Assert.Equal(1.05 * 400 / Math.Sqrt(3) / Math.Sqrt(Math.Pow(0.0995 * zNetwork + r, 2) + Math.Pow(0.995 * zNetwork + Math.Sqrt(z * z - r * r), 2)), wishes.Ik3max, 1);
            }
        }
    }
}
