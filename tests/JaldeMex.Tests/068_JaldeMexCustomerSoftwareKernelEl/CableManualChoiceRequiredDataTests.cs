namespace JaldeMex.Tests.ElectricalManualChoiceController
{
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

    /// <summary>A cable's sections typed by hand through the KernelController's manual-choice use cases.</summary>
    [Collection("RegulationArea")]
    public class CableManualChoiceRequiredDataTests
    {
        [Fact]
        public void ANeutralSectionTheCableDoesNotOfferLeavesThePeSectionMissingAndIsRefusedWithItsLabel()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(cable, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
                var choice = (CableManualChoiceController)create.CreatedManualChoiceController;

                // The 3P+N multi-core cable's neutral is its phase's 10 mm²: a 6 mm² neutral clears the PE section after it.
                choice.NeutralConductorCrossSectionArea.Value = "6";
                MessagesNotifier.Instance.ClearAll();
                var set = (UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
                Assert.False(set.LaunchUseCase(cable, choice, false));

                // The missing-data alert names the PE section (it threw NullReference: 068's dictionary had no cable labels).
                LocalizedMessage missing = Assert.Single(MessagesNotifier.Instance.Messages, m => m.Identifier == "Equipment.Properties.ManualChoiceController.Error.DataMissing");
                Assert.StartsWith("PE cross-section", missing.Text);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseSetManualChoiceController.CheckDataNok");
            }
        }
    }
}
