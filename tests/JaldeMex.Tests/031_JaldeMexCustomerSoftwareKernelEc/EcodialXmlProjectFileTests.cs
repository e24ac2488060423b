using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.Ecodial34Compatibility031
{
    /// <summary>
    /// A file of the older version, a busbar feeding two cable circuits with a maximum cable
    /// cross-section of 240 mm², imported as the converter program does it: the kernel's project is
    /// written beside it.
    /// </summary>
    [Collection("RegulationArea")]
    public class EcodialXmlProjectFileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ecodial031_" + Guid.NewGuid().ToString("N"));

        public EcodialXmlProjectFileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TwoCableCircuitsImportAndTheProjectFileIsWritten()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();
                string xml = Ecodial031Samples.Workshop(Ecodial031Samples.Cable("C3", "4_Oven") + Ecodial031Samples.Load("L2", "4_Oven"),
                    "<Connection IdComponent1=\"B1\" IdComponent2=\"C3\" PinType1=\"S\" PinType2=\"E\" /><Connection IdComponent1=\"C3\" IdComponent2=\"L2\" PinType1=\"S\" PinType2=\"E\" />");
                string path = Path.Combine(folder, "workshop.xml"), project = Path.Combine(folder, "workshop.eac");
                File.WriteAllText(path, xml);
                var import = (UseCaseImportEcodialXmlFile)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile);

                Assert.True(import.LaunchUseCase(path, project, true, new EcodialXmlLoader(), "EuropeCenelec"));

                Assert.True(new FileInfo(project).Length > 0);
                // 240 mm² is one of the network's maximum cross-sections, held in m².
                Assert.Equal(240e-6, controller.CurrentProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.CablesMaxCsaRequested.Value, 12);
                Assert.DoesNotContain(import.ImportResult.ResultMessages, m => m.Criticity == MessageCriticity.Error);
                // The file's values that the kernel does not take are reported against the property's name.
                var notApplicable = import.ImportResult.ResultMessages.Where(m => m.Identifier == "EcodialXmlImport.Warning.PropertyValueNotApplicable").ToList();
                Assert.NotEmpty(notApplicable);
                Assert.All(notApplicable, m => Assert.False(m.Text.EndsWith(" to .", StringComparison.Ordinal), m.Text));
            }
        }
    }
}
