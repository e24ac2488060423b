namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The grid names beside each entry's label the unit its value is typed in, and none for a text.</summary>
    [Collection("RegulationArea")]
    public class GridUnit039Tests
    {
        [Fact]
        public void TheGridsEntriesShowTheUnitOfTheirValue()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                // As the grid fills a cell from its component's property (its InitializeDataSource).
                System.Func<ElectricalProperty, string> unit = property =>
                {
                    var cell = new ElectricalPropertyData();
                    typeof(ElectricalPropertyData).GetMethod("InitializeDataSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cell, new object[] { property });
                    return cell.Unity;
                };

                Assert.Equal("(W)", unit(load.Pr));
                Assert.Equal("(VA)", unit(blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent.Sr));
                Assert.Equal("(m)", unit(blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length));
                Assert.True(string.IsNullOrEmpty(unit(load.Polarity)));
            }
        }
    }
}
