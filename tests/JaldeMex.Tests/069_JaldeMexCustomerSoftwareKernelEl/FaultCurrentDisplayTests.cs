namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>Which fault current a busbar, a busway and a load show, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class FaultCurrentDisplayTests
    {
        /// <summary>
        /// IT's double-fault current If2min (the one the calculation gives there, If staying 0) is shown in place of If;
        /// the display read it under TNC-S, set by none, and a distribution busway under TN-C, whose If2min is 0.
        /// </summary>
        [Theory]
        [InlineData("TN-C")]
        [InlineData("IT")]
        public void ItShowsTheDoubleFaultCurrentAndEveryOtherArrangementItsIf(string earthing)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType), busway = project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(blocks[1], feeder) && project.Connect(feeder, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                foreach (LoadBlock load in project.Network.FunctionalBlocks.Values.OfType<LoadBlock>())
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "8000";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                bool it = earthing == "IT";
                var busbar = (BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                var bts = (BtsDisplayResult)busway.ElectricalComponents.Values.OfType<NetBtsDistribution>().Single().DisplayedResult;
                var shown = (LoadDisplayResult)((LoadBlock)blocks[2]).LoadItem.DisplayedResult;
                Assert.Equal(new[] { it, it, it }, new[] { busbar.If2MinCurrent.IsApplicable, bts.If2MinCurrent.IsApplicable, shown.If2MinCurrent.IsApplicable });
                Assert.Equal(new[] { !it, !it, !it }, new[] { busbar.IfCurrent.IsApplicable, bts.IfCurrent.IsApplicable, shown.If.IsApplicable });
                Assert.True((it ? shown.If2MinCurrent.Value : shown.If.Value) > 0);
            }
        }
    }
}
