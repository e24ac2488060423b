using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A main board feeding a sub-board that feeds a second one, through fuse-cable-fuse interconnections; and the grid making a fuse of an interconnection's, a source's or a motor's device, or an interconnection's device unprotected.</summary>
    [Collection("RegulationArea")]
    public class SubDistributionTests
    {
        [Fact]
        public void TwoSubBoardsBelowTheMainBoardAreFedThroughBothFusesOfTheirInterconnections()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock upstream = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                var busbars = new NetBusbar[3];
                var feeders = new FunctionalBlock[2];
                for (int level = 0; level < 3; level++)
                {
                    if (level > 0)
                    {
                        feeders[level - 1] = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType);
                        Assert.True(project.Connect(upstream, feeders[level - 1]));
                        upstream = feeders[level - 1];
                    }
                    FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                    Assert.True(project.Connect(upstream, busbar));
                    busbars[level] = busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single();
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                    ((ExploitationComponentWihtKs)busbars[level].ExploitationElectricalComponentDictionary.Values.Single()).Ks.DisplayedValue = level > 0 ? "0.8" : "1";
                    upstream = busbar;
                }

                // Each interconnection holds its second fuse (063 names it Fuse, which 074 read as no device), and both are sized.
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.All(feeders, f => Assert.Equal(2, f.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Count(fuse => fuse.SizingResult.CurrentSolution != null)));

                // Each board's Ks weighs its own sum once (10 kW at cos phi 0.8 is 18.04 A): the main board 18.04 + 0.8 x (18.04 + 0.8 x 18.04) A.
                double i = 12500 / (Math.Sqrt(3) * 400);
                double[] demand = { i + 0.8 * (i + 0.8 * i), 0.8 * (i + 0.8 * i), 0.8 * i };
                for (int level = 0; level < 3; level++)
                    Assert.Equal(demand[level], busbars[level].ExploitationElectricalComponentDictionary.Values.Single().CurrentDemand1.Value, 6);
            }
        }

        [Fact]
        public void ALightingLoadConnectedBehindAnEmptySubBoardLoadsTheMainBoardOnItsThreePhases()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType), board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                Assert.True(project.Connect(source, main) && project.Connect(main, feeder) && project.Connect(feeder, board));
                Assert.True(project.Connect(board, project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType)));

                // The connection from the interconnection's cable to its lower fuse stood at Ph1 while the board was empty: the lighting's 1.37 A a phase came up as 4.12 A on phase 1.
                Func<FunctionalBlock, double[]> currents = b => { var e = b.ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single(); return new[] { e.CurrentDemand1.Value, e.CurrentDemand2.Value, e.CurrentDemand3.Value }; };
                Assert.Equal(currents(board), currents(main));
                var se = source.FirstLVSwitchgearItem.ExploitationElectricalComponentDictionary.Values.Single();
                Assert.Equal(currents(board), new[] { se.CurrentDemand1.Value, se.CurrentDemand2.Value, se.CurrentDemand3.Value });
            }
        }

        [Fact]
        public void ASourceConnectedLastToABoardAlreadyLoadedCarriesItsDemandOnItsThreePhases()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Assert.True(project.Connect(board, load) && project.Connect(source, board));

                // Built bottom-up, the source's cable and transformer took the board's 36.08 A a phase through the unconnected block's Ph1 connections (108.25 A on phase 1), as built top-down they do not.
                Func<ElectricalNetworkComponent, double[]> currents = c => { var e = c.ExploitationElectricalComponentDictionary.Values.Single(); return new[] { e.CurrentDemand1.Value, e.CurrentDemand2.Value, e.CurrentDemand3.Value }; };
                double[] demand = currents(board.ElectricalComponents.Values.OfType<NetBusbar>().Single());
                Assert.Equal(demand, currents(source.TransformerItem));
                Assert.Equal(demand, currents(source.ElectricalComponents.Values.OfType<NetCable>().Single()));
            }
        }

        [Fact]
        public void AnInterconnectionsFusesTurnedToBreakersInThePropertyGridBecomeFusesAgain()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType), board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, board));
                Func<InterconnectionBlock> block = () => project.Network.FunctionalBlocks.Values.OfType<InterconnectionBlock>().Single();

                // The grid's choice asks 074 for a FuseCombination, which it read as no device: the fuse left the block.
                foreach (Func<Interconnection> device in new Func<Interconnection>[] { () => block().SecondSwitchgearItem, () => block().FirstLVSwitchgearItem })
                {
                    device().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Circuit breaker";
                    Assert.IsType<NetCircuitBreaker>(device());
                    device().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
                    Assert.IsType<NetFuseCombinationUnit>(device());
                }
                Assert.Equal(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType, block().BlockType);
                Assert.Same(board, block().SecondTerminal.ConnectedConnection.FindOppositeTerminal(block().SecondTerminal).OwnerFunctionalBlock);
            }
        }

        [Fact]
        public void AnInterconnectionsBreakerWithNoProtectionIsReadUnprotected()
        {
            using (var project = new KernelNetworkScope())
            {
                // A plain interconnection's breaker made "No protection" is read so by the report (it read NoProtection), and back.
                var feeder = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                feeder.SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "No protection";
                Assert.True(Assert.IsType<NetCircuitBreaker>(feeder.SecondSwitchgearItem).IsNoProtection);
                feeder.SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Circuit breaker";
                Assert.False(((NetCircuitBreaker)feeder.SecondSwitchgearItem).IsNoProtection);
            }
        }

        [Fact]
        public void ASourcesBreakerMadeAFuseInThePropertyGridFeedsTheBusbarThroughItAndIsSized()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(loadType: FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                var source = (SourceBlock)blocks[0];

                // The source block asks 074 for a FuseType, which its switchgear change read as no device: the block lost its breaker and 063 threw.
                source.FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
                source = project.Network.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
                Assert.Equal(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, source.BlockType);
                var fuse = Assert.IsType<NetFuseCombinationUnit>(source.FirstLVSwitchgearItem);
                Assert.IsType<NetBusbar>(source.Output.ConnectedConnection.FindOppositeTerminal(source.Output).OwnerComponent);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.NotNull(fuse.SizingResult.CurrentSolution);
            }
        }

        [Fact]
        public void AMotorsBreakerMadeAFuseInThePropertyGridIsSizedWithTheFuseStarterOfItsPower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock motor = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType)[2];

                // The switch keeps the 11 kW motor, for which the catalogue held only a breaker starter: the fuse found no motor starter.
                ((MotorLoadBlock)motor).SwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
                var fuse = project.Network.FunctionalBlocks.Values.OfType<MotorLoadBlock>().Single().ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var solution = fuse.SizingResult.CurrentSolution;
                Assert.Equal(new object[] { 32.0, FuseTypeOf.aM }, new object[] { solution.PhaseRating, solution.FuseType });
            }
        }

        [Fact]
        public void AMotorsDeviceSwappedInThePropertyGridOffersNoUserCurrentAsThePalettesDoesNot()
        {
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                Func<Switchgear> device = () => (Switchgear)project.Network.FunctionalBlocks.Values.OfType<MotorLoadBlock>().Single().SwitchgearItem.ElectricalComponent;

                // The motor's current comes from its starter: the new device's user current stays hidden, both ways.
                device().ComponentChangeChoice.DisplayedValue = "Fuse";
                Assert.False(device().ISizePhaseUser.IsApplicable);
                device().ComponentChangeChoice.DisplayedValue = "Circuit breaker";
                Assert.False(device().ISizePhaseUser.IsApplicable);
            }
        }

        [Fact]
        public void AnLvLvTransformersBreakerMadeAFuseOffersNoUserCurrentAsThePalettesDoesNot()
        {
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableSwitchLvlvTransformerInterconnexionBlockType);
                Func<Switchgear> device = () => (Switchgear)project.Network.FunctionalBlocks.Values.OfType<LVTransformerBlock>().Single().FirstLVSwitchgearItem.ElectricalComponent;

                device().ComponentChangeChoice.DisplayedValue = "Fuse";
                Assert.IsAssignableFrom<FuseCombinationUnit>(device());
                Assert.False(device().ISizePhaseUser.IsApplicable);
            }
        }
    }
}
