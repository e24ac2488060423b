using System;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using Xunit;

namespace JaldeMex.Tests.GUIToolKit
{
    public class GUIToolKitEulaTests
    {
        private static LicenseAgreement License(string culture)
        {
            return new LicenseAgreement(new CultureInfo(culture), new NeutralObject<string>(culture + " license"), new FileInfo("eula_" + culture + ".htm"));
        }

        [Fact]
        public void Eula_KeepsOneLicensePerCulture()
        {
            Eula eula = new Eula(License("en-US"));
            eula.AddLicense(License("fr-FR"));
            eula.AddLicense(License("en-GB"));

            ArgumentException duplicate = Assert.Throws<ArgumentException>(() => eula.AddLicense(License("fr-FR")));

            Assert.StartsWith("A license already exists for this culture.", duplicate.Message);
            Assert.Equal(3, eula.Licenses.Count);
            Assert.Equal("fr-FR license", eula.Licenses[1].ToString());
        }

        [Fact]
        public void Eula_KeepsOneClausePerRegion_AndAnnouncesIt()
        {
            Eula eula = new Eula(License("en-US"));
            int added = 0;
            eula.SpecificClauseAdded += (s, e) => added++;

            eula.AddSpecificClause(new SpecificClause(new RegionInfo("DE"), new FileInfo("clause_de.htm")));
            ArgumentException duplicate = Assert.Throws<ArgumentException>(() =>
                eula.AddSpecificClause(new SpecificClause(new RegionInfo("DE"), new FileInfo("other.htm"))));

            Assert.StartsWith("A specific clause already exists for this region.", duplicate.Message);
            Assert.Single(eula.SpecificClauses);
            Assert.Equal(1, added);
        }
    }
}
