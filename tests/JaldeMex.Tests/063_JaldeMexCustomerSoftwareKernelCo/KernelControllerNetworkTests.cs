using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A new project and a small network built the way the application's palette does it: the
    /// use case is given the topology's own block types. Runs on the shipped catalogue and
    /// parameter files.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerNetworkTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private static readonly FunctionalBlockTypeEnumeration[] PaletteTypes =
        {
            FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType,
            FunctionalBlockTypeEnumeration.BusbarDistributionBlockType,
            FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType,
            FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType,
        };

        /// <summary>A new project holding one block of each palette type, in that order.</summary>
        private static FunctionalBlock[] AddPaletteBlocks(KernelController controller)
        {
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            return PaletteTypes.Select(type =>
            {
                var before = network.FunctionalBlocks.Keys.ToList();
                Assert.True(add.LaunchUseCase(type), type.ToString());
                return network.FunctionalBlocks.Values.Single(b => !before.Contains(b.Id));
            }).ToArray();
        }

        [Fact]
        public void NewProject_AddsThePaletteBlocksToTheNetworkUnderItsExploitationMode()
        {
            var controller = new KernelController();
            AddPaletteBlocks(controller);
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;

            Assert.Equal(PaletteTypes.OrderBy(t => t), network.FunctionalBlocks.Values.Select(b => b.BlockType).OrderBy(t => t));
            var source = network.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
            Assert.NotNull(source.TransformerItem);
            Assert.Equal(2, network.FunctionalBlocks.Values.OfType<LoadBlock>().Count(b => b.LoadItem != null));
            // A busbar gets the switchboard that encloses it.
            Assert.Equal(1, network.LVSwitchboardDictionary.Count);

            // Every component of every block is filed under the network's exploitation mode.
            var mode = network.ExploitationModeDictionary.MainExploitationMode.Id;
            foreach (FunctionalBlock block in network.FunctionalBlocks.Values)
            {
                foreach (ElectricalNetworkComponent component in block.ElectricalComponents.Values)
                {
                    Assert.True(component.ExploitationElectricalComponentDictionary.ContainsKey(mode), component.GetType().Name);
                }
            }
        }

        [Fact]
        public void ConnectComponents_WiresSourceBusbarAndLoadsAsTheMatrixAllowsAndDisconnectFreesTheLoad()
        {
            var controller = new KernelController();
            FunctionalBlock[] blocks = AddPaletteBlocks(controller);
            FunctionalBlock source = blocks[0], busbar = blocks[1], heater = blocks[2], lighting = blocks[3];
            var connect = (UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);

            // The block that gives its output is upstream, whichever side the caller names first.
            Assert.True(connect.LaunchUseCase(source, TerminalType.Output, busbar, TerminalType.Input));
            Assert.True(connect.LaunchUseCase(heater, TerminalType.Input, busbar, TerminalType.Output));
            Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, lighting, TerminalType.Input));

            Assert.Equal(1, busbar.CalculateConnectedTerminalCount(TerminalType.Input));
            Assert.Equal(2, busbar.CalculateConnectedTerminalCount(TerminalType.Output));
            // The transformer's earthing arrangement reaches the loads through the new connections.
            Assert.Equal(SystemEarthingArrangementEnumeration.TNS, ((LoadBlock)heater).Input.SEA);

            // Two inputs never meet; the matrix has a source feed a busbar, not a load.
            Assert.False(connect.LaunchUseCase(heater, TerminalType.Input, lighting, TerminalType.Input));
            Assert.False(UseCaseElectricalNetworkConnectComponents.IsConnectionPossibleBetweenBlocks(source.BlockType, heater.BlockType));
            Assert.True(UseCaseElectricalNetworkConnectComponents.IsConnectionPossibleBetweenBlocks(busbar.BlockType, heater.BlockType));

            var disconnect = (UseCaseElectricalNetworkDisconnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
            Assert.True(disconnect.LaunchUseCase(((LoadBlock)heater).Input));
            Assert.Equal(0, heater.CalculateConnectedTerminalCount(TerminalType.Input));
            Assert.Equal(1, busbar.CalculateConnectedTerminalCount(TerminalType.Output));
            Assert.Equal(1, lighting.CalculateConnectedTerminalCount(TerminalType.Input));
            Assert.False(disconnect.LaunchUseCase(((LoadBlock)heater).Input));
        }
    

        [Fact]
        public void CalculateNetwork_SizesTheFeedersWithTheirShortCircuitCurrentsAndVoltageDrops()
        {
            var controller = new KernelController();
            FunctionalBlock[] blocks = AddPaletteBlocks(controller);
            LoadBlock heater = (LoadBlock)blocks[2], lighting = (LoadBlock)blocks[3];
            var connect = (UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(blocks[0], TerminalType.Output, blocks[1], TerminalType.Input));
            Assert.True(connect.LaunchUseCase(blocks[1], TerminalType.Output, heater, TerminalType.Input));
            Assert.True(connect.LaunchUseCase(blocks[1], TerminalType.Output, lighting, TerminalType.Input));

            // Entered as the property grid does: a 20 kW three-phase heater (cos phi 0.8 by default),
            // twenty luminaires of one 58 W lamp.
            ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            var lights = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Lighting)lighting.LoadItem.ElectricalComponent;
            lights.PnLamp.DisplayedValue = "58";
            lights.NLights.DisplayedValue = "20";

            // I = P / (sqrt(3) U cos phi) = 20000 / (1.732 x 400 x 0.8) = 36.08 A in the load, its breaker and its cable.
            double heaterCurrent = 20000 / (Math.Sqrt(3) * 400 * 0.8);
            foreach (ElectricalNetworkComponent component in heater.ElectricalComponents.Values)
            {
                Assert.Equal(heaterCurrent, component.CurrentMaxDemand, 6);
            }
            Assert.True(lights.Ir.Value > 0);
            Assert.Equal(lights.Ir.Value, lighting.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().CurrentMaxDemand, 6);
            Assert.Equal(heaterCurrent + lights.Ir.Value, blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().CurrentMaxDemand, 6);

            // The cables' lengths, as the property grid takes them: 10 m from the transformer, 50 m to each load.
            blocks[0].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "10";
            NetCable heaterCable = heater.ElectricalComponents.Values.OfType<NetCable>().Single();
            heaterCable.ElectricalComponent.Length.DisplayedValue = "50";
            lighting.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "50";

            // The transformer was chosen from the catalogue when its demand changed (250 kVA, ukr 4 %, 3250 W).
            // The calculation then sizes every component from the source down, with the short-circuit
            // currents and voltage drops on the way, and goes on to the breakers' magnetic settings,
            // whose curve geometry is WPF's: on Linux it stops there, and the results are read from the
            // project's calculation controller.
            MessagesNotifier.Instance.ClearAll();
            var calculate = (UseCaseCalculateNetwork)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
            Assert.Contains("PresentationCore", Assert.Throws<System.IO.FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
            Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
            // Every breaker takes the 4-pole breaker (4P3d) that 069 asks first of a 3P+N circuit in TN-S, without
            // a pole warning. The busbar's three phases and neutral reach the source block's breaker by propagation.
            Assert.Equal(0, MessagesNotifier.Instance.Messages.Count(m => m.Identifier == "Sizing.CircuitBreaker.Warning.PoleNumbers"));
            Assert.Equal("ThreePhasesNeutral", blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.Polarity.Value);
            Assert.Equal("ThreePhasesNeutral", blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.Polarity.Value);
            var calculation = controller.CurrentProject.NetworkCalculationController;
            Func<ElectricalNetworkComponent, JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationComponent> of =
                component => calculation.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == component);

            // Ik3max at the transformer's terminals, by hand: the MV network (500 MVA, X/Z 0.995, R/X 0.1)
            // seen through (410/20000)^2, plus Z = 0.04 x 410^2 / 250000 and R = 3250 x (410/250000)^2;
            // Ik3 = 1.05 x 400 / (sqrt(3) |Z|).
            double xHv = 20000.0 * 20000 / 500e6 * 0.995 * Math.Pow(410 / 20000.0, 2), zT = 0.04 * 410 * 410 / 250000, rT = 3250 * Math.Pow(410 / 250000.0, 2);
            double ik3 = 1.05 * 400 / (Math.Sqrt(3) * Math.Sqrt(Math.Pow(0.1 * xHv + rT, 2) + Math.Pow(xHv + Math.Sqrt(zT * zT - rT * rT), 2)));
            var transformerOut = calculation.NetworkShortCircuitConnectionDictionary.Values.First(c => c.UpstreamConnectedComponent.DesignElectricalNetworkComponent is NetPowerTransformer);
            Assert.Equal(ik3, transformerOut.MaxShortCircuits.Ik3Max, 3);
            var heaterEnd = calculation.NetworkShortCircuitConnectionDictionary.Values.Single(c => c.DownstreamConnectedComponent.DesignElectricalNetworkComponent == heater.LoadItem);
            Assert.InRange(heaterEnd.MaxShortCircuits.Ik3Max, 1000, ik3 - 1000);
            // A phase-neutral fault also runs through the neutral conductor.
            Assert.InRange(heaterEnd.MaxShortCircuits.Ik1Max, 100, heaterEnd.MaxShortCircuits.Ik3Max - 100);

            // Sized: a 16 mm2 cable behind the catalogue's smallest industrial breaker (100 A), a
            // miniature 16 A breaker for the lighting.
            var heaterCableSolution = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution)of(heaterCable).SizingController.ComponentSizingResult.CurrentSolution;
            Assert.Equal(16e-6, heaterCableSolution.PhaseCsa, 12);
            Assert.Equal("CaseB100", ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution)of(heater.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single()).SizingController.ComponentSizingResult.CurrentSolution).IBreakDevice.Designation.Value);
            Assert.Equal("MiniB16", ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution)of(lighting.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single()).SizingController.ComponentSizingResult.CurrentSolution).IBreakDevice.Designation.Value);

            // Voltage drops add up along the feeder: the busbar's, then the heater cable's own,
            // sqrt(3) I (R cos phi + X sin phi) / 400 in %, with the sized cable's impedance.
            Guid main = controller.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;
            double atBusbar = of(blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single()).ExploitationComponentCalculationDictionary[main].TotalVoltageDrop.ThreePhasedVoltageDrop;
            double ownDrop = Math.Sqrt(3) * heaterCurrent * (heaterCableSolution.PhaseConductorResult.Resistance * 0.8 + heaterCableSolution.PhaseConductorResult.Reactance * 0.6) / 400 * 100;
            Assert.True(atBusbar > 0);
            Assert.Equal(atBusbar + ownDrop, of(heater.LoadItem).ExploitationComponentCalculationDictionary[main].TotalVoltageDrop.ThreePhasedVoltageDrop, 6);

            // The selectivity check waits for a finished calculation: here it refuses, before building
            // its controller (whose couples hold WPF points and geometry).
            Assert.False(((UseCaseVerifySelectivity)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseVerifySelectivity)).LaunchUseCase());
            Assert.Null(controller.CurrentProject.NetworkSelectivityController);
        }

        [Fact]
        public void CreateManualChoiceController_OffersTheCatalogueBreakersForAFeederBreaker()
        {
            var controller = new KernelController();
            LoadBlock heater = (LoadBlock)AddPaletteBlocks(controller)[2];
            NetCircuitBreaker breaker = heater.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
            var create = (UseCaseCreateManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);

            Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));

            var choice = Assert.IsType<SwitchgearManualChoiceController>(create.CreatedManualChoiceController);
            // The catalogue's smallest breaker of its first range, with its trip unit.
            Assert.Equal("MiniB16", choice.BreakDeviceDesignation.Value);
            Assert.Equal(4, choice.BreakDeviceDesignation.GetValueList().Count);
            Assert.Equal("C16", choice.ProtectDeviceDesignation.Value);
            Assert.True(choice.CheckRequiredData());
            // A feeder cable gets the cable controller.
            Assert.True(create.LaunchUseCase(heater.ElectricalComponents.Values.OfType<NetCable>().Single(), ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
            Assert.IsType<CableManualChoiceController>(create.CreatedManualChoiceController);
        }
    }
}
