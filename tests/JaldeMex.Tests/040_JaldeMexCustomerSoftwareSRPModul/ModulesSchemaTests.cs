using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;
using IecMethodOfInstallation = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;

namespace JaldeMex.Tests.ModulesSchema
{
    [Collection("RegulationArea")]
    public class ModulesSchemaTests
    {
        [Fact]
        public void MethodOfInstallationIsMappedToTheDrawingOfItsRow()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var cable = ElectricalComponentFactory.Instance.CreateCable();
                var moi = cable.MethodOfInstallation;
                var parser = new MoiKeyParser(moi);
                Assert.Equal("MultiCore", parser.GetKey(MoiKeyParser.MoiKeyParser_CableKey));
                Assert.Equal("PerforatedTray", parser.GetKey(MoiKeyParser.MoiKeyParser_ConduitKey));

                // Single-core cables are laid in trefoil: the IEC rows also compare that arrangement.
                cable.LiveConductorType.Value = "Single_core";
                Assert.Equal("in_trefoil", ((IecMethodOfInstallation)moi).ConductorArrangementTrefoilOrFlat.Value);
                Assert.Equal("SingleCoreTrefoil", new MoiKeyParser(moi).GetKey(MoiKeyParser.MoiKeyParser_CableKey));

                // A count matches a row's "min..max" bounds, both included; past them no drawing is found.
                moi.AdditionalTouchingCircuitsNumberOf.Value = 8;
                Assert.Equal("SingleCoreTrefoil", new MoiKeyParser(moi).RowValue.Element(MoiKeyParser.MoiKeyParser_CableKey).Value);
                moi.AdditionalTouchingCircuitsNumberOf.Value = 9;
                Assert.Throws<MoiKeyParserException>(() => new MoiKeyParser(moi));
            }
        }
    }
}
