using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class ReconnectTests
    {
        [Fact]
        public void ALoadDisconnectedFromItsBusbarConnectsAgainAndTakesTheSourceEarthingArrangement()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                LoadBlock load = (LoadBlock)blocks[2];
                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);

                Assert.True(disconnect.LaunchUseCase(load.Input));
                // Fed by no source, the load's earthing arrangement is unknown again.
                Assert.Equal(SystemEarthingArrangementEnumeration.Undefined, load.Input.SEA);

                Assert.True(project.Connect(blocks[1], load));
                Assert.Equal(SystemEarthingArrangementEnumeration.TNS, load.Input.SEA);
            }
        }

        [Fact]
        public void RollingBackATransactionPutsRemovedAndAddedLinksBack()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                LoadBlock load = (LoadBlock)blocks[2];
                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);

                // A removed link is recorded under the terminals it joined (it was read under names no terminal carries, and threw).
                project.Controller.BeginTransaction();
                Assert.True(disconnect.LaunchUseCase(load.Input));
                Assert.True(project.Controller.RollBackTransaction());
                Assert.Same(blocks[1], load.Input.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock);
                Assert.Equal(SystemEarthingArrangementEnumeration.TNS, load.Input.SEA);

                FunctionalBlock other = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                int links = project.Network.Connections.Count;
                project.Controller.BeginTransaction();
                Assert.True(project.Connect(blocks[1], other));
                Assert.True(project.Controller.RollBackTransaction());
                Assert.Null(other.AllTerminals.Values.Single(t => t.Type == TerminalType.Input).ConnectedConnection);
                Assert.Equal(links, project.Network.Connections.Count);
            }
        }

        [Fact]
        public void ADeletedLoadTakesItsDemandAwayAndALoadGivenItsPowerBeforeItIsConnectedFeedsItsBreaker()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "250000";
                Assert.Equal(400000, transformer.Sr.Value);

                // Deleted with its connection, the 250 kW load no longer asks its transformer.
                var remove = (UseCaseElectricalNetworkRemoveFunctionalBlock)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock);
                Assert.True(remove.LaunchUseCase(blocks[2]));
                Assert.Equal(250000, transformer.Sr.Value);
                Assert.Null(project.Network.GetElectricalNetworkComponentWithElectricalComponent(((LoadBlock)blocks[2]).LoadItem.ElectricalComponent.Id));

                // A load's current follows the voltage it gets when connected, and so does its breaker's
                // (the calculation refused a breaker that carried no current).
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Assert.True(project.Connect(blocks[1], load));
                Assert.Equal(20000 / 0.8 / (400 * System.Math.Sqrt(3)), load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().MaximumPhaseCurrent, 6);
            }
        }

        [Fact]
        public void ALoadsBreakerBecomesAFuseItsCableABuswayAndTheFuseABreakerAgainFromThePropertyGridAndTheLoadStaysFed()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (LoadBlock)blocks[2];

                // The grid sets the choice by its displayed text.
                load.InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
                load = (LoadBlock)project.Network.FunctionalBlocks.Values.Single(b => b is LoadBlock);
                Assert.Equal(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType, load.BlockType);
                Assert.IsType<NetFuseCombinationUnit>(load.InnerSwitchgearItem);

                load.InnerWiringSystem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Busway";
                load = (LoadBlock)project.Network.FunctionalBlocks.Values.Single(b => b is LoadBlock);
                Assert.Equal(FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType, load.BlockType);
                Assert.IsType<NetBts>(load.InnerWiringSystem);

                // Back to a breaker: the fuse, whose results were never shown, leaves the block.
                load.InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Circuit breaker";
                load = (LoadBlock)project.Network.FunctionalBlocks.Values.Single(b => b is LoadBlock);
                Assert.Equal(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType, load.BlockType);
                Assert.NotNull(load.LoadItem);
                Assert.Equal(SystemEarthingArrangementEnumeration.TNS, load.Input.SEA);
            }
        }

        /// <summary>
        /// An interconnection whose cable or breaker the grid changes becomes a block the palette does not offer; copied,
        /// it is pasted as it is (063 built none of these types: the paste threw NotImplementedException).
        /// </summary>
        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType, "Busway", FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType, "Busway", FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerCBInterconnexionBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType, "Fuse", FunctionalBlockTypeEnumeration.FuseInterconnexionBlockType)]
        public void AnInterconnectionChangedInTheGridIsPastedAsItIs(FunctionalBlockTypeEnumeration type, string choice, FunctionalBlockTypeEnumeration changed)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock feeder = project.Add(type);
                Assert.True(project.Connect(project.SourceBusbarAndLoad()[1], feeder));
                ElectricalNetworkComponent changing = choice == "Busway" ? feeder.ElectricalComponents.Values.OfType<NetCable>().First() : feeder.ElectricalComponents.Values.OfType<NetCircuitBreaker>().First();
                changing.ElectricalComponent.ComponentChangeChoice.DisplayedValue = choice;
                feeder = project.Network.FunctionalBlocks[feeder.Id];
                Assert.Equal(changed, feeder.BlockType);

                UseCasePaste paste = project.Copy(feeder);
                Assert.True(paste.Paste());
                Assert.Equal(changed, project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[feeder.Id]].BlockType);
            }
        }

        [Fact]
        public void AOnePhaseLoadsBreakerMadeAFuseStaysOnItsPhase()
        {
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                System.Func<LoadBlock> load = () => project.Network.FunctionalBlocks.Values.OfType<LoadBlock>().Single();
                ((AbstractLoad)load().LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                ((AbstractLoad)load().LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                load().FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue = "Ph2";

                load().InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
                Assert.Equal("Ph2", load().FirstInputTerminal.ConnectedConnection.PhaseConnection.Value);
                // and the busbar carries it there (it moved to phase 1).
                ElectricalNetworkComponent busbar = project.Network.FunctionalBlocks.Values.OfType<DistributionBlock>().Single().ElectricalComponents.Values.Single();
                Assert.Equal(0, busbar.MaxCurrentDemand1.Value);
                Assert.Equal(3000 / 0.8 / (400 / System.Math.Sqrt(3)), busbar.MaxCurrentDemand2.Value, 6);
            }
        }
    }
}
