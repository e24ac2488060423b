namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The UPS's manual choice, opened through 063's use case as 039's grid opens it on a UPS.</summary>
    [Collection("RegulationArea")]
    public class UpsManualChoiceTests
    {
        [Fact]
        public void TheChosenUpsShowsItsCommonBypassOnce()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock outBlock = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "24000";
                Assert.True(project.Connect(board, load) && project.Connect(outBlock, board) && project.Connect(ups, outBlock)
                    && project.Connect(feeder, ups) && project.Connect(main, feeder) && project.Connect(source, main));

                NetUps netUps = ups.ElectricalComponents.Values.OfType<NetUps>().Single();
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(netUps, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                var controller = (UpsManualChoiceController)create.CreatedManualChoiceController;
                controller.RangeName.DisplayedValue = "UpsA";
                controller.Sr.DisplayedValue = "20000";
                controller.NbUnit.DisplayedValue = "2";
                controller.NbRedundancy.DisplayedValue = "0";

                // Two 20 kVA units behind one common static bypass (the catalogue's UPS share theirs): the chosen solution has
                // one R2 input, as the window shows for the current solution (it showed the units' R1 inputs, 2).
                UpsSolution chosen = netUps.SizingResult.SolutionList.Cast<UpsSolution>().Single(s => s.Sr == 20000);
                Assert.Equal(1, chosen.NbR2);
                Assert.Equal("1", controller.NbR2.Value);
            }
        }

        [Fact]
        public void TheCatalogueChoiceBuildsTheUpsOfTheChosenRating()
        {
            using (new KernelNetworkScope())
            {
                var ups20 = new UpsSolution { Range = "UpsA", Sr = 20000 };
                var ups60 = new UpsSolution { Range = "UpsA", Sr = 60000 };
                var controller = new UpsManualChoiceController(null, new SolutionCollection(new[] { ups20, ups60 }));
                controller.RangeName.Value = "UpsA";
                controller.Sr.Value = "60000";
                controller.NbUnit.Value = "1";
                controller.NbRedundancy.Value = "0";

                // One unit of each rating matched the range, units and redundancy (and the range was read from a property
                // the UPS choice does not set): no UPS was built.
                Assert.Same(ups60, controller.BuildSelectedSolution());
            }
        }
    }
}
