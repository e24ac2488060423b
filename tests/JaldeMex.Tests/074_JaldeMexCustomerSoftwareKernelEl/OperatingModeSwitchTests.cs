using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    [Collection("RegulationArea")]
    public class OperatingModeSwitchTests
    {
        /// <summary>
        /// A busbar fed by a transformer and a generator: its input coordinator keeps one source's switch open
        /// in a mode. In a saved and reopened project, closing the open one still opens the other.
        /// </summary>
        [Fact]
        public void InAReopenedProjectClosingABusbarsOpenSourceOpensTheOther()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock transformer = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(transformer, busbar) && project.Connect(generator, busbar));
                Guid transformerFuse = transformer.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().Id;
                Guid generatorBreaker = generator.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().Id;
                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
                Guid main = network.ExploitationModeDictionary.MainExploitationMode.Id;
                Func<Guid, IExploitationModeSwitch> incomer = id => (IExploitationModeSwitch)network.ElectricalComponents[id].ExploitationElectricalComponentDictionary[main];
                Assert.Equal(new[] { true, false }, new[] { incomer(transformerFuse).IsClosed.Value, incomer(generatorBreaker).IsClosed.Value });

                incomer(generatorBreaker).IsClosed.Value = true;

                Assert.Equal(new[] { false, true }, new[] { incomer(transformerFuse).IsClosed.Value, incomer(generatorBreaker).IsClosed.Value });
            }
        }

        /// <summary>
        /// An LV utility and a generator on two busbars joined by a closed switch coupler, each source's fuse open
        /// in the other's mode: in the generator-only mode the generator carries the loads of both busbars.
        /// </summary>
        [Fact]
        public void InTheGeneratorOnlyModeTheGeneratorCarriesTheLoadsCurrentThroughTheCoupler()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main, standby;
                FunctionalBlock[] blocks = CoupledUtilityAndGenerator(project, FunctionalBlockTypeEnumeration.SwitchCouplerBlockType, out main, out standby);

                // 30 kW at cos phi 0.8 (54.1 A) in either mode, from the busbar's own source or through the coupler.
                NetSynchronousGenerator machine = blocks[2].ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single();
                NetLvNetworkFeeder feeder = blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single();
                Assert.Equal(new[] { 54.1, 54.1, 54.1 }, new[] { Current(feeder, main), Current(Fuse(blocks[2]), standby), Current(machine, standby) });

                // The coupler's switch carries the 54.1 A it passes in the generator-only mode, none in the utility's (the
                // busbars' own demands, without the flow their coupler output carried before).
                NetSwitch device = blocks[4].ElectricalComponents.Values.OfType<NetSwitch>().Single();
                Assert.Equal(new[] { 0, 54.1 }, new[] { Current(device, main), Current(device, standby) });
            }
        }

        /// <summary>
        /// A CB-cable-CB coupler with 5 kW (9.0 A) on the generator's busbar too: both breakers carry the flow, from
        /// the utility's busbar in its mode and from the generator's in the other.
        /// </summary>
        [Fact]
        public void BothBreakersOfACableCouplerCarryItsFlowEitherWay()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main, standby;
                FunctionalBlock[] blocks = CoupledUtilityAndGenerator(project, FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType, out main, out standby);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[3], load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";

                NetCircuitBreaker[] breakers = blocks[4].ElectricalComponents.Values.OfType<NetCircuitBreaker>().ToArray();
                Assert.Equal(new[] { 9.0, 9.0, 54.1, 54.1 }, new[] { Current(breakers[0], main), Current(breakers[1], main), Current(breakers[0], standby), Current(breakers[1], standby) });
            }
        }

        /// <summary>
        /// A CB-cable-CB coupler with 5 kW on the generator's busbar, opened in the utility's mode once the loads are on:
        /// its devices carry nothing there (they kept the 9.0 A that a mode had handed to their components, as a load
        /// keeps its own demand).
        /// </summary>
        [Fact]
        public void ACouplerOpenedInAModeCarriesNothingThere()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main, standby;
                FunctionalBlock[] blocks = CoupledUtilityAndGenerator(project, FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType, out main, out standby);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[3], load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";

                ((IExploitationModeSwitch)blocks[4].ElectricalComponents.Values.OfType<NetCircuitBreaker>().First().ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;

                Assert.All(blocks[4].ElectricalComponents.Values, device => Assert.Equal(0, Current(device, main)));
            }
        }

        /// <summary>
        /// The same network with 5 kW (9.0 A) on the generator's busbar: each busbar carries what its own source feeds
        /// it, its loads and what leaves through the coupler, less what enters (it showed its own loads only).
        /// </summary>
        [Fact]
        public void ACoupledBusbarCarriesTheFlowItPassesThroughTheCoupler()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main, standby;
                FunctionalBlock[] blocks = CoupledUtilityAndGenerator(project, FunctionalBlockTypeEnumeration.SwitchCouplerBlockType, out main, out standby);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[3], load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";

                NetBusbar utilityBusbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                NetBusbar generatorBusbar = blocks[3].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                Assert.Equal(new[] { 63.1, 0, 0, 63.1 }, new[] { Current(utilityBusbar, main), Current(generatorBusbar, main), Current(utilityBusbar, standby), Current(generatorBusbar, standby) });

                // Its Ks weights its own loads only (4.5 A), not the flow through the coupler, as its source's share does.
                ((ExploitationComponentWihtKs)generatorBusbar.ExploitationElectricalComponentDictionary[standby]).Ks.Value = 0.5;
                Assert.Equal(58.6, Current(generatorBusbar, standby));
            }
        }

        /// <summary>
        /// A utility's busbar (30 kW) joined by an open switch coupler to a busbar that a breaker coupler joins to a
        /// third, neither of them fed: the breaker coupler carries no source current, so 063 lets its rating go below
        /// the utility's (it took the largest source current of every group before its own, 54.1 A).
        /// </summary>
        [Fact]
        public void ACouplerBehindAnOpenCouplerTakesNoSourceCurrentFromTheOtherSide()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock utility = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType);
                FunctionalBlock[] busbars = Enumerable.Range(0, 3).Select(i => project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)).ToArray();
                FunctionalBlock open = project.Add(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType), closed = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(project.Connect(utility, busbars[0]));
                Assert.True(connect.LaunchUseCase(busbars[0], TerminalType.Output, open, TerminalType.Coupler) && connect.LaunchUseCase(open, TerminalType.Coupler, busbars[1], TerminalType.Output));
                Assert.True(connect.LaunchUseCase(busbars[1], TerminalType.Output, closed, TerminalType.Coupler) && connect.LaunchUseCase(closed, TerminalType.Coupler, busbars[2], TerminalType.Output));
                ((IExploitationModeSwitch)open.ElectricalComponents.Values.OfType<NetSwitch>().Single().ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbars[0], load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "30000";

                Assert.Equal(54.1, Math.Round(utility.ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().CurrentMaxSource, 1));
                Assert.Equal(0, closed.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().CurrentMaxSource);
            }
        }

        private static NetFuseCombinationUnit Fuse(FunctionalBlock block)
        {
            return block.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
        }

        private static double Current(ElectricalNetworkComponent component, Guid mode)
        {
            return Math.Round(component.ExploitationElectricalComponentDictionary[mode].MaximumPhaseCurrent, 1);
        }

        /// <summary>
        /// An LV utility and a generator (fuses), each on its busbar, joined by the coupler; the generator's fuse open in
        /// the main mode, the utility's in its copy; 20 and 10 kW on the utility's busbar. Returns the utility, its busbar,
        /// the generator, its busbar and the coupler.
        /// </summary>
        private static FunctionalBlock[] CoupledUtilityAndGenerator(KernelNetworkScope project, FunctionalBlockTypeEnumeration couplerType, out Guid main, out Guid standby)
        {
            FunctionalBlock utility = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType);
            FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
            FunctionalBlock generatorBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            main = project.Network.ExploitationModeDictionary.Keys.Single();
            standby = project.DuplicateMode(main);
            ((IExploitationModeSwitch)Fuse(generator).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
            ((IExploitationModeSwitch)Fuse(utility).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
            Assert.True(project.Connect(utility, busbar) && project.Connect(generator, generatorBusbar));
            FunctionalBlock coupler = project.Add(couplerType);
            var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
            Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, generatorBusbar, TerminalType.Output));
            foreach (var power in new[] { "20000", "10000" })
            {
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = power;
            }

            return new[] { utility, busbar, generator, generatorBusbar, coupler };
        }

        /// <summary>
        /// A closed breaker coupler between a transformer's busbar and a generator's is refused, and the
        /// message names the sources it would join (the text dropped them).
        /// </summary>
        [Fact]
        public void ACouplerThatWouldJoinTwoSourcesIsRefusedNamingThem()
        {
            using (var project = new KernelNetworkScope())
            {
                var transformer = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var generator = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
                FunctionalBlock generatorBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(project.Connect(transformer, busbar) && project.Connect(generator, generatorBusbar));
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
                MessagesNotifier.Instance.ClearAll();

                Assert.False(connect.LaunchUseCase(coupler, TerminalType.Coupler, generatorBusbar, TerminalType.Output));
                string text = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "Message.Coupling.ClosingSwitchError.CouplingFeededByToMuchSources").Text;
                Assert.Contains(transformer.Name.DisplayedValue, text);
                Assert.Contains(generator.Name.DisplayedValue, text);
            }
        }
    }
}
