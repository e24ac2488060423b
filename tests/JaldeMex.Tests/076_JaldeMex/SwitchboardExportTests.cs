namespace JaldeMex.Tests.ExportRapsodie
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.ExportRapsodie;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The switchboard export of a small sized network, as the application's export command runs it
    /// once the user has picked the switchboards and a folder: a source, a busbar in its switchboard
    /// and a breaker-cable-load feeder. The calculation stops at the breakers' curve geometry (WPF's),
    /// so the breakers are chosen by hand from the catalogue, as the property grid's manual choice does.
    /// </summary>
    [Collection("RegulationArea")]
    public class SwitchboardExportTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "switchboard_" + Guid.NewGuid().ToString("N"));

        public SwitchboardExportTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
            this.scope.Dispose();
        }

        /// <summary>Opens the exporter's RCD preference to the test.</summary>
        private sealed class RcdExporter : ExporterRapsodie
        {
            public bool ExportedWithTheDevice(string implementation)
            {
                return this.CheckForRCDPreference(implementation, "AddOnRcd63");
            }
        }

        [Fact]
        public void TheAreasRcdPreferenceExportsAnIntegratedRcdWithItsDeviceAndASeparateOneApart()
        {
            var exporter = new RcdExporter();

            Assert.True(exporter.ExportedWithTheDevice("Integrated"));
            Assert.False(exporter.ExportedWithTheDevice("Separate"));
        }

        [Fact]
        public void ExportElements_WritesTheSwitchboardsBreakersWithTheirProductCodes()
        {
            var controller = new KernelController();
            FunctionalBlock[] blocks = KernelController063.KernelControllerExportTests.BuildFeederNetwork(controller);
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            // A second load behind the busbar: the source's breaker still stands for one device.
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
            LoadBlock second = network.FunctionalBlocks.Values.OfType<LoadBlock>().Single(b => b != blocks[2]);
            Assert.True(((UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents))
                .LaunchUseCase(blocks[1], TerminalType.Output, second, TerminalType.Input));
            ((AbstractLoad)second.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
            Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            var create = (UseCaseCreateManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            var set = (UseCaseSetManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            foreach (NetCircuitBreaker breaker in network.ElectricalComponents.Values.OfType<NetCircuitBreaker>().ToList())
            {
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                Assert.True(set.LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));
            }
            var exporter = new ExporterRapsodie();
            NetLVSwitchboard switchboard = exporter.ListElements(controller.CurrentProject).Single();

            exporter.ExportElements(exporter.ListElements(controller.CurrentProject), this.folder);

            string[] lines = File.ReadAllLines(Path.Combine(this.folder, switchboard.Name + exporter.RapsodieExt));
            Assert.Equal("0\tG\tEcodial\t3.00", lines[1]);
            // One block per breaker of the switchboard (the source's and the two feeders'), each with the
            // product code the catalogue gives its breaker and trip unit.
            var breakers = switchboard.EnclosedComponentDictionary.Values.OfType<NetCircuitBreaker>().ToList();
            Assert.Equal(3, breakers.Count);
            Assert.Equal(breakers.Count, lines.Count(l => l.EndsWith("\tTYPE\tECD_DISJONCTEUR", StringComparison.Ordinal)));
            var codes = lines.Where(l => l.Contains("\tGST_ENTR\t")).Select(l => l.Split('\t')[3]).ToList();
            Assert.Equal(breakers.Count, codes.Count);
            Assert.All(codes, code => Assert.StartsWith("GE", code));
        }

        [Fact]
        public void ExportElements_WritesAMotorStartersThermalRelayWithItsSettingAndTripClass()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                // Fuses have no curve step: the calculation sizes the 90 kW motor's starter, whose relay is class 10.
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var exporter = new ExporterRapsodie();
                NetLVSwitchboard switchboard = exporter.ListElements(project.Controller.CurrentProject).Single();

                exporter.ExportElements(new List<NetLVSwitchboard> { switchboard }, this.folder);

                string[][] lines = File.ReadAllLines(Path.Combine(this.folder, switchboard.Name + exporter.RapsodieExt)).Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
                string relay = lines.Single(l => l[3] == "ECD_RELAIS")[0];
                Func<string, string> value = key => lines.Single(l => l[0] == relay && l[2] == key)[3];
                // The relay is set to the motor's 160 A; class 10 is written as 5 (it read -1: the start class was read under other names).
                Assert.Equal(new[] { "ThR180", "160", "5" }, new[] { value("NF"), value("CDE_REGTH"), value("CDE_DEMAR") });
            }
        }

        [Fact]
        public void ExportElements_WritesAMotorsBreakerAsAMotorCircuitBreaker()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                FunctionalBlock load = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor) && project.Connect(busbar, load));
                var exporter = new ExporterRapsodie();
                NetLVSwitchboard switchboard = exporter.ListElements(project.Controller.CurrentProject).Single();

                exporter.ExportElements(new List<NetLVSwitchboard> { switchboard }, this.folder);

                // Each breaker's type, by the circuit it protects (the motor's was written a plain breaker:
                // 076 read motor feeders under another version's block types, which no block carries).
                string[][] lines = File.ReadAllLines(Path.Combine(this.folder, switchboard.Name + exporter.RapsodieExt)).Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
                Func<FunctionalBlock, string> type = block => lines.Single(l => l[2] == "TYPE" && l[0] == lines.First(n => n[2] == "LOCAL" && n[3] == block.Name.DisplayedValue)[0])[3];
                Assert.Equal(new[] { "ECD_DISJMOTEUR", "ECD_DISJONCTEUR" }, new[] { type(motor), type(load) });
            }
        }

        [Fact]
        public void ExportElements_WritesABuswayFeedingABusbarInItsOwnCircuit()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(blocks[2], busbar));
                var exporter = new ExporterRapsodie();
                List<NetLVSwitchboard> switchboards = exporter.ListElements(project.Controller.CurrentProject);

                exporter.ExportElements(switchboards, this.folder);

                var lines = switchboards.SelectMany(board => File.ReadAllLines(Path.Combine(this.folder, board.Name + exporter.RapsodieExt))).Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
                // The busway feeding the second busbar is written in its own circuit (it was written in the busbar's,
                // "Distribution 4", while the line's null checks read the busway's block).
                string[] busways = lines.Where(l => l[3] == "ECD_CEP").Select(l => l[0]).ToArray();
                Assert.Equal(new[] { blocks[2].Name.DisplayedValue }, lines.Where(l => busways.Contains(l[0]) && l[2] == "LOCAL").Select(l => l[3]).Distinct());
            }
        }

        [Fact]
        public void ExportElements_WritesTheProductCodeOfAMotorsMagneticOnlyBreaker()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                // The calculation stops at the breakers' curve geometry (WPF's), after their search; the
                // results found are then handed on as its next step does.
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                calculation.GetType().GetMethod("UpdateNewSizing", flags).Invoke(calculation, new[] { calculation.GetType().GetField("newElectricalNetworkSolutionProperty", flags).GetValue(calculation) });
                var exporter = new ExporterRapsodie();
                NetLVSwitchboard switchboard = exporter.ListElements(project.Controller.CurrentProject).Single();

                exporter.ExportElements(new List<NetLVSwitchboard> { switchboard }, this.folder);

                // The catalogue's product link for the motor breakers' magnetic-only trip units (the catalogue's
                // breakers and motor starters name it; it lacked the row, so the code was written "Missing").
                string[][] lines = File.ReadAllLines(Path.Combine(this.folder, switchboard.Name + exporter.RapsodieExt)).Select(l => l.TrimEnd('\r').Split('\t')).ToArray();
                string id = lines.Single(l => l[2] == "TYPE" && l[3] == "ECD_DISJMOTEUR")[0];
                Assert.Equal("GEMiniB63MA63", lines.Single(l => l[0] == id && l[2] == "GST_ENTR")[3]);
            }
        }
    }
}
