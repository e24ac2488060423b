namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
    using JaldeMex.SRP.ExcelWrapper;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The parameter files that the electrical network screen's presenters read when they are made (the palette's
    /// favourites, the grid's and the tree's property lists) and the grid's Excel export (its cells and its template), read by their own readers
    /// from the area's HMI resources beside the binaries.
    /// </summary>
    [Collection("RegulationArea")]
    public class ScreenParameterFiles039Tests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>The kernel type a file names: a component, the switchboard or a display result.</summary>
        private static Type KernelType(string name)
        {
            return new[] { typeof(Cable), typeof(CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink), typeof(NetLVSwitchboard), typeof(BusbarDisplayResult) }
                .Select(sibling => sibling.Assembly.GetType(sibling.Namespace + "." + name)).First(type => type != null);
        }

        [Fact]
        public void TheScreensFindTheirFiles_AndEachNamesWhatTheScreenShows()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var favourites = (List<string>)typeof(SE_WPF_ModuleSchematicPresenter).GetMethod("LoadXMLForFavoris", Private).Invoke(null, null);
                Assert.NotEmpty(favourites);
                // A palette circuit is named after its circuit type; the kernel builds it when a block type has that name.
                FunctionalBlockTypeEnumeration blockType;
                Assert.All(favourites, name => Assert.True(Enum.IsDefined(typeof(PaletteElementCircuitTypeEnumeration), name + "BlockType") && Enum.TryParse(name + "BlockType", out blockType), name));

                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    var components = ((XElement)presenter.GetMethod("ReadDescriptionFile", Private).Invoke(null, null)).Elements("Component").ToList();
                    Assert.Contains(components, component => component.Attribute("name").Value == "CircuitBreaker");
                    foreach (XElement property in components.SelectMany(component => component.Elements("Property")))
                    {
                        // A result shown from the display result is a property of the component's display result.
                        string owner = property.Parent.Attribute("name").Value + ((string)property.Attribute("source") == "DisplaySolution" ? "DisplayResult" : string.Empty);
                        Assert.True(ElectricalProperty.GetMostSpecificProperty(KernelType(owner), property.Attribute("name").Value) != null, owner + "." + property.Attribute("name").Value);
                    }
                }

                // The export writes each field the grid fills (its project, company and author) at its cell.
                var export = new ExcelExportServiceProvider(ParameterFilesManager.GetLocalizedHMIFile("ProjectInformation.xml").FullName, null);
                var fields = (Dictionary<string, Dictionary<int, int>>)typeof(ExcelExportServiceProvider).GetMethod("GetPropertyToIndexMapper", Private).Invoke(export, null);
                // Its workbook template (the project sheet, then the sheet copied for each component type) stands in each offered language.
                Assert.All(new[] { "en-US", "fr-CA" }, culture => ParameterFilesManager.GetLocalizedTranslatedResource("Export_Template.xls", new System.Globalization.CultureInfo(culture)));
                Assert.Equal(new[] { "aMobile", "aName", "aPhonenumber", "cCity", "cName", "cPhonenumber", "cStreet", "cWebsite", "cZipcode", "pCustomerName", "pName", "pPlace", "pRevision" }, fields.Keys.OrderBy(key => key, StringComparer.Ordinal));
            }
        }
    }
}
