namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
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
            }
        }
    }
}
