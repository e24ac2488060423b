using System.IO;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using Xunit;

namespace JaldeMex.Tests.CSEnvironment
{
    public class HeaderHelpTests
    {
        /// <summary>
        /// The header's help (and F1) opens the manual its presenter names in HelpFilesDirectory\&lt;UI culture&gt;\
        /// (034's presenter); the application offers en-US and fr-CA (047's AvailableLanguages).
        /// </summary>
        [Fact]
        public void TheHelpCommand_FindsItsManualInEachLanguageOffered()
        {
            foreach (string language in new[] { "en-US", "fr-CA" })
            {
                string manual = Path.Combine(ElectricalResourcesResources.Instance.HelpFilesDirectory + language, "EcodialAdvanceCalculation_Help.pdf");
                Assert.True(File.Exists(manual), manual);
                Assert.StartsWith("%PDF-", File.ReadAllText(manual));
            }
        }
    }
}
