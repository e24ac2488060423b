using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>A surge arrester chosen by hand in 039's wizard.</summary>
    [Collection("RegulationArea")]
    public class SurgeArresterManualChoiceTests
    {
        /// <summary>
        /// The arrester's result offers a manual choice; 063's wizard switch named it MVSurgeArrester, which no component
        /// carries, so its wizard threw NotSupported (and 071 held none of its property keys). The catalogue's arrester
        /// picked becomes the arrester's solution.
        /// </summary>
        [Fact]
        public void AnArresterChosenByHandInItsWizardBecomesItsSolution()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                project.Network.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value = true;
                var block = (SurgeArresterBlock)project.Add(FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType);
                Assert.True(project.Connect(busbar, block));
                NetSurgeArrester arrester = block.SurgeItem;
                Assert.True(arrester.DisplayedResult.IsManualChoiceEnabled);

                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(arrester, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
                var choice = (SurgeArresterManualChoiceController)create.CreatedManualChoiceController;
                Assert.True(choice.Designation.GetValueList().Contains("SurgeA40 3P+N"));
                choice.Designation.Value = "SurgeA40 3P+N";
                Assert.True(((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(arrester, choice, false, false));
                Assert.True(arrester.SizingResult.IsManualChoice);
                Assert.Equal("SurgeA40 3P+N", arrester.SizingResult.CurrentSolution.Designation);
            }
        }
    }
}
