namespace JaldeMex.Tests.ElectricalEquipment
{
    using System.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An LV/LV transformer chosen as an autotransformer (071's `AutoTransformer`) shares its secondary's earthing.</summary>
    [Collection("RegulationArea")]
    public class LvLvAutotransformerTests
    {
        [Fact]
        public void AnAutotransformersPrimaryTakesItsSecondarysEarthing()
        {
            using (var project = new KernelNetworkScope())
            {
                var block = (LVTransformerBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType);
                var transformer = (LVLVPowerTransformer)block.TransformerItem.ElectricalComponent;
                transformer.Type.DisplayedValue = (string)((IDictionary)transformer.Type.GetValueList())["AutoTransformer"];

                transformer.SystemEarthingArrangement.DisplayedValue = (string)((IDictionary)transformer.SystemEarthingArrangement.GetValueList())["TT"];
                Assert.Equal("TT", transformer.PrimarySystemEarthingArrangement.Value);
            }
        }
    }
}
