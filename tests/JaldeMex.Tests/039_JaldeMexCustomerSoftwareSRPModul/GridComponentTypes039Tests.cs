namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.KernelController063;
    using Xunit;
    using static System.Runtime.CompilerServices.RuntimeHelpers;

    /// <summary>The grid's component types, one tab for each type of the network's components, named and filled as the grid reads them.</summary>
    [Collection("RegulationArea")]
    public class GridComponentTypes039Tests
    {
        [Fact]
        public void EachComponentTypeOfThePaletteBlocksHasItsTabLabelAndItsEntries()
        {
            // The grid's tab shows "Grid_Net" and the type's short name from its view's resources (its presenter's GetLabelFromType).
            var resources = new ResourceManager("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Resources.SE_WPF_ModuleFBGridViewResource", typeof(SE_WPF_ModuleFBGridPresenter).Assembly);
            using (var project = new KernelNetworkScope())
            {
                foreach (string name in Enum.GetNames(typeof(PaletteElementCircuitTypeEnumeration)))
                {
                    if (Enum.TryParse(name, out FunctionalBlockTypeEnumeration type))
                    {
                        project.Add(type);
                    }
                }

                var types = project.Network.ElectricalComponents.Values.Select(component => component.ElectricalComponent.GetType().Name).Append(typeof(NetLVSwitchboard).Name).Distinct().ToList();
                Assert.All(types, type => Assert.NotNull(resources.GetString("Grid_Net" + type)));
                // and its rows from the grid's property list, by the same short name (a drive's and a capacitor's tab had none).
                var listed = ((XElement)typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("ReadDescriptionFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null))
                    .Elements("Component").Select(component => component.Attribute("name").Value);
                Assert.Empty(types.Except(listed));
            }
        }

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void TheTabShownAfterItsTypesLastRowIsDeletedShowsTheRowsAddedToIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock circuit = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                var grid = Grid(project.Network, out var tabs, circuit);

                // The load's tab chosen, its only load deleted: the breaker's tab is shown, and a breaker added is shown in it.
                grid.DoSelectTypeCommandDelegate(typeof(PassiveLoad));
                typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("RemoveDataGridElement", Private).Invoke(grid, new object[] { Component<PassiveLoad>(circuit).ElectricalComponent.Id, typeof(PassiveLoad) });
                Assert.Same(tabs["CircuitBreaker"], grid.CurrentComponentTypeData);
                typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("AddComponent", Private).Invoke(grid, new object[] { Component<CircuitBreaker>(project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)), -1 });
                Assert.Equal(2, tabs["CircuitBreaker"].GridListEntries.Count);
                Assert.True(tabs["CircuitBreaker"].IsSelectedType);
            }
        }

        [Fact]
        public void ALoadLinkedWhileItsTabIsShownKeepsTheTabAndItsRow()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), circuit = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                var grid = Grid(project.Network, out var tabs, circuit);
                grid.DoSelectTypeCommandDelegate(typeof(PassiveLoad));

                // The link rebuilds the load's row in its place (038 publishes ConnectionChangedEvent); it showed the breaker's tab, the first with rows, once the row was out.
                Assert.True(project.Connect(busbar, circuit));
                grid.ConnectionChangedEventHandler(new ConnectionChangedEventArgs(busbar, circuit));
                Assert.Same(tabs["PassiveLoad"], grid.CurrentComponentTypeData);
                Assert.True(tabs["PassiveLoad"].IsSelectedType);
                Assert.False(tabs["CircuitBreaker"].IsSelectedType);
                Assert.Single(tabs["PassiveLoad"].GridListEntries);
            }
        }

        internal static ElectricalNetworkComponent Component<T>(FunctionalBlock block) => block.ElectricalComponents.Values.Single(c => c.ElectricalComponent is T);

        /// <summary>The grid with its breaker and load tabs (in the order of its type list), built field by field (their collection views are WPF), showing the entries, listing the circuit.</summary>
        internal static SE_WPF_ModuleFBGridPresenter Grid(ElectricalNetwork network, out Dictionary<string, GridComponentTypeData> tabs, FunctionalBlock circuit)
        {
            var grid = (SE_WPF_ModuleFBGridPresenter)GetUninitializedObject(typeof(SE_WPF_ModuleFBGridPresenter));
            Type type = typeof(SE_WPF_ModuleFBGridPresenter);
            tabs = new Dictionary<string, GridComponentTypeData>();
            type.GetField("componentTypeDictionnary", Private).SetValue(grid, tabs);
            type.GetField("componentTypeListData", Private).SetValue(grid, new ObservableCollection<GridComponentTypeData>());
            type.GetField("xElement", Private).SetValue(grid, type.GetMethod("ReadDescriptionFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            type.GetField("mainExploitationModeId", Private).SetValue(grid, network.ExploitationModeDictionary.Keys.Single());
            foreach (Type componentType in new[] { typeof(CircuitBreaker), typeof(PassiveLoad) })
            {
                var tab = (GridComponentTypeData)GetUninitializedObject(typeof(GridComponentTypeData));
                typeof(GridComponentTypeData).GetField("gridListEntries", Private).SetValue(tab, new ObservableCollection<GridPropertiesData>());
                typeof(GridComponentTypeData).GetField("gridListResults", Private).SetValue(tab, new ObservableCollection<GridPropertiesData>());
                tab.ComponentType = componentType;
                tabs.Add(componentType.Name, tab);
                grid.ComponentTypeListData.Add(tab);
            }
            grid.DoShowEntries = true;
            type.GetMethod("AddComponent", Private).Invoke(grid, new object[] { Component<CircuitBreaker>(circuit), -1 });
            type.GetMethod("AddComponent", Private).Invoke(grid, new object[] { Component<PassiveLoad>(circuit), -1 });
            return grid;
        }
    }
}
