using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools;
using JaldeMex.Tests.ElectricalDataApi;
using JaldeMex.Tests.KernelController063;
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

        /// <summary>
        /// The grid's method-of-installation cell of a direct link makes its drawing too: the kernel reads its live conductor
        /// type, not applicable, as NA (071's allowed methods), and the drawing file had no such row, so the parser threw.
        /// </summary>
        [Fact]
        public void ADirectLinksMethodOfInstallation_IsMappedToADrawingRow()
        {
            using (var project = new KernelNetworkScope())
            {
                project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType).ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Direct link";
                NetCable link = project.Network.FunctionalBlocks.Values.Single().ElectricalComponents.Values.OfType<NetCable>().Single();
                Assert.True(link.IsDirectLink);

                var moi = (CableMethodOfInstallation)ElectricalPropertyTools.GetPropertyFromName(link, new ElectricalPropertyData("MethodOfInstallation", "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                Assert.Equal("PerforatedTray", new MoiKeyParser(moi).GetKey(MoiKeyParser.MoiKeyParser_ConduitKey));
            }
        }
    }
}
