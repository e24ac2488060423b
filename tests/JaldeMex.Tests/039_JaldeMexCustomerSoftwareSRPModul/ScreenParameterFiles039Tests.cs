namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
    using JaldeMex.SRP.ExcelWrapper;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.KernelController063;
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

        private static readonly string[] ReaderCells = { "ManualChoiceHyperlink", "MotorStarterWizard" };

        /// <summary>The kernel type a file names: a component, the switchboard or a display result.</summary>
        private static Type KernelType(string name)
        {
            return new[] { typeof(Cable), typeof(CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink), typeof(NetLVSwitchboard), typeof(BusbarDisplayResult), typeof(ContactorDisplayResult) }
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
                    // The cells the grid's reader makes itself (a manual choice's and a motor starter's link) name no property.
                    foreach (XElement property in components.SelectMany(component => component.Elements("Property")).Where(p => !ReaderCells.Contains(p.Attribute("name").Value)))
                    {
                        // A result shown from a display result (the component's, its contactor's or thermal relay's; every busway's is a BtsDisplayResult) is a property of that display result.
                        string source = (string)property.Attribute("source");
                        string type = property.Parent.Attribute("name").Value;
                        string owner = source == "DisplaySolution" ? (type.EndsWith("Load") || type == "Lighting" || type == "Socket" ? "Load" : type.StartsWith("Bts", StringComparison.Ordinal) ? "Bts" : type) + "DisplayResult"
                            : source != null && source.EndsWith("DisplaySolution") ? source.Replace("DisplaySolution", "DisplayResult") : source == "Connection" ? source : type;
                        // A switch's state and a UPS's R1 are read from the component's state in the mode shown.
                        Type ownerType = property.Attribute("name").Value == "IsClosed" ? typeof(IExploitationModeSwitch) : property.Attribute("name").Value == "IsR1Closed" ? typeof(IExploitationNetUps) : KernelType(owner);
                        Assert.True(ElectricalProperty.GetMostSpecificProperty(ownerType, property.Attribute("name").Value) != null || ownerType.GetProperty(property.Attribute("name").Value) != null, owner + "." + property.Attribute("name").Value);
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

        /// <summary>
        /// As the grid and the tree read them: each row of the component's type, through its source, by source and name,
        /// with the value a cell (and the grid's Excel export) shows: none where the property does not apply (a wizard's cell shows no value).
        /// </summary>
        private static IDictionary<string, string> Rows(Type presenter, NetworkItem item, KernelNetworkScope project, Guid? mode = null)
        {
            Guid main = mode ?? project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
            var file = (XElement)presenter.GetMethod("ReadDescriptionFile", Private).Invoke(null, null);
            string type = ElectricalPropertyTools.GetShortNameFromType(item is ElectricalNetworkComponent ? ((ElectricalNetworkComponent)item).ElectricalComponent.GetType() : item.GetType());
            return file.Elements("Component").Single(c => c.Attribute("name").Value == type).Elements("Property").ToDictionary(
                p => (string)p.Attribute("source") + "." + (string)p.Attribute("name"),
                p =>
                {
                    var property = ElectricalPropertyTools.GetPropertyFromName(item, new ElectricalPropertyData((string)p.Attribute("name"), (string)p.Attribute("section"), (string)p.Attribute("source"), null, null, null), main) as ElectricalProperty;
                    return property != null && property.IsApplicable ? property.DisplayedValue : string.Empty;
                });
        }

        [Fact]
        public void AfterACalculation_EachRowOfTheGridAndTheTreeReadsItsValueOnTheNetworksComponents()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load) && project.Connect(busbar, motor));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                ((Cable)cable.ElectricalComponent).Length.DisplayedValue = "100";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                var items = project.Network.ElectricalComponents.Values.Cast<NetworkItem>().Concat(project.Network.LVSwitchboardDictionary.Values).ToList();
                Assert.Equal(13, items.Count);
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    Assert.All(items, item => Rows(presenter, item, project));
                    // The cable's cross-section (mm²) and voltage drop (%), the fuse's rating, the busbar's Ik, the motor fuse's starter.
                    IDictionary<string, string> cableRows = Rows(presenter, cable, project);
                    Assert.Equal("10", cableRows["DisplaySolution.PhaseConductorCrossSectionArea"]);
                    Assert.NotEqual(0.0, double.Parse(cableRows["DisplaySolution.DeltaU"], System.Globalization.CultureInfo.CurrentCulture));
                    Assert.Equal("63", Rows(presenter, load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single(), project)["DisplaySolution.PhaseRating"]);
                    // The load's Ik at the end of its 100 m cable, for its three-phase connection (All): by hand, the cable
                    // cold (20 °C) for a maximum current, KernelNetworkScope.TransformerIk3Max(0.01851 x 100 / 10, 0.08e-3 x 100),
                    // the source's impedance times 069's Km 0.911 for the 90 kW motor (1232 and 8907 A without it).
                    Assert.Equal("1239", Rows(presenter, load.LoadItem, project)["DisplaySolution.Ik3Max"]);
                    Assert.Equal("9776", Rows(presenter, busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single(), project)["DisplaySolution.Ik3max"]);
                    IDictionary<string, string> starter = Rows(presenter, motor.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single(), project);
                    Assert.Equal(new[] { "Ctr185", "ThR180" }, new[] { starter["ContactorDisplaySolution.Designation"], starter["ThermalRelayDisplaySolution.Designation"] });
                }

                // Each sized device shows the current of the operating mode, outside a load's circuit (the source's cable) and in it (All).
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                foreach (NetCable sized in new[] { source.ElectricalComponents.Values.OfType<NetCable>().Single(), cable })
                {
                    Assert.NotEqual(0.0, sized.ExploitationElectricalComponentDictionary[main].ThreePhasesCurrentDemand.CurrentPhase1);
                    Assert.Equal(sized.ExploitationElectricalComponentDictionary[main].ThreePhasesCurrentDemand.CurrentPhase1, sized.DisplayedResult.GetExploitationModeDisplayResult(main).ThreePhasesCurrentDemand.CurrentPhase1);
                }
            }
        }

        [Fact]
        public void TheGridAndTheTreeShowAndSetTheValuesOfTheOperatingModeShown()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Guid backup = project.DuplicateMode(main);
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                ((IExploitationModeSwitch)breaker.ExploitationElectricalComponentDictionary[backup]).IsClosed.Value = false;

                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    Assert.Equal(new[] { "True", "False" }, new[] { main, backup }.Select(mode => Rows(presenter, breaker, project, mode)[".IsClosed"]));
                }

                // A busbar's Ks, a load's Ku and a cable's THDi entered in the backup mode's cell are that mode's; the main mode keeps its own.
                var rows = new[]
                {
                    Tuple.Create((NetworkItem)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single(), "Ks", "0.7"),
                    Tuple.Create((NetworkItem)((LoadBlock)blocks[2]).LoadItem, "Ku", "0.5"),
                    Tuple.Create((NetworkItem)blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single(), "Thdi3", "20"),
                };
                foreach (var row in rows)
                {
                    ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(row.Item1, new ElectricalPropertyData(row.Item2, "Entry", null, null, null, null), backup)).DisplayedValue = row.Item3;
                    foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                    {
                        Func<Guid, double> shown = mode => double.Parse(Rows(presenter, row.Item1, project, mode)["." + row.Item2], System.Globalization.CultureInfo.CurrentCulture);
                        Assert.Equal(double.Parse(row.Item3, System.Globalization.CultureInfo.InvariantCulture), shown(backup));
                        Assert.NotEqual(shown(backup), shown(main));
                    }
                }
            }
        }

        [Fact]
        public void AUpsR1_IsARowOfTheGridAndTheTree_WhoseCheckBoxOpensItInTheOperatingModeShown()
        {
            using (var project = new KernelNetworkScope())
            {
                NetUps ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType).ElectricalComponents.Values.OfType<NetUps>().Single();
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Guid backup = project.DuplicateMode(main);

                // The R1 cell of the backup mode, clicked open (no file listed it: the UPS showed its polarity and earthing alone).
                var row = new ElectricalPropertyData("IsR1Closed", "Entry", null, null, null, null);
                row.DataSource = ElectricalPropertyTools.GetPropertyFromName(ups, row, backup);
                row.SetChecked(false);
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    Assert.Equal(new[] { "True", "False" }, new[] { main, backup }.Select(mode => Rows(presenter, ups, project, mode)[".IsR1Closed"]));
                }
            }
        }

        /// <summary>
        /// The grid's wizard cells as its presenter makes them from the shipped rows carry what their commands' handlers read
        /// (the component; a motor's, in its motor block; the cable's method of installation with its drawing), and each
        /// cell's template raises the command of its kind with the cell's data, which the grid view handles.
        /// </summary>
        [Fact]
        public void TheGridsWizardCells_RaiseTheCommandsTheGridHandlesWithWhatTheHandlersRead()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock motorBlock = project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                var grid = (SE_WPF_ModuleFBGridPresenter)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleFBGridPresenter));
                typeof(SE_WPF_ModuleFBGridPresenter).GetField("xElement", Private).SetValue(grid, typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("ReadDescriptionFile", Private).Invoke(null, null));
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                typeof(SE_WPF_ModuleFBGridPresenter).GetField("mainExploitationModeId", Private).SetValue(grid, main);
                Func<ElectricalNetworkComponent, List<ElectricalPropertyData>> rowsOf = item => ((IEnumerable<ElectricalPropertyData>)typeof(SE_WPF_ModuleFBGridPresenter)
                    .GetMethod("CreateComponentPropertiesItems", Private).Invoke(grid, new object[] { item.ElectricalComponent.GetType() })).ToList();
                // An installation cell's drawing reads WPF resources: that cell is checked by the value it is made from.
                Func<ElectricalNetworkComponent, List<ElectricalPropertyData>> cells = item =>
                {
                    var rows = rowsOf(item).Where(row => row.Name != "MethodOfInstallation").ToList();
                    typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("InsertPropertyForGroup", Private).Invoke(null, new object[] { rows, item });
                    var entries = new GridPropertiesData(item, item.ElectricalComponent.Id);
                    var results = new GridPropertiesData(item, item.ElectricalComponent.Id);
                    typeof(SE_WPF_ModuleFBGridPresenter).GetMethod("CreatePropertyData", Private).Invoke(grid, new object[] { item, rows, entries, results });
                    return entries.ComponentProperties.Concat(results.ComponentProperties).ToList();
                };

                var breaker = motorBlock.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var byKind = cells(breaker).Where(c => c.Component == breaker).ToLookup(c => c.PropertyCellType);
                Assert.Equal(new[] { null, "RcdDisplaySolution" }, byKind[ElectricalPropertyCellType.ManualChoiceHyperlink].Select(c => c.KernelSource));
                Assert.Equal(new[] { "DisplaySolution", "RcdDisplaySolution" }, byKind[ElectricalPropertyCellType.AlternativeChoice].Select(c => c.KernelSource));
                var cable = motorBlock.ElectricalComponents.Values.OfType<NetCable>().Single();
                List<ElectricalPropertyData> cableCells = cells(cable);
                Assert.Same(((Cable)cable.ElectricalComponent).MethodOfInstallation, ElectricalPropertyTools.GetPropertyFromName(cable, rowsOf(cable).Single(row => row.Name == "MethodOfInstallation"), main));
                Assert.Equal(new[] { ElectricalPropertyCellType.ManualChoiceHyperlink, ElectricalPropertyCellType.AlternativeChoice }, cableCells.Where(c => c.Component == cable).Select(c => c.PropertyCellType));
                var motor = ((LoadBlock)motorBlock).LoadItem;
                Assert.Single(cells(motor), c => c.PropertyCellType == ElectricalPropertyCellType.MotorStarterWizardHyperlink && c.Component == motor);
                Assert.IsAssignableFrom<MotorLoadBlock>(motor.OwnerFunctionalBlock);

                // Each kind's template raises its commands (an RCD's cell the RCD's) with the cell, which the grid view binds.
                Func<string, XDocument> xaml = file => XDocument.Load(Path.Combine(ScreenBindingTests.Root(), "039_JaldeMexCustomerSoftwareSRPModul/src", file));
                var x = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
                Func<XElement, IEnumerable<string>> commands = e => e.DescendantsAndSelf().SelectMany(d => d.Attributes("Command").Concat(d.Attributes("Value").Where(v => (string)d.Attribute("Property") == "Command")))
                    .Select(a => Regex.Match(a.Value, @"SE_WPF_ModuleFBGridView\.(\w+)\}").Groups[1].Value);
                Dictionary<string, XElement> templates = xaml("ModuleFBGrid/View/Controls/GridPropertiesUserControl.xaml").Descendants().Where(e => e.Attribute(x + "Key") != null).ToDictionary(e => e.Attribute(x + "Key").Value);
                List<string> bound = commands(xaml("View/SE_WPF_ModuleFBGridView.xaml").Root).ToList();
                foreach (var template in new Dictionary<string, string[]>
                {
                    { "GridManualChoicePropertyTemplate", new[] { "OpenManualChoiceWizardCmd", "OpenRcdManualChoiceWizardCmd" } },
                    { "GridAlternativeChoicePropertyTemplate", new[] { "OpenAlternateChoiceWizardCmd", "OpenRcdAlternateChoiceWizardCmd" } },
                    { "MotorManualChoicePropertyTemplate", new[] { "OpenMotorStarterWizardCmd" } },
                    { "MethodOfInstallationTemplate", new[] { "OpenMethodOfInstallationWizardCmd" } },
                })
                {
                    Assert.Equal(template.Value, commands(templates[template.Key]));
                    Assert.Equal("{Binding}", templates[template.Key].Descendants().Select(e => (string)e.Attribute("CommandParameter")).Single(v => v != null));
                    Assert.Subset(new HashSet<string>(bound), new HashSet<string>(template.Value));
                }
            }
        }

        /// <summary>
        /// The tree's breaker and cable rows give their alternate choice (the breaker's RCD its own) as a result link, which
        /// the tree's selector gives the template that raises the tree view's commands with the cell.
        /// </summary>
        [Fact]
        public void TheTreesAlternateChoiceCells_RaiseTheCommandsTheTreeHandles()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock block = project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                var tree = (SE_WPF_ModuleFBtreePresenter)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleFBtreePresenter));
                typeof(SE_WPF_ModuleFBtreePresenter).GetField("mainExploitationModeId", Private).SetValue(tree, project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                var file = (XElement)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("ReadDescriptionFile", Private).Invoke(null, null);
                Func<ElectricalNetworkComponent, IEnumerable<string>> links = item =>
                {
                    var rows = (List<ElectricalPropertyData>)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("GetPropertiesListFromType", Private)
                        .Invoke(null, new object[] { file, ElectricalPropertyTools.GetShortNameFromType(item.ElectricalComponent.GetType()) });
                    rows.ForEach(row => row.Component = item); // as InsertPropertyForGroup does (its labels read WPF resources)
                    var data = (TreePropertiesData)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("CreatePropertyData", Private).Invoke(tree, new object[] { item, rows, new TreePropertiesData(), true });
                    return data.ComponentResults.Where(c => c.IsHyperLink && c.Component == item).Select(c => c.KernelSource);
                };
                Assert.Equal(new[] { "DisplaySolution", "RcdDisplaySolution" }, links(block.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single()));
                Assert.Equal(new[] { "DisplaySolution" }, links(block.ElectricalComponents.Values.OfType<NetCable>().Single()));

                XDocument control = XDocument.Load(Path.Combine(ScreenBindingTests.Root(), "039_JaldeMexCustomerSoftwareSRPModul/src/View/TreeProperties/Controls/TreePropertiesUserControl.xaml"));
                var x = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
                string key = Regex.Match((string)control.Descendants().Single(e => e.Name.LocalName == "TreePropertyTemplateSelector").Attribute("AfterGroupResultTemplate"), @"StaticResource (\w+)").Groups[1].Value;
                XElement template = control.Descendants().Single(e => (string)e.Attribute(x + "Key") == key);
                Assert.Equal(new[] { "OpenAlternateChoiceWizardCmd", "OpenRcdAlternateChoiceWizardCmd" }, template.Descendants().Attributes("Value")
                    .Select(a => Regex.Match(a.Value, @"SE_WPF_ModuleFBtreeView\.(\w+)\}").Groups[1].Value).Where(v => v.Length > 0));
            }
        }

        [Fact]
        public void ABreakersIk_ShowsForThePhaseConnectionItsCircuitTakesFromTheBusbar()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                // The calculation goes as far as the breakers' curve geometry (WPF's), past the short-circuit currents.
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<System.IO.FileNotFoundException>(() => calculate.LaunchUseCase()).Message);

                // The feeder's breaker, below the busbar, takes the three phases (All) of its connection.
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                Assert.Equal(PhaseConnectionEnumeration.All, breaker.PhaseConnection);
                Assert.Equal("8907", Rows(typeof(SE_WPF_ModuleFBGridPresenter), breaker, project)["DisplaySolution.Ik3Max"]);
            }
        }

        [Fact]
        public void EachLoadKindsOwnEntries_AreRowsOfTheGridAndTheTree_AndAValueTypedInOneReachesTheLoad()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                var lighting = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                Assert.True(project.Connect(busbar, lighting));
                var kinds = new Dictionary<FunctionalBlockTypeEnumeration, string[]>
                {
                    { FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType, new[] { "ComponentCount", "Ir", "Pr", "Sr", "CosPhiRated", "IsHarmonicDistorting", "ContainsMotor" } },
                    { FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType, new[] { "ComponentCount", "Ir", "Pr", "Sr", "CosPhiRated" } },
                    { FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType, new[] { "ComponentCount", "TypeOfLamp", "NLights", "NLamps", "PnLamp", "PnBallast", "CosPhiRated" } },
                    { FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType, new[] { "ComponentCount", "ILRDividedByIr" } },
                };
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    // Before, a load showed its polarity, earthing and Ku alone (and a passive load its Pr): none of these could be typed.
                    Assert.All(kinds, kind => Assert.All(kind.Value, name => Assert.Contains("Component." + name, Rows(presenter, ((LoadBlock)project.Add(kind.Key)).LoadItem, project).Keys)));
                    var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                    Assert.Contains("Component.UpstreamReactivePowerToCompensate", Rows(presenter, bank.CapacitorItem, project).Keys);
                }

                // 20 luminaires typed in their row: 20 x (36 W + 3.6 W ballast).
                var row = new ElectricalPropertyData("NLights", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(lighting.LoadItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "20";
                Assert.Equal(792, ((AbstractLoad)lighting.LoadItem.ElectricalComponent).Pr.Value, 6);
            }
        }

        /// <summary>
        /// A cable's length, which every cable starts at 0 m and no other screen takes, is a row of the grid and the tree,
        /// and a length typed in it reaches the cable (neither file listed it, so its voltage drop could not be had).
        /// </summary>
        /// <summary>
        /// After a calculation, a hotel corridor's lighting busway shows the busway chosen for it and its rating in the grid and
        /// the tree (the files listed its entries alone, so no screen showed which busway was taken).
        /// </summary>
        [Fact]
        public void ABuswaysChoiceAndRating_AreResultRowsOfTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType)[2];
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.LightingBTSDistributionBlockType);
                Assert.True(project.Connect(busbar, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.CableLightingLoadBlockType)));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                {
                    IDictionary<string, string> rows = Rows(presenter, busway.DistributionItem, project);
                    Assert.Equal(new[] { "BarA160", "160" }, new[] { rows["DisplaySolution.Designation"], rows["DisplaySolution.Rating"] });
                });
            }
        }

        /// <summary>
        /// A motor's start limit typed in its row (`DeltaUMaxDem`, the network's 15 % until typed) is the one its start is checked
        /// against: the fuse motor's 90 kW started on line 150 m from the busbar drops 12.8 %, under 15 %, over 10 % typed.
        /// </summary>
        [Fact]
        public void AMotorsStartLimitTypedInItsRow_IsTheOneItsStartIsCheckedAgainst()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (MotorLoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType)[2];
                ((Cable)motor.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent).Length.DisplayedValue = "150";
                var row = new ElectricalPropertyData("DeltaUMaxDem", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(motor.LoadItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "10";
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("Motor 3 : Startup voltage drop 12.8 % is to high for motor load (limit 10 %) in operating modes Normal ",
                    MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "Sizing.VoltageDrop.Warning.StartupVoltageDropIsToHighForMotorLoad").Text);
            }
        }

        [Fact]
        public void ACablesLength_IsARowOfTheGridAndTheTree_AndALengthTypedInItReachesTheCable()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = project.SourceBusbarAndLoad()[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                var row = new ElectricalPropertyData("Length", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(cable, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "120";

                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("120", Rows(presenter, cable, project)["Component.Length"]));
                Assert.Equal(120, ((Cable)cable.ElectricalComponent).Length.Value);
            }
        }

        /// <summary>
        /// A busway distribution's feeders distribution is an entry row of the grid and the tree (neither listed it, so a
        /// double-fed busway, which 074 gives no drop of its own, was out of reach): typed in the row, the busway drops 0 %.
        /// </summary>
        [Fact]
        public void ABuswaysFeedersDistribution_IsARowOfTheGridAndTheTree_AndDoubleFeedingTypedInItTakesItsDrop()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType)[2];
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, busway) && project.Connect(busway, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                ((Bts)busway.DistributionItem.ElectricalComponent).Length.DisplayedValue = "100";
                var row = new ElectricalPropertyData("FeedersDistribution", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(busway.DistributionItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "Double feeding";

                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("Double feeding", Rows(presenter, busway.DistributionItem, project)["Component.FeedersDistribution"]));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var calculated = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == busway.DistributionItem);
                Assert.Equal(0, calculated.ExploitationComponentCalculationDictionary.Values.Single().TotalVoltageDrop.ThreePhasedVoltageDrop);
            }
        }

        /// <summary>
        /// A cable's phase and PE conductor materials are entry rows of the grid and the tree (neither file listed them, so
        /// aluminium was out of reach but through a manual choice): aluminium typed in the row is sized on B-52-13 (16 mm², 83 A).
        /// </summary>
        [Fact]
        public void ACablesConductorMaterials_AreRowsOfTheGridAndTheTree_AndAluminiumTypedReachesTheSizing()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = BusbarFeederTests.FuseLoadsCable(project);
                var row = new ElectricalPropertyData("PhaseConductorCore", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(cable, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "Aluminium";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal(new[] { "Aluminium", "Copper", "16" },
                    new[] { "Component.PhaseConductorCore", "Component.PEConductorCore", "DisplaySolution.PhaseConductorCrossSectionArea" }.Select(key => Rows(presenter, cable, project)[key])));
            }
        }

        /// <summary>
        /// After a calculation, a one-phase load shows its Ik in the grid and the tree: the kernel makes a load's Ik3max
        /// apply to a three-phase circuit only, its Ik1max to a one-phase one (the files listed Ik3max alone, blank for it).
        /// </summary>
        [Fact]
        public void AOnePhaseLoadsIk_IsShownInTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                var data = (AbstractLoad)load.LoadItem.ElectricalComponent;
                data.Polarity.DisplayedValue = "1P+N";
                data.Pr.DisplayedValue = "3000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                string ik1 = ((LoadDisplayResult)load.LoadItem.DisplayedResult).Ik1Max.DisplayedValue;
                Assert.NotEqual(0.0, double.Parse(ik1, System.Globalization.CultureInfo.CurrentCulture));
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal(ik1, Rows(presenter, load.LoadItem, project)["DisplaySolution.Ik1Max"]));
            }
        }

        /// <summary>
        /// What a source is given, which no other screen takes, is a row of the grid and the tree: the MV network's short-circuit
        /// powers, the LV supply's short-circuit and fault currents, a generator's power (they showed polarity and earthing alone,
        /// so every MV network stayed 500 MVA and every LV supply 10 kA); a value typed in one reaches the calculation.
        /// </summary>
        [Fact]
        public void ASourcesShortCircuitDataAndPower_AreRowsOfTheGridAndTheTree_AndAValueTypedInOneReachesTheCalculation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // 250 MVA typed in the MV network's row (in VA, as the kernel holds it): the busbar's Ik3max by hand 8801 A (8907 A at 500 MVA).
                var row = new ElectricalPropertyData("Sk3max", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(((SourceBlock)blocks[0]).SourceItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "250000000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("8801", Rows(typeof(SE_WPF_ModuleFBGridPresenter), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single(), project)["DisplaySolution.Ik3max"]);

                var sources = new Dictionary<NetworkItem, string[]>
                {
                    { ((SourceBlock)blocks[0]).SourceItem, new[] { "Sk3max", "Sk3min" } },
                    { ((SourceBlock)project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType)).SourceItem, new[] { "Ik3max", "Ik1min", "If" } },
                    { ((SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType)).SourceItem, new[] { "Sr" } },
                };
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.All(sources, source => Assert.All(source.Value, name => Assert.Contains("Component." + name, Rows(presenter, source.Key, project).Keys))));
            }
        }

        /// <summary>
        /// A source's earth electrodes Ra and Rb, which 069's fault loops take in IT (a transformer's, a generator's) or TT (an
        /// LV/LV transformer's, an LV supply's) and no other screen takes, are rows of the grid and the tree, shown where the
        /// earthing uses them; a value typed in one reaches the source (no file listed them: they stayed 0 Ω).
        /// </summary>
        [Fact]
        public void ASourcesEarthElectrodes_AreRowsOfTheGridAndTheTree_AndAValueTypedInOneReachesTheSource()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[0];
                source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "IT";
                var sources = new NetworkItem[]
                {
                    source.TransformerItem,
                    ((SourceBlock)project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType)).SourceItem,
                    ((SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType)).SourceItem,
                    project.Add(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType).ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single(),
                };
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.All(sources, item => Assert.Subset(new HashSet<string>(Rows(presenter, item, project).Keys), new HashSet<string> { "Component.Ra", "Component.Rb" })));

                var row = new ElectricalPropertyData("Rb", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(source.TransformerItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "10";
                Assert.Equal(new[] { "0", "10" }, new[] { "Component.Ra", "Component.Rb" }.Select(name => Rows(typeof(SE_WPF_ModuleFBGridPresenter), source.TransformerItem, project)[name]));
                Assert.Equal(10, ((PowerTransformer)source.TransformerItem.ElectricalComponent).Rb.Value);
            }
        }

        /// <summary>
        /// An LV supply's Ir, the current it supplies, which follows the demand until typed and which no other screen takes, is a
        /// row of the grid and the tree (none listed it): it shows a 3 kW load's 16.2 A, and 10 A typed there stays and is told too low.
        /// </summary>
        [Fact]
        public void AnLvSupplysIr_IsARowOfTheGridAndTheTree_AndATypedOneIsWhatItSupplies()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                NetworkItem supply = ((SourceBlock)blocks[0]).SourceItem;
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal("16.2", Rows(presenter, supply, project)["Component.Ir"]));

                var row = new ElectricalPropertyData("Ir", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(supply, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "10";
                MessagesNotifier.Instance.ClearAll();
                calculate.LaunchUseCase();
                Assert.Equal("10", Rows(typeof(SE_WPF_ModuleFBGridPresenter), supply, project)["Component.Ir"]);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.CheckLVNetworkFeederSolution.Warning.CurrentToLow");
            }
        }

        /// <summary>
        /// An LV supply made IT takes its double-fault current If2min in place of If, which no other screen takes: it is a row of
        /// the grid and the tree (none listed it, so IT kept its default), and 2000 A typed there is the supply's.
        /// </summary>
        [Fact]
        public void AnItLvSupplysDoubleFaultCurrent_IsARowOfTheGridAndTheTree_AndATypedOneIsTheSupplys()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                NetworkItem supply = ((SourceBlock)blocks[0]).SourceItem;
                var feeder = (LVNetworkFeeder)((ElectricalNetworkComponent)supply).ElectricalComponent;
                feeder.SystemEarthingArrangement.DisplayedValue = "IT";
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal("4000", Rows(presenter, supply, project)["Component.If2min"]));

                var row = new ElectricalPropertyData("If2min", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(supply, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "2000";
                Assert.Equal(2000, feeder.If2min.Value);
            }
        }

        /// <summary>
        /// An LV supply's and a generator's voltage, a choice among 071's LV levels (400, 230, 690 V) that no other screen takes,
        /// is a row of the grid and the tree (none listed it, so every source stayed at the network's 400 V): 230 V typed on the
        /// supply reaches its load, whose 20 kW at cos phi 0.8 draw 25000 / (sqrt 3 x 230) = 62.76 A.
        /// </summary>
        [Fact]
        public void AnLvSourcesVoltage_IsARowOfTheGridAndTheTree_AndATypedOneReachesItsLoads()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                NetworkItem supply = ((SourceBlock)blocks[0]).SourceItem;
                NetworkItem generator = ((SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType)).SourceItem;
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(new[] { "400", "400" }, new[] { Rows(presenter, supply, project)["Component.Vr"], Rows(presenter, generator, project)["Component.Vr"] }));

                var row = new ElectricalPropertyData("Vr", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(supply, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "230";
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "20000";
                Assert.Equal(230, load.Vr.Value);
                Assert.Equal(25000 / (Math.Sqrt(3) * 230), load.Ir.Value, 6);
            }
        }

        /// <summary>
        /// A load's own voltage-drop limit, which 069 holds its drop from the source to and which only the project's settings gave
        /// (lighting 6 %, motor 5 % running and 15 % at start), is a row of the grid and the tree, and 3 % typed there is the lighting's.
        /// </summary>
        [Fact]
        public void ALoadsOwnVoltageDropLimits_AreRowsOfTheGridAndTheTree_AndATypedOneIsTheLoads()
        {
            using (var project = new KernelNetworkScope())
            {
                var lighting = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType)[2];
                var motor = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                {
                    Assert.Equal("6", Rows(presenter, lighting.LoadItem, project)["Component.DeltaUMax"]);
                    IDictionary<string, string> rows = Rows(presenter, motor.LoadItem, project);
                    Assert.Equal(new[] { "5", "15" }, new[] { rows["Component.DeltaUMax"], rows["Component.DeltaUMaxDem"] });
                });

                var row = new ElectricalPropertyData("DeltaUMax", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(lighting.LoadItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "3";
                Assert.Equal(3, ((AbstractLoad)lighting.LoadItem.ElectricalComponent).DeltaUMax.Value);
            }
        }

        /// <summary>
        /// A capacitor bank's own target cos phi, which 063 checks against the bank's cos phi before compensation and which the
        /// network settings reach only when applied to every bank, is a row of the grid and the tree (none listed it): 0.95 typed
        /// there takes the 200 kW at cos phi 0.8 from 71 to 84 kvar to compensate.
        /// </summary>
        [Fact]
        public void ACapacitorsTargetCosPhi_IsARowOfTheGridAndTheTree_AndATypedOneIsTheBanks()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(0.93.ToString(System.Globalization.CultureInfo.CurrentCulture), Rows(presenter, bank.CapacitorItem, project)["Component.TargetCosPhi"]));

                var row = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(bank.CapacitorItem, new ElectricalPropertyData("TargetCosPhi", "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                Assert.Equal("Target power factor", row.ShortLabel);
                row.DisplayedValue = 0.95.ToString(System.Globalization.CultureInfo.CurrentCulture);
                Assert.Equal(150000 - (200000 / 0.95 * Math.Sqrt(1 - (0.95 * 0.95))), bank.CapacitorItem.CapacitorItem.TotalReactivePowerToCompensate.Value, 3);
            }
        }

        /// <summary>
        /// An LV supply's short-circuit cos phi, which 066 evaluates from its Ik3max until typed and no other screen takes, is a
        /// row of the grid and the tree; one typed there locks and stays through a calculation (it was re-evaluated).
        /// </summary>
        [Fact]
        public void AnLvSupplysShortCircuitCosPhi_IsARowOfTheGridAndTheTree_AndATypedOneStays()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                NetworkItem supply = ((SourceBlock)blocks[0]).SourceItem;
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.True(Rows(presenter, supply, project).ContainsKey("Component.CosPhiShortCircuit")));

                var row = new ElectricalPropertyData("CosPhiShortCircuit", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(supply, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "0.6";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("0.6", Rows(typeof(SE_WPF_ModuleFBGridPresenter), supply, project)["Component.CosPhiShortCircuit"]);
            }
        }

        /// <summary>
        /// An LV supply's upstream voltage drop, which 074 puts at the head of its loads' cumulated drop and no other screen takes,
        /// is a row of the grid and the tree; 2 % typed there adds 2 % to a load's cumulated drop (it stayed 0 %).
        /// </summary>
        [Fact]
        public void AnLvSupplysUpstreamVoltageDrop_IsARowOfTheGridAndTheTree_AndAddsToItsLoadsDrop()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                NetCable cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "50";
                NetworkItem supply = ((SourceBlock)blocks[0]).SourceItem;
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal("0", Rows(presenter, supply, project)["Component.VoltageDropPercentage"]));

                var row = new ElectricalPropertyData("VoltageDropPercentage", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(supply, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "2";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var shown = (CableDisplayResult)cable.DisplayedResult;
                Assert.Equal(shown.DeltaU.Value + 2, shown.CumulatedDeltaU3Ph.Value, 2);
            }
        }

        /// <summary>
        /// A generator's reactances x''d, x'd and x0, typical until the user enters the machine's own and no other screen takes,
        /// are rows of the grid and the tree, and one typed there gives the calculation its short-circuit currents.
        /// </summary>
        [Fact]
        public void AGeneratorsReactances_AreRowsOfTheGridAndTheTree_AndOneTypedThereGivesTheBusbarItsIk()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = ElectricalSolution072.DisplayResultLabelTests.CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                NetworkItem generator = ((SourceBlock)blocks[0]).SourceItem;
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(new[] { "15", "30", "6" }, new[] { "XsubdPercent", "XpdPercent", "X0Percent" }.Select(name => Rows(presenter, generator, project)["Component." + name])));

                // x''d 10 % typed in its row: by hand 1.05 x 400 / (√3 x 0.10 x 400² / 100 kVA) = 1516 A at the busbar (1010 A at 15 %).
                var row = new ElectricalPropertyData("XsubdPercent", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(generator, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "10";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("1516", Rows(typeof(SE_WPF_ModuleFBGridPresenter), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single(), project)["DisplaySolution.Ik3max"]);
            }
        }

        /// <summary>
        /// A grid column's title and a tree row's label are the property's short label, which the kernel's dictionaries give
        /// under the property's key and its component's type: each entry the two screens show on the blocks the kernel builds has
        /// one, and a load's current and powers carry the symbols under which their row follows them.
        /// </summary>
        [Fact]
        public void EachEntryOfTheGridAndTheTreeHasItsLabel_AndALoadsPowerRowFollowsIt()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();

                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    var file = (XElement)presenter.GetMethod("ReadDescriptionFile", Private).Invoke(null, null);
                    foreach (NetworkItem item in project.Network.ElectricalComponents.Values.Cast<NetworkItem>().Concat(project.Network.LVSwitchboardDictionary.Values))
                    {
                        string type = ElectricalPropertyTools.GetShortNameFromType(item is ElectricalNetworkComponent ? ((ElectricalNetworkComponent)item).ElectricalComponent.GetType() : item.GetType());
                        foreach (XElement row in file.Elements("Component").Where(c => c.Attribute("name").Value == type).Elements("Property"))
                        {
                            var property = ElectricalPropertyTools.GetPropertyFromName(item, new ElectricalPropertyData((string)row.Attribute("name"), (string)row.Attribute("section"), (string)row.Attribute("source"), null, null, null), main) as ElectricalProperty;
                            Assert.False(property != null && string.IsNullOrEmpty(property.ShortLabel), presenter.Name + ": " + type + "." + row.Attribute("name").Value);
                        }
                    }
                }

                // A passive load's row on its active power tells the grid when the value changes.
                var load = (AbstractLoad)((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)).LoadItem.ElectricalComponent;
                Assert.Equal(new[] { "Ir", "Pr", "Sr" }, new[] { load.Ir.ShortLabel, load.Pr.ShortLabel, load.Sr.ShortLabel });
                var power = new ElectricalPropertyData("Pr", "Entry", "Component", null, null, null) { DataSource = load.Pr };
                var announced = new List<string>();
                power.PropertyChanged += (sender, e) => announced.Add(e.PropertyName);
                load.Pr.DisplayedValue = "20000";
                Assert.Contains("DataSource", announced);
            }
        }

        /// <summary>
        /// A load's third-harmonic rate, which its cable and protection take (a cable's own row shows the rate its loads
        /// give it, taken again at each new demand), is a row of the grid and the tree for each passive load kind, and 40 %
        /// typed there sizes the load's cable on its neutral (no file listed it: no screen took a load's rate).
        /// </summary>
        [Fact]
        public void ALoadsThirdHarmonicRate_IsARowOfTheGridAndTheTree_AndOneTypedThereSizesItsCableOnItsNeutral()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = ElectricalSolution072.DisplayResultLabelTests.CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                NetworkItem load = ((LoadBlock)blocks[2]).LoadItem;

                // 40 %: the 20 kW load's 50 m cable carries 3 x 0.4 x 36.1 A on its neutral, 16 mm² (10 mm² at 0 %).
                var row = new ElectricalPropertyData("Thdi3", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(load, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "40";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("16", Rows(typeof(SE_WPF_ModuleFBGridPresenter), blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single(), project)["DisplaySolution.PhaseConductorCrossSectionArea"]);

                var loads = new[] { load, ((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType)).LoadItem, ((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType)).LoadItem };
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.All(loads, item => Assert.Contains("Component.Thdi3", Rows(presenter, item, project).Keys)));
            }
        }

        /// <summary>
        /// The tree's motor row gives the motor starter's wizard cell, as the grid's does (its power and start-up are chosen there):
        /// the tree's selector gives it the template that raises the tree view's motor starter command with the cell (the tree's
        /// file had no such row, its presenter left out a cell that names no property, and its control gave the selector no template).
        /// </summary>
        [Fact]
        public void TheTreesMotorStarterCell_RaisesTheMotorStarterWizardCommandTheTreeHandles()
        {
            using (var project = new KernelNetworkScope())
            {
                NetworkItem motor = ((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType)).LoadItem;
                var tree = (SE_WPF_ModuleFBtreePresenter)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleFBtreePresenter));
                typeof(SE_WPF_ModuleFBtreePresenter).GetField("mainExploitationModeId", Private).SetValue(tree, project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                var rows = (List<ElectricalPropertyData>)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("GetPropertiesListFromType", Private)
                    .Invoke(null, new object[] { (XElement)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("ReadDescriptionFile", Private).Invoke(null, null), "AsynchronousMotor" });
                rows.ForEach(row => row.Component = motor);
                var data = (TreePropertiesData)typeof(SE_WPF_ModuleFBtreePresenter).GetMethod("CreatePropertyData", Private).Invoke(tree, new object[] { motor, rows, new TreePropertiesData(), true });
                Assert.Single(data.ComponentResults, c => c.PropertyCellType == ElectricalPropertyCellType.MotorStarterWizardHyperlink);

                XDocument control = XDocument.Load(Path.Combine(ScreenBindingTests.Root(), "039_JaldeMexCustomerSoftwareSRPModul/src/View/TreeProperties/Controls/TreePropertiesUserControl.xaml"));
                var x = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
                string key = Regex.Match((string)control.Descendants().Single(e => e.Name.LocalName == "TreePropertyTemplateSelector").Attribute("MotorStarterTemplate") ?? string.Empty, @"StaticResource (\w+)").Groups[1].Value;
                XElement link = control.Descendants().Single(e => (string)e.Attribute(x + "Key") == key).Descendants().Single(e => e.Attribute("Command") != null);
                Assert.Equal("OpenMotorStarterWizardCmd", Regex.Match(link.Attribute("Command").Value, @"SE_WPF_ModuleFBtreeView\.(\w+)\}").Groups[1].Value);
                Assert.Equal("{Binding}", (string)link.Attribute("CommandParameter"));
            }
        }

        /// <summary>
        /// A motor's third-harmonic rate (a drive's pump draws a distorted current; 066 makes it an entry of the motor as of a
        /// passive load) is a row of the grid and the tree, and a rate typed there reaches the motor's cable (no file listed it for a motor).
        /// </summary>
        [Fact]
        public void AMotorsThirdHarmonicRate_IsARowOfTheGridAndTheTree_AndOneTypedThereReachesItsCable()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType)[2];
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Contains("Component.Thdi3", Rows(presenter, motor.LoadItem, project).Keys));

                var row = new ElectricalPropertyData("Thdi3", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(motor.LoadItem, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "30";
                Assert.Equal("30", Rows(typeof(SE_WPF_ModuleFBGridPresenter), motor.ElectricalComponents.Values.OfType<NetCable>().Single(), project)[".Thdi3"]);
            }
        }

        /// <summary>
        /// A soft-started motor's soft starter, which the diagram annotates beside its contactor, is a result row of the grid
        /// and the tree as its contactor and relay are (039's reader serves SoftStarterDisplaySolution, which no row asked for).
        /// </summary>
        [Fact]
        public void AMotorsSoftStarter_IsAResultRowOfTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                create.CreatedManualChoiceController.Pmr.DisplayedValue = "90000";
                create.CreatedManualChoiceController.StartUpTypeOf.DisplayedValue = "SoftStarter";
                Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, create.CreatedManualChoiceController));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                NetFuseCombinationUnit fuse = project.Network.FunctionalBlocks[motor.Id].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal("SoSt110", Rows(presenter, fuse, project)["SoftStarterDisplaySolution.Designation"]));
            }
        }

        /// <summary>
        /// A pump's drive, chosen by its sizing, is a result row of the grid and the tree, read on the drive's display result
        /// (its grid tab showed polarity and earthing alone, and no other screen names the drive).
        /// </summary>
        [Fact]
        public void AVariableSpeedDrivesChoice_IsAResultRowOfTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (MotorLoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType)[2];
                var result = (VariableSpeedDriveDisplayResult)motor.MotorCommand.DisplayedResult;
                var row = new ElectricalPropertyData("Designation", "Result", "DisplaySolution", null, null, null);
                Assert.Same(result.Designation, ElectricalPropertyTools.GetPropertyFromName(motor.MotorCommand, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id));
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Contains("DisplaySolution.Designation", Rows(presenter, motor.MotorCommand, project).Keys));
            }
        }

        /// <summary>
        /// A capacitor bank's chosen bank, its installed reactive power and the power factor it gives, are result rows of the
        /// grid and the tree (a bank showed its entries alone): 200 kW at cos phi 0.8 takes the catalogue's 100 kvar bank.
        /// </summary>
        [Fact]
        public void ACapacitorBanksKvarAndPowerFactor_AreResultRowsOfTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));

                var result = (CapacitorDisplayResult)bank.CapacitorItem.DisplayedResult;
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                {
                    IDictionary<string, string> rows = Rows(presenter, bank.CapacitorItem, project);
                    Assert.Equal(new[] { result.ReactivePowerInstalled.DisplayedValue, result.FinalCosPhi.DisplayedValue, "CapA100ACB" },
                        new[] { rows["DisplaySolution.ReactivePowerInstalled"], rows["DisplaySolution.FinalCosPhi"], rows["DisplaySolution.CapacitorDesignation"] });
                });
                Assert.Equal(100000, result.ReactivePowerInstalled.Value);
            }
        }

        /// <summary>
        /// A lighting's entries in the grid and the tree are what it takes as typed: its current, which it calculates from
        /// its luminaires, lamps and cos phi, is none (typed there it threw NotSupportedException, 063 asking the lighting for
        /// a passive load's coherence mode, and the lighting no longer followed its luminaires).
        /// </summary>
        [Fact]
        public void ALightingsEntries_AreNoneOfTheValuesItCalculates()
        {
            using (var project = new KernelNetworkScope())
            {
                var lighting = ((LoadBlock)project.SourceBusbarAndLoad(loadType: FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType)[2]).LoadItem;
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    var file = (XElement)presenter.GetMethod("ReadDescriptionFile", Private).Invoke(null, null);
                    foreach (XElement row in file.Elements("Component").Single(c => c.Attribute("name").Value == "Lighting").Elements("Property").Where(p => (string)p.Attribute("section") == "Entry" && (string)p.Attribute("source") == "Component"))
                    {
                        var property = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(lighting, new ElectricalPropertyData(row.Attribute("name").Value, "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                        Assert.True(property.InputMode != InputMode.Calculable, presenter.Name + ": " + row.Attribute("name").Value);
                    }
                }
            }
        }

        [Fact]
        public void ATransformersCatalogueFiltersAndOwnValues_AreRowsOfTheGridAndTheTree_AndAUkrTypedInOneIsCalculated()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetPowerTransformer transformer = blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                string[] names = { "Insulation", "LossesType", "Ukr", "Pr", "Uit0", "VrOutputNoLoad" };
                foreach (Type presenter in new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) })
                {
                    // The catalogue's 250 kVA transformer (its filters, and its own values that 039's grid keeps editable among
                    // the results); they showed its polarity, earthing and Sr alone.
                    IDictionary<string, string> rows = Rows(presenter, transformer, project);
                    Assert.Equal(new[] { "Mineral oil", "Normal", "4", "3250", "24000", "410" }, names.Select(name => rows["Component." + name]));
                }

                // 6 % typed in its row is the transformer's in the calculation: the busbar's Ik3max 5961 A by hand (8907 A at 4 %).
                var row = new ElectricalPropertyData("Ukr", "Result", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(transformer, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "6";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("5961", Rows(typeof(SE_WPF_ModuleFBGridPresenter), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single(), project)["DisplaySolution.Ik3max"]);
            }
        }

        [Fact]
        public void ATransformersTypedUkr_ClearedFromTheTreesRow_GivesTheCatalogueValueBackToTheNextCalculation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetPowerTransformer transformer = blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                transformer.Transformer.Ukr.DisplayedValue = "6";
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                Assert.True(transformer.Transformer.IsAlternateResult);

                // The tree row's clear command: the catalogue's 4 % again, and the busbar's 8907 A (it kept 6 % and 5961 A).
                CommonCommandActions.ClearAlternateResultAction(transformer);
                Assert.True(calculate.LaunchUseCase());
                Assert.False(transformer.Transformer.IsAlternateResult);
                Assert.Equal("4", Rows(typeof(SE_WPF_ModuleFBtreePresenter), transformer, project)["Component.Ukr"]);
                Assert.Equal("8907", Rows(typeof(SE_WPF_ModuleFBGridPresenter), blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single(), project)["DisplaySolution.Ik3max"]);
            }
        }

        /// <summary>
        /// An LV/LV transformer's secondary voltage, a choice among the catalogue's output voltages that no other screen takes,
        /// is a row of the grid and the tree: typed 230 V there, a one-phase isolating transformer for 230 V sockets is the
        /// catalogue's 5 kVA one (at 400 V the catalogue has none).
        /// </summary>
        [Fact]
        public void AnLvLvTransformersSecondaryVoltage_IsARowOfTheGridAndTheTree_AndTheTransformerIsChosenForIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var socket = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[2], board) && project.Connect(board, socket));
                NetLVPowerTransformer transformer = blocks[2].ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("400", Rows(presenter, transformer, project)["Component.Vr"]));

                var row = new ElectricalPropertyData("Vr", "Entry", "Component", null, null, null);
                ((ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(transformer, row, project.Network.ExploitationModeDictionary.MainExploitationMode.Id)).DisplayedValue = "230";
                var load = (AbstractLoad)socket.LoadItem.ElectricalComponent;
                load.Polarity.DisplayedValue = "1P+N";
                load.Pr.DisplayedValue = "2000";
                transformer.ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                Assert.Equal(5000, ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.LVLVTransformerSolution)transformer.CurrentSolution).Sr);
            }
        }
    

        /// <summary>
        /// A UPS's own entries, which 063's UPS use cases handle and the UPS choice reads (its R1/R2 inputs joined or not, its
        /// redundancy, its internal transformer and, with it, its output's earthing and voltage), are rows of the grid and the
        /// tree (no file listed them: a UPS with its own output earthing or joined inputs could not be set from the screens);
        /// typed there, they reach the UPS and the loads behind it.
        /// </summary>
        [Fact]
        public void AUpsInputsRedundancyTransformerAndOutput_AreRowsOfTheGridAndTheTree_AndWhatIsTypedThereReachesTheLoads()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType), block = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock output = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType), upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, block) && project.Connect(block, output) && project.Connect(output, upsBusbar) && project.Connect(upsBusbar, load));
                NetUps ups = block.ElectricalComponents.Values.OfType<NetUps>().Single();
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Func<string, ElectricalProperty> row = name => (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(ups, new ElectricalPropertyData(name, "Entry", "Component", null, null, null), main);
                string[] names = { "R1R2Connection", "Redundancy", "IsTransformerRequested", "ROutSystemEarthingArrangement", "UROutPropagated" };
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(new[] { "Separated", "0", "False", string.Empty, string.Empty }, names.Select(name => Rows(presenter, ups, project)["Component." + name])));

                row("R1R2Connection").DisplayedValue = "Shared";
                row("Redundancy").DisplayedValue = "50";
                ((BooleanElectricalProperty)row("IsTransformerRequested")).DisplayedValue = ((BooleanElectricalProperty)row("IsTransformerRequested")).LocalizeValue(true);
                row("ROutSystemEarthingArrangement").DisplayedValue = "TT";
                row("UROutPropagated").DisplayedValue = "230";
                var component = (Ups)ups.ElectricalComponent;
                Assert.Equal(new object[] { true, 50.0, CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.TT, 230.0 }, new object[] { component.IsMutualized, component.Redundancy.Value, load.Input.SEA, load.Input.Vr });
            }
        }

        /// <summary>
        /// A circuit's residual current protection, which a TT circuit needs (063 sizes the RCD a fuse asks for), is a row of a
        /// breaker and a fuse in the grid and the tree (no file listed it: no circuit could be given its 30 mA RCD from the
        /// screens); ticked there, the fuse's RCD is chosen by the calculation.
        /// </summary>
        [Fact]
        public void ABreakersAndAFusesResidualCurrentProtection_IsARowOfTheGridAndTheTree_AndTickedThereTheFuseTakesItsRcd()
        {
            using (var project = new KernelNetworkScope())
            {
                var breaker = project.Add(FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType).ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("False", Rows(presenter, breaker, project)["Component.HasRcd"]));
            }

            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                var fuse = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("False", Rows(presenter, fuse, project)["Component.HasRcd"]));

                var row = (BooleanElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(fuse, new ElectricalPropertyData("HasRcd", "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                row.DisplayedValue = row.LocalizeValue(true);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(0.03, fuse.RcdSizingResult.CurrentSolution.Sensivity, 6);
            }
        }

        /// <summary>
        /// The class of a breaker's and a fuse's RCD, which 069 asks the RCD sizing for (066's DesiredRcdClass), is a row of the
        /// grid and the tree once the RCD is ticked, and shows its value (no file listed it, so the class was chosen from no
        /// screen); chosen there, it is the class the sizing reads.
        /// </summary>
        [Fact]
        public void AnRcdsClass_IsARowOfTheGridAndTheTree_AndChosenThereIsTheClassTheSizingReads()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                var fuse = load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var breaker = project.Add(FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType).ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                foreach (var item in new ElectricalNetworkComponent[] { fuse, breaker })
                {
                    var hasRcd = ((Switchgear)item.ElectricalComponent).HasRcd;
                    hasRcd.DisplayedValue = hasRcd.LocalizeValue(true);
                    Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter => Assert.Equal("Any", Rows(presenter, item, project)["Component.EarthLeakageClass"]));
                }

                var row = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(fuse, new ElectricalPropertyData("EarthLeakageClass", "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                row.DisplayedValue = "AC";
                Assert.Equal(CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.RcdClass.AC, ((Switchgear)fuse.ElectricalComponent).DesiredRcdClass);
            }
        }

        /// <summary>
        /// The RCD a calculation chose for a circuit (TT, a fuse load's 30 mA relay) shows its class, sensitivity and time delay
        /// in the grid's and the tree's results (the RCD's results that 039 reads from source RcdDisplaySolution; no file
        /// listed them, so the RCD's type and delay were seen on no screen).
        /// </summary>
        [Fact]
        public void AnRcdsClassSensitivityAndDelay_AreResultRowsOfTheGridAndTheTree()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TT";
                var fuse = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var hasRcd = ((Switchgear)fuse.ElectricalComponent).HasRcd;
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(true);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                {
                    IDictionary<string, string> rows = Rows(presenter, fuse, project);
                    Assert.Equal(new[] { "A", "0.03", "0" }, new[] { "Class", "Sensivity", "TempoLabel" }.Select(name => rows["RcdDisplaySolution." + name]));
                });
            }
        }

        /// <summary>
        /// The additional protections an RCD is asked for, which 069 hands its sizing (a socket's against direct contact, a
        /// lighting's, motor's or other load's against fire; 074 makes each applicable by the load), are rows of a breaker and
        /// a fuse in the grid and the tree (no file listed them); ticked there on a TT lighting circuit, its RCD is sought within
        /// the additional protection's bounds.
        /// </summary>
        [Fact]
        public void AnRcdsAdditionalProtections_AreRowsOfTheGridAndTheTree_AndTickedThereBoundItsRcd()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType);
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TT";
                var fuse = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var hasRcd = ((Switchgear)fuse.ElectricalComponent).HasRcd;
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(true);
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(new[] { "False", string.Empty }, new[] { "HasProtectionAgainstFire", "HasDirectContactProtection" }.Select(name => Rows(presenter, fuse, project)["Component." + name])));

                var row = (BooleanElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(fuse, new ElectricalPropertyData("HasProtectionAgainstFire", "Entry", "Component", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                row.DisplayedValue = row.LocalizeValue(true);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal("[0.00 ; 0.03]", fuse.RcdDisplayedResult.SensitivityBounds.Value);
            }
        }

        /// <summary>
        /// The phase a one-phase circuit stands on, which the grid's first-commit code reads from the circuit's input connection
        /// (source Connection) and offers as a choice, is a row of a passive load, a lighting and a socket in the grid and the tree
        /// (no file listed it: the phase balance of a board's 1P+N circuits was neither seen nor changed from the screens); a phase
        /// chosen there moves the load's current onto it.
        /// </summary>
        [Fact]
        public void AOnePhaseCircuitsPhase_IsARowOfTheGridAndTheTree_AndChosenThereMovesItsCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var loads = new[] { (LoadBlock)blocks[2], (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType), (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType) };
                Assert.True(project.Connect(blocks[1], loads[1]) && project.Connect(blocks[1], loads[2]));
                ((AbstractLoad)loads[0].LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                Assert.All(loads, load => ((AbstractLoad)load.LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N");
                Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                    Assert.Equal(loads.Select(load => load.FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue), loads.Select(load => Rows(presenter, load.LoadItem, project)["Connection.PhaseConnection"])));

                var row = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(loads[0].LoadItem, new ElectricalPropertyData("PhaseConnection", "Entry", "Connection", null, null, null), project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                row.DisplayedValue = "Ph3";
                var demand = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand;
                Assert.Equal(3000 / (230.94 * 0.8), demand.CurrentPhase3 - loads.Where(load => load != loads[0] && load.FirstInputTerminal.ConnectedConnection.PhaseConnection.Value == "Ph3").Sum(load => ((AbstractLoad)load.LoadItem.ElectricalComponent).Ir.Value), 1);
            }
        }
        /// <summary>
        /// The entries 063's first-commit change use cases take by their key and that no file listed are entry rows of the
        /// grid and the tree, with their labels: an LV supply's equipotential bonding, a busbar's polarity and its equipotential
        /// bonding (free once its supply is bonded), a cable's live conductor type and largest cross-section, a breaker's standard, user current and cascading
        /// wish, a fuse's user current and a switch's residual current protection; typed in a row, each reaches its component.
        /// </summary>
        [Fact]
        public void TheEntriesTheChangeUseCasesTake_AreRowsOfTheGridAndTheTree_AndTypedThereReachTheComponents()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var supply = blocks[0].ElectricalComponents.Values.Single(c => c.ElectricalComponent is LVNetworkFeeder);
                var busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                var fuse = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var breaker = project.Add(FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType).ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var @switch = project.Add(FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType).ElectricalComponents.Values.Single(c => c.ElectricalComponent is Switch);
                var typed = new (ElectricalNetworkComponent Item, string Name, string Value)[]
                {
                    (supply, "IsEquipotentialBonding", "True"), (busbar, "Polarity", null), (busbar, "EquipotentialBoundingTypeOf", "None"),
                    (cable, "LiveConductorType", "Single-core cables"), (cable, "CsaMaxRequested", null), (breaker, "StandardTypeOf", "Household or similar"),
                    (breaker, "ISizePhaseUser", "32"), (breaker, "IsFiliationAsked", "True"), (fuse, "ISizePhaseUser", "25"), (@switch, "HasRcd", "True"),
                };
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                foreach (var entry in typed)
                {
                    var property = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(entry.Item, new ElectricalPropertyData(entry.Name, "Entry", "Component", null, null, null), main);
                    Assert.False(string.IsNullOrEmpty(property.ShortLabel) || ElectricalPropertyTools.GetElectricalPropertyCellType(property) == ElectricalPropertyCellType.Empty, entry.Name);
                    if (entry.Value != null)
                    {
                        property.DisplayedValue = property is BooleanElectricalProperty ? ((BooleanElectricalProperty)property).LocalizeValue(true) : entry.Value;
                    }

                    Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                        Assert.Equal(property.DisplayedValue, Rows(presenter, entry.Item, project)["Component." + entry.Name]));
                }

                Assert.Equal("None", ((Busbar)busbar.ElectricalComponent).EquipotentialBoundingTypeOf.Value.ToString());
                Assert.True(((LVNetworkFeeder)supply.ElectricalComponent).IsEquipotentialBonding.Value);
                Assert.Equal("Single_core", ((Cable)cable.ElectricalComponent).LiveConductorType.Value.ToString());
                var circuitBreaker = (CircuitBreaker)breaker.ElectricalComponent;
                Assert.Equal(new object[] { "HouseholdOrAnalog", 32.0, true, 25.0, true }, new object[] { circuitBreaker.StandardTypeOf.Value.ToString(), circuitBreaker.ISizePhaseUser.Value, circuitBreaker.IsFiliationAsked.Value, ((Switchgear)fuse.ElectricalComponent).ISizePhaseUser.Value, ((Switchgear)@switch.ElectricalComponent).HasRcd.Value });
            }
        }
        /// <summary>
        /// The entries 074's default-property links give each cable, busway and fuse from the project's settings, which 069 and
        /// 067 read per component, are entry rows of the grid and the tree, with their labels: a cable's neutral cross-section,
        /// sizing current and largest voltage drop, a busway's (link, distribution, lighting) air temperature, sizing current and
        /// largest voltage drop, a fuse's sizing alone, and a busbar's target power factor and compensation threshold, against
        /// which 069 warns of a board to compensate; no file listed them, so a circuit or a board could not take its own.
        /// </summary>
        [Fact]
        public void TheEntriesTheProjectDefaultsGive_AreRowsOfTheGridAndTheTree_AndTypedThereAreTheComponentsOwn()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                var fuse = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var busways = new[] { FunctionalBlockTypeEnumeration.CBBtsInterconnexionBlockType, FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType, FunctionalBlockTypeEnumeration.CBBtsLightingLoadBlockType }
                    .Select(type => project.Add(type).ElectricalComponents.Values.Single(c => c.ElectricalComponent is Bts)).ToList();
                var typed = new List<(ElectricalNetworkComponent Item, string Name, string Value)> { (cable, "NeutralPhaseCsaRequested", "Half"), (cable, "SizingCurrentChoice", "In"), (cable, "DeltaUMax", "3"), (fuse, "IsFuseSizedAlone", "True"), (busbar, "TargetCosPhi", "0.95"), (busbar, "ReactivePowerForCompensationThreshold", "10000") };
                typed.AddRange(busways.SelectMany(busway => new[] { (busway, "AmbientTemperatureAir", "45"), (busway, "SizingCurrentChoice", "In"), (busway, "DeltaUMax", "2") }));
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                foreach (var entry in typed)
                {
                    var property = (ElectricalProperty)ElectricalPropertyTools.GetPropertyFromName(entry.Item, new ElectricalPropertyData(entry.Name, "Entry", "Component", null, null, null), main);
                    Assert.False(string.IsNullOrEmpty(property.ShortLabel) || ElectricalPropertyTools.GetElectricalPropertyCellType(property) == ElectricalPropertyCellType.Empty, entry.Name);
                    property.DisplayedValue = property is BooleanElectricalProperty ? ((BooleanElectricalProperty)property).LocalizeValue(true) : entry.Value;
                    Assert.All(new[] { typeof(SE_WPF_ModuleFBGridPresenter), typeof(SE_WPF_ModuleFBtreePresenter) }, presenter =>
                        Assert.Equal(property.DisplayedValue, Rows(presenter, entry.Item, project)["Component." + entry.Name]));
                }

                var sized = (Cable)cable.ElectricalComponent;
                Assert.Equal(new object[] { "Half", "In", 3.0, true }, new object[] { sized.NeutralPhaseCsaRequested.Value, sized.SizingCurrentChoice.Value, sized.DeltaUMax.Value, ((FuseCombinationUnit)fuse.ElectricalComponent).IsFuseSizedAlone.Value });
                Assert.Equal(new[] { 0.95, 10000 }, new[] { ((Busbar)busbar.ElectricalComponent).TargetCosPhi.Value, ((Busbar)busbar.ElectricalComponent).ReactivePowerForCompensationThreshold.Value });
                Assert.All(busways.Select(busway => (Bts)busway.ElectricalComponent), bts => Assert.Equal(new object[] { 45.0, "In", 2.0 }, new object[] { bts.AmbientTemperatureAir.Value, bts.SizingCurrentChoice.Value, bts.DeltaUMax.Value }));
            }
        }
    }
}
