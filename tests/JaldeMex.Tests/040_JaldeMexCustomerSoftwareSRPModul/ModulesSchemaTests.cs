using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools;
using Xunit;

namespace JaldeMex.Tests.ModulesSchema
{
    [Collection("RegulationArea")]
    public class ModulesSchemaTests
    {
        private static XElement Row(string drawing, params ElectricalProperty[] properties)
        {
            return new XElement("Row",
                properties.Select(p => new XElement(p.Key.Split('.').Last(), p.IsApplicable ? p.ReadValue().ToString() : "NA")),
                new XElement(MoiKeyParser.MoiKeyParser_CableKey, drawing));
        }

        [Fact]
        public void MethodOfInstallationIsMappedToTheDrawingOfItsRow()
        {
            var cable = ElectricalComponentFactory.Instance.CreateCable();
            var moi = cable.MethodOfInstallation;
            string mappingFile = RegulationAreaManager.GetLocalizedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, MoiKeyParser.MappingFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(mappingFile));
            try
            {
                var other = Row("OtherDrawing", cable.LiveConductorType, moi.InstallationSystem, moi.SubInstallationSystem, moi.ArrangementTouchingCircuit, moi.AdditionalTouchingCircuitsNumberOf);
                other.Add(new XElement(moi.Situation.Key.Split('.').Last(), "NoSuchSituation"));
                var own = Row("CableInAir", cable.LiveConductorType, moi.Situation, moi.InstallationSystem, moi.SubInstallationSystem, moi.ArrangementTouchingCircuit, moi.AdditionalTouchingCircuitsNumberOf);
                new XDocument(new XElement("Rows", other, own)).Save(mappingFile);

                var parser = new MoiKeyParser(moi);
                Assert.Equal("CableInAir", parser.GetKey(MoiKeyParser.MoiKeyParser_CableKey));

                new XDocument(new XElement("Rows", other)).Save(mappingFile);
                Assert.Throws<MoiKeyParserException>(() => new MoiKeyParser(moi));
            }
            finally
            {
                File.Delete(mappingFile);
            }
        }
    }
}
