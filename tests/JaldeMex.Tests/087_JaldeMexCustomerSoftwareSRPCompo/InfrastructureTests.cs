using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SecurityAuditor;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using Xunit;

namespace JaldeMex.Tests.Infrastructure
{
    public class InfrastructureTestSettings : IEcodialSettings
    {
        public string Country { get; set; }
    }

    public class InfrastructureTestUserSettings : UserSettingsResources<InfrastructureTestSettings>
    {
        public InfrastructureTestUserSettings(string fileName)
            : base(fileName)
        {
        }

        public InfrastructureTestSettings Values
        {
            get { return Settings; }
        }
    }

    public class InfrastructureTests
    {
        [Fact]
        public void UserSettingsAreSavedAndReadBackAndADamagedFileFallsBackToDefaults()
        {
            string fileName = "InfrastructureTests." + Guid.NewGuid().ToString("N") + ".xml";
            var settings = new InfrastructureTestUserSettings(fileName);
            string path = Path.Combine(UserSettingsResources<IEcodialSettings>.ApplicationConfigurationPath, fileName);
            try
            {
                settings.Values.Country = "FR";
                settings.Save();
                Assert.Equal("FR", new InfrastructureTestUserSettings(fileName).Values.Country);

                File.WriteAllText(path, "<not settings");
                Assert.Null(new InfrastructureTestUserSettings(fileName).Values.Country);
                Assert.False(File.Exists(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HelpFileIsSecuredOnlyWhenItStartsWithItsCountrysSignature()
        {
            var checker = SecurityGateway.Instance.ReverseShellSecurityCheck.PDFSecurityChecker;
            string path = Path.GetTempFileName();
            try
            {
                byte[] signature = "25 50 44 46 2D 31 2E 35 0D 25 E2 E3 CF D3 0D 0A 36".Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray();
                File.WriteAllBytes(path, signature.Concat(new byte[] { 1, 2, 3 }).ToArray());
                Assert.True(checker.IsHelpFileSecured("fr-FR", path));

                signature[3] = 0;
                File.WriteAllBytes(path, signature);
                Assert.False(checker.IsHelpFileSecured("fr-FR", path));
                Assert.False(checker.IsHelpFileSecured("xx-XX", path));

                File.WriteAllText(path, "%PDF-1.4\n1 0 obj\n<< /Type /Catalog >>\nendobj\n");
                Assert.False(checker.IsHelpFileSecured("fr-FR", path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TextEncryptedWithTheApplicationKeyDecryptsBack()
        {
            var cryptography = SecurityGateway.Instance.CryptographyManager;
            string cipher = cryptography.Encrypt("licence owner");
            Assert.NotEqual("licence owner", cipher);
            Assert.Equal("licence owner", cryptography.Decrypt(cipher));
        }
    }
}
