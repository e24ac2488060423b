namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Metadata;
    using System.Reflection.PortableExecutable;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using Xunit;

    /// <summary>
    /// A screen's controls reach its presenter only through the paths its XAML binds, which WPF resolves when
    /// the screen runs. Each path is looked up here among the public properties of the type that the screen's
    /// module sets as DataContext (a template's paths among those of its DataType). The presenters do not
    /// load on Linux (their fields of WPF value types, such as Visibility, need PresentationCore, which the
    /// tests do not have), so their properties are read from the assemblies' metadata, base types included.
    /// </summary>
    public class ScreenBindingTests
    {
        private const string MyEcodial = "JaldeMex.SRP.Modules.MyEcodial";
        private const string MyEcodialView = "JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View.";
        private const string MyEcodialWizard = "JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.";
        private const string Schema = "JaldeMex.SRP.Modules.Schema";
        private const string MoiDrawingData = "JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.CableMoiDrawingData";
        private const string Environment034 = "JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules";
        private const string Shell = "JaldeMex.Shell";
        private const string ShellViewModel = "JaldeMex.CustomerSoftware.Pace.Shell.ViewModel.";
        private const string ContainerViewModel = "JaldeMex.CustomerSoftware.Pace.Shell.Controls.Container.ViewModel.ContainerControlViewModel";

        /// <summary>Each screen: its XAML file from the checkout's root, then the assembly and full name of its DataContext's type.</summary>
        public static readonly string[][] Screens =
        {
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/se_wpf_modulereportview.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleReportPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleSchematicView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleSchematicPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleElectricalNetworkView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleElectricalNetworkPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleCalculAlarmeView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleCalculAlarmePresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleFBtreeView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleFBtreePresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleFBGridView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleFBGridPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/TreeProperties/Controls/TreePropertiesUserControl.xaml", MyEcodial, MyEcodialWizard + "ModuleFBtree.View.Data.TreePropertiesDatas" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleProtectionCurveView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleProtectionCurvePresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleProtectionCurve/View/Controls/SE_WPF_ModuleProtectionCurveUserControl.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleProtectionCurvePresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleNetworkDefinition/View/Controls/NetworkParametersUserControl.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleNetworkDefinitionPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleManualChoiceWizard/View/SE_WPF_ModuleManualChoiceWizardView.xaml", MyEcodial, MyEcodialWizard + "ModuleManualChoiceWizard.SE_WPF_ModuleManualChoiceWizardPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModulePropertiesSelectorWizard/View/SE_WPF_ModulePropertiesSelectorWizardView.xaml", MyEcodial, MyEcodialWizard + "ModulePropertiesSelectorWizard.SE_WPF_ModulePropertiesSelectorWizardPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleCableMoiWizard/View/SE_WPF_ModuleCableMoiWizardView.xaml", MyEcodial, MyEcodialWizard + "ModuleCableMoiWizard.SE_WPF_ModuleCableMoiWizardPresenter" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleCableMoiWizard/View/SE_WPF_ModuleCableMoiDrawingView.xaml", MyEcodial, MyEcodialWizard + "ModuleCableMoiWizard.SE_WPF_ModuleCableMoiWizardPresenter" },
            // The installation drawing's layers: the control's DataContext is a cable's drawing data.
            new[] { "040_JaldeMexCustomerSoftwareSRPModul/src/Control/UCSchemaMoi.xaml", Schema, MoiDrawingData },
            new[] { "040_JaldeMexCustomerSoftwareSRPModul/src/Control/UCSchemaMoiForHto.xaml", Schema, MoiDrawingData },
            new[] { "034_JaldeMex/src/CustomerSoftware/SRP/CSEnvironment/Modules/View/SE_WPF_ModuleHeaderView.xaml", Environment034, Environment034 + ".View.SE_WPF_ModuleHeaderPresenter" },
            // The header bar's title binds the bar's own properties (its panel's DataContext is the control), which 034's header view fills.
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/HeaderBarControl.xaml", Shell, "JaldeMex.CustomerSoftware.Pace.Shell.Controls.HeaderBarControl" },
            new[] { "034_JaldeMex/src/CustomerSoftware/SRP/CSEnvironment/Modules/View/PrintWindow.xaml", Environment034, Environment034 + ".View.SE_WPF_ModuleHeaderPresenter" },
            new[] { "034_JaldeMex/src/CustomerSoftware/SRP/CSEnvironment/Modules/View/SE_WPF_ModuleStartPageView.xaml", Environment034, Environment034 + ".View.StartPageViewModel2" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/StartPageControl.xaml", Shell, ShellViewModel + "StartPageViewModel" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/RssInformationControl.xaml", Shell, ShellViewModel + "RssInformationViewModel" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/RegistrationControl.xaml", Shell, ShellViewModel + "RegistrationViewModel" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/ContainerElementViewControl.xaml", Shell, "JaldeMex.CustomerSoftware.Pace.Shell.Model.IUserView" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/TaskContainerControl.xaml", Shell, ContainerViewModel },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/TaskSelectorControl.xaml", Shell, "JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskSelectorViewModel" },
            new[] { "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/ViewSelectorControl.xaml", Shell, "JaldeMex.CustomerSoftware.Pace.Shell.Controls.ViewSelector.ViewModel.ViewSelectorViewModel" },
            new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleSolutionView.xaml", MyEcodial, MyEcodialView + "SE_WPF_ModuleSolutionPresenter" },
        };

        /// <summary>The controls that a screen's binding finds as its ancestor, by full name, with the assembly and
        /// full name of the DataContext that their code sets.</summary>
        private static readonly Dictionary<string, string[]> AncestorDataContexts = new Dictionary<string, string[]>
        {
            { "JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskContainerControl", new[] { Shell, ContainerViewModel } },
        };

        [Fact]
        public void EveryPathAScreenBindsIsAPropertyOfItsDataContext()
        {
            string root = Root();
            List<string> unknown = new List<string>();
            foreach (string[] screen in Screens)
            {
                XDocument xaml = XDocument.Load(Path.Combine(root, screen[0]));
                int checkedPaths = Check(xaml.Root, screen[1], screen[2], Properties(screen[1], screen[2]), unknown, screen[0]);
                Assert.True(checkedPaths > 0, screen[0] + " binds nothing that is checked");
            }
            Assert.True(unknown.Count == 0, string.Join(Environment.NewLine, unknown));
        }

        /// <summary>
        /// The report and solution previews are a Windows Forms text control in 045's switcher, which covers the
        /// screen's message: the switcher shows while the presenter holds a preview (ShowTextControl) and the message
        /// while it holds none (HideTextControl), the two values the presenter keeps opposite.
        /// </summary>
        [Fact]
        public void APreviewsSwitcherShowsWhileThereIsAPreview_AndItsMessageWhileThereIsNone()
        {
            foreach (string view in new[] { "se_wpf_modulereportview.xaml", "SE_WPF_ModuleSolutionView.xaml" })
            {
                XDocument xaml = XDocument.Load(Path.Combine(Root(), "039_JaldeMexCustomerSoftwareSRPModul/src/View", view));
                Func<string, string> shownBy = name => BindingPath((string)xaml.Descendants()
                    .Single(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == name).Attribute("Visibility"));

                Assert.Equal("ShowTextControl", shownBy("XamlSwitcher"));
                Assert.Equal("HideTextControl", shownBy("Message"));
            }
        }

        /// <summary>
        /// The manual choice window's lists show the controller's lists they are named after (the properties to choose,
        /// in their cascading order, then the device they give), and the window lets the choice be made among the
        /// alternate solutions or the whole catalogue, each while the controller allows it.
        /// </summary>
        [Fact]
        public void TheManualChoiceWindowShowsItsControllersListsAndCatalogues()
        {
            XDocument view = XDocument.Load(Path.Combine(Root(), Screens.Single(s => s[0].EndsWith("ManualChoiceWizardView.xaml", StringComparison.Ordinal))[0]));
            Func<string, string> listSource = name => BindingParts((string)view.Descendants()
                .Single(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == name).Attribute("ItemsSource"))["Path"];
            List<string> enabledBy = view.Descendants().Select(e => (string)e.Attribute("IsEnabled")).Where(v => v != null).Select(v => BindingParts(v)["Path"]).ToList();

            Assert.Equal("ManualChoiceController.ChooseOrderList", listSource("OrderList"));
            Assert.Equal("ManualChoiceController.ResultOrderList", listSource("ResultList"));
            Assert.Equal("ManualChoiceController.SecondResultOrderList", listSource("SecondResultList"));
            Assert.Equal(new[] { "AlternateCatalogCanBeSelected", "FullCatalogCanBeSelected" }, enabledBy);
        }

        /// <summary>
        /// The motor starter's window shows, below its cascading choices, the starting current ratio ILR/Ir of the chosen start-up
        /// (a property of its controller outside the choice list, which the controller bounds by start-up, 4–10 on line, and hides
        /// for a drive): the window listed the choices alone, so the ratio could not be seen or typed there.
        /// </summary>
        [Fact]
        public void TheMotorStartersWindowShowsItsStartingCurrentRatio()
        {
            XDocument view = XDocument.Load(Path.Combine(Root(), Screens.Single(s => s[0].EndsWith("PropertiesSelectorWizardView.xaml", StringComparison.Ordinal))[0]));
            List<string> contents = view.Descendants().Select(e => (string)e.Attribute("Content")).Where(v => v != null).Select(v => BindingParts(v)["Path"]).ToList();

            Assert.Equal(new[] { "PropertiesSelectorController.ILRDividedByIr" }, contents);
        }

        /// <summary>
        /// The diagram's annotation choices pass a mode's name, which the presenter parses as a
        /// BusinessAnnotationDisplayMode; when the controller announces that mode, the presenter sets the flag of
        /// one choice (Design, Solution, ComputedCurrent; any other mode shows Design), which must be the one that
        /// passed it.
        /// </summary>
        [Fact]
        public void EachAnnotationChoicePassesTheModeWhoseFlagChecksIt()
        {
            Dictionary<BusinessAnnotationDisplayMode, string> flags = new Dictionary<BusinessAnnotationDisplayMode, string>
            {
                { BusinessAnnotationDisplayMode.Design, "AnnotationDesign" },
                { BusinessAnnotationDisplayMode.Solution, "AnnotationSolution" },
                { BusinessAnnotationDisplayMode.ComputedCurrent, "AnnotationComputed" },
            };
            XDocument xaml = XDocument.Load(Path.Combine(Root(), Screens[1][0]));
            List<XElement> choices = xaml.Descendants().Where(e => (string)e.Attribute("Command") == "{Binding SelectingAnnotationTypeCommandDelegate}").ToList();

            Assert.Equal(flags.Count, choices.Count);
            foreach (XElement choice in choices)
            {
                BusinessAnnotationDisplayMode mode = (BusinessAnnotationDisplayMode)Enum.Parse(typeof(BusinessAnnotationDisplayMode), (string)choice.Attribute("CommandParameter"));
                Assert.True(flags.ContainsKey(mode), mode + " is shown back as Design");
                Assert.Equal(flags[mode], BindingParts((string)choice.Attribute("IsChecked"))["Path"]);
            }
        }

        /// <summary>
        /// The diagram is a Windows Forms control, which covers whatever the screen draws over it: the palette
        /// stands in the expander's HostedContent, which the expander shows in its own window (its Content lay
        /// under the diagram and its window stayed empty). Each entry's toggle shows its element's IsSelected,
        /// which the presenter sets on a click, a drop, Escape and a click on an entry the kernel does not build.
        /// </summary>
        [Fact]
        public void ThePaletteIsShownAboveTheDiagram_AndItsEntriesShowTheirSelection()
        {
            XDocument view = XDocument.Load(Path.Combine(Root(), Screens[1][0]));
            XElement hosted = view.Descendants().Single(e => e.Name.LocalName == "HostedWindowExpander.HostedContent");
            Assert.Contains(hosted.Descendants(), e => e.Name.LocalName == "PaletteUserControl");

            XDocument palette = XDocument.Load(Path.Combine(Root(), "039_JaldeMexCustomerSoftwareSRPModul/src/ModuleSchematic/View/Palette/paletteusercontrol.xaml"));
            XElement toggle = palette.Descendants().Single(e => e.Name.LocalName == "ToggleButton");
            Assert.Equal("{Binding IsSelected}", (string)toggle.Attribute("IsChecked"));
        }

        /// <summary>
        /// A resource that a view reads by key ({StaticResource}, {DynamicResource}, or FindResource in its own
        /// code) and that nothing in its reach defines throws when the view loads, so none of its jobs is reached;
        /// the application's App.xaml defines none. Each key of every view of 034, 039 and 084 is defined in the
        /// view itself or in a dictionary it merges, and each merged dictionary is a page of the project that its
        /// pack URI names.
        /// </summary>
        [Fact]
        public void EveryResourceAViewReadsIsDefinedWhereTheViewLoads()
        {
            string root = Root();
            List<string> missing = new List<string>();
            foreach (string file in new[] { "034_JaldeMex", "039_JaldeMexCustomerSoftwareSRPModul", "084_JaldeMexCustomerSoftwarePaceShel" }
                .SelectMany(part => Directory.GetFiles(Path.Combine(root, part, "src"), "*.xaml", SearchOption.AllDirectories)))
            {
                string view = Path.GetRelativePath(root, file);
                XDocument xaml = XDocument.Load(file);
                HashSet<string> keys = ResourceKeys(xaml);
                foreach (string source in xaml.Descendants().Where(e => e.Name.LocalName == "ResourceDictionary").Select(e => (string)e.Attribute("Source")).Where(s => s != null))
                {
                    string dictionary = PackUriPage(root, source);
                    if (dictionary == null)
                        missing.Add(view + " merges " + source);
                    else
                        keys.UnionWith(ResourceKeys(XDocument.Load(dictionary)));
                }
                string code = new[] { file + ".cs", Path.ChangeExtension(file, ".cs") }.FirstOrDefault(File.Exists);
                IEnumerable<Match> reads = Regex.Matches(File.ReadAllText(file), @"\{(?:Static|Dynamic)Resource\s+(?:ResourceKey=)?([^}\s,]+)").Cast<Match>();
                if (code != null)
                    reads = reads.Concat(Regex.Matches(File.ReadAllText(code), @"(?<![\w.])(?:this\.)?FindResource\(""([^""]+)""\)").Cast<Match>());
                missing.AddRange(reads.Select(m => m.Groups[1].Value).Where(key => !keys.Contains(key)).Select(key => view + " reads " + key));
            }
            Assert.True(missing.Count == 0, string.Join(Environment.NewLine, missing));
        }

        private static HashSet<string> ResourceKeys(XDocument xaml)
        {
            return new HashSet<string>(xaml.Descendants().Attributes().Where(a => a.Name.LocalName == "Key").Select(a => a.Value));
        }

        /// <summary>The file of the page that a pack URI (pack://application:,,,/Assembly;component/path) names, found
        /// in the project named after the assembly (by its Link, else by its path), else null.</summary>
        private static string PackUriPage(string root, string uri)
        {
            string[] parts = uri.Substring("pack://application:,,,/".Length).Split(new[] { ";component/", ";Component/" }, StringSplitOptions.None);
            string project = Directory.GetDirectories(root).Select(part => Path.Combine(part, parts[0] + ".csproj")).FirstOrDefault(File.Exists);
            if (project == null)
                return null;
            XElement page = XDocument.Load(project).Descendants("Page").FirstOrDefault(p => string.Equals((string)p.Attribute("Link"), parts[1], StringComparison.OrdinalIgnoreCase));
            string file = Path.Combine(Path.GetDirectoryName(project), page == null ? parts[1] : (string)page.Attribute("Update"));
            return File.Exists(file) ? file : null;
        }

        internal static string Root()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "JaldeMex.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            return root;
        }

        /// <summary>
        /// Checks the bindings of the element and its descendants against the properties of the type that is
        /// their DataContext (null inside a template without DataType: not checked); returns how many it checked.
        /// </summary>
        private static int Check(XElement element, string assembly, string dataContextType, HashSet<string> properties, List<string> unknown, string file)
        {
            XElement screen = element.Document.Root;
            if (element.Name.LocalName.EndsWith("Template", StringComparison.Ordinal) && !element.Name.LocalName.Contains('.'))
            {
                string dataType = (string)element.Attribute("DataType");
                properties = dataType == null ? null : Properties(screen, dataType.Trim('{', '}').Split(' ')[1], assembly);
            }
            // An element that binds its own DataContext to a property gives its other bindings and its children
            // that property's type; the DataContext binding itself reads the inherited one.
            HashSet<string> inherited = properties;
            string contextPath = BindingPath((string)element.Attribute("DataContext"));
            if (contextPath != null && properties != null)
            {
                string[] type = PropertyType(assembly, dataContextType, contextPath);
                assembly = type[0];
                dataContextType = type[1];
                properties = Properties(assembly, dataContextType);
            }
            int count = 0;
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Value.StartsWith("{Binding", StringComparison.Ordinal)))
            {
                Dictionary<string, string> binding = BindingParts(attribute.Value);
                string path;
                binding.TryGetValue("Path", out path);
                HashSet<string> source = attribute.Name.LocalName == "DataContext" ? inherited : properties;
                if (binding.ContainsKey("ElementName"))
                {
                    count++;
                    if (!screen.DescendantsAndSelf().Any(e => e.Attributes().Any(a => a.Name.LocalName == "Name" && a.Value == binding["ElementName"])))
                        unknown.Add(file + ": " + element.Name.LocalName + "." + attribute.Name.LocalName + " names no element " + binding["ElementName"]);
                    continue;
                }
                if (binding.ContainsKey("Source") || path == null)
                    continue;
                if (binding.ContainsKey("RelativeSource"))
                {
                    // An ancestor's DataContext: the screen itself (its DataContext's members) or a control whose
                    // code sets its DataContext.
                    if (!path.StartsWith("DataContext.", StringComparison.Ordinal))
                        continue;
                    path = path.Substring("DataContext.".Length);
                    string relativeSource = binding["RelativeSource"];
                    string ancestorType = relativeSource.Contains("{x:Type ") ? relativeSource.Split(new[] { "{x:Type " }, StringSplitOptions.None)[1].Split('}')[0] : null;
                    string[] ancestorContext;
                    // An ancestor of the screen's own XAML (the screen itself, or a list around a template) that
                    // no element below it gives another DataContext: it has the DataContext in force here.
                    XElement ancestor = element.Ancestors().FirstOrDefault(a => relativeSource.Contains("AncestorType=" + a.Name.LocalName + "}"));
                    if (ancestor != null && !element.AncestorsAndSelf().TakeWhile(e => e != ancestor).Any(e => e.Attribute("DataContext") != null))
                        source = Properties(assembly, dataContextType);
                    else if (ancestorType != null && AncestorDataContexts.TryGetValue(ClrName(screen, ancestorType), out ancestorContext))
                        source = Properties(ancestorContext[0], ancestorContext[1]);
                    else
                        continue;
                }
                if (source == null)
                    continue;
                string member = path.Split('.', '[')[0];
                count++;
                if (!source.Contains(member))
                    unknown.Add(file + ": " + element.Name.LocalName + "." + attribute.Name.LocalName + " binds " + path);
            }
            foreach (XElement child in element.Elements())
                count += Check(child, assembly, dataContextType, properties, unknown, file);
            return count;
        }

        /// <summary>The plain property path of a {Binding …} on the DataContext, else null.</summary>
        private static string BindingPath(string markup)
        {
            if (markup == null || !markup.StartsWith("{Binding", StringComparison.Ordinal))
                return null;
            Dictionary<string, string> binding = BindingParts(markup);
            string path;
            return binding.Count == 1 && binding.TryGetValue("Path", out path) && !path.Contains('.') ? path : null;
        }

        /// <summary>The assembly and full name of the type of the type's (or a base type's) property.</summary>
        private static string[] PropertyType(string assembly, string typeName, string property)
        {
            foreach (TypeLevel level in TypeChain(assembly, typeName))
            {
                foreach (PropertyDefinition definition in level.Type.GetProperties().Select(level.Reader.GetPropertyDefinition))
                {
                    if (level.Reader.GetString(definition.Name) == property)
                        return definition.DecodeSignature(new TypeNames(level.Assembly), null).ReturnType;
                }
            }
            return new[] { assembly, null };
        }

        /// <summary>The type and its base types, each read from its assembly's metadata while it is visited,
        /// up to the first that is not in the tests' folder.</summary>
        private static IEnumerable<TypeLevel> TypeChain(string assembly, string typeName)
        {
            while (typeName != null && File.Exists(Path.Combine(AppContext.BaseDirectory, assembly + ".dll")))
            {
                using (PEReader pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, assembly + ".dll"))))
                {
                    MetadataReader reader = pe.GetMetadataReader();
                    TypeDefinition type = reader.TypeDefinitions.Select(reader.GetTypeDefinition)
                        .Single(t => reader.GetString(t.Namespace) + "." + reader.GetString(t.Name) == typeName);
                    yield return new TypeLevel { Assembly = assembly, Reader = reader, Type = type };
                    string[] baseType = type.BaseType.IsNil ? new[] { assembly, null } : new TypeNames(assembly).Name(reader, type.BaseType);
                    assembly = baseType[0];
                    typeName = baseType[1];
                }
            }
        }

        private sealed class TypeLevel
        {
            public string Assembly;
            public MetadataReader Reader;
            public TypeDefinition Type;
        }

        /// <summary>Names a signature's types as their assembly and full name.</summary>
        private sealed class TypeNames : ISignatureTypeProvider<string[], object>
        {
            private readonly string assembly;

            public TypeNames(string assembly)
            {
                this.assembly = assembly;
            }

            public string[] Name(MetadataReader reader, EntityHandle handle)
            {
                if (handle.Kind == HandleKind.TypeDefinition)
                    return GetTypeFromDefinition(reader, (TypeDefinitionHandle)handle, 0);
                if (handle.Kind == HandleKind.TypeReference)
                    return GetTypeFromReference(reader, (TypeReferenceHandle)handle, 0);
                return new[] { assembly, null };
            }

            public string[] GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind)
            {
                TypeDefinition type = reader.GetTypeDefinition(handle);
                return new[] { assembly, reader.GetString(type.Namespace) + "." + reader.GetString(type.Name) };
            }

            public string[] GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind)
            {
                TypeReference type = reader.GetTypeReference(handle);
                if (type.ResolutionScope.Kind != HandleKind.AssemblyReference)
                    return new[] { assembly, null };
                return new[] { reader.GetString(reader.GetAssemblyReference((AssemblyReferenceHandle)type.ResolutionScope).Name), reader.GetString(type.Namespace) + "." + reader.GetString(type.Name) };
            }

            public string[] GetTypeFromSpecification(MetadataReader reader, object context, TypeSpecificationHandle handle, byte rawTypeKind) { return new[] { assembly, null }; }
            public string[] GetPrimitiveType(PrimitiveTypeCode typeCode) { return new[] { assembly, null }; }
            public string[] GetSZArrayType(string[] elementType) { return new[] { assembly, null }; }
            public string[] GetArrayType(string[] elementType, ArrayShape shape) { return new[] { assembly, null }; }
            public string[] GetByReferenceType(string[] elementType) { return elementType; }
            public string[] GetPointerType(string[] elementType) { return new[] { assembly, null }; }
            public string[] GetPinnedType(string[] elementType) { return elementType; }
            public string[] GetModifiedType(string[] modifier, string[] unmodifiedType, bool isRequired) { return unmodifiedType; }
            public string[] GetGenericInstantiation(string[] genericType, System.Collections.Immutable.ImmutableArray<string[]> typeArguments) { return genericType; }
            public string[] GetGenericMethodParameter(object context, int index) { return new[] { assembly, null }; }
            public string[] GetGenericTypeParameter(object context, int index) { return new[] { assembly, null }; }
            public string[] GetFunctionPointerType(MethodSignature<string[]> signature) { return new[] { assembly, null }; }
        }

        /// <summary>The parts of a {Binding …} markup: its first unnamed part is the Path.</summary>
        private static Dictionary<string, string> BindingParts(string markup)
        {
            Dictionary<string, string> parts = new Dictionary<string, string>();
            string body = markup.Substring("{Binding".Length, markup.Length - "{Binding".Length - 1);
            int depth = 0, start = 0;
            for (int i = 0; i <= body.Length; i++)
            {
                if (i < body.Length && body[i] != ',')
                {
                    depth += body[i] == '{' ? 1 : body[i] == '}' ? -1 : 0;
                    continue;
                }
                if (depth > 0)
                    continue;
                string part = body.Substring(start, i - start).Trim();
                start = i + 1;
                int equals = part.IndexOf('=');
                if (equals >= 0)
                    parts[part.Substring(0, equals).Trim()] = part.Substring(equals + 1).Trim();
                else if (part.Length > 0)
                    parts["Path"] = part;
            }
            return parts;
        }

        /// <summary>The properties of the type that a XAML name with its prefix (local:Name) maps to; without
        /// an assembly in its namespace, the type is in the assembly given with the screen.</summary>
        private static HashSet<string> Properties(XElement screen, string prefixedName, string assembly)
        {
            string[] clrNamespace = screen.GetNamespaceOfPrefix(prefixedName.Split(':')[0]).NamespaceName.Split(';');
            if (clrNamespace.Length > 1)
                assembly = clrNamespace[1].Substring("assembly=".Length);
            return Properties(assembly, ClrName(screen, prefixedName));
        }

        /// <summary>The full name of the type that a XAML name with its prefix (local:Name) maps to.</summary>
        private static string ClrName(XElement screen, string prefixedName)
        {
            string[] name = prefixedName.Split(':');
            return screen.GetNamespaceOfPrefix(name[0]).NamespaceName.Split(';')[0].Substring("clr-namespace:".Length) + "." + name[1];
        }

        /// <summary>The names of the type's public properties and of its base types', read from the assemblies' metadata.</summary>
        private static HashSet<string> Properties(string assembly, string typeName)
        {
            HashSet<string> properties = new HashSet<string>();
            foreach (TypeLevel level in TypeChain(assembly, typeName))
            {
                foreach (PropertyDefinition property in level.Type.GetProperties().Select(level.Reader.GetPropertyDefinition))
                {
                    MethodDefinitionHandle getter = property.GetAccessors().Getter;
                    if (!getter.IsNil && (level.Reader.GetMethodDefinition(getter).Attributes & MethodAttributes.MemberAccessMask) == MethodAttributes.Public)
                        properties.Add(level.Reader.GetString(property.Name));
                }
            }
            return properties;
        }
    }
}
