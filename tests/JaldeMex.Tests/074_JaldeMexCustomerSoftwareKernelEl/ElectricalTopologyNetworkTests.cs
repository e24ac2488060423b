namespace JaldeMex.Tests.ElectricalTopology
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// A source, a busbar and a breaker-cable-load feeder built and connected through the kernel's
    /// use cases on the shipped catalogue, then scanned in two operating modes.
    /// </summary>
    [Collection("RegulationArea")]
    public class ElectricalTopologyNetworkTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void AFeederOpenInASecondOperatingModeLeavesItsLoadWithoutASourceThereOnly()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType));
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
            SourceBlock source = network.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
            DistributionBlock busbar = network.FunctionalBlocks.Values.OfType<DistributionBlock>().Single();
            LoadBlock feeder = network.FunctionalBlocks.Values.OfType<LoadBlock>().Single();
            var connect = (UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(source, TerminalType.Output, busbar, TerminalType.Input));
            Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, feeder, TerminalType.Input));
            Assert.Single(feeder.ElectricalComponents.Values.OfType<NetCable>());

            Guid main = network.ExploitationModeDictionary.MainExploitationMode.Id;
            var duplicate = (UseCaseElectricalNetworkDuplicateExploitationMode)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode);
            Assert.True(duplicate.LaunchUseCase(main));
            Guid second = duplicate.CreatedExploitationMode.Id;
            NetCircuitBreaker breaker = feeder.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
            Assert.True(breaker.ExploitationElectricalComponentDictionary.ContainsKey(second));
            ((IExploitationModeSwitch)breaker.ExploitationElectricalComponentDictionary[second]).IsClosed.Value = false;

            // The scan starts at the load, downstream of the feeder's breaker and cable.
            Terminal load = feeder.LoadItem.AllTerminals.Values.Single(t => t.Type == TerminalType.Input);
            NetworkScanResult inMain = Propagate.GetFirstVoltageDefinedSource(network, main, load, NetworkLookDirectionEnumeration.Upstream);
            Assert.Equal(source.ElectricalComponents.Values.OfType<NetSource>().Single().Id, inMain.ElectricalNetworkComponentDictionary.Values.Single().Id);
            Assert.Empty(Propagate.GetFirstVoltageDefinedSource(network, second, load, NetworkLookDirectionEnumeration.Upstream).ElectricalNetworkComponentDictionary);
            Assert.True(((IExploitationModeSwitch)breaker.ExploitationElectricalComponentDictionary[main]).IsClosed.Value);

            // The voltage drop along the feeder's cable follows the load's current: a 20 kW load at
            // cos phi 0.8 through 0.1 + j0.01 ohm gives sqrt(3) I (R cos + X sin) / 400, in %.
            ((AbstractLoad)feeder.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            NetCable cable = feeder.ElectricalComponents.Values.OfType<NetCable>().Single();
            var impedance = new CableImpedanceSet { PhaseImpedance = new ComplexImpedance(0.1, 0.01), NeutralImpedance = new ComplexImpedance(0.1, 0.01) };
            double current = 20000 / (Math.Sqrt(3) * 400 * 0.8);
            Assert.Equal(Math.Sqrt(3) * current * (0.1 * 0.8 + 0.01 * 0.6) / 400 * 100, cable.CalculateVoltageDrop(main, impedance).ThreePhasedVoltageDrop, 6);
        }
    }
}
