using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class TransformerChoiceTests
    {
        [Fact]
        public void ADemandAboveTheTransformerChoosesTheNextCataloguePower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                Assert.Equal(250000, transformer.Sr.Value);

                // Entered as the property grid does: 250 kW at cos phi 0.8 asks 451 A, above the
                // 250 kVA transformer's 352 A at 410 V; 350 kW asks 631 A.
                load.Pr.DisplayedValue = "250000";
                Assert.Equal(400000, transformer.Sr.Value);
                load.Pr.DisplayedValue = "350000";
                Assert.Equal(630000, transformer.Sr.Value);
            }
        }
    }
}
