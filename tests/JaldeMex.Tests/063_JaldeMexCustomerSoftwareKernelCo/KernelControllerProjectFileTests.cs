using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A project saved and opened again through the use cases, as the application's project file
    /// does it. The blocks carry busbar trunking rather than cables: a cable's installation wishes
    /// are restored on open by a method that also uses Windows Forms, which this test host lacks.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerProjectFileTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void SavedProjectOpensAgainWithItsBlocks()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType));
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType));
            var saved = controller.CurrentProject;
            var blocks = saved.CurrentElectricalNetwork.FunctionalBlocks.Values.ToDictionary(b => b.Id, b => b.BlockType);

            var stream = new MemoryStream();
            Assert.True(((UseCaseSaveProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
            stream.Position = 0;
            // Opened as the program does it at start, in a controller with no project yet.
            controller = new KernelController();
            Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

            Assert.NotSame(saved, controller.CurrentProject);
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            Assert.Equal(blocks.OrderBy(b => b.Key), network.FunctionalBlocks.Values.ToDictionary(b => b.Id, b => b.BlockType).OrderBy(b => b.Key));
            Assert.Equal(saved.CurrentElectricalNetwork.ElectricalComponents.Keys.OrderBy(k => k), network.ElectricalComponents.Keys.OrderBy(k => k));
        }
    
        /// <summary>
        /// A project saved by the program reopens without the steps that bring older files up to date: under the
        /// program's family (047's Application.Family) a busway's coordination with its breaker, set by the user, stays
        /// (the program's V 4.8.0 marked its own files 0.48, whose step resets it on every reopen).
        /// </summary>
        [Fact]
        public void AProjectSavedByTheProgramReopensWithoutOlderVersionsSteps()
        {
            string family = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "JaldeMex.SRP.CompositeApplication.dll.config")).Root
                .Element("appSettings").Elements("add").Single(add => (string)add.Attribute("key") == "Application.Family").Attribute("value").Value;
            NameValueCollection settings = ConfigurationManager.AppSettings;
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            readOnly.SetValue(settings, false);
            settings["Application.Family"] = family;
            try
            {
                using (var project = new KernelNetworkScope())
                {
                    FunctionalBlock load = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType)[2];
                    NetBts busway = load.ElectricalComponents.Values.OfType<NetBts>().Single();
                    busway.ElectricalComponent.CoordinationWithCircuitBreaker.DisplayedValue = "True";
                    var stream = new MemoryStream();
                    Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                    stream.Position = 0;
                    var controller = new KernelController();
                    Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

                    Assert.True(((Bts)controller.CurrentProject.CurrentElectricalNetwork.ElectricalComponents[busway.Id].ElectricalComponent).CoordinationWithCircuitBreaker.Value);
                }
            }
            finally
            {
                typeof(NameObjectCollectionBase).GetMethod("BaseRemove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings, new object[] { "Application.Family" });
                readOnly.SetValue(settings, true);
            }
        }

        [Fact]
        public void SavedOperatingModesOpenWithTheirSwitchStatesAndTheDiagramSwitchesInAMode()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                // A second mode in which the load's breaker is open.
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Guid backup = project.DuplicateMode(main);
                Guid loadBreaker = load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().Id;
                Guid sourceBreaker = source.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().Id;
                ((IExploitationModeSwitch)project.Network.ElectricalComponents[loadBreaker].ExploitationElectricalComponentDictionary[backup]).IsClosed.Value = false;

                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
                Assert.Equal(new[] { main, backup }, network.ExploitationModeDictionary.Keys.ToArray());
                Func<Guid, Guid, double> current = (component, mode) => network.ElectricalComponents[component].ExploitationElectricalComponentDictionary[mode].MaximumPhaseCurrent;
                Assert.Equal(0, current(sourceBreaker, backup));
                Assert.True(current(sourceBreaker, main) > 0);

                // The diagram's switch button closes the load's breaker in the mode it shows (its
                // per-mode state had lost its texts on opening), and the source carries the load again.
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(network, true);
                diagram.CurrentExploitationMode = backup;
                Assert.True(diagram.ChangeSwitchState(network.ElectricalComponents[loadBreaker].ElectricalComponent.Id));
                Assert.Equal(current(sourceBreaker, main), current(sourceBreaker, backup));
            }
        }

        /// <summary>
        /// The open recomputes each component's demand from its output terminals: the MV/LV transformer's
        /// carries the LV demand, so the reopened transformer keeps its choice (it read its MV rated current).
        /// </summary>
        /// <summary>
        /// A project whose transformer is locked at a rating the catalogue no longer offers opens with the transformer freed
        /// and a warning under the criticity the alarms list reads (063 sent another version's WARNING, which 039's alarms
        /// cannot name and do not sort).
        /// </summary>
        [Fact]
        public void AReopenedTransformerLockedAtARatingNoLongerOfferedIsFreedWithAWarning()
        {
            var stream = new MemoryStream();
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
                var rating = project.Controller.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent.Sr;
                rating.Value = 123456.0;
                rating.IsLocked = true;
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var sent = new System.Collections.Generic.List<LocalizedMessage>();
                EventHandler<MessageEventArgs> record = (sender, e) => sent.AddRange(e.Messages);
                MessagesNotifier.Instance.MessagesAdded += record;
                try
                {
                    Assert.True(((UseCaseOpenProject)new KernelController().GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= record;
                }

                Assert.Equal(MessageCriticity.Warning, sent.Single(m => m.Identifier == "CTRL.USECASE.OPENPROJECT.WARNING.SRUNLOCKED").Criticity);
            }
        }

        [Fact]
        public void AReopenedTransformerCarriesTheSameDemandAndKeepsItsPower()
        {
            var stream = new MemoryStream();
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType)[2];
                // 250 kW at cos phi 0.8 asks 451 A at 400 V: the 400 kVA transformer.
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "250000";
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                ((UseCaseCalculateNetwork)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                NetPowerTransformer transformer = controller.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                Assert.Equal(250000 / 0.8 / (Math.Sqrt(3) * 400), transformer.CurrentMaxDemand, 6);
                Assert.Equal(400000, transformer.ElectricalComponent.Sr.Value);
            }
        }

        /// <summary>
        /// A circuit's phase, chosen in the grid on its input connection, runs through the connection's use case in a
        /// reopened project as in a new one (the open handed the use case to the blocks, not to their connections).
        /// </summary>
        [Fact]
        public void AReopenedCircuitsPhaseChoiceRunsThroughTheConnectionsUseCase()
        {
            var stream = new MemoryStream();
            using (var project = new KernelNetworkScope())
            {
                var circuit = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType)[2];
                ((AbstractLoad)circuit.LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                var ended = new System.Collections.Generic.List<KernelUseCase>();
                controller.OnUseCaseEnded += (sender, e) => ended.Add(e.UseCase);

                LoadBlock load = controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.OfType<LoadBlock>().Single();
                load.FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue = "Ph2";
                Assert.Contains(ended, u => u is UseCaseChangePropertyConnection);
            }
        }

        /// <summary>
        /// A calculation lists its sizing warnings (the fuses' pole numbers); a project created or
        /// opened afterwards starts with none of them, as the alarms and the header's count read them.
        /// </summary>
        [Fact]
        public void NewAndOpen_StartWithoutThePreviousProjectsMessages()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType)[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");

                stream.Position = 0;
                Assert.True(((UseCaseOpenProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                Assert.Empty(MessagesNotifier.Instance.Messages);

                Assert.True(calculate.LaunchUseCase());
                Assert.True(((UseCaseNewProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
                Assert.Empty(MessagesNotifier.Instance.Messages);
            }
        }

        [Fact]
        public void AnInterconnectionsDeviceWithNoProtectionOpensAgainWithoutProtection()
        {
            var stream = new MemoryStream();
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType)[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseBtsFuseInterconnexionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)));
                ((InterconnectionBlock)feeder).SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "No protection";
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

                // The open set no protection again for WithoutProtection only, while the grid's choice is None.
                Interconnection fuse = controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.OfType<InterconnectionBlock>().Single().SecondSwitchgearItem;
                Assert.Equal("None", fuse.ElectricalComponent.ComponentChangeChoice.Value);
                Assert.False(fuse.DisplayedResult.IsManualChoiceEnabled);
                Assert.False(fuse.ElectricalComponent.Polarity.IsApplicable);
            }
        }
}
}