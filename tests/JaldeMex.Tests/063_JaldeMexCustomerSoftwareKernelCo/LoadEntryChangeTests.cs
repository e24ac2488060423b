using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>A load's entries changed through their own delegates, as 039's grid changes them.</summary>
    [Collection("RegulationArea")]
    public class LoadEntryChangeTests
    {
        [Fact]
        public void AnLedLampTypeTakesItsIgnitionRatioAndCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(loadType: FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                var lighting = (Lighting)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                Assert.Equal(2, lighting.IIgnitionDividedByIn.Value);

                // The lamp type's change sets its lamp power, lamp count limits and ignition ratio (071's
                // lamp table, read per lamp power for an LED module), then 063 its ignition current.
                lighting.TypeOfLamp.DisplayedValue = "LED module with electronic driver";

                Assert.Equal("LEDModuleWithElectronicDriver", lighting.TypeOfLamp.Value);
                Assert.Equal(new double[] { 1, 4 }, new double[] { lighting.IIgnitionDividedByIn.Value, lighting.NLamps.Maximum });
                Assert.Equal(36 * Math.Sqrt(3) / (400 * 0.9), lighting.Ir.Value, 9);
                Assert.Equal(lighting.Ir.Value, lighting.IIgnition.Value, 9);
            }
        }

        [Fact]
        public void ACosPhiAboveOneIsRefusedAndTheDemandStays()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "20000";
                MessagesNotifier.Instance.ClearAll();

                // A cos phi of 2 gave no real reactive power: the demand's propagation never settled (stack overflow).
                load.CosPhiRated.DisplayedValue = "2";

                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Message.UseCaseValueOutOfRangeMessage");
                Assert.Equal(0.8, load.CosPhiRated.Value);
                Assert.Equal(25000 / (Math.Sqrt(3) * 400), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1, 9);
            }
        }

        [Fact]
        public void ALoadsNumberOfCircuitsReachesItsFeedersCountAndTheBusbarsDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "10000";

                // Three identical circuits of 10 kW at cos phi 0.8: each breaker and cable carries one (18.0 A) and
                // counts 3, the busbar carries all three (54.1 A) and the source's breaker stays one device.
                // Before, the count stayed the load's own: the feeder counted 1 and the busbar carried 18.0 A.
                load.ComponentCount.DisplayedValue = "3";

                Assert.All(blocks[2].ElectricalComponents.Values.Where(c => !(c is NetLoad)), c => Assert.Equal(3, c.ElectricalComponent.ComponentCount.Value));
                Assert.Equal(1, blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.ComponentCount.Value);
                Assert.Equal(3 * 12500 / (Math.Sqrt(3) * 400), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1, 9);
            }
        }

        [Fact]
        public void SinglePhaseLoadsAreSpreadOverTheBusbarsPhases()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                FunctionalBlock[] loads = { blocks[2], project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType) };
                Assert.True(project.Connect(blocks[1], loads[1]) && project.Connect(blocks[1], loads[2]));
                foreach (FunctionalBlock load in loads)
                {
                    ((AbstractLoad)((LoadBlock)load).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                }

                // Each load's new 1P+N polarity connects it on the phase its source carries least (063's balancer).
                foreach (FunctionalBlock load in loads)
                {
                    ((AbstractLoad)((LoadBlock)load).LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                }

                Assert.Equal(new[] { "Ph1", "Ph2", "Ph3" }, loads.Select(l => l.AllTerminals.Values.Single(t => t.Type == TerminalType.Input).ConnectedConnection.PhaseConnection.Value));
                var demand = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand;
                Assert.All(new[] { demand.CurrentPhase1, demand.CurrentPhase2, demand.CurrentPhase3 }, i => Assert.Equal(25000 / 230.94, i, 1));
            }
        }

        [Fact]
        public void SinglePhaseLoadsGivenTheirPowerAfterTheirPolarityAreSpreadOverTheBusbarsPhases()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                FunctionalBlock[] loads = { blocks[2], project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType) };
                Assert.True(project.Connect(blocks[1], loads[1]) && project.Connect(blocks[1], loads[2]));
                var items = loads.Select(l => (AbstractLoad)((LoadBlock)l).LoadItem.ElectricalComponent).ToArray();
                foreach (var item in items)
                {
                    item.Polarity.DisplayedValue = "1P+N";
                }

                // Each load's first rating puts it on the phase its source carries least: 063's check compared the load's
                // polarity with its own input terminal's, which had taken it, so all three stayed on Ph1 (324.8 A).
                foreach (var item in items)
                {
                    item.Pr.DisplayedValue = "20000";
                }

                Assert.Equal(new[] { "Ph1", "Ph2", "Ph3" }, loads.Select(l => l.FirstInputTerminal.ConnectedConnection.PhaseConnection.Value));
                var demand = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand;
                Assert.All(new[] { demand.CurrentPhase1, demand.CurrentPhase2, demand.CurrentPhase3 }, i => Assert.Equal(25000 / 230.94, i, 1));
            }
        }

        [Fact]
        public void PastedSinglePhaseCircuitsConnectedToTheBusbarGoOnItsLeastLoadedPhases()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var heater = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                heater.Pr.DisplayedValue = "3000";
                heater.Polarity.DisplayedValue = "1P+N";

                // Two copies of the 1P+N heater on Ph1, pasted and connected: the new connection's supply terminal had
                // already taken their one phase when the balancer read it, so both went on Ph1 too (9 kW on one phase).
                var phases = Enumerable.Range(0, 2).Select(_ =>
                {
                    UseCasePaste paste = project.Copy(blocks[2]);
                    Assert.True(paste.Paste());
                    var pasted = project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[blocks[2].Id]];
                    Assert.True(project.Connect(blocks[1], pasted));
                    return pasted.FirstInputTerminal.ConnectedConnection.PhaseConnection.Value;
                }).ToList();

                Assert.Equal(new[] { "Ph2", "Ph3" }, phases);
            }
        }

        [Fact]
        public void ASubBoardMade1PNBehindAnInterconnectionIsPutOnTheLeastLoadedPhaseOfTheBoardAbove()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                FunctionalBlock sub = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(blocks[2], sub));
                foreach (FunctionalBlock load in new[] { project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType) })
                {
                    Assert.True(project.Connect(sub, load));
                    var item = (AbstractLoad)((LoadBlock)load).LoadItem.ElectricalComponent;
                    item.Pr.DisplayedValue = "3000";
                    item.Polarity.DisplayedValue = "1P+N";
                }

                // The two 3 kW 1P+N loads stand on Ph1 and Ph2; the sub-board made 1P+N takes both (32.48 A) on Ph3 of the main
                // board, where its interconnection meets it: the choice was written below the interconnection, on a 1P+N to 1P+N
                // connection that carries no phase choice, so the main board kept it on Ph1.
                sub.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                var demand = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand;
                Assert.Equal(0, demand.CurrentPhase1, 1);
                Assert.Equal(0, demand.CurrentPhase2, 1);
                Assert.Equal(2 * 3000 / (230.94 * 0.8), demand.CurrentPhase3, 1);
            }
        }
    }
}
