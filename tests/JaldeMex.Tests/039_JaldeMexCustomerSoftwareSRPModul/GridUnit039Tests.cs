namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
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
        /// <summary>The unit beside a cell, as the grid fills the cell from its property (its InitializeDataSource).</summary>
        private static string Unit(ElectricalProperty property)
        {
            var cell = new ElectricalPropertyData();
            typeof(ElectricalPropertyData).GetMethod("InitializeDataSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cell, new object[] { property });
            return cell.Unity;
        }

        [Fact]
        public void TheGridsEntriesShowTheUnitOfTheirValue()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;

                Assert.Equal("(W)", Unit(load.Pr));
                Assert.Equal("(VA)", Unit(blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent.Sr));
                Assert.Equal("(m)", Unit(blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length));
                Assert.True(string.IsNullOrEmpty(Unit(load.Polarity)));
            }
        }

        /// <summary>
        /// A transformer's values that the grid and the tree show among the results, read on the transformer itself (its
        /// impedance voltage, insulation voltage and no-load voltage), show their unit as the display results' do.
        /// </summary>
        [Fact]
        public void ATransformersResultRowsShowTheirUnit()
        {
            using (var project = new KernelNetworkScope())
            {
                var transformer = (PowerTransformer)project.SourceBusbarAndLoad()[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent;
                Assert.Equal(new[] { "(%)", "(V)", "(V)" }, new ElectricalProperty[] { transformer.Ukr, transformer.Uit0, transformer.VrOutputNoLoad }.Select(Unit));
            }
        }

        /// <summary>A column's cells of other kinds (a text, a number, a manual choice) sort as equal both ways, and the sort goes on.</summary>
        [Fact]
        public void TheGridsCellsOfOtherKindsCompareAsEqualBothWays()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (AbstractLoad)((LoadBlock)project.SourceBusbarAndLoad()[2]).LoadItem.ElectricalComponent;
                IComparable[] cells = new object[] { load.Polarity, load.Pr, new CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.BooleanDisplayResult() }
                    .Select(source => (IComparable)new ElectricalPropertyData { DataSource = source }).ToArray();
                Assert.All(cells, cell => Assert.All(cells.Where(other => other != cell), other => Assert.Equal(0, cell.CompareTo(other))));
            }
        }
    }
}
