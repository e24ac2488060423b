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
                FunctionalBlock utility = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock generatorBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid standby = project.DuplicateMode(main);
                Func<FunctionalBlock, NetFuseCombinationUnit> fuse = b => b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                ((IExploitationModeSwitch)fuse(generator).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                ((IExploitationModeSwitch)fuse(utility).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
                Assert.True(project.Connect(utility, busbar) && project.Connect(generator, generatorBusbar));
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
                Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, generatorBusbar, TerminalType.Output));
                foreach (var power in new[] { "20000", "10000" })
                {
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = power;
                }

                // 30 kW at cos phi 0.8 (54.1 A) in either mode, from the busbar's own source or through the coupler.
                NetSynchronousGenerator machine = generator.ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single();
                NetLvNetworkFeeder feeder = utility.ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single();
                Func<ElectricalNetworkComponent, Guid, double> current = (c, mode) => Math.Round(c.ExploitationElectricalComponentDictionary[mode].MaximumPhaseCurrent, 1);
                Assert.Equal(new[] { 54.1, 54.1, 54.1 }, new[] { current(feeder, main), current(fuse(generator), standby), current(machine, standby) });
            }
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
