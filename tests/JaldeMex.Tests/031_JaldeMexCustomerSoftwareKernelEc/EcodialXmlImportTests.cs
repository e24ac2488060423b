using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.Ecodial34Compatibility031
{
    /// <summary>
    /// The XML import of the older version as the application runs it: the kernel's import use case
    /// driven with the loader of this part, on a file the test writes.
    /// </summary>
    [Collection("RegulationArea")]
    public class Ecodial031ImportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ecodial031_" + Guid.NewGuid().ToString("N"));

        public Ecodial031ImportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ImportedProjectHoldsABlockPerCircuitConnectedAsInTheFile()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();

                bool result;
                UseCaseImportEcodialXmlFile import = Ecodial031Samples.Import(controller, folder, Ecodial031Samples.Workshop(), out result);

                ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
                Assert.Equal("Workshop", network.Name.DisplayedValue);
                Assert.Equal("Normal operation", network.ExploitationModeDictionary.MainExploitationMode.Name.DisplayedValue);
                // The file's full neutral reaches the kernel through the area's mapping.
                Assert.Equal("Equal", network.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested.Value);
                var blocks = network.FunctionalBlocks.Values.Cast<FunctionalBlock>().ToDictionary(b => b.BlockType);
                Assert.Equal(2, blocks.Count);
                Assert.Equal("Board", blocks[FunctionalBlockTypeEnumeration.BusbarDistributionBlockType].Name.DisplayedValue);
                FunctionalBlock heater = blocks[FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType];
                Assert.Equal(new[] { "Circuit breaker L1", "C2", "L1" }, heater.SortedElectricalComponents().Select(c => c.Name.Value));
                // The circuit keeps the file's name, not the breaker added in front of it.
                Assert.Equal("Heater", heater.Name.DisplayedValue);
                // The breaker the file leaves out is added unprotected, as the grid's "No protection".
                Assert.Equal("None", heater.SortedElectricalComponents()[0].ElectricalComponent.ComponentChangeChoice.Value);
                Assert.DoesNotContain(import.ImportResult.ResultMessages, m => m.Identifier == "EcodialXmlImport.Warning.Connection.UnsupportedConnection");
                Assert.Equal(1, heater.CalculateConnectedTerminalCount(TerminalType.Input));
                Assert.Equal(1, blocks[FunctionalBlockTypeEnumeration.BusbarDistributionBlockType].CalculateConnectedTerminalCount(TerminalType.Output));
            }
        }
    }
}
