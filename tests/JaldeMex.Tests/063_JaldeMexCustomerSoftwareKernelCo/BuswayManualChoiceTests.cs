using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>A busway distribution chosen by hand in 039's wizard after a calculation.</summary>
    [Collection("RegulationArea")]
    public class BuswayManualChoiceTests
    {
        /// <summary>
        /// The distribution's result offers a manual choice; 063 built the busway wizard for a link alone (the first
        /// commit's one LV busway type), so the distribution's threw NotSupported. BarA250 is kept by the next calculation.
        /// </summary>
        [Fact]
        public void ABuswayDistributionChosenByHandKeepsItsBuswayAtTheNextCalculation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType), busway = project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                foreach (LoadBlock load in project.Network.FunctionalBlocks.Values.OfType<LoadBlock>())
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "8000";
                NetBtsDistribution distribution = busway.ElectricalComponents.Values.OfType<NetBtsDistribution>().Single();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal("BarA160", ((BtsSolution)distribution.SizingResult.CurrentSolution).Designation);

                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(distribution, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
                var choice = (BtsManualChoiceController)create.CreatedManualChoiceController;
                choice.Designation.Value = "BarA250";
                Assert.True(((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(distribution, choice, true, false));
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal("BarA250", ((BtsSolution)distribution.SizingResult.CurrentSolution).Designation);
            }
        }
    }
}
