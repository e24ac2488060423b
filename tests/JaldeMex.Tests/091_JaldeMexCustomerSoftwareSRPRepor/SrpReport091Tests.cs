namespace JaldeMex.Tests.SrpReport091
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
    using JaldeMex.CustomerSoftware.SRP.Report;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// The report jobs that run without WPF on a small kernel project (a new project with one
    /// busbar). Building a report (TranslateTag) reaches the kernel's protection couples, whose
    /// curve geometry needs WPF, so it is compiled here but not run.
    /// </summary>
    [Collection("RegulationArea")]
    public class SrpReport091Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private static readonly System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo("en-US");

        private static KernelProject NewProjectWithOneBusbar()
        {
            var kernelController = new KernelController();
            var newProject = (UseCaseNewProject)kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject);
            newProject.LaunchUseCase();
            var addBlock = (UseCaseElectricalNetworkAddFunctionalBlock)kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(addBlock.LaunchUseCase(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            return kernelController.CurrentProject;
        }

        [Fact]
        public void SplitReport_GivesTheFullAndMainReportsAndTheSwitchboardPartsOfAKernelProject()
        {
            KernelProject project = NewProjectWithOneBusbar();
            FunctionalBlock busbarBlock = project.CurrentElectricalNetwork.FunctionalBlocks.Values.Single();
            // A block whose components the network calculation has not sized has no preview.
            Assert.False(SRPReportGenerator.IsFunctionalBlockCanBePreviewed(project, busbarBlock.Id));

            using (var generator = new SRPReportGenerator(Culture))
            {
                var items = generator.SplitReport(project, 0);

                // One board with one busbar: its part report is named after the board alone, and
                // the busbar block is in no BTS or disconnected report.
                string board = project.CurrentElectricalNetwork.LVSwitchboardDictionary.Values.Single().Name.DisplayedValue;
                Assert.Equal(new[] { "Full FullReport", "Main MainReport", "Part " + board }, items.Select(i => i.Type + " " + i.Name));
                Assert.True(items[0].IsEnabled);

                // A project with more blocks than a report may hold keeps its full report, disabled.
                Assert.False(generator.SplitReport(project, -1)[0].IsEnabled);
            }
        }

        [Fact]
        public void SplitReport_CutsASwitchboardOverTheLimitPerBusbarAndGivesABuswayDistributionItsPart()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = network.SourceBusbarAndLoad();
                Assert.True(network.Connect(blocks[1], network.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)));
                network.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                string board = network.Network.LVSwitchboardDictionary.Values.Single().Name.DisplayedValue;
                string busbar = board + " - " + blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().Name.DisplayedValue;

                using (var generator = new SRPReportGenerator(Culture))
                {
                    // One fed block a part: the busbar's two loads give two parts, each holding the
                    // source that feeds it; outside any switchboard, a busway distribution (with the
                    // blocks it joins) makes its own part, and no block is left over as disconnected.
                    Assert.Equal(new[] { "FullReport", "MainReport", busbar + " (1)", busbar + " (2)", "BTSDistributionBlocksReport" },
                        generator.SplitReport(network.Controller.CurrentProject, 1).Select(i => i.Name));
                }
            }
        }

        /// <summary>
        /// A busbar over the limit opens a new part for a block it feeds alone: its source, connected after
        /// a full part, made a part of its own holding no fed block.
        /// </summary>
        [Fact]
        public void SplitReport_OpensANewPartOnlyForABlockTheBusbarFeeds()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock busbar = network.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), load = network.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(network.Connect(busbar, load));
                FunctionalBlock source = network.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
                Assert.True(network.Connect(source, busbar));

                using (var generator = new SRPReportGenerator(Culture))
                {
                    ReportItem part = generator.SplitReport(network.Controller.CurrentProject, 1).Single(i => i.Type == ReportType.Part);
                    var reports = (Dictionary<Guid, List<Guid>>)typeof(SRPReportGenerator).GetField("reports", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
                    Assert.Equal(new[] { source.Id, load.Id, busbar.Id }.OrderBy(id => id), reports[part.Id].OrderBy(id => id));
                }
            }
        }

        /// <summary>
        /// The busway part holds each block once: a block joining two busway distributions outside any
        /// switchboard was listed by each of them.
        /// </summary>
        [Fact]
        public void SplitReport_GivesTheBuswayPartEachOfItsBlocksOnce()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock first = network.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType), link = network.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
                FunctionalBlock second = network.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(network.Connect(first, link));
                Assert.True(network.Connect(link, second));

                using (var generator = new SRPReportGenerator(Culture))
                {
                    ReportItem part = generator.SplitReport(network.Controller.CurrentProject, 0).Single(i => i.Type == ReportType.Part);
                    var reports = (Dictionary<Guid, List<Guid>>)typeof(SRPReportGenerator).GetField("reports", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
                    Assert.Equal(network.Network.FunctionalBlocks.Keys.OrderBy(id => id), reports[part.Id].OrderBy(id => id));
                }
            }
        }

        /// <summary>
        /// A switchboard's part report holds each of its blocks once: an LV/LV transformer interconnection
        /// encloses its fuse, transformer and breaker in the board, and was listed three times, so the
        /// report listed its devices three times.
        /// </summary>
        [Fact]
        public void SplitReport_GivesASwitchboardPartEachOfItsBlocksOnce()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = network.SourceBusbarAndLoad();
                Assert.True(network.Connect(blocks[1], network.Add(FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBCableInterconnexionBlockType)));

                using (var generator = new SRPReportGenerator(Culture))
                {
                    ReportItem part = generator.SplitReport(network.Controller.CurrentProject, 0).Single(i => i.Type == ReportType.Part);
                    var reports = (Dictionary<Guid, List<Guid>>)typeof(SRPReportGenerator).GetField("reports", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
                    Assert.Equal(network.Network.FunctionalBlocks.Keys.OrderBy(id => id), reports[part.Id].OrderBy(id => id));
                }
            }
        }

        /// <summary>
        /// The report's RCD discrimination couples are those whose devices the walks from each busbar
        /// find. The resolver's constructor does not run here (it holds a local of 070's RcdCouple,
        /// whose points are WPF's), so the walks are called on a resolver made without it.
        /// </summary>
        [Fact]
        public void RcdWalks_FromABusbar_FindTheResidualCurrentDevicesThatItFeedsAndThatFeedIt()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = network.SourceBusbarAndLoad();
                NetCircuitBreaker incomer = blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                NetCircuitBreaker feeder = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                incomer.ElectricalComponent.HasRcd.Value = true;
                feeder.ElectricalComponent.HasRcd.Value = true;
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
                Func<string, IDictionary<Guid, List<Guid>>> walk = side =>
                {
                    var found = new Dictionary<Guid, List<Guid>>();
                    typeof(TranslateTag).GetField("_" + side.ToLowerInvariant() + "RcdExploitationDictionary", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, found);
                    typeof(TranslateTag).GetMethod("Retrieve" + side + "Rcd", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ElectricalNetworkComponent) }, null).Invoke(resolver, new object[] { busbar });
                    return found;
                };
                Guid mode = network.Network.ExploitationModeDictionary.MainExploitationMode.Id;

                Assert.Equal(new[] { feeder.Id }, walk("Downstream")[mode]);
                Assert.Equal(new[] { incomer.Id }, walk("Upstream")[mode]);
            }
        }

        /// <summary>
        /// A CB-cable-CB coupler joins two busbars that stay in two switchboards, and the second board's part
        /// holds the coupler without the first busbar: its discrimination couples are those whose downstream
        /// device the walk from its own busbar finds. That walk crosses the coupler backward, through the
        /// breaker's input and coupler terminals (it asked for another version's block and terminal kinds,
        /// Coupling/Cable/CbCableCbCoupler/Coupler and Bidirectional, set by none, and stopped at the near breaker).
        /// </summary>
        [Fact]
        public void DownstreamBreakerWalk_FromEitherBusbarOfACoupler_FindsBothOfItsBreakers()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock first = network.SourceBusbarAndLoad()[1];
                FunctionalBlock coupler = network.Add(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType), second = network.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(first, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, second, TerminalType.Output));
                Assert.True(network.Connect(network.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType), second));
                using (var generator = new SRPReportGenerator(Culture))
                {
                    var items = generator.SplitReport(network.Controller.CurrentProject, 0);
                    var reports = (Dictionary<Guid, List<Guid>>)typeof(SRPReportGenerator).GetField("reports", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
                    Assert.Contains(items, i => i.Type == ReportType.Part && reports[i.Id].Contains(second.Id) && reports[i.Id].Contains(coupler.Id) && !reports[i.Id].Contains(first.Id));
                }

                Guid mode = network.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Guid[] breakers = coupler.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Select(c => c.Id).OrderBy(id => id).ToArray();
                foreach (FunctionalBlock busbar in new[] { first, second })
                {
                    var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
                    var found = new Dictionary<Guid, List<Guid>>();
                    typeof(TranslateTag).GetField("_downstreamCircuitBreakerExploitationDictionary", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, found);
                    typeof(TranslateTag).GetMethod("RetrieveDownstreamCircuitBreaker", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ElectricalNetworkComponent) }, null)
                        .Invoke(resolver, new object[] { busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single() });
                    Assert.Equal(breakers, found[mode].Intersect(breakers).OrderBy(id => id));
                }
            }
        }

        /// <summary>
        /// A couple's Ik max and min names, which the report takes from its downstream protection's polarity
        /// when the curves pane has not named them: each polarity the kernel gives a protection has its names
        /// (the switch read other names alone, carried by none, and gave "NA"), and each polarity name is its own value.
        /// </summary>
        [Theory]
        // A 3P load makes its source's breaker 3P too; behind a 1P+N load the source's breaker stays 3P+N.
        [InlineData("3P")]
        [InlineData("1P+N")]
        public void ResolveIkName_NamesTheShortCircuitsOfEachPolarityTheKernelGivesAProtection(string loadPolarity)
        {
            var expected = new Dictionary<PolarityEnumeration, string> { { PolarityEnumeration.ThreePhases, "Ik3max Ik2min" }, { PolarityEnumeration.ThreePhasesNeutral, "Ik3max Ik1min" }, { PolarityEnumeration.OnePhaseNeutral, "Ik1max Ik1min" } };
            Assert.Equal(Enum.GetNames(typeof(PolarityEnumeration)).Length, Enum.GetValues(typeof(PolarityEnumeration)).Cast<int>().Distinct().Count());
            MethodInfo resolve = typeof(TranslateTag).GetMethod("resolveIkName", BindingFlags.NonPublic | BindingFlags.Static);
            Type symbol = typeof(TranslateTag).GetNestedType("IkSymbol", BindingFlags.NonPublic);
            using (var network = new KernelNetworkScope())
            {
                var load = (LoadBlock)network.SourceBusbarAndLoad()[2];
                load.LoadItem.ElectricalComponent.Polarity.DisplayedValue = loadPolarity;
                foreach (ElectricalNetworkComponent protection in network.Network.FunctionalBlocks.Values.SelectMany(b => b.ElectricalComponents.Values).Where(c => c is IHasSelectivity))
                {
                    // The couple and its calculation component are made without their constructors (WPF geometry, a calculated network).
                    var couple = (ProtectionCouple)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ProtectionCouple));
                    var downstream = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(CalculationCircuitBreaker));
                    typeof(CalculationComponent).GetField("designElectricalNetworkComponentProperty", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(downstream, protection);
                    typeof(ProtectionCouple).GetField("downStreamProtection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(couple, downstream);
                    typeof(ProtectionCouple).GetField("resources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(couple, CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance);

                    Assert.Equal(expected[protection.ElectricalComponent.PolarityAsEnum], resolve.Invoke(null, new[] { couple, Enum.Parse(symbol, "Max") }) + " " + resolve.Invoke(null, new[] { couple, Enum.Parse(symbol, "Min") }));
                }
            }
        }

        [Fact]
        public void EachReportTemplateStandsInTheSecondLanguageWithTheSameFields()
        {
            // The generator reads <templates>/<culture>/<template>; en-US and fr-CA are the languages offered.
            string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
            string[] english = Directory.GetFiles(Path.Combine(templates, "en-US"), "*.doc").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Contains("GeneralReport.doc", english);
            Assert.Equal(english, Directory.GetFiles(Path.Combine(templates, "fr-CA"), "*.doc").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            foreach (string name in english)
            {
                string en = DocumentXml(Path.Combine(templates, "en-US", name)), fr = DocumentXml(Path.Combine(templates, "fr-CA", name));
                Assert.Equal(Fields(en), Fields(fr));
                Assert.NotEqual(en, fr);
            }
        }

        /// <summary>
        /// Each couple of the discrimination report states its discrimination, in both languages: the
        /// resolver words the selectivity that 070 sets (Total, Limited …) under the field name
        /// "Discrimination" (the templates read SelectivityStatus, which only the block preview's tags
        /// fill, so every couple showed "NA"; the wording read another version's state names and gave
        /// nothing). The couples' curves need WPF, so the couples are made without them.
        /// </summary>
        [Fact]
        public void DiscriminationReport_StatesTheDiscriminationOfEachCoupleInBothLanguages()
        {
            var couples = new Dictionary<int, ProtectionCouple>();
            foreach (SelectivityStates state in new[] { SelectivityStates.Total, SelectivityStates.Limited })
            {
                var couple = (ProtectionCouple)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ProtectionCouple));
                couple.Selectivity = state;
                couple.SelectivityLimit = 1200;
                couples.Add(couples.Count, couple);
            }
            var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
            typeof(TranslateTag).GetField("listProtectionCoupleForDiscrimination", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver,
                new Dictionary<string, Dictionary<int, ProtectionCouple>> { { "ProtectionCouple0", couples } });
            MethodInfo resolve = typeof(TranslateTag).GetMethod("resolveDiscriminationComponentInstance", BindingFlags.NonPublic | BindingFlags.Instance);
            string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
            foreach (string culture in new[] { "en-US", "fr-CA" })
            {
                // The couple's own fields: those that do not name one of its two devices.
                string[] statuses = Fields(DocumentXml(Path.Combine(templates, culture, "DiscriminationReport.doc")))
                    .Select(f => System.Text.RegularExpressions.Regex.Match(f, "DiscriminationComponentInstance=([^\\\\\"&]*)").Groups[1].Value)
                    .Where(f => f.Length > 0 && !f.Contains("StreamProtection")).Distinct().ToArray();
                string status = Assert.Single(statuses);
                Assert.Equal(new[] { "Discrimination between the two devices is fully applicable.", "Discrimination between the two devices is partially applicable." },
                    couples.Keys.Select(i => resolve.Invoke(resolver, new object[] { status.Replace(".i.", "." + i + ".") })));
            }
        }

        /// <summary>
        /// The general report (full, main and each part) shows the project's information, its author and company,
        /// as the header's Settings window sets them (the shipped templates asked for none of the resolver's settings).
        /// </summary>
        [Fact]
        public void GeneralReport_ShowsTheProjectInformationOfTheSettingsInBothLanguages()
        {
            var project = new GuiProject();
            project.ProjectSettingsData.ProjectName = "Plant A";
            project.ProjectSettingsData.ProjectPlace = "Lyon";
            project.ProjectSettingsData.ProjectCustomerName = "Acme";
            project.ProjectSettingsData.ProjectRevision = "B";
            var author = new Person("Doe", "Jane");
            var company = new Company("Doe Engineering");
            project.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Person>(author.Id.ToString(), author) });
            project.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Company>(company.Id.ToString(), company) });
            var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
            typeof(TranslateTag).GetField("guiProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, project);
            MethodInfo resolve = typeof(TranslateTag).GetMethod("ResolveSetting", BindingFlags.NonPublic | BindingFlags.Instance);
            string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
            foreach (string culture in new[] { "en-US", "fr-CA" })
            {
                string[] settings = Fields(DocumentXml(Path.Combine(templates, culture, "GeneralReport.doc")))
                    .Select(f => System.Text.RegularExpressions.Regex.Match(f, @"TEXT value=\\""(Setting\.\w+)").Groups[1].Value).Where(f => f.Length > 0).ToArray();
                Assert.Equal(new[] { "Plant A", "Lyon", "Acme", "B", "Jane", "Doe", "Doe Engineering" }, settings.Select(f => resolve.Invoke(resolver, new object[] { f })));
            }
        }

        /// <summary>
        /// The general and cascading reports print each breaker's breaking capacity: a breaker chosen in the
        /// grid's manual choice carries 068's standard (Industrial with its Icu, Household with its Icn), which
        /// 072's result read only as IEC or UL, so every such breaker printed 0. Calculating stops at the
        /// breakers' curve geometry (WPF's), so the breakers are chosen by hand, as the grid's choice does.
        /// </summary>
        [Fact]
        public void BreakerTags_PrintTheBreakingCapacityOfABreakerChosenInTheGrid()
        {
            using (var network = new KernelNetworkScope())
            {
                var load = (LoadBlock)network.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType)[2];
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                NetCircuitBreaker breaker = network.Network.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var create = (UseCaseCreateManualChoiceController)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                Assert.True(((UseCaseSetManualChoiceController)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));
                var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
                typeof(TranslateTag).GetField("culture", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, Culture);
                typeof(TranslateTag).GetField("listElectricalNetworkComponent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver,
                    new Dictionary<string, Dictionary<int, NetworkItem>> { { "NetCircuitBreaker", new Dictionary<int, NetworkItem> { { 0, breaker } } } });

                double icu = breaker.SizingResult.CurrentSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value;
                Assert.True(icu > 0);
                Assert.Equal(icu.ToString(Culture), resolver.Resolve(new CustomerSoftware.IdqsFoundations.DataModelAccessor.DataReference("NetComponentInstance=NetCircuitBreaker.0.DisplayedResult.BreakingCapacity.DisplayedValue", '.'), Culture).Content);
            }
        }

        /// <summary>
        /// A component's tag whose kernel getter throws (a calculated fuse's solution gives no curve to check Im against)
        /// prints "Property not found", each time it is asked: the exception escaped and ended the report.
        /// </summary>
        [Fact]
        public void ComponentTag_WhoseGetterThrows_PrintsPropertyNotFoundEachTime()
        {
            using (var network = new KernelNetworkScope())
            {
                var load = (LoadBlock)network.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                Assert.True(((UseCaseCalculateNetwork)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
                typeof(TranslateTag).GetField("listElectricalNetworkComponent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver,
                    new Dictionary<string, Dictionary<int, NetworkItem>> { { "NetFuseCombinationUnit", new Dictionary<int, NetworkItem> { { 0, load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single() } } } });
                foreach (int call in new[] { 1, 2 })
                {
                    Assert.Equal("TargetInvocationException Property not found : CurveUsedToVerifyNormativeRuleRegardingImSetting", resolver.Resolve(new CustomerSoftware.IdqsFoundations.DataModelAccessor.DataReference("NetComponentInstance=NetFuseCombinationUnit.0.CurrentSolution.CurveUsedToVerifyNormativeRuleRegardingImSetting", '.'), Culture).Content);
                }
            }
        }

        /// <summary>
        /// A component's downstream short circuit for an operating mode comes from the first of its downstream connections
        /// that has one for the mode: a busbar feeding two loads whose first connection has none gave NA.
        /// </summary>
        [Fact]
        public void DownstreamShortCircuitTag_TakesTheFirstDownstreamConnectionThatHasOneForTheMode()
        {
            using (var network = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = network.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock second = network.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(network.Connect(blocks[1], second));
                foreach (LoadBlock load in new[] { blocks[2], second })
                {
                    ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                }
                Assert.True(((UseCaseCalculateNetwork)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Guid mode = network.Network.ExploitationModeDictionary.Keys.Single();
                CalculationComponent busbar = network.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.First(c => c.DownstreamConnectionDictionary.Count == 2);
                CalculationConnexion[] connections = busbar.DownstreamConnectionDictionary.Values.ToArray();
                connections[0].ExploitationCalculationConnexionDictionary[mode].ShortCircuitSetValue = null;
                Assert.NotNull(connections[1].ExploitationCalculationConnexionDictionary[mode].ShortCircuitSetValue);

                var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
                typeof(TranslateTag).GetField("project", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, network.Controller.CurrentProject);
                var component = new ReportElectricalNetworkComponent(busbar.DesignElectricalNetworkComponent);
                var list = new ReportElementList<ReportElectricalNetworkComponent>();
                list.AddReportElement(component);
                list.IncrementIndex(component.MainType);
                typeof(TranslateTag).GetField("reportElectricalNetworkComponentBlockList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, list);
                typeof(TranslateTag).GetField("currentGlobalComponentType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, component.MainType);
                object shortCircuit = typeof(TranslateTag).GetMethod("ResolveComponent", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(ComponentDataTypes), typeof(Guid) }, null)
                    .Invoke(resolver, new object[] { "ShortCircuitSetValue", ComponentDataTypes.ExploitationComponentCalculationDownStreamConnection, mode });
                Assert.Same(connections[1].ExploitationCalculationConnexionDictionary[mode].ShortCircuitSetValue, shortCircuit);
            }
        }

        /// <summary>
        /// The cables' lines of the general, cable and preview reports print each cable's conductors in the report's
        /// language: the kernel's summary (1x2.5 Cu) is text written at the calculation in the application's culture,
        /// so a fr-CA report showed 1x2.5 beside a length of 20,5 m (and an en-US one 1x2,5 after a French calculation).
        /// The network (fuses, which size completely here) is calculated through the KernelController; the resolver's
        /// lists are given as its constructor builds them (it holds a local of 070's RcdCouple, WPF's).
        /// </summary>
        [Fact]
        public void CableLines_PrintTheKernelsSectionAndLengthInTheReportsCulture()
        {
            using (var network = new KernelNetworkScope())
            {
                var load = (LoadBlock)network.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                load.LoadItem.ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.Value = 20.5;
                Assert.True(((UseCaseCalculateNetwork)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
                var expected = new Dictionary<string, string> { { "fr-CA", " 20,5 m 1x2,5 mm² Copper" }, { "en-US", " 20.5 m 1x2.5 mm² Copper" } };
                System.Globalization.CultureInfo saved = System.Globalization.CultureInfo.CurrentCulture;
                try
                {
                    foreach (string name in expected.Keys)
                    {
                        // The report's worker formats in the report's culture (SRPReportGenerator.BuildReportAsync).
                        var culture = new System.Globalization.CultureInfo(name);
                        System.Globalization.CultureInfo.CurrentCulture = culture;
                        var previewed = new ReportElementList<ReportFunctionalBlock>();
                        previewed.AddReportElement(new ReportFunctionalBlock(load));
                        TranslateTag resolver = MergingResolver(culture, templates, new Dictionary<string, Dictionary<int, NetworkItem>> { { "NetCable", new Dictionary<int, NetworkItem> { { 0, cable } } } });
                        typeof(TranslateTag).GetField("reportFunctionalBlockList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, previewed);
                        typeof(TranslateTag).GetField("reportNetCableSortedList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, new List<NetCableSorted> { new NetCableSorted(cable) });
                        foreach (string template in new[] { "GeneralReport.doc", "CableReport.doc", "FunctionalBlockPreview.doc" })
                        {
                            string[] lines = Merge(resolver, Path.Combine(templates, name, template), culture).Where(l => l.Contains(cable.Name.DisplayedValue)).ToArray();
                            Assert.NotEmpty(lines);
                            Assert.All(lines, line => Assert.Contains(cable.Name.DisplayedValue + expected[name] + ";", line));
                        }
                    }
                }
                finally
                {
                    System.Globalization.CultureInfo.CurrentCulture = saved;
                }
            }
        }

        /// <summary>
        /// The report the application builds (the general one, for the full report, the main one and each part) holds the
        /// cascading, discrimination and cable parts: the builder is handed their templates, but the report screen builds the
        /// general one alone, and its template included none of them (the resolver's TEMPLATEFILE tags are the way in), so no
        /// report printed the breakers' breaking capacities with cascading, the discrimination couples or the sorted cables.
        /// </summary>
        [Fact]
        public void GeneralReport_HoldsTheCascadingDiscriminationAndCablePartsInBothLanguages()
        {
            string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
            foreach (string name in new[] { "en-US", "fr-CA" })
            {
                var culture = new System.Globalization.CultureInfo(name);
                TranslateTag resolver = MergingResolver(culture, templates, new Dictionary<string, Dictionary<int, NetworkItem>>());

                string[] report = Merge(resolver, Path.Combine(templates, name, "GeneralReport.doc"), culture);
                foreach (string part in new[] { "CascadingReport.doc", "DiscriminationReport.doc", "CableReport.doc" })
                {
                    // Each part's title, the first paragraph of its template.
                    string title = System.Net.WebUtility.HtmlDecode(string.Concat(System.Text.RegularExpressions.Regex.Matches(
                        System.Text.RegularExpressions.Regex.Split(DocumentXml(Path.Combine(templates, name, part)), "</w:p>")[0], "<w:t(?: [^>]*)?>([^<]*)</w:t>").Select(m => m.Groups[1].Value)));
                    Assert.Contains(title, report);
                }
            }
        }

        /// <summary>
        /// The cascading part prints a breaker's breaking capacity with cascading only where the kernel gives it one, as the
        /// results show it: without cascading the kernel writes 0 and makes it not applicable, and the report printed "/ 0".
        /// The calculation stops at the breakers' curve geometry (WPF's), so the breakers are chosen by hand, as the grid's
        /// choice does, and the second is given the capacity that cascading would.
        /// </summary>
        [Fact]
        public void CascadingPart_PrintsTheBreakingCapacityWithCascadingWhereTheKernelGivesOne()
        {
            using (var network = new KernelNetworkScope())
            {
                var load = (LoadBlock)network.SourceBusbarAndLoad()[2];
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var breakers = new Dictionary<int, NetworkItem>();
                foreach (NetCircuitBreaker breaker in network.Network.ElectricalComponents.Values.OfType<NetCircuitBreaker>())
                {
                    var create = (UseCaseCreateManualChoiceController)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                    Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                    Assert.True(((UseCaseSetManualChoiceController)network.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));
                    breakers.Add(breakers.Count, breaker);
                }
                var shown = breakers.Values.Cast<NetCircuitBreaker>().Select(b => (CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CircuitBreakerDisplayResult)b.DisplayedResult).ToArray();
                Assert.Equal(new[] { false, false }, shown.Select(r => r.EnhancedBreakingCapacity.IsApplicable));
                shown[1].EnhancedBreakingCapacity.Value = 36000;
                shown[1].EnhancedBreakingCapacity.IsApplicable = true;

                string templates = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.ReportTemplatesDirectory;
                foreach (string name in new[] { "en-US", "fr-CA" })
                {
                    var culture = new System.Globalization.CultureInfo(name);
                    string line = Merge(MergingResolver(culture, templates, new Dictionary<string, Dictionary<int, NetworkItem>> { { "NetCircuitBreaker", breakers } }), Path.Combine(templates, name, "CascadingReport.doc"), culture).Last(l => l.Length > 0);
                    Assert.EndsWith(string.Concat(breakers.Values.Cast<NetCircuitBreaker>().Select((b, i) => b.Name.DisplayedValue + " " + shown[i].BreakerDesignation.Value + " " + shown[i].BreakingCapacity.Value + (i == 1 ? " / 36000" : "") + "; ")), line);
                }
            }
        }

        /// <summary>A resolver made without its constructor (it holds a local of 070's RcdCouple, WPF's), with the lists it builds given.</summary>
        private static TranslateTag MergingResolver(System.Globalization.CultureInfo culture, string templates, Dictionary<string, Dictionary<int, NetworkItem>> components)
        {
            var resolver = (TranslateTag)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TranslateTag));
            foreach (var field in new Dictionary<string, object> { { "culture", culture }, { "emptyList", new List<object>() }, { "guiProject", new GuiProject() }, { "templateDirectoryPath", templates }, { "currentFunctionalBlockType", "" },
                { "missingFiles", new List<string>() }, { "listElectricalNetworkComponent", components }, { "listProtectionCoupleForDiscrimination", new Dictionary<string, Dictionary<int, ProtectionCouple>>() } })
            {
                typeof(TranslateTag).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resolver, field.Value);
            }
            typeof(TranslateTag).GetProperty("ResolverExceptionList").SetValue(resolver, new List<Exception>());
            return resolver;
        }

        /// <summary>Merges a shipped template with the resolver, as the report's worker does, and returns its paragraphs' texts.</summary>
        private static string[] Merge(TranslateTag resolver, string templatePath, System.Globalization.CultureInfo culture)
        {
            var generator = new CustomerSoftware.IdqsFoundations.DocumentGenerator.DocumentGenerator(culture) { DataDelimiter = '.' };
            var template = new CustomerSoftware.IdqsFoundations.DocumentGenerator.CustomReportTemplate(new CustomerSoftware.IdqsFoundations.Internationalization.GlobalObject<string>(culture, "GeneralReport"));
            template.Add(new CustomerSoftware.IdqsFoundations.DocumentGenerator.ReportElement(new CustomerSoftware.IdqsFoundations.Internationalization.GlobalObject<string>(culture, Path.GetFileName(templatePath)),
                new CustomerSoftware.IdqsFoundations.DocumentGenerator.MutableGlobalFileInfo(Path.GetFileName(templatePath), new DirectoryInfo(Path.GetDirectoryName(templatePath)))));
            using (var stream = new MemoryStream())
            {
                generator.Merge(resolver, template, stream, true);
                stream.Position = 0;
                using (var zip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Read))
                using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                {
                    return System.Text.RegularExpressions.Regex.Split(reader.ReadToEnd(), "</w:p>")
                        .Select(p => string.Concat(System.Text.RegularExpressions.Regex.Matches(p, "<w:t(?: [^>]*)?>([^<]*)</w:t>").Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)))).ToArray();
                }
            }
        }

        private static string DocumentXml(string path)
        {
            using (var zip = System.IO.Compression.ZipFile.OpenRead(path))
            using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
            {
                return reader.ReadToEnd();
            }
        }

        private static string[] Fields(string documentXml)
        {
            return System.Text.RegularExpressions.Regex.Matches(documentXml, "<w:instrText[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void SaveReport_WritesTheGeneratedReportAndNothingWithoutOne()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report091_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                SRPReportGenerator.DiagramSnapshot = null;
                string path = Path.Combine(folder, "Plan.doc");
                SRPReportGenerator.SaveReport(path, new MemoryStream(new byte[] { 1, 2, 3 }));
                SRPReportGenerator.SaveReport(Path.Combine(folder, "None.doc"), null);

                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
                Assert.Equal(new[] { path }, Directory.GetFiles(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
