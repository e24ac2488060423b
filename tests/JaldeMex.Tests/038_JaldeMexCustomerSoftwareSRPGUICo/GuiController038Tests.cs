namespace JaldeMex.Tests.GuiController038
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;
    using Contacts = JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
    using Neutral = JaldeMex.Kernel.ExportNeutralFile.Data;

    /// <summary>
    /// The controller as the application starts it: through Session, which holds one kernel
    /// controller and one GUI controller for the whole run (so these tests share them and stay in
    /// one class).
    /// </summary>
    [Collection("RegulationArea")]
    public class GuiController038Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        public GuiController038Tests()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
        }

        private sealed class RecordingView : IControlledUpdating, ISelectionNotified
        {
            public int Begun;
            public int Ended;
            public Collection<Guid> Components;

            public void BeginUpdate() { this.Begun++; }

            public void EndUpdate() { this.Ended++; }

            public void SelectObjects(Collection<Guid> components, Collection<Guid> circuits, Collection<Guid> switchBoards)
            {
                this.Components = components;
            }
        }

        [Fact]
        public void KernelUseCaseSteps_FreezeTheDiagramWhileAKernelUseCaseRuns()
        {
            var view = new RecordingView();
            Session.GuiController.RegisterControlledUpdating(view);
            Session.RegisterKernelControllerUseCaseSteps();
            try
            {
                var newProject = (UseCaseNewProject)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject);
                newProject.LaunchUseCase();

                Assert.Equal(1, view.Begun);
                Assert.Equal(1, view.Ended);
            }
            finally
            {
                Session.GuiController.RegisterControlledUpdating(null);
            }
        }

        /// <summary>
        /// The diagram (043) keeps its drawing locked and redraws its annotations' text at EndUpdate only, as its
        /// own mode change does.
        /// </summary>
        [Fact]
        public void AnAnnotationTypeChosen_IsRedrawnOnTheDiagram()
        {
            var view = new RecordingView();
            Assert.True(Session.NewProject());
            Session.GuiController.RegisterControlledUpdating(view);
            try
            {
                Session.GuiController.ChangeSchematicAnnotationType(BusinessAnnotationDisplayMode.Solution);

                Assert.Equal(BusinessAnnotationDisplayMode.Solution, Session.CurrentShematic.DisplayMode);
                Assert.Equal(new[] { 1, 1 }, new[] { view.Begun, view.Ended });
            }
            finally
            {
                Session.GuiController.RegisterControlledUpdating(null);
            }
        }

        /// <summary>The operating mode chosen shows its switches' states and values on the diagram, redrawn the same way.</summary>
        [Fact]
        public void AnOperatingModeChosen_IsRedrawnOnTheDiagram()
        {
            var view = new RecordingView();
            Assert.True(Session.NewProject());
            Guid main = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;
            Assert.True(Session.GuiController.AddExploitationMode(main));
            Guid copy = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.Keys.Single(id => id != main);
            Session.GuiController.RegisterControlledUpdating(view);
            try
            {
                Session.GuiController.SelectExploitationMode(copy);

                Assert.Equal(copy, Session.CurrentShematic.CurrentExploitationMode);
                Assert.Equal(new[] { 1, 1 }, new[] { view.Begun, view.Ended });
            }
            finally
            {
                Session.GuiController.RegisterControlledUpdating(null);
            }
        }

        [Fact]
        public void NewProjectLayoutAndDelete_TheDiagramFollowsTheKernelNetwork()
        {
            Assert.True(Session.NewProject());
            Assert.True(Session.GuiController.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            // The diagram drops the first busbar before the palette gives the second.
            Session.GuiController.MovingObjects(new Collection<Guid>(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList()), new SizeF(0, 0), false);
            Assert.True(Session.GuiController.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            BusinessComponent[] busbars = Session.CurrentShematic.ClonedBusinessComponents.Values.ToArray();
            Assert.Equal(2, busbars.Length);

            Assert.True(Session.GuiController.ArrangeAll());
            // Two blocks that are not connected are laid side by side on one line.
            Assert.Equal(busbars[0].TopLeft.Y, busbars[1].TopLeft.Y);
            Assert.NotEqual(busbars[0].TopLeft.X, busbars[1].TopLeft.X);

            // A selected component removes its whole block from the kernel and from the diagram.
            Session.IsCurrentProjectModified = false;
            Session.GuiController.SelectObjects(new Collection<Guid> { busbars[0].BusinessIdentifier }, null, null);
            Assert.True(Session.GuiController.RemoveSelectedCircuit());

            Assert.Single(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks);
            Assert.Equal(new[] { busbars[1].BusinessIdentifier }, Session.CurrentShematic.ClonedBusinessComponents.Keys);
            Assert.Equal(0, Session.GuiController.SelectedComponentsCount);
            Assert.True(Session.IsCurrentProjectModified);
        }

        /// <summary>
        /// A project created after a modified one is shown unmodified: the header hears the flag's reset.
        /// </summary>
        [Fact]
        public void ANewProjectAfterAModifiedOne_IsShownUnmodified()
        {
            Session.RegisterKernelControllerUseCaseSteps();
            Assert.True(Session.NewProject());
            AddDropped(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            Assert.True(Session.IsCurrentProjectModified);
            var shown = new List<bool>();
            // The header follows the announcements of a flip only.
            EventHandler<ProjectHasChangedEventArgs> header = (s, e) => { if (e.HasChanged) shown.Add(Session.IsCurrentProjectModified); };
            Session.ProjectHasChanged += header;
            try
            {
                Assert.True(Session.NewProject());
                Assert.False(Session.IsCurrentProjectModified);
                Assert.Equal(false, shown.Last());
            }
            finally
            {
                Session.ProjectHasChanged -= header;
            }
        }

        private static FunctionalBlock AddDropped(FunctionalBlockTypeEnumeration blockType)
        {
            List<Guid> before = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList();
            Assert.True(Session.GuiController.AddNewCircuit(blockType));
            FunctionalBlock block = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single(b => !before.Contains(b.Id));
            Session.GuiController.MovingObjects(new Collection<Guid> { block.Id }, new SizeF(0, 0), false);
            return block;
        }

        /// <summary>
        /// Circuits that overlap are told overlapping when one is moved onto the other, not when both are moved together.
        /// </summary>
        [Fact]
        public void MovingOverlappingCircuitsTogether_TellsNoOverlap()
        {
            Assert.True(Session.NewProject());
            FunctionalBlock first = AddDropped(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            FunctionalBlock second = AddDropped(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            // As 043's diagram does, the moved circuit's free point lies on the other.
            EventHandler<SingleLineDiagramDataComponentMovedEventArg> diagram = (s, e) => { if (e.BusinessComponent.BusinessIdentifier == first.Id) e.NotConnectedOverlappingComponents[second.Id] = first.Id; };
            Session.CurrentShematic.SingleLineDiagramDataComponentMoved += diagram;
            MessagesNotifier.Instance.ClearAll();
            try
            {
                Session.GuiController.MovingObjects(new Collection<Guid> { first.Id, second.Id }, new SizeF(40, 0), true);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Message.NonConnectedOverlappedCircuit.Information");
                Session.GuiController.MovingObjects(new Collection<Guid> { first.Id }, new SizeF(40, 0), true);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Message.NonConnectedOverlappedCircuit.Information");
            }
            finally
            {
                Session.CurrentShematic.SingleLineDiagramDataComponentMoved -= diagram;
                MessagesNotifier.Instance.ClearAll();
            }
        }

        [Fact]
        public void ABusbarShrunkPastALinkedCircuit_KeepsTheCircuitsPoint()
        {
            Assert.True(Session.NewProject());
            FunctionalBlock busbar = AddDropped(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock load = AddDropped(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
            var bar = (BusinessResizeableComponent)((BusinessComplexeComponent)Session.CurrentShematic.ClonedBusinessComplexeComponents[busbar.Id]).ClonedBusinessComponents.Values.Single();
            var ids = new Collection<Guid> { bar.BusinessIdentifier };
            Session.GuiController.ResizingObjects(ids, SizeF.Empty, new SizeF(200, 5), new SizeF(520, 5));
            BusinessConnectionPoint far = bar.ClonedConnectionPoints.Values.OrderBy(p => p.TopLeft.X).Last(p => p.PointType == ConnectionPointType.Output);
            Assert.True(Connect(new ConnectionSet(load.Id, DiagramPoint(load, ConnectionPointType.Input), busbar.Id, far.BusinessIdentifier, ConnectionPointType.Input, ConnectionPointType.Output)));

            Session.GuiController.ResizingObjects(ids, SizeF.Empty, new SizeF(520, 5), new SizeF(200, 5));

            // The free points beyond the new end go; the linked circuit's point stays (it went, and the link lost its end).
            Assert.Equal(200, bar.Bounding.Width);
            Assert.Equal(new[] { far }, bar.ClonedConnectionPoints.Values.Where(p => p.TopLeft.X > 200));
        }

        /// <summary>A block's point of that type on the diagram (a busbar's points are free ones).</summary>
        private static Guid DiagramPoint(FunctionalBlock block, ConnectionPointType type)
        {
            BusinessConnectionPoint point = Session.CurrentShematic.ClonedBusinessComplexeComponents[block.Id].ClonedConnectionPoints.Values.SingleOrDefault(p => p.PointType == type);
            return point == null ? Guid.Empty : point.BusinessIdentifier;
        }

        /// <summary>A link drawn from the upstream block's output to the downstream point, as the diagram hands it on: its in ports, a UPS's second input included, come back as Input.</summary>
        private static ConnectionSet Link(FunctionalBlock upstream, FunctionalBlock downstream, ConnectionPointType downstreamPoint = ConnectionPointType.Input)
        {
            return new ConnectionSet(upstream.Id, DiagramPoint(upstream, ConnectionPointType.Output), downstream.Id, DiagramPoint(downstream, downstreamPoint), ConnectionPointType.Output, ConnectionPointType.Input);
        }

        private static bool Connect(params ConnectionSet[] links)
        {
            var sets = new Collection<ConnectionSet>(links);
            return Session.GuiController.AskForConnection(sets) && Session.GuiController.ConnectComponents(sets);
        }

        [Fact]
        public void DiagramLinks_ConnectTheBlocksByTheTerminalsTheirPointsName()
        {
            Assert.True(Session.NewProject());
            FunctionalBlock source = AddDropped(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
            FunctionalBlock busbar = AddDropped(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock motor = AddDropped(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
            FunctionalBlock capacitor = AddDropped(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
            FunctionalBlock normal = AddDropped(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
            FunctionalBlock bypass = AddDropped(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
            var ups = (UpsBlock)AddDropped(FunctionalBlockTypeEnumeration.UpsBlockType);
            // A block's points on the diagram are its own terminals.
            Assert.Equal(source.AllTerminals.Keys, new[] { DiagramPoint(source, ConnectionPointType.Output) });
            Assert.Equal(motor.AllTerminals.Keys, new[] { DiagramPoint(motor, ConnectionPointType.Input) });
            Assert.True(Connect(Link(busbar, normal), Link(busbar, bypass), Link(busbar, capacitor)));
            // The diagram lays out a busbar's free points when it shows it; a link is drawn to one of them.
            var bar = (BusinessResizeableComponent)((BusinessComplexeComponent)Session.CurrentShematic.ClonedBusinessComplexeComponents[busbar.Id]).ClonedBusinessComponents.Values.Single();
            bar.InitializeSizeAndConnectionPoint();
            bar.UpdateDynamicConnectionPoint();
            BusinessConnectionPoint input = bar.ClonedConnectionPoints.Values.Last(p => p.PointType == ConnectionPointType.Input);
            BusinessConnectionPoint output = bar.ClonedConnectionPoints.Values.Last(p => p.PointType == ConnectionPointType.Output);

            Assert.True(Connect(new ConnectionSet(busbar.Id, input.BusinessIdentifier, source.Id, DiagramPoint(source, ConnectionPointType.Output), ConnectionPointType.Input, ConnectionPointType.Output),
                new ConnectionSet(motor.Id, DiagramPoint(motor, ConnectionPointType.Input), busbar.Id, output.BusinessIdentifier, ConnectionPointType.Input, ConnectionPointType.Output)));
            // Both links are in the diagram's data, from the points they were drawn to, which now name the busbar's terminals.
            Assert.Subset(new HashSet<Guid>(busbar.AllTerminals.Keys), new HashSet<Guid> { input.BusinessIdentifier, output.BusinessIdentifier });
            Assert.Equal(2, Session.CurrentShematic.ClonedBusinessConnections.Values.Count(c => c.SecondPoint == input || c.FirstPoint == output));
            Assert.True(Connect(Link(normal, ups), Link(bypass, ups, ConnectionPointType.DirectUpsInput)));
            Assert.Same(normal, ups.R1InputTerminal.ConnectedConnection.FindOppositeTerminal(ups.R1InputTerminal).OwnerFunctionalBlock);
            Assert.Same(bypass, ups.R2InputTerminal.ConnectedConnection.FindOppositeTerminal(ups.R2InputTerminal).OwnerFunctionalBlock);
            // A link removed from its downstream end frees the block's own terminal, and joins again.
            var motorLink = new Collection<ConnectionSet> { new ConnectionSet(motor.Id, DiagramPoint(motor, ConnectionPointType.Input), busbar.Id, Guid.Empty, ConnectionPointType.Input, ConnectionPointType.Output) };
            Assert.True(Session.GuiController.DisconnectComponents(motorLink));
            Assert.Null(motor.AllTerminals.Values.Single().ConnectedConnection);
            Assert.True(Session.GuiController.ConnectComponents(motorLink));
            Assert.NotNull(motor.AllTerminals.Values.Single().ConnectedConnection);
        }

        [Fact]
        public void SelectObjects_ShowsTheSelectionAndKeepsItForTheDiagramUseCases()
        {
            var view = new RecordingView();
            Session.GuiController.RegisterSelectionNotifing(view);
            Guid component = Guid.NewGuid();

            Session.GuiController.SelectObjects(new Collection<Guid> { component }, null, null);

            Assert.Equal(new[] { component }, view.Components);
            Assert.Equal(1, Session.GuiController.SelectedComponentsCount);
            Assert.Equal(0, Session.GuiController.SelectedCircuitsCount);
            // The delete use case reads a copy: changing it leaves the selection as it was.
            Session.GuiController.ClonedSelectedComponents.Clear();
            Assert.Equal(component, Session.GuiController.ClonedSelectedComponents[0]);

            Session.GuiController.ResetNonPlacedCircuit();
            Assert.Equal(0, Session.GuiController.SelectedComponentsCount);
        }

        [Fact]
        public void GetUseCase_GivesTheUseCaseCallersNameOnceUnderEitherName()
        {
            GUIUseCase save = Session.GuiController.GetUseCase(GuiUseCaseType.ProjectSaving);

            Assert.IsType<GUIUseCaseSaveProject>(save);
            Assert.Same(save, Session.GuiController.GetUseCase(GuiUseCaseType.ProjectSaving));
            Assert.IsType<GUIUseCaseSaveProject>(Session.GuiController.GetUseCase(GuiUseCaseType.UseCaseSaveProject));
            Assert.IsType<GUIUseCaseCloseApp>(Session.GuiController.GetUseCase(GuiUseCaseType.CloseApp));
            Assert.IsType<GUIUseCaseExportDxf>(Session.GuiController.GetUseCase(GuiUseCaseType.ExportDxf));
            Assert.IsType<JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIReportUsesCases.GUIDiagramUseCasePrint>(Session.GuiController.GetUseCase(GuiUseCaseType.PrintSchematic));
        }

        /// <summary>
        /// Open and Save put their file first in the recent projects; the next start's start page reads the stored list.
        /// </summary>
        [Fact]
        public void RecentProjects_TheNextStartListsAFileOnceWhateverTheCaseOfItsPath()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Recent" + Guid.NewGuid().ToString("N") + ".eac");
            try
            {
                Session.GuiController.AddFileToMRU(new System.IO.FileInfo(file));
                // The same file again, its path typed otherwise (Windows paths ignore case).
                Session.GuiController.AddFileToMRU(new System.IO.FileInfo(file.ToUpperInvariant()));

                Assert.Single(Session.GuiController.LstMru, f => string.Equals(f.FullName, file, StringComparison.OrdinalIgnoreCase));
                Assert.Single(new GUIController(null, null).LstMru, f => string.Equals(f.FullName, file, StringComparison.OrdinalIgnoreCase));
            }
            finally
            {
                Session.GuiController.RemoveFileFromMru(file);
            }
        }

        /// <summary>
        /// Save (the use case's writing step; its question and dialogs are WPF) writes the project, keeps the previous
        /// version beside it and names that backup, puts the file first in the recent projects and leaves it unmodified.
        /// </summary>
        [Fact]
        public void Save_KeepsThePreviousVersionAndNamesIt()
        {
            Assert.True(Session.NewProject());
            Assert.True(Session.GuiController.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            var save = (GUIUseCaseSaveProject)Session.GuiController.GetUseCase(GuiUseCaseType.ProjectSaving);
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Saved" + Guid.NewGuid().ToString("N") + ".eac");
            string backup = string.Empty;
            try
            {
                Assert.True(save.SaveProject(file, ref backup));
                Assert.Equal(string.Empty, backup);
                Assert.True(save.SaveProject(file, ref backup));
                Assert.Equal(System.IO.Path.ChangeExtension(file, ".bak"), backup);
                Assert.True(System.IO.File.Exists(backup));
                Assert.Equal(file, Session.GuiController.ProjectPathName);
                Assert.Equal(file, Session.GuiController.LstMru[0].FullName);
                Assert.False(Session.IsCurrentProjectModified);
            }
            finally
            {
                Session.GuiController.RemoveFileFromMru(file);
                System.IO.File.Delete(file);
                System.IO.File.Delete(System.IO.Path.ChangeExtension(file, ".bak"));
            }
        }

        /// <summary>
        /// Closing the window runs the close use case, which goes through the save use case's question (WPF: not
        /// answered here) for a modified project only, so it does not close unasked and stays modified.
        /// </summary>
        [Fact]
        public void CloseApp_AModifiedProjectIsNotClosedWithoutTheSaveQuestion()
        {
            Assert.True(Session.NewProject());
            var close = (GUIUseCaseCloseApp)Session.GuiController.GetUseCase(GuiUseCaseType.CloseApp);
            // An untouched new project closes unasked (its default name is no file, which made the save a Save As).
            Assert.True(close.LaunchUseCase());
            Session.IsCurrentProjectModified = true;
            Assert.False(close.LaunchUseCase());
            Assert.True(Session.IsCurrentProjectModified);
            Session.IsCurrentProjectModified = false;
        }

        [Fact]
        public void IsCurrentProjectModified_ReportsFlipsAndTellsTheControllerToSave()
        {
            var changes = new List<bool>();
            EventHandler<ProjectHasChangedEventArgs> handler = (s, e) => changes.Add(e.HasChanged);
            Session.ProjectHasChanged += handler;
            try
            {
                Session.IsCurrentProjectModified = false;
                Session.IsCurrentProjectModified = true;
                Session.IsCurrentProjectModified = true;

                Assert.Equal(new[] { true, false }, changes.GetRange(1, 2));
                Assert.True(Session.GuiController.NeedSave);
            }
            finally
            {
                Session.ProjectHasChanged -= handler;
                Session.IsCurrentProjectModified = false;
            }
        }
            private sealed class IdentityLocalizer : IMessageLocalizer
        {
            public string GetString(string id) { return id; }
        }

        [Fact]
        public void MessageStack_CountsErrorsAndTheWarningsOfTheAlarmsShown()
        {
            MessagesNotifier.Instance.ClearAll();
            var localizer = new IdentityLocalizer();
            try
            {
                foreach (var message in new[]
                {
                    new LocalizedMessage("Test.Warning.Discrimination", MessageType.Selectivity, Guid.Empty, localizer),
                    new LocalizedMessage("Test.Warning.Cascading", MessageType.Cascading, Guid.Empty, localizer),
                    new LocalizedMessage("Test.Warning.Size", MessageType.SizingMessage, Guid.Empty, localizer),
                    new LocalizedMessage("Test.Error.Size", MessageType.SizingMessage, Guid.Empty, localizer),
                })
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.EventList, message, false);
                }

                Assert.Equal(4, Session.GuiController.ErrorsCollectionType1.Count);
                Assert.Equal(1, Session.GuiController.IsOneErrorInMessageStack());
                // The alarm list's toggles hide the discrimination and cascading warnings: with both on only the sizing warning counts.
                Assert.Equal(3, Session.GuiController.IsOneWarningInMessageStack());
                Assert.Equal(1, Session.GuiController.IsOneWarningInMessageStack1());
                Assert.Equal(2, Session.GuiController.IsOneWarningInMessageStack2());
                Assert.Equal(2, Session.GuiController.IsOneWarningInMessageStack3());
            }
            finally
            {
                MessagesNotifier.Instance.ClearAll();
            }
            Assert.Empty(Session.GuiController.ErrorsCollectionType1);
        }

        /// <summary>
        /// The neutral-file export's contacts (its file dialog is WPF) carry the author's and company's work address
        /// only: a contact with a home address alone is exported without one, and the export goes on.
        /// </summary>
        [Fact]
        public void NeutralFileContacts_LeaveOutAnAddressThatIsNotTheWorkOne()
        {
            Assert.True(Session.NewProject());
            var author = new Contacts.Person("Doe", "Jane");
            author.AddressCollection.Add("HOME", new Contacts.Address());
            var company = new Contacts.Company("Acme");
            company.AddressCollection.Add("HOME", new Contacts.Address());
            Session.CurrentGuiProject.Settings.SingleQuestion<Contacts.Person>(QuestionFormsId.UserFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Contacts.Person>(author.Id.ToString(), author) });
            Session.CurrentGuiProject.Settings.SingleQuestion<Contacts.Company>(QuestionFormsId.CompanyFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Contacts.Company>(company.Id.ToString(), company) });
            object export = Session.GuiController.GetUseCase(GuiUseCaseType.ExportNeutralFile);

            object[] contacts = (object[])export.GetType().GetMethod("CreateContacts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(export, null);

            Assert.Equal("Acme", ((Neutral.Company)contacts[0]).Name);
            Assert.Null(((Neutral.Company)contacts[0]).Address);
            Assert.Null(((Neutral.Person)contacts[1]).Address);
        }
    }
}
