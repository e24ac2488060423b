namespace JaldeMex.Tests.ElectricalResources
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A breaker chosen by hand, with no RCD, at the end of a calculation (069's displayed values, read from 071's DisplayResult.xml).</summary>
    [Collection("RegulationArea")]
    public class BreakerWithoutRcdDisplayTests
    {
        [Fact]
        public void AHandChosenBreakerWithNoRcdLetsTheCalculationEndAndClearsItsRcdAnnotation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                var choice = (SwitchgearManualChoiceController)create.CreatedManualChoiceController;
                choice.BreakDeviceDesignation.Value = "MiniB32";
                Assert.True(((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(breaker, choice, true, false));

                // The source's fuse opened in the mode: the breaker keeps its hand choice, unsized, so no WPF curve step
                // runs and the calculation reaches its displayed values (it threw there: String.Contains(null), the RCD
                // display's designation having no default).
                var state = ((IExploitationModeSwitch)blocks[0].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single()
                    .ExploitationElectricalComponentDictionary[project.Network.ExploitationModeDictionary.Keys.Single()]).IsClosed;
                state.DisplayedValue = state.LocalizeValue(false);
                breaker.RcdDisplayedResult.DesignationForAnnotation.Value = "stale";
                Exception thrown = Record.Exception(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Null(thrown);
                Assert.Equal(string.Empty, breaker.RcdDisplayedResult.Designation.Value);
                Assert.Equal(string.Empty, breaker.RcdDisplayedResult.DesignationForAnnotation.Value);
            }
        }
    }
}
