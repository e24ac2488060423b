using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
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
        private readonly string area = ElectricalResourcesResources.Instance.RegulationAreaSetting;

        public Ecodial031ImportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
            ElectricalResourcesResources.Instance.RegulationAreaSetting = area;
        }

        [Fact]
        public void ImportedProjectHoldsABlockPerCircuitConnectedAsInTheFile()
        {
            ElectricalResourcesResources.Instance.RegulationAreaSetting = "EuropeCenelec";
            var controller = new KernelController();

            bool result;
            UseCaseImportEcodialXmlFile import = Ecodial031Samples.Import(controller, folder, Ecodial031Samples.Workshop(), out result);

            Assert.NotNull(import.ImportResult);
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            Assert.Equal("Workshop", network.Name.DisplayedValue);
            Assert.Equal("Normal operation", network.ExploitationModeDictionary.MainExploitationMode.Name.DisplayedValue);
            var blocks = network.FunctionalBlocks.Values.Cast<FunctionalBlock>().ToDictionary(b => b.Name.DisplayedValue);
            Assert.Equal(new[] { "Board", "Heater" }, blocks.Keys.OrderBy(n => n));
            Assert.Equal(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType, blocks["Heater"].BlockType);
            Assert.DoesNotContain(import.ImportResult.ResultMessages, m => m.Identifier == "EcodialXmlImport.Warning.Connection.UnsupportedConnection");
            Assert.Equal(1, blocks["Heater"].CalculateConnectedTerminalCount(TerminalType.Input));
            Assert.Equal(1, blocks["Board"].CalculateConnectedTerminalCount(TerminalType.Output));
        }
    }
}
