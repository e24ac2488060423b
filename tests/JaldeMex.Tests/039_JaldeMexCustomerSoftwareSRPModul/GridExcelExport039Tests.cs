namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The grid's Excel export writes its rows under the grid's column labels.</summary>
    [Collection("RegulationArea")]
    public class GridExcelExport039Tests
    {
        [Fact]
        public void TheNameColumnIsHeadedAsInTheGrid()
        {
            using (var project = new KernelNetworkScope())
            {
                ElectricalNetworkComponent load = ((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)).LoadItem;
                // A row as the grid's view builds it: its first cell is the component, shown by its name.
                var row = new GridPropertiesData(load, load.ElectricalComponent.Id);
                row.ComponentProperties[0].DataSource = load;
                // The component type's Xceed views are WPF: it is given its rows without them.
                var type = (GridComponentTypeData)RuntimeHelpers.GetUninitializedObject(typeof(GridComponentTypeData));
                type.ComponentType = load.ElectricalComponent.GetType();
                type.GridListEntries = new ObservableCollection<GridPropertiesData> { row };

                object[][] sheet = new ExcelExportDataProvider(new List<GridComponentTypeData> { type }, true).GetWorkBookData().Values.Single();

                Assert.Equal(new object[] { "Component name", load.Name.DisplayedValue }, new[] { sheet[0][0], sheet[1][0] });
            }
        }
    }
}
