using System;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using Xunit;

namespace JaldeMex.Tests.ModulesTools
{
    // It points the kernel resources' ReportTemplatesDirectory (a process-wide singleton) at a folder of its own.
    [Collection("RegulationArea")]
    public class ModulesToolsTests
    {
        [Fact]
        public void TranslatedReportTemplateIsFoundInItsCultureFolderWithTheXlsExtension()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.ReportTemplatesDirectory;
            string templates = Path.Combine(Path.GetTempPath(), "ModulesToolsTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(templates, "fr-FR"));
            File.WriteAllText(Path.Combine(templates, "fr-FR", "Report.xls"), "");
            try
            {
                resources.ReportTemplatesDirectory = templates;
                var culture = new CultureInfo("fr-FR");
                Assert.Equal(Path.Combine(templates, "fr-FR", "Report.xls"), ParameterFilesManager.GetLocalizedTranslatedResource("Report", culture).FullName);
                Assert.Equal("Report.xls", ParameterFilesManager.GetLocalizedTranslatedResource("Report.xls", culture).Name);
                Assert.Throws<FileNotFoundException>(() => ParameterFilesManager.GetLocalizedTranslatedResource("Report", new CultureInfo("de-DE")));
            }
            finally
            {
                resources.ReportTemplatesDirectory = previous;
                Directory.Delete(templates, true);
            }
        }
    }
}
