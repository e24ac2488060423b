namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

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
    }
}
