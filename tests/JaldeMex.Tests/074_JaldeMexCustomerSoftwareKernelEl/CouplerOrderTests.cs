using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>Two busbars, each with its source, joined by a coupler, the network built from the loads up.</summary>
    [Collection("RegulationArea")]
    public class CouplerOrderTests
    {
        /// <summary>A utility and a generator, each with its busbar and a switch coupler, not connected; the generator is off in the first mode, the utility in a second.</summary>
        private static FunctionalBlock[] UtilityAndGeneratorInTheirOwnModes(KernelNetworkScope project)
        {
            FunctionalBlock utility = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
            FunctionalBlock standbyBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType);
            Guid mode = project.Network.ExploitationModeDictionary.Keys.Single();
            Guid standby = project.DuplicateMode(mode);
            ((IExploitationModeSwitch)generator.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ExploitationElectricalComponentDictionary[mode]).IsClosed.Value = false;
            ((IExploitationModeSwitch)utility.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Last().ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
            return new[] { utility, main, generator, standbyBusbar, coupler };
        }

        [Fact]
        public void ASourceConnectedToAnAlreadyCoupledBusbarCountsItsDevicesOnceAsBuiltTopDown()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = UtilityAndGeneratorInTheirOwnModes(project);
                FunctionalBlock utility = blocks[0], main = blocks[1], generator = blocks[2], standbyBusbar = blocks[3], coupler = blocks[4];
                var loads = new[] { project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType) }.Cast<LoadBlock>().ToArray();
                Assert.True(project.Connect(main, loads[0]) && project.Connect(standbyBusbar, loads[1]));
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(main, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, standbyBusbar, TerminalType.Output));
                Assert.True(project.Connect(generator, standbyBusbar) && project.Connect(utility, main));
                ((AbstractLoad)loads[0].LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((AbstractLoad)loads[1].LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";

                // The count of identical devices that 075's neutral file writes each source device by (0 left them out).
                Assert.All(utility.ElectricalComponents.Values.Concat(generator.ElectricalComponents.Values).Where(c => c is NetCable || c is NetFuseCombinationUnit),
                    c => Assert.Equal(1, c.ElectricalComponent.ComponentCount.Value));
            }
        }

        [Fact]
        public void AnUnloadedBoardCoupledToALoadedOneTakesTheCouplingsPolarityAndTakesItsSourceLast()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = UtilityAndGeneratorInTheirOwnModes(project);
                FunctionalBlock utility = blocks[0], main = blocks[1], generator = blocks[2], standbyBusbar = blocks[3], coupler = blocks[4];
                Assert.True(project.Connect(standbyBusbar, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(main, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, standbyBusbar, TerminalType.Output));
                Assert.True(project.Connect(generator, standbyBusbar));

                // Built top-down the board takes the coupling's 3P+N; it kept the one phase read of the coupler it met first, which refused its transformer.
                Assert.Equal("ThreePhasesNeutral", main.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.Polarity.Value);
                Assert.True(project.Connect(utility, main));
            }
        }
    }
}
