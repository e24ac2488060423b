namespace JaldeMex.Tests.GuiController038
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
    using JaldeMex.CustomerSoftware.Kernel.Project;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
    using JaldeMex.Tests.ElectricalDataApi;
    using Microsoft.Practices.Composite.Events;
    using Xunit;

    /// <summary>
    /// What the calculate buttons, the diagram, the operating-modes window and the electrical
    /// network screen do reaches the kernel and comes back to the screens as the events they
    /// subscribe to: a controller on the application's event aggregator, wired to the kernel's use
    /// case steps as the shell does, on a new project.
    /// </summary>
    [Collection("RegulationArea")]
    public class GuiController038ScreenEventsTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();
        private readonly EventAggregator eventAggregator = new EventAggregator();
        private readonly GUIController controller;

        public GuiController038ScreenEventsTests()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
            this.controller = new GUIController(this.eventAggregator, null);
            this.controller.RegisterKernelControllerUseCaseSteps(Session.KernelController);
            Assert.True(Session.NewProject());
        }

        public void Dispose()
        {
            this.scope.Dispose();
        }

        /// <summary>
        /// The start page's Open of a project saved for another regulation area, or by a later version: it is refused and
        /// the refusal, which says why, is still among the messages when the open ends, where the start page looks for it
        /// and the alarms list it (063 sent it on the first of 038's three tries only, whose next try dropped it; its
        /// text read "Regulationarea."). The test host lacks the program's Application.Name setting, which it names.
        /// </summary>
        [Theory]
        [InlineData("FranceNfc", 0.48, "CTRL.USECASE.OPENPROJECT.ERROR.REGULATIONAREA", @"regulation area FRA ; JaldeMex +works here for INT")]
        [InlineData("EuropeCenelec", 0.5, "CTRL.USECASE.OPENPROJECT.ERROR.DIFFERENTVERSION", "later version of JaldeMex")]
        public void AProjectOfAnotherAreaOrALaterVersionIsRefusedWithItsReason(string area, double version, string id, string reason)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            readOnly.SetValue(settings, false);
            settings["Application.Name"] = "JaldeMex";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            try
            {
                using (var stream = File.Create(file))
                {
                    BinSerializer.Save(new KernelProjectContext { RegulationAreaSetting = area, UsedApplicationVersion = version }, stream);
                    BinSerializer.Save(Session.KernelController.CurrentProject, stream);
                }

                Assert.False(((GUIUseCaseOpenProject)this.controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(file));
                Assert.Null(Session.KernelController.CurrentProject);
                Assert.Matches(reason, MessagesNotifier.Instance.Messages.Single(m => m.Identifier == id).Text);
            }
            finally
            {
                typeof(NameObjectCollectionBase).GetMethod("BaseRemove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings, new object[] { "Application.Name" });
                readOnly.SetValue(settings, true);
                File.Delete(PathHelper.GetTempPathInApplicationData(Path.GetFileName(file)));
                File.Delete(file);
            }
        }

        /// <summary>
        /// The start page's Open of a file that is no project: the start page leaves the failure's reason to the open use
        /// case (it skips its own dialog when a PersistenceObject message is listed), which shows it through the shell's
        /// dialog (its messages were kept in a list nothing read, and the start page hides the alarms). The failed Open
        /// leaves the screens and the kernel on the same project: the open use case clears the session (038, first
        /// commit), as 063 clears its own project when it refuses a file (063 threw before that, so the kernel kept the
        /// previous network while the session held none).
        /// </summary>
        [Fact]
        public void AFileThatIsNoProject_IsRefusedWithItsReasonInTheShellsDialog()
        {
            this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var shown = new List<string>();
            this.eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(e => shown.Add(e.DialogInformation.Instruction), Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            File.WriteAllText(file, "not a project");
            try
            {
                Assert.False(((GUIUseCaseOpenProject)this.controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(file));

                Assert.Contains("could not be loaded", Assert.Single(shown));
                Assert.Null(Session.CurrentKernelProject);
                Assert.Null(Session.KernelController.CurrentProject);
            }
            finally
            {
                File.Delete(PathHelper.GetTempPathInApplicationData(Path.GetFileName(file)));
                File.Delete(file);
            }
        }

        /// <summary>
        /// A read-only project file is refused before it is read (079's check, first commit): the reason reaches the
        /// shell's dialog too (the check's message went to the alarms alone), alone after an earlier failed Open (the
        /// earlier failure's reason, left in the list by a refusal before the treatment's clearing, was shown again first).
        /// </summary>
        [Fact]
        public void AReadOnlyProjectFile_IsRefusedWithItsReasonInTheShellsDialog()
        {
            var shown = new List<string>();
            this.eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(e => shown.Add(e.DialogInformation.Instruction), Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            string noProject = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            File.WriteAllText(noProject, "not a project");
            File.WriteAllText(file, string.Empty);
            File.SetAttributes(file, FileAttributes.ReadOnly);
            try
            {
                Assert.False(((GUIUseCaseOpenProject)this.controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(noProject));
                shown.Clear();
                Assert.False(((GUIUseCaseOpenProject)this.controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(file));

                Assert.Contains("is read-only", Assert.Single(shown));
            }
            finally
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
                File.Delete(PathHelper.GetTempPathInApplicationData(Path.GetFileName(noProject)));
                File.Delete(noProject);
            }
        }

        /// <summary>
        /// A project whose saved manual choice names a component it no longer holds asks, through the shell's dialog,
        /// whether to open it without that choice (nothing asked, so such a project never opened): Yes opens it, No does not.
        /// </summary>
        [Theory]
        [InlineData(DialogButtonResult.Yes, true)]
        [InlineData(DialogButtonResult.No, false)]
        public void TheKernelsQuestionOnOpeningIsAskedAndItsAnswerDecides(DialogButtonResult answer, bool opened)
        {
            string asked = null;
            this.eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(e => { if (e.DialogInformation.Instruction.Contains("no longer in the catalogue")) { asked = e.DialogInformation.Instruction; ((DialogInformationExt)e.DialogInformation).DialogResult = answer; } }, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            var stream = new MemoryStream();
            BinSerializer.Save(new KernelProjectContext { RegulationAreaSetting = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting }, stream);
            BinSerializer.Save(Session.KernelController.CurrentProject, stream);
            var choices = new NetworkManualChoiceSolution();
            choices.ManualChoiceComponentDictionary.Add(Guid.NewGuid(), new ComponentSizingResult());
            BinSerializer.Save(choices, stream);
            stream.Position = 0;

            Assert.Equal(opened, ((UseCaseOpenProject)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
            Assert.Contains("no longer in the catalogue", asked);
        }

        /// <summary>
        /// A second generator linked on the diagram to the busbar of the first: the kernel asks whether to mutualise it with
        /// the source already there, through the shell's dialog, and Yes runs them in parallel (nothing asked, so the second
        /// stayed cut off in every mode and the calculation stopped at it).
        /// </summary>
        [Fact]
        public void ASecondGeneratorOnTheBusbar_IsMutualisedWhenTheUserSaysYes()
        {
            var first = (SourceBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
            var second = (SourceBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
            FunctionalBlock busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            string asked = null;
            // The answer is given in this test alone: the controller stays subscribed to the kernel's notifier after it.
            Action<ErrorPopupMessageEventArgs> sayYes = e => { asked = e.DialogInformation.Instruction; ((DialogInformationExt)e.DialogInformation).DialogResult = DialogButtonResult.Yes; };
            this.eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(sayYes, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            try
            {
                Func<FunctionalBlock, bool> link = source => this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(source.Id, Guid.Empty, busbar.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) });

                Assert.True(link(first) && link(second));

                Assert.Contains(first.Name.DisplayedValue, asked);
                Assert.Same(first.ParentManager, second.ParentManager);

                // A third on its own busbar, joined by a breaker coupler: the two groups are merged on Yes.
                var third = (SourceBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
                FunctionalBlock other = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), coupler = this.AddCircuit(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(third, TerminalType.Output, other, TerminalType.Input) && connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler)
                    && connect.LaunchUseCase(coupler, TerminalType.Coupler, other, TerminalType.Output));
                Assert.Same(first.ParentManager, third.ParentManager);
            }
            finally
            {
                this.eventAggregator.GetEvent<ErrorPopupMessageEvent>().Unsubscribe(sayYes);
            }
        }

        private List<T> Record<TEvent, T>() where TEvent : Microsoft.Practices.Prism.Events.CompositePresentationEvent<T>, new()
        {
            var payloads = new List<T>();
            this.eventAggregator.GetEvent<TEvent>().Subscribe(payloads.Add, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            return payloads;
        }

        private FunctionalBlock AddCircuit(FunctionalBlockTypeEnumeration blockType)
        {
            ElectricalNetwork network = Session.CurrentKernelProject.CurrentElectricalNetwork;
            List<Guid> before = network.FunctionalBlocks.Keys.ToList();
            Assert.True(this.controller.AddNewCircuit(blockType));
            FunctionalBlock circuit = network.FunctionalBlocks.Values.Single(b => !before.Contains(b.Id));
            // The diagram drops it before the next palette click.
            this.controller.MovingObjects(new Collection<Guid> { circuit.Id }, new SizeF(0, 0), false);
            return circuit;
        }

        /// <summary>A busbar fed by the source, feeding a 20 kW load of the given type.</summary>
        private LoadBlock AddBusbarAndLoad(FunctionalBlock source, FunctionalBlockTypeEnumeration loadType)
        {
            FunctionalBlock busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var load = (LoadBlock)this.AddCircuit(loadType);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet>
            {
                new ConnectionSet(source.Id, Guid.Empty, busbar.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(busbar.Id, Guid.Empty, load.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
            }));
            ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            return load;
        }

        [Fact]
        public void RunCalculationEvent_CalculatesTheNetworkAndTellsTheScreensItsStartAndEnd()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            LoadBlock heater = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            source.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "10";
            NetCable heaterCable = heater.ElectricalComponents.Values.OfType<NetCable>().Single();
            heaterCable.ElectricalComponent.Length.DisplayedValue = "50";
            List<StartCalculationEventArgs> calculation = this.Record<StartCalculationEvent, StartCalculationEventArgs>();
            List<ForceSubViewRefreshEventArgs> refresh = this.Record<ForceSubViewRefreshEvent, ForceSubViewRefreshEventArgs>();
            List<DisableInterfaceEventArgs> disabled = this.Record<DisableInterfaceEvent, DisableInterfaceEventArgs>();
            // The task selector's question disables the view, then asks for the calculation.
            this.controller.DisableView(true);

            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());

            // The kernel sizes the components one by one from the source down, then stops at the
            // breakers' curve geometry (WPF): the calculation ends without success here.
            Assert.Equal(new[] { "True False", "False False" }, calculation.Select(c => c.IsCalculating + " " + c.HasSucceed));
            Assert.Same(Session.CurrentKernelProject.NetworkCalculationController.NetworkComponentCalculationInSearchOrder, calculation[0].CalculatedComponents);
            Assert.NotEmpty(calculation[0].CalculatedComponents);
            Assert.NotNull(Session.CurrentKernelProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                .Single(c => c.DesignElectricalNetworkComponent == heaterCable).SizingController.ComponentSizingResult.CurrentSolution);
            Assert.Equal("All", Assert.Single(refresh).SubViewId);
            Assert.False(this.controller.SolutionValidity);
            // The calculation gives the view back whatever its result.
            Assert.Equal(new[] { true, false }, disabled.Select(d => d.IsViewDisable));
        }

        [Fact]
        public void RunCalculationEvent_OnAFuseNetwork_KeepsTheSizingAlarmsThroughTheSelectivityCheck()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            LoadBlock load = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            // A long cable is sized up for its voltage drop, which the sizing reports.
            load.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "400";
            // and still exceeds a tight limit, which it warns.
            ((AbstractLoad)load.LoadItem.ElectricalComponent).DeltaUMax.DisplayedValue = "0.5";

            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());

            // Fuses have no curve step: the network is sized, then the selectivity check starts (on
            // Linux its controller stops at WPF). Its start keeps the listed messages only: the
            // sizing warnings and information stay for the alarms and the header's count.
            Assert.True(Session.CurrentKernelProject.CurrentElectricalNetwork.IsSizingResultValid);
            string[] alarms = this.controller.ErrorsCollectionType1.Select(m => m.Identifier).ToArray();
            Assert.Contains("Sizing.SizingInformation.Cable.VoltageDrop.Increase", alarms);
            Assert.Contains("Sizing.VoltageDrop.Warning.VoltageDropIsToHighForPassiveLoad", alarms);
            Assert.True(this.controller.IsOneWarningInMessageStack() > 0);
        }

        [Fact]
        public void RunCalculationEvent_AfterALimitChange_ListsOnlyTheNewCalculationsWarning()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            LoadBlock load = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            load.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "100";
            var data = (AbstractLoad)load.LoadItem.ElectricalComponent;
            Func<string[]> voltageDropAlarms = () => this.controller.ErrorsCollectionType1
                .Where(m => m.Identifier == "Sizing.VoltageDrop.Warning.VoltageDropIsToHighForPassiveLoad").Select(m => m.Text).ToArray();

            data.DeltaUMax.DisplayedValue = "0.5";
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.Contains("limit 0.5", Assert.Single(voltageDropAlarms()));
            // The load's state, which the diagram's solution icon shows, follows too.
            Assert.Equal("Warning", load.LoadItem.DisplayedResult.IsCalculationErrorHappen.Value);

            data.DeltaUMax.DisplayedValue = "0.6";
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.Contains("limit 0.6", Assert.Single(voltageDropAlarms()));

            data.DeltaUMax.DisplayedValue = "8";
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.Empty(voltageDropAlarms());
            Assert.Equal("None", load.LoadItem.DisplayedResult.IsCalculationErrorHappen.Value);
        }

        [Fact]
        public void SolutionValidity_FollowsTheNetworkOfTheCurrentProject()
        {
            List<SolutionValidityChangedEventArgs> validity = this.Record<SolutionValidityChangedEvent, SolutionValidityChangedEventArgs>();

            // A new circuit invalidates the network's results; a calculation that succeeds makes
            // them valid, which the exports wait for.
            this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            Assert.False(this.controller.SolutionValidity);
            Session.CurrentKernelProject.CurrentElectricalNetwork.IsSizingResultValid = true;

            Assert.True(this.controller.SolutionValidity);
            Assert.Equal(new[] { false, true }, validity.Select(v => v.Validity).Distinct());
        }
        [Fact]
        public void PaletteCircuits_AreListedOnceDroppedAndRemovedOnEscape()
        {
            List<ComponentCreatedEventArgs> created = this.Record<ComponentCreatedEvent, ComponentCreatedEventArgs>();
            List<AddComponentEventArgs> added = this.Record<AddComponentEvent, AddComponentEventArgs>();
            List<RemoveComponentEventArgs> removed = this.Record<RemoveComponentEvent, RemoveComponentEventArgs>();
            List<ConnectionChangedEventArgs> connections = this.Record<ConnectionChangedEvent, ConnectionChangedEventArgs>();
            ElectricalNetwork network = Session.CurrentKernelProject.CurrentElectricalNetwork;

            // The palette adds a busbar; the diagram's insertion tool drops it with a move.
            Assert.True(this.controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            FunctionalBlock busbar = network.GetFunctionalBlock(Assert.Single(created).CreatedComponent);
            this.controller.MovingObjects(new Collection<Guid> { Guid.NewGuid() }, new SizeF(5, 5), true);
            Assert.Empty(added);
            // The diagram carries a new busbar by its switchboard, the last of its parts it draws.
            this.controller.MovingObjects(new Collection<Guid> { busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single().BoxComponent.Id }, new SizeF(5, 5), true);
            // The grid gets the busbar with its switchboard.
            Assert.Equal(2, Assert.Single(added).AddedComponents.Count);
            Assert.Contains(busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single().BoxComponent, Assert.Single(added).AddedComponents.Values);

            // Escape before a second circuit is dropped takes it out again.
            Assert.True(this.controller.AddNewCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
            this.eventAggregator.GetEvent<CancelCurrentActionEvent>().Publish(new CancelCurrentActionEventArgs());
            Assert.Equal(new[] { busbar.Id }, network.FunctionalBlocks.Keys);
            Assert.Single(removed);
            this.controller.CancelCurrentAction();
            Assert.Single(removed);

            // A connection made on the diagram tells the grid which blocks to update.
            Assert.True(this.controller.AddNewCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
            FunctionalBlock heater = network.GetFunctionalBlock(created.Last().CreatedComponent);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(busbar.Id, Guid.Empty, heater.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) }));
            Assert.Equal(new[] { busbar, heater }, new[] { Assert.Single(connections).FbFrom, connections[0].FbTo });
        }

        [Fact]
        public void BuswayPaletteCircuits_AreShownOnTheDiagramAndListedOnceDropped()
        {
            List<ComponentCreatedEventArgs> created = this.Record<ComponentCreatedEvent, ComponentCreatedEventArgs>();
            List<AddComponentEventArgs> added = this.Record<AddComponentEvent, AddComponentEventArgs>();

            // The palette's busway items carry the kernel block types of their names.
            foreach (FunctionalBlockTypeEnumeration blockType in new[] { FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType, FunctionalBlockTypeEnumeration.RisingBTSDistributionBlockType })
            {
                // The diagram makes a part for each of the busway's components.
                Assert.True(this.controller.AddNewCircuit(blockType));
                NetBtsDistribution busway = Session.CurrentKernelProject.CurrentElectricalNetwork.GetFunctionalBlock(created.Last().CreatedComponent).ElectricalComponents.Values.OfType<NetBtsDistribution>().Single();
                Assert.True(Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(busway.ElectricalComponent.Id));
                this.controller.MovingObjects(new Collection<Guid> { busway.ElectricalComponent.Id }, new SizeF(5, 5), true);
                Assert.Contains(busway, added.Last().AddedComponents.Values);
            }
            Assert.Equal(2, added.Count);
        }

        /// <summary>A palette circuit taken back with Escape before it is dropped leaves the project as it was: unmodified.</summary>
        [Fact]
        public void EscapeBeforeTheDrop_LeavesANewProjectUnmodified()
        {
            Session.IsCurrentProjectModified = false;

            Assert.True(this.controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            this.eventAggregator.GetEvent<CancelCurrentActionEvent>().Publish(new CancelCurrentActionEventArgs());

            Assert.Empty(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks);
            Assert.False(Session.IsCurrentProjectModified);
        }

        [Fact]
        public void SecondPaletteClick_RemovesTheCircuitNotYetDropped()
        {
            List<RemoveComponentEventArgs> removed = this.Record<RemoveComponentEvent, RemoveComponentEventArgs>();

            Assert.True(this.controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            FunctionalBlock heater = this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);

            Assert.Equal(new[] { heater.Id }, Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys);
            Assert.Single(removed);
        }

        [Fact]
        public void PropertyGridRename_MarksTheProjectModifiedSoThatSaveWritesIt()
        {
            FunctionalBlock heater = this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            Session.IsCurrentProjectModified = false;

            heater.ElectricalComponents.Values.OfType<NetLoad>().Single().Name.DisplayedValue = "Heater";

            // The save of an unmodified project writes nothing.
            Assert.True(Session.IsCurrentProjectModified);
        }

        [Fact]
        public void PropertyGridKindChange_ListsTheRebuiltBlockInPlaceOfTheOldOne()
        {
            var heater = (LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            this.controller.MovingObjects(new Collection<Guid> { heater.Id }, new SizeF(300, 200), true);
            ElectricalComponent breaker = heater.InnerSwitchgearItem.ElectricalComponent;
            List<RemoveComponentEventArgs> removed = this.Record<RemoveComponentEvent, RemoveComponentEventArgs>();
            List<AddComponentEventArgs> added = this.Record<AddComponentEvent, AddComponentEventArgs>();

            breaker.ComponentChangeChoice.DisplayedValue = "Fuse";

            var rebuilt = (LoadBlock)Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single();
            Assert.IsType<NetFuseCombinationUnit>(rebuilt.InnerSwitchgearItem);
            Assert.Equal(breaker.GetType(), Assert.Single(removed).RemovedGuidsTypes[breaker.Id]);
            Assert.Contains(rebuilt.InnerSwitchgearItem, Assert.Single(added).AddedComponents.Values);
            // The diagram shows it where the old block was.
            Assert.Equal(new[] { 300f, 200f }, new[] { Session.CurrentShematic.ClonedBusinessComplexeComponents[rebuilt.Id].TopLeft.X, Session.CurrentShematic.ClonedBusinessComplexeComponents[rebuilt.Id].TopLeft.Y });
        }

        /// <summary>
        /// The copy's preconditions reach WPF (the kernel's dispatcher): the circuits are put on the
        /// kernel's and the diagram's clipboards as the copy's treatments put them.
        /// </summary>
        private void Copy(params FunctionalBlock[] copied)
        {
            KernelUseCase copy = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCopy);
            copy.GetType().GetMethod("UseCaseTreatment", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object[]) }, null).Invoke(copy, new object[] { new object[] { new Collection<FunctionalBlock>(copied) } });
            Dictionary<Guid, BusinessComplexeComponent> shown = copied.Select(b => (BusinessComplexeComponent)Session.CurrentShematic.ClonedBusinessComplexeComponents[b.Id]).ToDictionary(c => c.BusinessIdentifier);
            object clipboard = typeof(GUIController).GetProperty("GUIDiagramClipboard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.controller);
            clipboard.GetType().GetMethod("KeepGeometricalDatas", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(clipboard, new object[] { shown });
        }

        [Fact]
        public void Paste_ACopiedHeaterKeepsItsLockedPowerAndCalculatesAsTheOriginal()
        {
            NetCable cable = this.CalculatedHeatersCable();
            FunctionalBlock heater = cable.OwnerFunctionalBlock;
            var power = ((AbstractLoad)((LoadBlock)heater).LoadItem.ElectricalComponent).Pr;
            power.IsLocked = true;
            this.Copy(heater);
            Assert.True(this.controller.PasteCopiedCircuits());
            var pasted = (LoadBlock)Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks[((UseCasePaste)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCasePaste)).AssociatedFunctionalBlockIds[heater.Id]];
            FunctionalBlock busbar = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single(b => b.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(busbar.Id, Guid.Empty, pasted.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) }));

            // The load's power set in the grid (its coherence mode then reads the power) is pasted with its lock.
            var pastedPower = ((AbstractLoad)pasted.LoadItem.ElectricalComponent).Pr;
            Assert.Equal(new object[] { 20000.0, true }, new object[] { pastedPower.Value, pastedPower.IsLocked });
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            Func<FunctionalBlock, double[]> sized = b => new[] { ((CableSolution)b.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution).PhaseCsa, ((FuseCombinationUnitSolution)b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution).PhaseRating };
            Assert.Equal(sized(heater), sized(pasted));
        }

        [Fact]
        public void Paste_TwoBusbarsCopiedWithTheirSingleDeviceCouplerArePastedWithoutIt()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock[] copied = { this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType) };
            var connect = (UseCaseElectricalNetworkConnectComponents)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(source, TerminalType.Output, copied[0], TerminalType.Input));
            Assert.True(connect.LaunchUseCase(copied[0], TerminalType.Output, copied[1], TerminalType.Coupler));
            Assert.True(connect.LaunchUseCase(copied[1], TerminalType.Coupler, copied[2], TerminalType.Output));

            // The diagram keeps the coupler's outer points once (its one device is its first and last part); the kernel leaves the coupler out.
            this.Copy(copied);
            Assert.True(this.controller.PasteCopiedCircuits());
            Assert.Equal(new[] { FunctionalBlockTypeEnumeration.BusbarDistributionBlockType, FunctionalBlockTypeEnumeration.BusbarDistributionBlockType }, Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Except(copied).Where(b => b != source).Select(b => b.BlockType));
        }

        [Fact]
        public void Paste_ACopiedDirectLinkAndUnprotectedCircuitStaysSo()
        {
            var circuit = (LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            circuit.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "No protection";
            circuit = (LoadBlock)Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single();
            circuit.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Direct link";
            circuit = (LoadBlock)Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single();

            // The direct link's method of installation is copied (its live conductor type, not applicable, is read as NA).
            this.Copy(circuit);
            Assert.True(this.controller.PasteCopiedCircuits());

            FunctionalBlock pasted = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single(b => b != circuit);
            ElectricalNetworkComponent[] choices = { pasted.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single(), pasted.ElectricalComponents.Values.OfType<NetCable>().Single() };
            Assert.Equal(new[] { "None", "None" }, choices.Select(c => c.ElectricalComponent.ComponentChangeChoice.Value));
            // Neither offers a manual choice, as the original does not.
            Assert.All(choices, c => Assert.False(c.DisplayedResult.IsManualChoiceEnabled));
        }

        [Fact]
        public void Paste_ListsThePastedComponentsOnTheScreens()
        {
            FunctionalBlock[] copied = { this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.UpsBlockType), this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType) };
            copied[4].ElectricalComponents.Values.OfType<NetUps>().Single().ElectricalComponent.Redundancy.Value = 50;
            ((HVNetworkFeeder)copied[5].ElectricalComponents.Values.OfType<NetSource>().Single().ElectricalComponent).Sk3max.Value = 400e6;
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet>
            {
                new ConnectionSet(copied[5].Id, Guid.Empty, copied[0].Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(copied[0].Id, Guid.Empty, copied[2].Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
            }));
            this.Copy(copied);
            List<AddComponentEventArgs> added = this.Record<AddComponentEvent, AddComponentEventArgs>();
            Session.IsCurrentProjectModified = false;

            Assert.True(this.controller.PasteCopiedCircuits());
            Assert.True(Session.IsCurrentProjectModified);

            ElectricalNetworkComponent[] pasted = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Except(copied).SelectMany(b => b.ElectricalComponents.Values).OfType<ElectricalNetworkComponent>().ToArray();
            // Both pasted busbars, each with its own switchboard, the load circuits, the UPS and the MV-fed source, in one event.
            Assert.Equal(2, pasted.OfType<NetBusbar>().Count());
            Assert.Equal(pasted.SelectMany(c => c is NetBusbar ? new object[] { c, ((NetBusbar)c).BoxComponent } : new object[] { c }), Assert.Single(added).AddedComponents.Values);
            // The pasted breakers, cables and busway link keep the source's choices.
            Assert.Equal(new[] { "CircuitBreaker", "CircuitBreaker", "CircuitBreaker", "Cable", "Cable", "Bts" }, pasted.OfType<NetCircuitBreaker>().Concat<ElectricalNetworkComponent>(pasted.OfType<NetCable>()).Concat(pasted.OfType<NetBts>()).Select(c => c.ElectricalComponent.ComponentChangeChoice.Value));
            Assert.Equal(50, pasted.OfType<NetUps>().Single().ElectricalComponent.Redundancy.Value);
            Assert.Equal(400e6, ((HVNetworkFeeder)pasted.OfType<NetSource>().Single().ElectricalComponent).Sk3max.Value);
            // The copies of the fed circuits are connected as the copied ones are, and named apart from them.
            FunctionalBlock pastedSource = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Except(copied).Single(b => b.BlockType == copied[5].BlockType);
            Assert.Equal(copied[5].Name.DisplayedValue + " (1)", pastedSource.Name.DisplayedValue);
            Assert.Equal(2, pasted.OfType<NetBusbar>().Sum(b => b.AllTerminals.Values.Count(t => t.ConnectedConnection != null)));

            // The diagram draws a busway link as a busway, a motor with its direct starter, a fed busbar bonded under
            // its source's earthing, an unfed one with neither, the source's cable with its three phases and PE, and a
            // UPS with separate inputs.
            Assert.True(Session.NewProject());
            FunctionalBlock motorCircuit = this.AddCircuit(FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType);
            NetBts link = motorCircuit.ElectricalComponents.Values.OfType<NetBts>().Single();
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            FunctionalBlock fed = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock unfed = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            Guid ups = this.AddCircuit(FunctionalBlockTypeEnumeration.UpsBlockType).ElectricalComponents.Values.OfType<NetUps>().Single().ElectricalComponent.Id;
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(source.Id, Guid.Empty, fed.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) }));
            var visuals = new List<SingleLineDiagramDataComponentVisualChangedEventArg>();
            Session.CurrentShematic.SingleLineDiagramDataComponentVisualChanged += (sender, e) => visuals.Add(e);
            Session.CurrentShematic.UpdateDynamicVisualStyle();
            Assert.Contains(visuals, v => v.BusinessComponent.BusinessIdentifier == link.ElectricalComponent.Id && v.VisualDirectLink == VisualDirectLink.Bts);
            var motorComponent = (AsynchronousMotor)motorCircuit.ElectricalComponents.Values.OfType<NetAsynchronousMotor>().Single().ElectricalComponent;
            Guid motor = motorComponent.Id;
            Assert.Contains(visuals, v => v.BusinessComponent.BusinessIdentifier == motor && v.VisualMotorStarterChangedType == VisualMotorStarterTypes.Direct);
            Func<FunctionalBlock, string> earthing = block => string.Join(" ", visuals.Where(v => v.BusinessComponent.BusinessIdentifier == block.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.Id)
                .Select(v => v.VisualEarthConnectionTypeOfChangedType + "/" + v.VisualSeaChangedType));
            Assert.Equal("EquipotentialBounding/None None/TNS", earthing(fed));
            Assert.Equal("None/None None/None", earthing(unfed));
            Guid sourceCable = source.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Id;
            Assert.Contains(visuals, v => v.BusinessComponent.BusinessIdentifier == sourceCable && v.VisualConductorChangedType == VisualConductorTypes.P3PE);
            Assert.Contains(visuals, v => v.BusinessComponent.BusinessIdentifier == ups && v.VisualUpsChangedType == VisualUpsTypes.NotMutualized);
            motorComponent.StartupTypeOf.Value = MotorBlockStartUpTypeOf.StarDeltaAuto.ToString();
            Session.CurrentShematic.UpdateDynamicVisualStyle();
            Assert.Contains(visuals, v => v.BusinessComponent.BusinessIdentifier == motor && v.VisualMotorStarterChangedType == VisualMotorStarterTypes.StarDelta);
        }

        /// <summary>
        /// Circuits copied in one project and pasted after New or Open: 063 empties its clipboard with the project it
        /// leaves (first commit), so the paste adds nothing and leaves the new or opened project unmodified.
        /// </summary>
        [Fact]
        public void PasteAfterNewOrOpen_AddsNothingAndLeavesTheProjectUnmodified()
        {
            // A busbar: the open of a breaker or cable rebuilds its choice through Windows Forms' cursor.
            FunctionalBlock busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            Assert.True(Session.SaveCurrentProject(file));
            try
            {
                this.Copy(busbar);
                Assert.True(Session.NewProject());
                Assert.True(this.controller.PasteCopiedCircuits());
                Assert.Empty(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks);
                Assert.False(Session.IsCurrentProjectModified);

                Assert.True(Session.OpenProject(file));
                this.Copy(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single());
                Assert.True(Session.OpenProject(file));
                Assert.True(this.controller.PasteCopiedCircuits());
                Assert.Single(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks);
                Assert.False(Session.IsCurrentProjectModified);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OperatingModesWindow_AddsSelectsAndRemovesModesThroughTheKernel()
        {
            List<SelectedExploitationModeChangedEventArgs> selected = this.Record<SelectedExploitationModeChangedEvent, SelectedExploitationModeChangedEventArgs>();
            ExploitationModeDictionary modes = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary;
            Guid main = modes.MainExploitationMode.Id;
            // The mode copied has its own Ks on a busbar and Ku on a load, which its copy takes.
            var busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType).ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary;
            var load = ((LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)).LoadItem.ExploitationElectricalComponentDictionary;
            ((ExploitationComponentWihtKs)busbar[main]).Ks.DisplayedValue = "0.7";
            ((ExploitationNetLoad)load[main]).Ku.DisplayedValue = "0.5";

            this.eventAggregator.GetEvent<CompositeAddingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = main });
            Guid copy = modes.Keys.Single(id => id != main);
            Assert.Equal("Copy of Normal operation", modes[copy].Name.DisplayedValue);
            Assert.Equal(new[] { 0.7, 0.5 }, new[] { ((ExploitationComponentWihtKs)busbar[copy]).Ks.Value, ((ExploitationNetLoad)load[copy]).Ku.Value });
            this.eventAggregator.GetEvent<CompositeSelectingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = copy });
            Assert.Equal(copy, Session.CurrentShematic.CurrentExploitationMode);

            // Removing the mode the diagram shows brings the main mode back.
            this.eventAggregator.GetEvent<CompositeRemovingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = copy });
            Assert.Equal(new[] { main }, modes.Keys);
            Assert.Equal(main, Session.CurrentShematic.CurrentExploitationMode);
            Assert.Equal(new[] { copy + " " + main, main + " " + copy }, selected.Select(s => s.NewModeExploitationIdentifier + " " + s.PreviousModeExploitationIdentifier));
        }

        /// <summary>
        /// The diagram's switch button opens the load's breaker in the mode it shows only, and its
        /// symbol follows each mode made current (089 reads the per-mode state under its
        /// component key, which 074 named apart, so the symbol never changed).
        /// </summary>
        [Fact]
        public void OperatingModes_TheDiagramsSwitchSymbolShowsTheStateOfTheModeShown()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            Guid breaker = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType).ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.Id;
            Guid main = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;
            this.eventAggregator.GetEvent<CompositeAddingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = main });
            Guid copy = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.Keys.Single(id => id != main);
            var symbol = new List<ActionItemSwitchStateTypes>();
            Session.CurrentShematic.SingleLineDiagramDataComponentActionToolItemStateChanged += (s, e) =>
            {
                if (e.BusinessComponent.BusinessIdentifier == breaker)
                {
                    symbol.Add(e.ActionItemSwitchStateType);
                }
            };

            this.eventAggregator.GetEvent<CompositeSelectingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = copy });
            Assert.False(Session.CurrentShematic.ChangeSwitchState(breaker));
            this.eventAggregator.GetEvent<CompositeSelectingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs { ExploitationMode = main });
            // The switch button offers the other state (089's mapping): Open while the breaker is closed.
            Assert.Equal(new[] { ActionItemSwitchStateTypes.Open, ActionItemSwitchStateTypes.Closed, ActionItemSwitchStateTypes.Open }, symbol);
        }

        [Fact]
        public void ScreenState_AnnotationModeAndSubViewsUnderTheListenersNames()
        {
            List<AnnotationTypeChangedEventArgs> annotations = this.Record<AnnotationTypeChangedEvent, AnnotationTypeChangedEventArgs>();

            this.controller.ChangeSchematicAnnotationType(BusinessAnnotationDisplayMode.Solution);
            Assert.Equal(BusinessAnnotationDisplayMode.Solution, Assert.Single(annotations).businessAnnotationDisplayMode);

            // The screen announces Tree, Gridview and ProtectionCurve; the tree, grid and curve
            // presenters ask for PropertyGrid, Grid and Curve.
            this.eventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Tree));
            Assert.True(this.controller.IsSubViewDisplayed(SubViewType.PropertyGrid));
            this.eventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.ProtectionCurve));
            Assert.True(this.controller.IsSubViewDisplayed(SubViewType.Curve));
            Assert.False(this.controller.IsSubViewDisplayed(SubViewType.Grid));
        }

        [Fact]
        public void AnnotationType_AfterACalculationTheDiagramShowsEachBlocksResultsInTheChosenMode()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            LoadBlock load = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
            cable.ElectricalComponent.Length.DisplayedValue = "100";
            ElectricalNetworkComponent fuse = load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Func<ElectricalNetworkComponent, BusinessAnnotationTypes, Annotation> shown = (component, type) =>
                Session.CurrentShematic.ClonedBusinessComponents[component.ElectricalComponent.Id].ComponentAnnotation.Annotation(type);

            // The screen's Computed button sends ComputedCurrent: the diagram's Computed mode.
            this.controller.ChangeSchematicAnnotationType(BusinessAnnotationDisplayMode.ComputedCurrent);

            Assert.Equal(BusinessAnnotationDisplayMode.Computed, Session.CurrentShematic.ClonedBusinessComponents[cable.ElectricalComponent.Id].ComponentAnnotation.DisplayMode);
            // Each value is the calculated one, shown in its mode with its unit (the cumulated drop
            // of the three-phase cable included). 1 x 10 mm2, 100 m, 36.08 A: sqrt(3) x 36.08 x (0.2369 x 0.8 + 0.008 x 0.6) / 400.
            Annotation deltaU = shown(cable, BusinessAnnotationTypes.CableCalculDu);
            Assert.Equal(new object[] { "3.04 %", BusinessAnnotationDisplayMode.Computed }, new object[] { deltaU.Value.Trim(), deltaU.DisplayMode });
            Annotation cumulated = shown(cable, BusinessAnnotationTypes.CableCalculCumulatedDeltaU3Ph);
            Assert.True(cumulated.Visibility);
            Assert.True(double.Parse(cumulated.Value.Replace("%", ""), System.Globalization.CultureInfo.InvariantCulture) >= 3.04);
            Assert.Equal("1x10 Cu", shown(cable, BusinessAnnotationTypes.CableSolutionPhaseConductor).Value.Trim());
            Assert.Equal(BusinessAnnotationDisplayMode.Solution, shown(fuse, BusinessAnnotationTypes.FuseSolutionTypeTechnology).DisplayMode);
            Assert.Equal("DIN/gG / 63 A", System.Text.RegularExpressions.Regex.Replace(shown(fuse, BusinessAnnotationTypes.FuseSolutionTypeTechnology).Value.Trim(), @"\s+", " "));
            Assert.Equal("100 m", shown(cable, BusinessAnnotationTypes.DesignLength).Value.Trim());
        }

        [Fact]
        public void GlobalLock_LocksEachSizedComponentAndRemovingItFreesThem()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var heater = (LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            var bts = (LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet>
            {
                new ConnectionSet(source.Id, Guid.Empty, busbar.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(busbar.Id, Guid.Empty, heater.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(busbar.Id, Guid.Empty, bts.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
            }));
            ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            ((AbstractLoad)bts.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            // Fuses have no curve step: the network is sized completely.
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            ElectricalNetworkComponent[] sized = Session.CurrentKernelProject.CurrentElectricalNetwork.ElectricalComponents.Values
                .Where(c => c is NetCable || c is NetBts || c is NetFuseCombinationUnit).ToArray();
            Assert.Equal(6, sized.Length);
            NetPowerTransformer transformer = source.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
            // The network screen's buttons publish the events whose treatment runs these two
            // branches past the wait cursor (WPF's).
            object globalLock = this.controller.GetUseCase(GuiUseCaseType.UseCaseGlobalLock);
            Action<string> run = branch => globalLock.GetType().GetMethod(branch, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(globalLock, null);

            Func<double> section = () => ((CableSolution)heater.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution).PhaseCsa;
            Func<double> rating = () => ((FuseCombinationUnitSolution)heater.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution).PhaseRating;
            Assert.Equal(63, rating());

            run("HandleLockingForComponents");

            // Each cable, busway link and fuse keeps its solution as a manual choice, the transformer its rating.
            Assert.All(sized, c => Assert.True(c.SizingResult.CalculatedSolutionLocked, c.GetType().Name));
            Assert.All(sized, c => Assert.Equal(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.PropertiesSelection, c.SizingResult.SolutionChoiceType));
            Assert.True(transformer.ElectricalComponent.Sr.IsLocked);
            Assert.Equal(10e-6, section(), 12);

            // A calculation keeps the locked solutions: the same load calculates; three times the
            // load leaves the 10 mm² cable and the 63 A fuse in place and is refused.
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "60000";
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.False(this.controller.SolutionValidity);
            Assert.Equal(new[] { 10e-6, 63 }, new[] { Math.Round(section(), 12), rating() });

            run("HandleUnlockingForComponents");

            Assert.All(sized, c => Assert.False(c.SizingResult.CalculatedSolutionLocked, c.GetType().Name));
            Assert.False(transformer.ElectricalComponent.Sr.IsLocked);
            // Unlocked, they are sized again for the new load.
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            Assert.True(section() > 10e-6 && rating() > 63);
        }
    
        private NetCable CalculatedHeatersCable()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock busbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var heater = (LoadBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet>
            {
                new ConnectionSet(source.Id, Guid.Empty, busbar.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(busbar.Id, Guid.Empty, heater.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
            }));
            ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            return heater.ElectricalComponents.Values.OfType<NetCable>().Single();
        }

        private ManualChoiceController WizardsChoiceOf25(NetCable cable)
        {
            // The grid's manual choice wizard asks for the catalogue's lists; 25 mm² is chosen.
            var create = (UseCaseCreateManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            Assert.True(create.LaunchUseCase(cable, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
            ((CableManualChoiceController)create.CreatedManualChoiceController).PhaseConductorCrossSectionArea.Value = "25";
            return create.CreatedManualChoiceController;
        }

        [Fact]
        public void ManualChoice_SourcesMutualisedThroughACouplerLoseTheirManualChoices()
        {
            this.CalculatedHeatersCable();
            ElectricalNetwork network = Session.CurrentKernelProject.CurrentElectricalNetwork;
            SourceBlock source = network.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
            FunctionalBlock busbar = network.FunctionalBlocks.Values.Single(b => b.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            NetCable sourceCable = source.ElectricalComponents.Values.OfType<NetCable>().Single();
            var create = (UseCaseCreateManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            Assert.True(create.LaunchUseCase(sourceCable, ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceCurrentSolution));
            var set = (UseCaseSetManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            Assert.True(set.LaunchUseCase(sourceCable, create.CreatedManualChoiceController, false));
            Assert.NotEqual(SolutionChoiceTypeEnumeration.Autosize, sourceCable.SizingResult.SolutionChoiceType);

            // A second source's busbar joined by a breaker coupler: the user mutualises the two sources.
            FunctionalBlock second = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock secondBusbar = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock coupler = this.AddCircuit(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
            var connect = (UseCaseElectricalNetworkConnectComponents)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            Assert.True(connect.LaunchUseCase(second, TerminalType.Output, secondBusbar, TerminalType.Input));
            Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
            EventHandler<MessageEventArgs> answer = (sender, e) =>
            {
                foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMergeMutualSources"))
                {
                    question.ActionSelected = true;
                }
            };
            MessagesNotifier.Instance.MessagesAdded += answer;
            try
            {
                Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));
            }
            finally
            {
                MessagesNotifier.Instance.MessagesAdded -= answer;
            }
            Assert.Same(source.ParentManager, ((SourceBlock)second).ParentManager);
            Assert.DoesNotContain(sourceCable.SizingResult.SolutionChoiceType, new[] { SolutionChoiceTypeEnumeration.Manual, SolutionChoiceTypeEnumeration.PropertiesSelection });
        }

        [Fact]
        public void ManualChoice_TheWizardsCableKeepsItsSectionThroughACalculationUntilCleared()
        {
            NetCable cable = this.CalculatedHeatersCable();
            Func<double> section = () => Math.Round(((CableSolution)cable.SizingResult.CurrentSolution).PhaseCsa, 12);
            Assert.Equal(10e-6, section());

            ManualChoiceController choice = this.WizardsChoiceOf25(cable);
            var set = (UseCaseSetManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            MessagesNotifier.Instance.ClearAll();
            Assert.True(set.LaunchUseCase(cable, choice, false));
            // The cable keeps its own live conductor type's name.
            Assert.Empty(MessagesNotifier.Instance.Messages);
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            Assert.Equal(25e-6, section());
            // The diagram and the grid show it as a manual choice.
            Assert.True(cable.DisplayedResult.ManualChoice.Value);

            // Cleared, the cable is sized again.
            Assert.True(set.LaunchUseCase(cable, null, false));
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.Equal(10e-6, section());
            Assert.False(cable.DisplayedResult.ManualChoice.Value);
        }

        [Fact]
        public void ManualChoice_ACableMadeADirectLinkLosesItsChoiceAndTheNetworkCalculates()
        {
            NetCable cable = this.CalculatedHeatersCable();
            var set = (UseCaseSetManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            Assert.True(set.LaunchUseCase(cable, this.WizardsChoiceOf25(cable), false));

            // The grid makes the cable a direct link.
            cable.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Direct link";
            Assert.False(cable.SizingResult.IsManualChoice);
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
        }

        [Fact]
        public void ManualChoiceAndLock_MarkTheProjectModifiedSoSaveWritesThem()
        {
            NetCable cable = this.CalculatedHeatersCable();
            var set = (UseCaseSetManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            NetPowerTransformer transformer = Session.CurrentKernelProject.CurrentElectricalNetwork.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
            // As after a save: the wizard's choice, then the grid's lock of the transformer's rating.
            Session.IsCurrentProjectModified = false;
            Assert.True(set.LaunchUseCase(cable, this.WizardsChoiceOf25(cable), false));
            Assert.True(Session.IsCurrentProjectModified);
            Session.IsCurrentProjectModified = false;
            transformer.ElectricalComponent.Sr.IsLocked = true;
            Assert.True(Session.IsCurrentProjectModified);
        }

        [Fact]
        public void ManualChoice_ASavedCablesChoiceIsWrittenAndRebuiltWhenTheProjectIsOpened()
        {
            NetCable cable = this.CalculatedHeatersCable();
            Guid cableId = cable.Id;
            var set = (UseCaseSetManualChoiceController)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            Assert.True(set.LaunchUseCase(cable, this.WizardsChoiceOf25(cable), false));

            // The header's save writes the kernel's part first: the choice's wishes follow the project.
            var stream = new MemoryStream();
            Assert.True(Session.SaveCurrentProject(stream));
            stream.Position = 0;
            BinSerializer.Load<KernelProjectContext>(null, stream);
            BinSerializer.Load<KernelProject>(null, stream);
            BinSerializer.Load<NetworkManualChoiceSolution>(null, stream);
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes.SolutionWishes wishes = BinSerializer.Load<NetworkManualChoiceSolutionWishes>(null, stream).ManualChoiceSolutionWishesDictionaryProperty[cableId];

            // The start page's open reads the project, then rebuilds the choices in SetManualChoiceResults,
            // which Windows Forms' cursor keeps from running here; its cable branch is run as it runs it.
            stream.Position = 0;
            var open = (UseCaseOpenProject)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject);
            Assert.Throws<FileNotFoundException>(() => open.LaunchUseCase(stream));
            cable = (NetCable)Session.KernelController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents[cableId];
            cable.SolutionWishes = wishes;
            typeof(UseCaseOpenProject).GetMethod("PatchFixedSolution", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(open, new object[] { cable, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false });
            Assert.Equal(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.PropertiesSelection, cable.SizingResult.SolutionChoiceType);
            // The next calculation keeps the 25 mm² (10 mm² when sized).
            this.eventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
            Assert.True(this.controller.SolutionValidity);
            Assert.Equal(25e-6, Math.Round(((CableSolution)cable.SizingResult.CurrentSolution).PhaseCsa, 12));
        }

        [Fact]
        public void Undo_TakesBackTheLastLinkRemovedMovedOrAddedButNoDelete()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            LoadBlock heater = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            Terminal input = heater.AllTerminals.Values.Single(t => t.Type == TerminalType.Input);
            FunctionalBlock busbar = input.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock;
            Assert.True(this.controller.DisconnectComponents(new Collection<ConnectionSet> { new ConnectionSet(heater.Id, input.Id, busbar.Id, Guid.Empty, ConnectionPointType.Input, ConnectionPointType.Output) }));
            Session.IsCurrentProjectModified = false;

            Assert.True(this.controller.Undo());
            Assert.Same(busbar, input.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock);
            Assert.True(Session.IsCurrentProjectModified);
            // A link moved to another busbar comes back in one step.
            FunctionalBlock other = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            Assert.True(this.controller.ReconnectComponents(new Collection<ConnectionSet> { new ConnectionSet(heater.Id, input.Id, other.Id, Guid.Empty, ConnectionPointType.Input, ConnectionPointType.Output) }));
            Assert.Same(other, input.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock);
            Assert.True(this.controller.Undo());
            Assert.Same(busbar, input.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock);
            // The link added before them goes next: the load is fed by nothing again.
            Assert.True(this.controller.Undo());
            Assert.Null(input.ConnectedConnection);
            // The links of one drop go together: the source's, made with the load's, went with it.
            Assert.Null(source.AllTerminals.Values.Single().ConnectedConnection);
            // A delete is not undone, and a link taken from the deleted block is not put back on it (that threw).
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(other.Id, Guid.Empty, heater.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) }));
            Assert.True(this.controller.DisconnectComponents(new Collection<ConnectionSet> { new ConnectionSet(heater.Id, input.Id, other.Id, Guid.Empty, ConnectionPointType.Input, ConnectionPointType.Output) }));
            this.controller.SelectObjects(null, new Collection<Guid> { heater.Id }, null);
            Assert.True(this.controller.RemoveSelectedCircuit());
            Assert.False(this.controller.Undo());
            Assert.Null(input.ConnectedConnection);
        }

        /// <summary>
        /// A circuit whose breaker or cable the grid changes, or whose start-up the starter wizard changes, comes back
        /// in a rebuilt block: as after a delete, the links recorded before it are not replayed on the removed block
        /// (the first Undo changed nothing and marked the project modified, the next took away the source's link).
        /// </summary>
        [Fact]
        public void Undo_AfterACircuitsBlockIsRebuiltTakesNothingBack()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType);
            LoadBlock heater = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType);
            heater.InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";
            Session.IsCurrentProjectModified = false;

            Assert.False(this.controller.Undo());
            Assert.False(this.controller.Undo());
            Assert.False(Session.IsCurrentProjectModified);
            Assert.Equal(8, Session.CurrentKernelProject.CurrentElectricalNetwork.Connections.Count);
        }

        /// <summary>
        /// The rebuilt block keeps its links to its busbars on the live diagram, on the busbars' points the old links were
        /// drawn to, upstream and downstream (the kernel links it on new busbar terminals, which no point carried once the
        /// freed points were renamed, so the diagram lost the links until the project was opened again).
        /// </summary>
        [Fact]
        public void AGridChangeThatRebuildsABlock_KeepsItsBusbarLinksOnTheDiagram()
        {
            FunctionalBlock upstream = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock downstream = this.AddCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var interconnection = (InterconnectionBlock)this.AddCircuit(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
            BusinessConnectionPoint output = BusbarPoint(upstream, ConnectionPointType.Output);
            BusinessConnectionPoint input = BusbarPoint(downstream, ConnectionPointType.Input);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet>
            {
                new ConnectionSet(upstream.Id, output.BusinessIdentifier, interconnection.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input),
                new ConnectionSet(interconnection.Id, Guid.Empty, downstream.Id, input.BusinessIdentifier, ConnectionPointType.Output, ConnectionPointType.Input),
            }));
            ConnectionDictionary connections = Session.CurrentKernelProject.CurrentElectricalNetwork.Connections;
            Assert.Subset(new HashSet<Guid>(Session.CurrentShematic.ClonedBusinessConnections.Keys), new HashSet<Guid>(connections.Keys));

            interconnection.FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Fuse";

            Assert.Subset(new HashSet<Guid>(Session.CurrentShematic.ClonedBusinessConnections.Keys), new HashSet<Guid>(connections.Keys));
            Assert.Contains(Session.CurrentShematic.ClonedBusinessConnections.Values, c => c.FirstPoint == output);
            Assert.Contains(Session.CurrentShematic.ClonedBusinessConnections.Values, c => c.SecondPoint == input);
        }

        /// <summary>A busbar's last free point of a type, which the diagram lays out when it shows the busbar.</summary>
        private static BusinessConnectionPoint BusbarPoint(FunctionalBlock busbar, ConnectionPointType type)
        {
            var bar = (BusinessResizeableComponent)((BusinessComplexeComponent)Session.CurrentShematic.ClonedBusinessComplexeComponents[busbar.Id]).ClonedBusinessComponents.Values.Single();
            bar.InitializeSizeAndConnectionPoint();
            bar.UpdateDynamicConnectionPoint();
            return bar.ClonedConnectionPoints.Values.Last(p => p.PointType == type);
        }

        [Fact]
        public void DeleteKey_ASwitchboardSelectedOnTheDiagramTakesItsBusbarWithIt()
        {
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            LoadBlock load = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            Terminal input = load.AllTerminals.Values.Single(t => t.Type == TerminalType.Input);
            var busbar = (NetBusbar)input.ConnectedConnection.OutputTerminal.OwnerComponent;
            Guid switchboard = ((NetLVSwitchboard)busbar.BoxComponent).Id;
            List<RemoveComponentEventArgs> removed = this.Record<RemoveComponentEvent, RemoveComponentEventArgs>();

            this.controller.SelectObjects(null, null, new Collection<Guid> { switchboard });
            Assert.True(this.controller.RemoveSelectedCircuit());

            // Both leave the grid and the diagram; the load is fed by nothing.
            Assert.Equal(new[] { switchboard, busbar.ElectricalComponent.Id }, Assert.Single(removed).RemovedGuidsTypes.Keys);
            Assert.Empty(Session.CurrentKernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values);
            Assert.Empty(Session.CurrentShematic.ClonedBusinessSwitchBoards);
            Assert.Null(input.ConnectedConnection);
        }

        /// <summary>The kernel's copy, whose refusal of an empty selection resets the WPF cursor (it does not load here).</summary>
        private sealed class CopyOfASelection : UseCaseCopy
        {
            public CopyOfASelection(KernelController controller) : base(controller)
            {
            }

            protected override bool CheckPreconditions(params object[] launchParameters)
            {
                return ((Collection<FunctionalBlock>)launchParameters[0]).Count > 0;
            }
        }

        [Fact]
        public void CopyKey_ASwitchboardSelectedOnTheDiagramCopiesItsBusbarAndCircuits()
        {
            var cache = (UseCaseCacheManager)typeof(KernelController).GetProperty("UseCaseCachingManagerController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Session.KernelController);
            cache.AddCachedObject("KernelController", "GetUseCase", new CopyOfASelection(Session.KernelController), KernelUseCaseTypeEnumeration.UseCaseCopy.ToString());
            FunctionalBlock source = this.AddCircuit(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            LoadBlock socket = this.AddBusbarAndLoad(source, FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType);
            var busbar = (NetBusbar)socket.AllTerminals.Values.Single(t => t.Type == TerminalType.Input).ConnectedConnection.OutputTerminal.OwnerComponent;
            FunctionalBlock lighting = this.AddCircuit(FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType);
            Assert.True(this.controller.ConnectComponents(new Collection<ConnectionSet> { new ConnectionSet(busbar.OwnerFunctionalBlock.Id, Guid.Empty, lighting.Id, Guid.Empty, ConnectionPointType.Output, ConnectionPointType.Input) }));

            // A floor's sub-board clicked on the diagram is copied with its busbar and its circuits (the copy read
            // another version's block kinds, which no block has: nothing was copied).
            this.controller.SelectObjects(null, null, new Collection<Guid> { ((NetLVSwitchboard)busbar.BoxComponent).Id });
            Assert.True(this.controller.CopySelectedCircuits());
            Assert.True(this.controller.PasteCopiedCircuits());
            var pasted = (NetBusbar)Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.SelectMany(b => b.ElectricalComponents.Values).OfType<NetBusbar>().Single(b => b != busbar);
            var fed = pasted.AllTerminals.Values.Where(t => t.ConnectedConnection != null).Select(t => t.ConnectedConnection.FindOppositeTerminal(t).OwnerFunctionalBlock.BlockType).ToList();
            Assert.Contains(socket.BlockType, fed);
            Assert.Contains(lighting.BlockType, fed);
        }
    }
}
