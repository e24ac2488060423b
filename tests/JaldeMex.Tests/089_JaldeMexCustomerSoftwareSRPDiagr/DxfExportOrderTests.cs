namespace JaldeMex.Tests.Diagram
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Export;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    [Collection("RegulationArea")]
    public class DxfExportOrderTests
    {
        /// <summary>
        /// The network's blocks exist when it is registered, its operating mode is set afterwards
        /// (the application's new-project order); the DXF is the one written when the mode is set first.
        /// </summary>
        [Fact]
        public void ANetworkRegisteredBeforeItsOperatingModeExportsTheSameDxf()
        {
            Assert.Equal(Export(true), Export(false));
        }

        private static string Export(bool modeFirst)
        {
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad();
                var diagram = new SingleLineDiagramData();
                Guid mode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                if (modeFirst)
                {
                    diagram.CurrentExploitationMode = mode;
                }
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = mode;
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
                try
                {
                    ExportDxf.ExportToDxf(diagram, path);
                    // Identifiers differ from one network to the other.
                    return Regex.Replace(File.ReadAllText(path), "[0-9a-f]{8}(-[0-9a-f]{4}){3}-[0-9a-f]{12}", "id");
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }
    }
}
