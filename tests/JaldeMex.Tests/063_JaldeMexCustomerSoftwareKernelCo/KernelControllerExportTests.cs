using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;
using NeutralProject = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalProject;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// The neutral file exported through the use case, as the application's export command does
    /// it, from a small network: a source, a busbar and a breaker-cable-load feeder. The export
    /// reads the calculation controller that a calculation run creates, and every breaker's
    /// solution; as the network's calculation does not size the breakers yet, they are chosen
    /// manually from the catalogue, as the property grid's manual choice does it.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerExportTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();
        private readonly string path = Path.Combine(Path.GetTempPath(), "kcexport_" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(this.path);
            this.scope.Dispose();
        }

        internal static FunctionalBlock[] BuildFeederNetwork(KernelController controller)
        {
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            FunctionalBlock[] blocks = new[]
            {
                FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType,
                FunctionalBlockTypeEnumeration.BusbarDistributionBlockType,
                FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType,
            }.Select(type =>
            {
                var before = network.FunctionalBlocks.Keys.ToList();
                Assert.True(add.LaunchUseCase(type), type.ToString());
                return network.FunctionalBlocks.Values.Single(b => !before.Contains(b.Id));
            }).ToArray();
            var connect = (UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(blocks[0], TerminalType.Output, blocks[1], TerminalType.Input));
            Assert.True(connect.LaunchUseCase(blocks[1], TerminalType.Output, blocks[2], TerminalType.Input));
            return blocks;
        }

        [Fact]
        public void ExportNeutralFile_WritesAValidFileHoldingTheNetworksComponents()
        {
            var controller = new KernelController();
            // A 20 kW load, entered as the property grid does.
            var load = (LoadBlock)BuildFeederNetwork(controller)[2];
            ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            // The calculation sizes every component and stops at the breakers' curve geometry (WPF's).
            Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            var create = (UseCaseCreateManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            var set = (UseCaseSetManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            foreach (NetCircuitBreaker breaker in network.ElectricalComponents.Values.OfType<NetCircuitBreaker>().ToList())
            {
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                Assert.True(set.LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));
            }
            var export = (UseCaseExportNeutralFile)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile);

            Assert.True(export.LaunchUseCase(this.path, new NeutralProject()));

            Assert.True(File.Exists(this.path));
            var validator = new XmlValidator();
            Assert.True(validator.Validate(this.path), string.Join("; ", validator.Errors));
            // One exported component per network component (each a count of one), under its name.
            XNamespace ns = "http://www.jaldemex.com/electrical-distribution/exchange-format";
            var exported = XDocument.Load(this.path).Descendants(ns + "Component").Select(c => (string)c.Element(ns + "FunctionalName"));
            Assert.Equal(network.ElectricalComponents.Values.Select(c => c.Name.Value).OrderBy(n => n), exported.OrderBy(n => n));
            // A terminal carries its polarity and earthing: the load's three phases and neutral, TN-S (it read Ph+N, IT).
            XElement terminal = XDocument.Load(this.path).Descendants(ns + "Component").Single(c => (string)c.Element(ns + "FunctionalName") == load.LoadItem.Name.Value).Descendants(ns + "Terminal").Single();
            Assert.Equal(new[] { "3Ph+N", "TN-S" }, new[] { (string)terminal.Attribute("Polarity"), (string)terminal.Attribute("SystemEarthingManagement") });
            // The busbar's Ks, which no one typed, is the neutral 1 that each operating mode's Ks starts from (it read 0).
            Assert.Equal(new[] { "1" }, XDocument.Load(this.path).Descendants().Where(e => e.Name.LocalName == "Ks").Select(ks => ks.Value));
        }

        /// <summary>
        /// A capacitor bank is written with the power factor and the nature of its chosen bank (its sizing keeps them in the bank's
        /// solution; the component the export reads stayed 0 and empty): 200 kW at 0.8 with the catalogue's 100 kvar bank.
        /// </summary>
        [Fact]
        public void ExportNeutralFile_WritesACapacitorBanksPowerFactorAfterCompensationAndNature()
        {
            var controller = new KernelController();
            FunctionalBlock[] blocks = BuildFeederNetwork(controller);
            ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType));
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            CapacitorBlock bank = network.FunctionalBlocks.Values.OfType<CapacitorBlock>().Single();
            Assert.True(((UseCaseElectricalNetworkConnectComponents)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents)).LaunchUseCase(blocks[1], TerminalType.Output, bank, TerminalType.Input));
            Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            var create = (UseCaseCreateManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            var set = (UseCaseSetManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            foreach (NetCircuitBreaker breaker in network.ElectricalComponents.Values.OfType<NetCircuitBreaker>().ToList())
            {
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                Assert.True(set.LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));
            }

            Assert.True(((UseCaseExportNeutralFile)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(this.path, new NeutralProject()));

            var solution = (CapacitorSolution)bank.CapacitorItem.SizingResult.CurrentSolution;
            Assert.Equal(100000, solution.ReactivePowerInstalled);
            XElement capacitor = XDocument.Load(this.path).Descendants().Single(e => e.Name.LocalName == "CapacitorComponent");
            string written = capacitor.DescendantsAndSelf().SelectMany(e => e.Attributes().Where(x => x.Name.LocalName == "CosPhiAfterCompensation").Select(x => x.Value)
                .Concat(e.Name.LocalName == "CosPhiAfterCompensation" ? new[] { e.Value } : new string[0])).Single();
            Assert.Equal(solution.FinalCosPhi, double.Parse(written, System.Globalization.CultureInfo.InvariantCulture), 6);
            Assert.Equal("Automatic", capacitor.DescendantsAndSelf().SelectMany(e => e.Attributes().Where(x => x.Name.LocalName == "CapacitorNature").Select(x => x.Value)
                .Concat(e.Name.LocalName == "CapacitorNature" ? new[] { e.Value } : new string[0])).Single());
            // With the active power it compensates and the reactive power the bank leaves, 150 - 100 kvar (both were written 0).
            Func<string, double> number = name => double.Parse(capacitor.Descendants().Single(e => e.Name.LocalName == name).Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(new[] { 200000.0, 50000.0 }, new[] { number("DownstreamActivePowerToCompensate"), Math.Round(number("ReactivePowerAfterCompensation"), 6) });
        }
    }
}
