using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A sub-board's earthing, entered on the device that feeds it (the busbar's own is calculated): TN-C-S is handed downstream only, its reverse refused on a breaker.</summary>
    [Collection("RegulationArea")]
    public class SubBoardEarthingTests
    {
        [Fact]
        public void AFeedersFuseTypedTnsUnderTncFeedsTheSubBoardPeAndNeutralAndKeepsThePenUpstream()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var feeder = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-C";
                Assert.True(project.Connect(source, main) && project.Connect(main, feeder) && project.Connect(feeder, board) && project.Connect(board, load));

                feeder.FirstLVSwitchgearItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-S";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.Equal("TNC", main.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.SystemEarthingArrangement.Value);
                Assert.Equal("TNS", board.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.SystemEarthingArrangement.Value);
                var upstream = source.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution;
                var downstream = load.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution;
                Assert.Equal(new[] { true, false, false }, new[] { upstream.PENCsa > 0, upstream.PECsa > 0, upstream.NeutralCsa > 0 });
                Assert.Equal(new[] { false, true, true }, new[] { downstream.PENCsa > 0, downstream.PECsa > 0, downstream.NeutralCsa > 0 });
                Assert.Equal("3P3f", ((FuseCombinationUnitSolution)source.FirstLVSwitchgearItem.SizingResult.CurrentSolution).Poles.ToString());
                Assert.Equal("4P3f", ((FuseCombinationUnitSolution)load.SwitchgearItem.SizingResult.CurrentSolution).Poles.ToString());
            }
        }

        [Fact]
        public void AFeedersBreakerTypedTncUnderTnsIsRefusedWithItsMessage()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                var feeder = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)));
                MessagesNotifier.Instance.ClearAll();

                ElectricalComponent breaker = feeder.FirstLVSwitchgearItem.ElectricalComponent;
                breaker.SystemEarthingArrangement.DisplayedValue = "TN-C";
                Assert.Equal("TNS", breaker.SystemEarthingArrangement.Value);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity");
            }
        }
    }
}
