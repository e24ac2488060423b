namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Practices.Composite.Events;
    using Unity;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
    using JaldeMex.CustomerSoftware.Pace.Shell.Model;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Export;
    using JaldeMex.CustomerSoftware.SRP.Report;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIReportUsesCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUISolutionUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.SettingsUseCases;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.UserSettings;

    /// <summary>
    /// The controller through which every screen reaches the kernel: it owns the GUI use cases,
    /// keeps the diagram selection, and forwards to the diagram view registered by the schematic
    /// module (selection, updating, printing, export, tools).
    /// </summary>
    public class GUIController
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IUnityContainer container;
        private readonly Dictionary<GuiUseCaseType, GUIUseCase> useCases = new Dictionary<GuiUseCaseType, GUIUseCase>();
        private readonly Stack<IUndoableUseCase> undoHistory = new Stack<IUndoableUseCase>();
        private readonly IMessageLocalizer exceptionsMessagesLocalizer = new GUIControllerExceptionResources();

        private Collection<Guid> selectedComponents = new Collection<Guid>();
        private Collection<Guid> selectedCircuits = new Collection<Guid>();
        private Collection<Guid> selectedSwitchBoards = new Collection<Guid>();

        private ISelectionNotified selectionNotified;
        private IControlledUpdating controlledUpdating;
        private IExportDiagram diagramExporter;
        private IDiagramPrinting diagramPrinting;
        private IDiagramReset diagramReseter;
        private IComponentImageGenerator componentImageGenerator;
        private ISchematicToolOwner schematicToolOwner;
        private ElectricalNetwork followedNetwork;
        private FunctionalBlock nonPlacedCircuit;
        private Dictionary<Guid, Type> switchedComponents;
        private PointF? switchedBlockPlace;
        private Guid switchedBlock;
        private JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection removedLink;

        private bool solutionValidity;
        private int startedUseCases;
        private IUserTask selectedTask;
        private SubViewType? displayedSubView;

        // The general report: its template and the name BuildReportAsync builds it under.
        private const string GeneralReportName = "GeneralReport";
        private const int ReportSnapshotMaxWidth = 1600;
        private const int ReportSnapshotMaxHeight = 1200;
        private readonly object reportLock = new object();
        private SRPReportGenerator reportGenerator;
        private Image diagramSnapshot;
        private ReportItem generatingReport;
        private bool cancelledReportRunning;
        private bool startAfterCancelledReport;
        private SortedDictionary<int, CultureInfoLanguage> availableReportCultureInfo;
        private CultureInfoLanguage currentReportCultureInfo;
        private ObservableCollection<FileSystemInfo> lstMru;

        /// <summary>
        /// Creates the controller with the application's event aggregator and container.
        /// </summary>
        public GUIController(IEventAggregator eventAggregator, IUnityContainer container)
        {
            this.eventAggregator = eventAggregator;
            this.container = container;
            this.GUIDiagramClipboard = new GUIDiagramClipboard();
            this.PrintSetupStructure = new PrintSetupStructure(new PrinterSettings());
            this.ErrorsCollectionType1 = new ObservableCollection<LocalizedMessage>(MessagesNotifier.Instance.Messages);
            this.IsNotGeneratingReport = true;
            MessagesNotifier.Instance.MessagesAdded += this.KernelMessagesChanged;
            MessagesNotifier.Instance.MessagesCleared += this.KernelMessagesChanged;
            MessagesNotifier.Instance.MessagesChanged += this.KernelMessagesChanged;
            MessagesNotifier.Instance.MessagesAdded += this.AskKernelQuestions;
            if (eventAggregator != null)
            {
                // The calculate buttons of the task selector, the electrical network screen and its grid.
                eventAggregator.GetEvent<RunCalculationEvent>().Subscribe(e => ((GUIUseCaseCalculateSolution)this.GetUseCase(GuiUseCaseType.UseCaseCalculateSolution)).Calculate());
                // The operating-modes window.
                eventAggregator.GetEvent<CompositeAddingExploitationModeEvent>().Subscribe(e => this.AddExploitationMode(e.ExploitationMode));
                eventAggregator.GetEvent<CompositeRemovingExploitationModeEvent>().Subscribe(e => this.RemoveExploitationMode(e.ExploitationMode));
                eventAggregator.GetEvent<CompositeSelectingExploitationModeEvent>().Subscribe(e => this.SelectExploitationMode(e.ExploitationMode));
                // Escape on the diagram while it still carries the circuit just taken from the palette.
                eventAggregator.GetEvent<CancelCurrentActionEvent>().Subscribe(e => this.RemoveNonPlacedCircuit());
                // The electrical network screen asks for the global lock through these events.
                eventAggregator.GetEvent<ApplyGlobalLockEvent>().Subscribe(e => ((GuiUseCaseGlobalLock)this.GetUseCase(GuiUseCaseType.UseCaseGlobalLock)).ApplyLock(true));
                eventAggregator.GetEvent<RemoveGlobalLockEvent>().Subscribe(e => ((GuiUseCaseGlobalLock)this.GetUseCase(GuiUseCaseType.UseCaseGlobalLock)).ApplyLock(false));
                // The electrical network screen tells which of its sub views it shows.
                eventAggregator.GetEvent<SubViewChangedEvent>().Subscribe(e => this.displayedSubView = e.SubViewType);
                // The task the user picks in the task selector.
                eventAggregator.GetEvent<SelectedTaskChangedEvent>().Subscribe(e => this.SelectTask(e.UserTask as IUserTask));
            }
        }

        #region events

        /// <summary>
        /// Raised when a user task is selected through the controller.
        /// </summary>
        public event EventHandler<SelectedTaskEventArgs> TaskChanged;

        /// <summary>
        /// Raised when the diagram selection changes.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region static access to the session

        public static SingleLineDiagramData CurrentShematic { get { return Session.CurrentShematic; } }

        public static GuiProject CurrentGuiProject { get { return Session.CurrentGuiProject; } }

        public static KernelProject CurrentKernelProject { get { return Session.CurrentKernelProject; } }

        public static ElectricalNetwork CurrentElectricalNetwork
        {
            get { return Session.CurrentKernelProject == null ? null : Session.CurrentKernelProject.CurrentElectricalNetwork; }
        }

        /// <summary>
        /// Number of components in the current network (0 without a project).
        /// </summary>
        public static int CurrentNumberOfComponents
        {
            get { return CurrentElectricalNetwork == null ? 0 : CurrentElectricalNetwork.ElectricalComponents.Count; }
        }

        /// <summary>
        /// A switch state annotation is shown when the switch is closed.
        /// </summary>
        public static bool IsClosedVisiblilityConverter(ElectricalProperty inputValue)
        {
            return inputValue != null && inputValue.ReadValue() is bool && (bool)inputValue.ReadValue();
        }

        /// <summary>
        /// An annotation is shown when its property applies to the component.
        /// </summary>
        public static bool IsApplicableVisiblilityConverter(ElectricalProperty inputValue)
        {
            return inputValue != null && inputValue.IsApplicable;
        }

        private static IList<PaletteElement> palette;

        /// <summary>
        /// The schematic palette: an element for each circuit type of the diagram, with the kernel
        /// block type of the same name that adding it creates (none where the kernel has no such
        /// block). The palette view draws their brushes.
        /// </summary>
        public static IList<PaletteElement> SchematicToKernelCiruitTypeMappingKey
        {
            get
            {
                if (palette == null)
                {
                    palette = Enum.GetValues(typeof(PaletteElementCircuitTypeEnumeration)).Cast<PaletteElementCircuitTypeEnumeration>().Select(NewPaletteElement).ToList();
                }
                return palette;
            }
        }

        private static PaletteElement NewPaletteElement(PaletteElementCircuitTypeEnumeration circuitType)
        {
            FunctionalBlockTypeEnumeration blockType;
            bool isImplemented = Enum.TryParse(circuitType.ToString(), out blockType);
            string name = circuitType.ToString().Replace("BlockType", string.Empty);
            return new PaletteElement(name, PaletteGroup(name), circuitType, name, null, isImplemented ? (object)blockType : null, 0, 0, isImplemented);
        }

        /// <summary>
        /// The palette group of a circuit, read from its name.
        /// </summary>
        private static PaletteElementTypeEnumeration PaletteGroup(string name)
        {
            if (name.Contains("Ups")) return PaletteElementTypeEnumeration.UPS;
            if (name.StartsWith("MTSource") || name.StartsWith("BTSource") || name.StartsWith("SynchronousGenerator")) return PaletteElementTypeEnumeration.Source;
            if (name.Contains("Coupler")) return PaletteElementTypeEnumeration.Coupler;
            if (name.Contains("LvlvTransformer")) return PaletteElementTypeEnumeration.IntercoTransfoLVLV;
            if (name.StartsWith("LightingBTS")) return PaletteElementTypeEnumeration.BTSLighting;
            if (name.Contains("Distribution")) return PaletteElementTypeEnumeration.Protection;
            if (name.Contains("Interconnexion")) return PaletteElementTypeEnumeration.Interco;
            return PaletteElementTypeEnumeration.Load;
        }

        public static void RegisterAnnotationInfoProvider(IAnnotationInfoProvider provider)
        {
            ExportDxf.AnnotationInfo = provider == null ? null : new AnnotationInfoDelegate(provider.AnnotationInfo);
        }

        public static void RegisterLinkInfoProvider(ILinkInfoProvider provider)
        {
            ExportDxf.LinkInfo = provider == null ? null : new LinkInfoDelegate(provider.LinkInfo);
        }

        /// <summary>
        /// Writes the current schematic to a DXF file.
        /// </summary>
        public static void ExportDiagramAsDxf(string saveDxfPath)
        {
            ExportDxf.ExportToDxf(CurrentShematic, saveDxfPath);
        }

        #endregion

        #region properties

        public KernelController KernelController { get { return Session.KernelController; } }

        public IMessageLocalizer ExceptionsMessagesLocalizer { get { return this.exceptionsMessagesLocalizer; } }

        public ResourceManager GuiResourceManager { get { return GuiControllerResource.ResourceManager; } }

        public GuiControllerUserSettings GuiControllerUserSettings { get { return GuiControllerUserSettings.Instance; } }

        public PrintSetupStructure PrintSetupStructure { get; private set; }

        internal GUIDiagramClipboard GUIDiagramClipboard { get; private set; }

        public bool NeedSave { get; set; }

        public IInputElement FocusedElement { get; set; }

        public IUserTaskManager RdaUserTaskManager { get; private set; }

        public TaskSelectorControl UserTaskSelector { get; set; }

        /// <summary>
        /// Whether the electrical network task shows its alarms view (the task layout's state of that view).
        /// </summary>
        public bool IsAlarmDisplayed
        {
            get
            {
                IUserView alarms = this.AlarmView();
                return alarms != null && this.AlarmTask().Layout.GetState(alarms) != ItemState.Hidden;
            }
        }

        public bool IsNotGeneratingReport { get; set; }

        /// <summary>
        /// Path of the current project, or the default name of a project never saved.
        /// </summary>
        public string ProjectPathName
        {
            get { return Session.CurrentGuiProject == null ? null : Session.CurrentGuiProject.ProjectFullPath; }
        }

        public bool SolutionValidity
        {
            get { return this.solutionValidity; }
            set
            {
                this.solutionValidity = value;
                this.Publish<SolutionValidityChangedEvent, SolutionValidityChangedEventArgs>(new SolutionValidityChangedEventArgs { Validity = value });
            }
        }

        public Collection<Guid> ClonedSelectedComponents { get { return new Collection<Guid>(this.selectedComponents.ToList()); } }

        public Collection<Guid> ClonedSelectedCircuits { get { return new Collection<Guid>(this.selectedCircuits.ToList()); } }

        public Collection<Guid> ClonedSelectedSelectedSwitchBoards { get { return new Collection<Guid>(this.selectedSwitchBoards.ToList()); } }

        public int SelectedComponentsCount { get { return this.selectedComponents.Count; } }

        public int SelectedCircuitsCount { get { return this.selectedCircuits.Count; } }

        public int SelectedSwitchBoardsCount { get { return this.selectedSwitchBoards.Count; } }

        /// <summary>
        /// The report languages the application offers, in their order; built once, so that the current
        /// language is one of them (the report screen selects it in this list by reference).
        /// </summary>
        public SortedDictionary<int, CultureInfoLanguage> AvailableReportCultureInfo
        {
            get
            {
                if (this.availableReportCultureInfo == null)
                {
                    this.availableReportCultureInfo = new SortedDictionary<int, CultureInfoLanguage>();
                    foreach (KeyValuePair<int, System.Globalization.CultureInfo> culture in Session.AvailableReportCulture)
                    {
                        this.availableReportCultureInfo.Add(culture.Key, new CultureInfoLanguage(culture.Value));
                    }
                }
                return this.availableReportCultureInfo;
            }
        }

        /// <summary>
        /// The language reports are generated in; until one is chosen, the first the application offers.
        /// </summary>
        public CultureInfoLanguage CurrentReportCultureInfo
        {
            get
            {
                if (this.currentReportCultureInfo == null && Session.AvailableReportCulture.Count > 0)
                {
                    this.currentReportCultureInfo = this.AvailableReportCultureInfo.Values.First();
                }
                return this.currentReportCultureInfo;
            }
            set { this.currentReportCultureInfo = value; }
        }

        private CultureInfo ReportCulture
        {
            get { return this.CurrentReportCultureInfo == null ? CultureInfo.CurrentUICulture : this.CurrentReportCultureInfo.CultureInfo; }
        }

        /// <summary>
        /// The recently used project files, most recent first.
        /// </summary>
        public ObservableCollection<FileSystemInfo> LstMru
        {
            get
            {
                if (this.lstMru == null)
                {
                    this.lstMru = new ObservableCollection<FileSystemInfo>();
                    foreach (string path in GuiControllerUserSettings.Instance.RdaSettings.MruSettings)
                    {
                        this.lstMru.Add(new FileInfo(path));
                    }
                }
                return this.lstMru;
            }
        }

        #endregion

        #region use cases

        /// <summary>
        /// The GUI use case of the given type, created once and kept.
        /// </summary>
        public GUIUseCase GetUseCase(GuiUseCaseType useCaseType)
        {
            GUIUseCase useCase;
            if (!this.useCases.TryGetValue(useCaseType, out useCase))
            {
                useCase = this.CreateUseCase(useCaseType);
                // An undoable use case keeps what it did for its undo: each action gets its own.
                if (useCase != null && !(useCase is IUndoableUseCase))
                {
                    this.useCases[useCaseType] = useCase;
                }
            }
            return useCase;
        }

        private GUIUseCase CreateUseCase(GuiUseCaseType useCaseType)
        {
            switch (useCaseType)
            {
                case GuiUseCaseType.NewProject:
                case GuiUseCaseType.UseCaseNewProject:
                    return new GUIUseCaseNewProject(this);
                case GuiUseCaseType.OpenProject:
                case GuiUseCaseType.UseCaseOpenProject:
                    return new GUIUseCaseOpenProject(this);
                case GuiUseCaseType.ProjectSaving:
                case GuiUseCaseType.UseCaseSaveProject:
                    return new GUIUseCaseSaveProject(this);
                case GuiUseCaseType.CloseApp:
                case GuiUseCaseType.UseCaseCloseApp:
                    return new GUIUseCaseCloseApp(this);
                case GuiUseCaseType.DiagramUseCaseDelete:
                    return new GUIDiagramUseCaseDelete(this);
                case GuiUseCaseType.DiagramUseCaseCopy:
                    return new GUIDiagramUseCaseCopy(this);
                case GuiUseCaseType.DiagramUseCasePaste:
                    return new GUIDiagramUseCasePaste(this);
                case GuiUseCaseType.DiagramUseCaseLayout:
                    return new GUIDiagramUseCaseLayout(this);
                case GuiUseCaseType.DiagramUseCaseChangeVisibleCableSate:
                    return new GUIDiagramUseCaseChangeVisibleCableSate(this);
                case GuiUseCaseType.ModifySettings:
                case GuiUseCaseType.UseCaseModifySettings:
                    return new GUIUseCaseModifySettings(this);
                case GuiUseCaseType.ExportRapsodie:
                case GuiUseCaseType.UseCaseExportRapsodie:
                    return new GUIUseCaseExportRapsodie(this);
                case GuiUseCaseType.ExportDxf:
                case GuiUseCaseType.UseCaseExportDxf:
                    return new GUIUseCaseExportDxf(this);
                case GuiUseCaseType.ExportNeutralFile:
                case GuiUseCaseType.UseCaseExportNeutralFile:
                    return new GUIUseCaseExportNeutralFile(this);
                case GuiUseCaseType.UseCaseGlobalLock:
                    return new GuiUseCaseGlobalLock(this);
                case GuiUseCaseType.PrintSchematic:
                    return new GUIDiagramUseCasePrint(this);
                case GuiUseCaseType.UseCaseCalculateSolution:
                    return new GUIUseCaseCalculateSolution(this);
                case GuiUseCaseType.UseCaseVerifySelectivity:
                    return new GUIUseCaseVerifySelectivity(this);
                case GuiUseCaseType.DiagramUseCaseMove:
                    return new GUIDiagramUseCaseMove(this);
                case GuiUseCaseType.DiagramUseCaseResize:
                    return new GUIDiagramUseCaseResize(this);
                default:
                    return null;
            }
        }

        internal void UseCaseStarted(GUIUseCase useCase)
        {
            this.startedUseCases++;
        }

        internal void UseCaseFinished(GUIUseCase useCase)
        {
            if (this.startedUseCases > 0)
            {
                this.startedUseCases--;
            }
            var undoable = useCase as IUndoableUseCase;
            if (undoable != null && undoable.CanBeUndone)
            {
                this.undoHistory.Push(undoable);
            }
        }

        /// <summary>
        /// Forgets what can be undone: the project it was done on is replaced.
        /// </summary>
        internal void ClearUndoHistory()
        {
            this.undoHistory.Clear();
        }

        /// <summary>
        /// Undoes the last finished use case that can be undone.
        /// </summary>
        public bool Undo()
        {
            while (this.undoHistory.Count > 0)
            {
                IUndoableUseCase useCase = this.undoHistory.Pop();
                if (useCase.CanBeUndone)
                {
                    return useCase.Undo();
                }
            }
            return false;
        }

        /// <summary>
        /// Wires the kernel's use case steps to the GUI: the diagram stops redrawing while the
        /// outermost kernel use case runs and redraws once it has ended; the solution validity
        /// then follows the network of the kernel's current project.
        /// </summary>
        public void RegisterKernelControllerUseCaseSteps(KernelController kernelController)
        {
            kernelController.OnUseCaseStarted += this.KernelUseCaseStarted;
            kernelController.OnUseCaseEnded += this.KernelUseCaseEnded;
            // A component whose kind a property grid changes (a breaker to a fuse, a cable to a busway link) comes
            // back in a rebuilt block: the screens drop the components of the block it leaves and list the new block's,
            // which the diagram shows where the old one was once the kernel use case ends.
            kernelController.FunctionalBlockNeedToBeStored += this.SwitchedBlockStored;
            kernelController.FunctionalBlockNeedToBeRestored += this.SwitchedBlockRestored;
        }

        private void SwitchedBlockStored(object sender, ChangeComponentBlockEventArgs e)
        {
            this.switchedComponents = e.FunctionalBlock.ElectricalComponents.Values.OfType<ElectricalNetworkComponent>().ToDictionary(c => c.ElectricalComponent.Id, c => c.ElectricalComponent.GetType());
            JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent shown;
            this.switchedBlockPlace = CurrentShematic.ClonedBusinessComplexeComponents.TryGetValue(e.FunctionalBlock.Id, out shown) ? new PointF(shown.TopLeft.X, shown.TopLeft.Y) : (PointF?)null;
            // The kernel links the rebuilt block on new busbar terminals: the busbar points the old block was linked to
            // keep their identifiers and wait for them, upstream and downstream, until the kernel use case ends.
            CurrentShematic.InCableSwitchingMode = true;
            if (shown != null)
            {
                var linked = shown.ClonedConnectionPoints.Values.Select(CurrentShematic.GetOppositeConnectedConnectionPoint).Where(p => p != null).ToList();
                CurrentShematic.SetWaitingPorts(linked.Where(p => p.PointType == ConnectionPointType.Output).Select(p => p.BusinessIdentifier).FirstOrDefault(),
                    linked.Where(p => p.PointType == ConnectionPointType.Input).Select(p => p.BusinessIdentifier).FirstOrDefault());
            }
        }

        private void SwitchedBlockRestored(object sender, JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events.FunctionalBlockEventArgs e)
        {
            this.switchedBlock = e.FunctionalBlock.Id;
            // The old block is removed, as by a delete: the links recorded before would be replayed on it.
            this.ClearUndoHistory();
            this.PublishRemoveComponentEvent(this.switchedComponents);
            this.PublishAddComponentEvent(new[] { e.FunctionalBlock });
        }

        private void KernelUseCaseStarted(object sender, UseCaseStepEventArg e)
        {
            if (e.CurrentStartedUseCase == 1)
            {
                this.BeginUpdate();
            }
        }

        private void KernelUseCaseEnded(object sender, UseCaseStepEventArg e)
        {
            if (e.CurrentStartedUseCase == 0)
            {
                // A property changed in the grid or a property grid (a name included), a lock, a manual choice
                // (the wizard's or lock all's) and a paste that adds circuits are edits to save.
                if (e.UseCase is UseCaseChangeProperty || e.UseCase is UseCaseChangePropertyLocked || (e.UseCase is UseCasePaste && ((UseCasePaste)e.UseCase).AssociatedFunctionalBlockIds.Count > 0)
                    || e.UseCase is UseCaseSetManualChoiceController || e.UseCase is UseCaseSetMotorStarterManualChoiceController)
                {
                    Session.IsCurrentProjectModified = true;
                }
                KernelProject project = ((KernelController)sender).CurrentProject;
                this.FollowSolutionValidity(project == null ? null : project.CurrentElectricalNetwork);
                JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent shown;
                if (this.switchedBlockPlace.HasValue && CurrentShematic.ClonedBusinessComplexeComponents.TryGetValue(this.switchedBlock, out shown))
                {
                    this.MovingObjects(new Collection<Guid> { this.switchedBlock }, new SizeF(this.switchedBlockPlace.Value.X - shown.TopLeft.X, this.switchedBlockPlace.Value.Y - shown.TopLeft.Y), false);
                }
                this.switchedBlockPlace = null;
                if (CurrentShematic != null && CurrentShematic.InCableSwitchingMode)
                {
                    CurrentShematic.InCableSwitchingMode = false;
                    CurrentShematic.ResetWaitingPorts();
                }
                this.EndUpdate();
            }
        }

        private void FollowSolutionValidity(ElectricalNetwork network)
        {
            if (network != this.followedNetwork)
            {
                if (this.followedNetwork != null)
                {
                    this.followedNetwork.SolutionValidityChanged -= this.NetworkSolutionValidityChanged;
                }
                this.followedNetwork = network;
                if (network != null)
                {
                    network.SolutionValidityChanged += this.NetworkSolutionValidityChanged;
                }
            }
        }

        private void NetworkSolutionValidityChanged(object sender, SolutionValidityEventArgs e)
        {
            this.SolutionValidity = e.IsSolutionValid;
        }

        #endregion

        #region project

        /// <summary>
        /// The new-project shortcut: the start page creates the project, tells the other screens and closes.
        /// </summary>
        public void NewProject()
        {
            this.Publish<ShortcutNewProjectCompletedEvent, ShortcutNewProjectCompletedEventArgs>(new ShortcutNewProjectCompletedEventArgs());
        }

        /// <summary>
        /// The open-project shortcut: the start page asks for the file, opens it, tells the other screens and closes.
        /// </summary>
        public void OpenProject()
        {
            this.Publish<ShortcutOpenProjectCompletedEvent, ShortcutOpenProjectCompletedEventArgs>(new ShortcutOpenProjectCompletedEventArgs());
        }

        /// <summary>
        /// The save shortcut: the header saves the project as its save button does.
        /// </summary>
        public void SaveProject()
        {
            this.Publish<ShortcutSaveProjectCompletedEvent, ShortcutSaveProjectCompletedEventArgs>(new ShortcutSaveProjectCompletedEventArgs());
        }

        /// <summary>
        /// Tells the modules that the application closes.
        /// </summary>
        public void SendClosingAppEvent()
        {
            this.Publish<AppClosingEvent, AppClosingEventArgs>(new AppClosingEventArgs());
        }

        /// <summary>
        /// Puts the file first in the recently used list and stores the list.
        /// </summary>
        public void AddFileToMRU(FileInfo file)
        {
            this.RemoveFileFromMru(file.FullName);
            this.LstMru.Insert(0, file);
            GuiControllerUserSettings.Instance.RdaSettings.MruSettings.Insert(0, file.FullName);
            GuiControllerUserSettings.Instance.Save();
        }

        public void RemoveFileFromMru(string filePath)
        {
            foreach (FileSystemInfo info in this.LstMru.Where(f => string.Equals(f.FullName, filePath, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                this.LstMru.Remove(info);
            }
            // The stored list is compared as the shown one is, so the next start lists a file once.
            foreach (string path in GuiControllerUserSettings.Instance.RdaSettings.MruSettings.Cast<string>().Where(p => string.Equals(p, filePath, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                GuiControllerUserSettings.Instance.RdaSettings.MruSettings.Remove(path);
            }
            GuiControllerUserSettings.Instance.Save();
        }

        #endregion

        #region tasks and view

        public void InitRda()
        {
            this.InitRda(null);
        }

        public void InitRda(IUserTaskManager userTaskManager)
        {
            this.RdaUserTaskManager = userTaskManager;
            this.Publish<UserTaskManagerEvent, UserTaskManagerEventArgs>(new UserTaskManagerEventArgs { UserTaskManager = userTaskManager });
        }

        /// <summary>
        /// Shows the task: the task selector selects it and the screens follow it. The task already shown is
        /// left as it is (the selector reports a selection made here back through SelectedTaskChangedEvent).
        /// </summary>
        public void SelectTask(IUserTask task)
        {
            if (task == this.selectedTask)
            {
                return;
            }
            this.selectedTask = task;
            if (this.TaskChanged != null)
            {
                this.TaskChanged(this, new SelectedTaskEventArgs { Task = task });
            }
            this.Publish<SelectedTaskChangedEvent2, SelectedTaskChangedEventArgs>(new SelectedTaskChangedEventArgs(task));
        }

        /// <summary>
        /// Brings the electrical network task to the front.
        /// </summary>
        public void SetElectricalNetworkTask()
        {
            if (this.RdaUserTaskManager != null && this.RdaUserTaskManager.ContainsTask("TaskId_ElectricalNetwork"))
            {
                this.SelectTask(this.RdaUserTaskManager.GetTask("TaskId_ElectricalNetwork"));
            }
        }

        public void DisableView(bool isViewDisable)
        {
            this.Publish<DisableInterfaceEvent, DisableInterfaceEventArgs>(new DisableInterfaceEventArgs { IsViewDisable = isViewDisable });
        }

        public void OverlapWindow(bool isOverlapping)
        {
            this.Publish<WinformOverlapEvent, WinformOverlapEventArgs>(new WinformOverlapEventArgs { IsOverlappingWinform = isOverlapping });
        }

        public void OpenStartPage()
        {
            this.Publish<OpenStartPageEvent, OpenStartPageEventArgs>(new OpenStartPageEventArgs(true));
        }

        public void PreventStartPageFromBeeingClosed()
        {
            this.Publish<OpenStartPageEvent, OpenStartPageEventArgs>(new OpenStartPageEventArgs(false));
        }

        public void CancelCurrentAction()
        {
            this.Publish<CancelCurrentActionEvent, CancelCurrentActionEventArgs>(new CancelCurrentActionEventArgs());
        }

        public void OpenHelp()
        {
            this.Publish<ShortcutHelpCompletedEvent, ShortcutHelpCompletedEventArgs>(new ShortcutHelpCompletedEventArgs());
        }

        public void CallPrintPreviewEvent()
        {
            this.Publish<PrintPreviewEvent, PrintPreviewEventArgs>(new PrintPreviewEventArgs());
        }

        public void CallDiscriminationMessageEvent()
        {
            this.Publish<StartDiscriminationMessageEvent, StartDiscriminationMessageEventArgs>(new StartDiscriminationMessageEventArgs());
        }

        /// <summary>
        /// Shows or hides the electrical network task's alarms view in that task's layout, which the task container
        /// follows; a maximized alarms view is left as it is.
        /// </summary>
        public void ShowHideAlarm(bool show)
        {
            IUserView alarms = this.AlarmView();
            if (alarms == null)
            {
                return;
            }
            IUserLayout<IUserView> layout = this.AlarmTask().Layout;
            ItemState state = layout.GetState(alarms);
            if (show && state == ItemState.Hidden)
            {
                layout.SetState(alarms, ItemState.Normal);
            }
            else if (!show && state != ItemState.Hidden && state != ItemState.Maximized)
            {
                layout.SetState(alarms, ItemState.Hidden);
            }
        }

        private IUserTask AlarmTask()
        {
            return this.RdaUserTaskManager == null ? null : this.RdaUserTaskManager.GetTask("TaskId_ElectricalNetwork");
        }

        private IUserView AlarmView()
        {
            IUserTask task = this.AlarmTask();
            return task == null ? null : task.GetView("ViewId_CalculAlarme");
        }

        /// <summary>
        /// Applies the current alarm display state again, e.g. after a pane is maximized.
        /// </summary>
        public void CheckAlarmDisplay()
        {
            this.ShowHideAlarm(this.IsAlarmDisplayed);
        }

        /// <summary>
        /// The shell shows the message and waits for its answer before this returns.
        /// </summary>
        public void ShowSynchronousErrorMessage(DialogInformation dialogInformation)
        {
            this.Publish<ErrorPopupMessageEvent, ErrorPopupMessageEventArgs>(new ErrorPopupMessageEventArgs(dialogInformation));
        }

        #endregion

        #region messages

        /// <summary>
        /// The kernel's messages, kept equal to the notifier's list for the alarm screens.
        /// </summary>
        public ObservableCollection<LocalizedMessage> ErrorsCollectionType1 { get; private set; }

        private void KernelMessagesChanged(object sender, MessageEventArgs e)
        {
            this.ErrorsCollectionType1.Clear();
            foreach (LocalizedMessage message in MessagesNotifier.Instance.Messages)
            {
                this.ErrorsCollectionType1.Add(message);
            }
        }

        /// <summary>
        /// The kernel's yes/no questions (open a project whose manual choices it cannot restore, apply a project
        /// setting to every component) are asked through the shell's dialog: the kernel reads the answer when the
        /// message is sent. A dialog no shell answered leaves it. So is each source the kernel offers to mutualise a
        /// source with (a question under a title, sent as one batch), Yes selecting it.
        /// </summary>
        private void AskKernelQuestions(object sender, MessageEventArgs e)
        {
            foreach (LocalizedMessage question in e.Messages.Where(m => m.Behavior == MessageBehavior.CONFIRM_NOTIFY || m.Behavior == MessageBehavior.UserOptionsRequestYesNo
                || ((m.Behavior == (MessageBehavior.Question | MessageBehavior.Title | MessageBehavior.CancelBehavior) || m.Behavior == MessageBehavior.SimpleYesNoQuestion) && !(m is QuestionTitleMessage))))
            {
                var dialog = new DialogInformationExt { Title = GuiControllerResource.RDA_MessageBoxTitle, Instruction = question.Text, Icon = DialogIcon.Question };
                dialog.AddButtonItem(new DialogButtonItem { Caption = GuiControllerResource.RDA_MessageBoxYes, Result = DialogButtonResult.Yes });
                dialog.AddButtonItem(new DialogButtonItem { Caption = GuiControllerResource.RDA_MessageBoxNo, Result = DialogButtonResult.No });
                this.ShowSynchronousErrorMessage(dialog);
                if (dialog.DialogResult != DialogButtonResult.Cancel)
                {
                    question.UserAnswer = question.ActionSelected = dialog.DialogResult == DialogButtonResult.Yes;
                }
            }
        }

        /// <summary>
        /// Number of error messages in the kernel's messages.
        /// </summary>
        public int IsOneErrorInMessageStack()
        {
            return MessagesNotifier.Instance.Messages.Count(m => m.IsError);
        }

        /// <summary>
        /// Number of warnings when the alarms' discrimination and cascading toggles are off: all are shown.
        /// </summary>
        public int IsOneWarningInMessageStack()
        {
            return CountWarnings(false, false);
        }

        /// <summary>
        /// Number of warnings when both toggles are on: 039's alarm list hides the discrimination and cascading ones.
        /// </summary>
        public int IsOneWarningInMessageStack1()
        {
            return CountWarnings(true, true);
        }

        /// <summary>
        /// Number of warnings when only the discrimination toggle is on: the discrimination ones are hidden.
        /// </summary>
        public int IsOneWarningInMessageStack2()
        {
            return CountWarnings(true, false);
        }

        /// <summary>
        /// Number of warnings when only the cascading toggle is on: the cascading ones are hidden.
        /// </summary>
        public int IsOneWarningInMessageStack3()
        {
            return CountWarnings(false, true);
        }

        private static int CountWarnings(bool hideDiscrimination, bool hideCascading)
        {
            return MessagesNotifier.Instance.Messages.Count(m => m.IsWarning
                && !(hideDiscrimination && m.MessageType == MessageType.Selectivity)
                && !(hideCascading && m.MessageType == MessageType.Cascading));
        }

        #endregion

        #region diagram

        public void RegisterSelectionNotifing(ISelectionNotified notified) { this.selectionNotified = notified; }

        public void RegisterControlledUpdating(IControlledUpdating updating) { this.controlledUpdating = updating; }

        public void RegisterDiagramExporter(IExportDiagram exporter) { this.diagramExporter = exporter; }

        public void RegisterDiagramPrinting(IDiagramPrinting printing) { this.diagramPrinting = printing; }

        public void RegisterDiagramReseter(IDiagramReset reseter) { this.diagramReseter = reseter; }

        public void RegisterComponentImageGenerator(IComponentImageGenerator generator) { this.componentImageGenerator = generator; }

        public void RegisterSchematicToolOwner(ISchematicToolOwner owner) { this.schematicToolOwner = owner; }

        /// <summary>
        /// Keeps the new selection, shows it on the diagram and tells the modules.
        /// </summary>
        public void SelectObjects(Collection<Guid> components, Collection<Guid> circuits, Collection<Guid> switchBoards)
        {
            this.selectedComponents = components ?? new Collection<Guid>();
            this.selectedCircuits = circuits ?? new Collection<Guid>();
            this.selectedSwitchBoards = switchBoards ?? new Collection<Guid>();

            if (this.selectionNotified != null)
            {
                this.selectionNotified.SelectObjects(this.selectedComponents, this.selectedCircuits, this.selectedSwitchBoards);
            }
            this.Publish<ShematicSelectionChangedEvent, ShematicSelectionChangedEventArgs>(new ShematicSelectionChangedEventArgs
            {
                SelectedComponents = this.selectedComponents.ToList(),
                SelectedCircuits = this.selectedCircuits.ToList(),
                SelectedSwitchBoards = this.selectedSwitchBoards.ToList()
            });
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }

        public void BeginUpdate()
        {
            if (this.controlledUpdating != null)
            {
                this.controlledUpdating.BeginUpdate();
            }
        }

        public void EndUpdate()
        {
            if (this.controlledUpdating != null)
            {
                this.controlledUpdating.EndUpdate();
            }
        }

        /// <summary>
        /// Empties the diagram view before another project is shown.
        /// </summary>
        public void ResetDiagram()
        {
            if (this.diagramReseter != null)
            {
                this.diagramReseter.Reset();
            }
        }

        /// <summary>
        /// Removes the circuit that the palette added and that the diagram has not placed yet, and
        /// forgets the selection, which may hold it.
        /// </summary>
        public void ResetNonPlacedCircuit()
        {
            this.RemoveNonPlacedCircuit();
            this.selectedComponents = new Collection<Guid>();
            this.selectedCircuits = new Collection<Guid>();
            this.selectedSwitchBoards = new Collection<Guid>();
        }

        /// <summary>
        /// Removes the circuit that the palette added and that the diagram has not placed yet.
        /// </summary>
        private void RemoveNonPlacedCircuit()
        {
            if (this.nonPlacedCircuit != null)
            {
                Guid circuit = this.nonPlacedCircuit.Id;
                this.nonPlacedCircuit = null;
                // A circuit never dropped leaves the project as modified as it was before the palette click.
                bool modified = Session.IsCurrentProjectModified;
                ((GUIDiagramUseCaseDelete)this.GetUseCase(GuiUseCaseType.DiagramUseCaseDelete)).Delete(circuit);
                Session.IsCurrentProjectModified = modified;
            }
        }

        public void PublishRemoveComponentEvent(Dictionary<Guid, Type> removedComponents)
        {
            this.Publish<RemoveComponentEvent, RemoveComponentEventArgs>(new RemoveComponentEventArgs { RemovedGuidsTypes = removedComponents });
        }

        /// <summary>
        /// Deletes the selected circuit. The kernel cannot roll a removal back, and the links recorded
        /// before it would be replayed on the removed block: the undo history is forgotten.
        /// </summary>
        public bool RemoveSelectedCircuit()
        {
            bool removed = ((GUIDiagramUseCaseDelete)this.GetUseCase(GuiUseCaseType.DiagramUseCaseDelete)).Delete();
            if (removed)
            {
                this.ClearUndoHistory();
            }
            return removed;
        }

        public bool CopySelectedCircuits()
        {
            return ((GUIDiagramUseCaseCopy)this.GetUseCase(GuiUseCaseType.DiagramUseCaseCopy)).Copy();
        }

        public bool PasteCopiedCircuits()
        {
            return ((GUIDiagramUseCasePaste)this.GetUseCase(GuiUseCaseType.DiagramUseCasePaste)).Paste();
        }

        public bool ArrangeAll()
        {
            return ((GUIDiagramUseCaseLayout)this.GetUseCase(GuiUseCaseType.DiagramUseCaseLayout)).Layout();
        }

        public bool ChangeVisibleCableState(Guid functionalBlockGuid)
        {
            return ((GUIDiagramUseCaseChangeVisibleCableSate)this.GetUseCase(GuiUseCaseType.DiagramUseCaseChangeVisibleCableSate)).ChangeVisibleCableSate(functionalBlockGuid);
        }

        /// <summary>
        /// Moves the diagram components of the given business objects. The move that drops the
        /// circuit just taken from the palette places it: the screens then list its components.
        /// The diagram carries a new busbar by its switchboard, the last of the circuit's parts it shows.
        /// </summary>
        public void MovingObjects(Collection<Guid> objects, SizeF offset, bool canBeUndone)
        {
            ((GUIDiagramUseCaseMove)this.GetUseCase(GuiUseCaseType.DiagramUseCaseMove)).Move(objects, offset, canBeUndone);
            FunctionalBlock circuit = this.nonPlacedCircuit;
            if (circuit != null && (objects.Contains(circuit.Id) || circuit.ElectricalComponents.Values.OfType<ElectricalNetworkComponent>().Any(c => objects.Contains(c.ElectricalComponent.Id))
                || circuit.ElectricalComponents.Values.OfType<NetBusbar>().Any(b => b.BoxComponent != null && objects.Contains(b.BoxComponent.Id))))
            {
                this.nonPlacedCircuit = null;
                this.PublishAddComponentEvent(new[] { circuit });
            }
        }

        /// <summary>
        /// Lists the components of the circuits (with the switchboards of their busbars) on the screens.
        /// </summary>
        public void PublishAddComponentEvent(IEnumerable<FunctionalBlock> circuits)
        {
            var addedComponents = new Dictionary<Guid, object>();
            foreach (ElectricalNetworkComponent component in circuits.SelectMany(c => c.ElectricalComponents.Values.OfType<ElectricalNetworkComponent>()))
            {
                addedComponents[component.ElectricalComponent.Id] = component;
                NetBusbar busbar = component as NetBusbar;
                if (busbar != null && busbar.BoxComponent is NetLVSwitchboard)
                {
                    addedComponents[busbar.BoxComponent.Id] = busbar.BoxComponent;
                }
            }
            this.Publish<AddComponentEvent, AddComponentEventArgs>(new AddComponentEventArgs { AddedComponents = addedComponents });
        }

        public void ResizingObjects(Collection<Guid> objects, SizeF offset, SizeF oldSize, SizeF newSize)
        {
            ((GUIDiagramUseCaseResize)this.GetUseCase(GuiUseCaseType.DiagramUseCaseResize)).Resize(objects, offset, oldSize, newSize);
        }

        public Image GetComponentImage(ComponentType componentType)
        {
            return this.componentImageGenerator == null ? null : this.componentImageGenerator.ExportComponentImage(componentType);
        }

        /// <summary>
        /// The image of the diagram component that stands for the kernel component (none when the
        /// diagram has no such component).
        /// </summary>
        public Image GetComponentImage(ElectricalComponent component)
        {
            JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent businessComponent;
            return CurrentShematic.ClonedBusinessComponents.TryGetValue(component.Id, out businessComponent) ? this.GetComponentImage(businessComponent.ComponentType) : null;
        }


        /// <summary>
        /// Adds a circuit of the palette's block type to the network; the diagram follows the
        /// network and carries the new circuit until it is dropped (MovingObjects) or removed again
        /// (Escape, ResetNonPlacedCircuit, or the next palette click).
        /// </summary>
        public bool AddNewCircuit(object blockType)
        {
            this.RemoveNonPlacedCircuit();
            var useCase = this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock) as UseCaseElectricalNetworkAddFunctionalBlock;
            List<Guid> circuits = CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList();
            bool added = useCase != null && blockType is FunctionalBlockTypeEnumeration && useCase.LaunchUseCase((FunctionalBlockTypeEnumeration)blockType);
            if (added)
            {
                this.nonPlacedCircuit = CurrentElectricalNetwork.FunctionalBlocks.Values.First(b => !circuits.Contains(b.Id));
                this.Publish<ComponentCreatedEvent, ComponentCreatedEventArgs>(new ComponentCreatedEventArgs(this.nonPlacedCircuit.Id));
            }
            return added;
        }

        /// <summary>
        /// Tells for each requested link whether the kernel accepts it; true when all are accepted.
        /// </summary>
        public bool AskForConnection(Collection<ConnectionSet> connectionsSet)
        {
            return this.CheckConnections(connectionsSet, false);
        }

        public bool AskForReconnection(Collection<ConnectionSet> connectionsSet)
        {
            return this.CheckConnections(connectionsSet, true);
        }

        /// <summary>
        /// Connects the blocks in the kernel; the diagram draws the new connections.
        /// </summary>
        public bool ConnectComponents(Collection<ConnectionSet> connectionsSet)
        {
            // The links a drop makes are one change: Undo takes them back together.
            if (!this.KernelController.IsUseCaseRollBackTrackingEnabled)
            {
                return this.RecordKernelChange(() => this.ConnectComponents(connectionsSet));
            }
            var useCase = (UseCaseElectricalNetworkConnectComponents)this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            bool connected = connectionsSet.Count > 0;
            foreach (ConnectionSet connectionSet in connectionsSet)
            {
                FunctionalBlock from = CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.FromBlockIdentifier);
                FunctionalBlock to = CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.ToBlockIdentifier);
                // The diagram gives the new terminals the points the link joins (a busbar's are free points), upstream first.
                bool fromUpstream = connectionSet.ToConnectionPointType != ConnectionPointType.Output;
                CurrentShematic.SetWaitingPorts(fromUpstream ? connectionSet.FromConnectionPointIdentifier : connectionSet.ToConnectionPointIdentifier,
                    fromUpstream ? connectionSet.ToConnectionPointIdentifier : connectionSet.FromConnectionPointIdentifier);
                bool connection = from != null && to != null && useCase.LaunchUseCase(
                    from, ToTerminalType(from, connectionSet.FromConnectionPointIdentifier, connectionSet.FromConnectionPointType), connectionSet.FromConnectionPointIdentifier,
                    to, ToTerminalType(to, connectionSet.ToConnectionPointIdentifier, connectionSet.ToConnectionPointType), connectionSet.ToConnectionPointIdentifier, true);
                CurrentShematic.ResetWaitingPorts();
                if (connection)
                {
                    this.Publish<ConnectionChangedEvent, ConnectionChangedEventArgs>(new ConnectionChangedEventArgs(from, to));
                }
                connected &= connection;
            }
            if (connected)
            {
                Session.IsCurrentProjectModified = true;
            }
            return connected;
        }

        /// <summary>
        /// Moves a link end: the link leaves its old terminal, then joins the new one.
        /// </summary>
        public bool ReconnectComponents(Collection<ConnectionSet> connectionsSet)
        {
            return this.RecordKernelChange(() => this.DisconnectComponents(connectionsSet) && this.ConnectComponents(connectionsSet));
        }

        /// <summary>
        /// Removes the kernel connections on the links' starting terminals.
        /// </summary>
        public bool DisconnectComponents(Collection<ConnectionSet> connectionsSet)
        {
            var useCase = (UseCaseElectricalNetworkDisconnectComponents)this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
            bool disconnected = connectionsSet.Count > 0;
            foreach (ConnectionSet connectionSet in connectionsSet)
            {
                FunctionalBlock from = CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.FromBlockIdentifier);
                Terminal terminal = from != null && from.AllTerminals.ContainsKey(connectionSet.FromConnectionPointIdentifier) ? from.AllTerminals[connectionSet.FromConnectionPointIdentifier] : null;
                // Undone, the link comes back between the diagram's points it joined (which the diagram renames once it is gone).
                this.removedLink = terminal != null && terminal.ConnectedConnection != null && CurrentShematic.ClonedBusinessConnections.ContainsKey(terminal.ConnectedConnection.Id) ? CurrentShematic.ClonedBusinessConnections[terminal.ConnectedConnection.Id] : null;
                bool disconnection = terminal != null && this.RecordKernelChange(() => useCase.LaunchUseCase(terminal));
                if (disconnection)
                {
                    this.Publish<ConnectionChangedEvent, ConnectionChangedEventArgs>(new ConnectionChangedEventArgs(from, CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.ToBlockIdentifier)));
                }
                disconnected &= disconnection;
            }
            if (disconnected)
            {
                Session.IsCurrentProjectModified = true;
            }
            return disconnected;
        }

        /// <summary>
        /// Runs a link's change inside the kernel's transaction, whose steps Undo replays backwards.
        /// </summary>
        private bool RecordKernelChange(Func<bool> change)
        {
            // A reconnection, or a drop's links, is one change: its disconnection and connections
            // are undone together, in the transaction it opened.
            if (this.KernelController.IsUseCaseRollBackTrackingEnabled)
            {
                return change();
            }
            this.KernelController.BeginTransaction();
            try
            {
                return change();
            }
            finally
            {
                var kernelChange = new KernelChangeUndo(this.KernelController, this.removedLink);
                this.removedLink = null;
                this.KernelController.EndTransaction();
                if (kernelChange.Steps.Count > 0)
                {
                    this.undoHistory.Push(kernelChange);
                }
            }
        }

        /// <summary>
        /// The steps a kernel transaction recorded; undone, the kernel replays them backwards.
        /// </summary>
        private sealed class KernelChangeUndo : IUndoableUseCase
        {
            private readonly KernelController kernelController;
            public readonly UseCaseLaunchList Steps = new UseCaseLaunchList();
            private readonly JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection removedLink;

            public KernelChangeUndo(KernelController kernelController, JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection removedLink)
            {
                this.kernelController = kernelController;
                this.removedLink = removedLink;
                this.Steps.AddRange(kernelController.UseCaseTransactionList);
                this.CanBeUndone = true;
            }

            public bool CanBeUndone { get; private set; }

            public bool Undo()
            {
                this.CanBeUndone = false;
                this.kernelController.UseCaseTransactionList = this.Steps;
                Session.IsCurrentProjectModified = true;
                if (this.removedLink != null)
                {
                    Session.CurrentShematic.SetWaitingPorts(this.removedLink.FirstPoint.BusinessIdentifier, this.removedLink.SecondPoint.BusinessIdentifier);
                }
                bool undone = this.kernelController.RollBackTransaction();
                Session.CurrentShematic.ResetWaitingPorts();
                return undone;
            }
        }

        private bool CheckConnections(Collection<ConnectionSet> connectionsSet, bool isReconnection)
        {
            var useCase = (UseCaseElectricalNetworkConnectComponents)this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            bool connectable = connectionsSet.Count > 0;
            foreach (ConnectionSet connectionSet in connectionsSet)
            {
                FunctionalBlock from = CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.FromBlockIdentifier);
                FunctionalBlock to = CurrentElectricalNetwork.GetFunctionalBlock(connectionSet.ToBlockIdentifier);
                connectionSet.IsConnectable = from != null && to != null && useCase.CheckPreconditions(
                    from, ToTerminalType(from, connectionSet.FromConnectionPointIdentifier, connectionSet.FromConnectionPointType), connectionSet.FromConnectionPointIdentifier,
                    to, ToTerminalType(to, connectionSet.ToConnectionPointIdentifier, connectionSet.ToConnectionPointType), connectionSet.ToConnectionPointIdentifier, isReconnection);
                connectable &= connectionSet.IsConnectable;
            }
            return connectable;
        }

        private static TerminalType ToTerminalType(FunctionalBlock block, Guid connectionPoint, ConnectionPointType connectionPointType)
        {
            // The diagram hands a UPS's second input (its DirectInPort) on as an in port, read back
            // as Input: the block's terminal that the point names tells it apart.
            if (block.AllTerminals.ContainsKey(connectionPoint) && block.AllTerminals[connectionPoint].Type == TerminalType.DirectUpsInput)
            {
                return TerminalType.DirectUpsInput;
            }
            switch (connectionPointType)
            {
                case ConnectionPointType.Input:
                    return TerminalType.Input;
                case ConnectionPointType.Output:
                    return TerminalType.Output;
                case ConnectionPointType.Coupling:
                    return TerminalType.Coupler;
                case ConnectionPointType.DirectUpsInput:
                    return TerminalType.DirectUpsInput;
                default:
                    return TerminalType.Unknown;
            }
        }

        #endregion

        #region schematic tools

        public void SwitchToSchematicDefaultTool()
        {
            if (this.schematicToolOwner != null) this.schematicToolOwner.SelectDefaultTool();
        }

        public void SwitchToSchematicHandTool()
        {
            if (this.schematicToolOwner != null) this.schematicToolOwner.SelectPanTool();
        }

        public void SwitchToSchematicZoomTool(float factor)
        {
            if (this.schematicToolOwner != null) this.schematicToolOwner.Zoom(factor);
        }

        public void RestoreDefaultSchematicZoomFactor()
        {
            if (this.schematicToolOwner != null) this.schematicToolOwner.RestoreDefaultZoomFactor();
        }

        #endregion

        #region curves

        /// <summary>
        /// Zooms the protection curves by the given percentage.
        /// </summary>
        public void SwitchToSchematicZoomToolCurves(float factor)
        {
            this.Publish<ZoomProtectionCurveEvent, ZoomProtectionCurveEventArgs>(new ZoomProtectionCurveEventArgs { ZoomFactor = factor });
        }

        /// <summary>
        /// Shows the protection curves at 100%.
        /// </summary>
        public void RestoreDefaultSchematicZoomFactorCurves()
        {
            this.Publish<ZoomProtectionCurveEvent, ZoomProtectionCurveEventArgs>(new ZoomProtectionCurveEventArgs { ZoomFactor = 100, ZoomReset = true });
        }

        /// <summary>
        /// Asks the protection curve view for its image and saves it as a PNG file the user names.
        /// </summary>
        public void ExportCurvesCommandCurves(CurveExportType type)
        {
            var request = new GetProtectionCurveImageEventArgs();
            this.Publish<GetProtectionCurveImageEvent, GetProtectionCurveImageEventArgs>(request);
            if (request.ImageStream == null)
            {
                return;
            }
            var dialog = new Microsoft.Win32.SaveFileDialog { DefaultExt = ".png", Filter = "PNG (*.png)|*.png" };
            switch (type)
            {
                case CurveExportType.Cable:
                    dialog.Title = GuiControllerResource.ExportCableCurve_Title;
                    dialog.FileName = GuiControllerResource.ExportCableCurve_DefaultName;
                    break;
                case CurveExportType.DDR:
                case CurveExportType.RCD:
                    dialog.Title = GuiControllerResource.ExportDDRCurve_Title;
                    dialog.FileName = GuiControllerResource.ExportDDRCurve_DefaultName;
                    break;
                default:
                    dialog.Title = GuiControllerResource.ExportProtectionCurve_Title;
                    dialog.FileName = GuiControllerResource.ExportProtectionCurve_DefaultName;
                    break;
            }
            if (dialog.ShowDialog() == true)
            {
                using (FileStream file = File.Create(dialog.FileName))
                {
                    request.ImageStream.Position = 0;
                    request.ImageStream.CopyTo(file);
                }
            }
        }

        #endregion

        #region views

        /// <summary>
        /// True when the electrical network screen last showed the given sub view.
        /// </summary>
        public bool IsSubViewDisplayed(SubViewType subViewType)
        {
            return this.displayedSubView == subViewType;
        }

        /// <summary>
        /// Shows the annotations of the given mode on the diagram, which redraws them at EndUpdate.
        /// </summary>
        public void ChangeSchematicAnnotationType(JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessAnnotationDisplayMode displayMode)
        {
            this.BeginUpdate();
            // The screen's computed values (ComputedCurrent) are the diagram's Computed mode.
            CurrentShematic.DisplayMode = displayMode == JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessAnnotationDisplayMode.ComputedCurrent
                ? JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessAnnotationDisplayMode.Computed : displayMode;
            this.EndUpdate();
            this.Publish<AnnotationTypeChangedEvent, AnnotationTypeChangedEventArgs>(new AnnotationTypeChangedEventArgs(displayMode));
        }

        #endregion

        #region operating modes

        /// <summary>
        /// Shows the given operating mode on the diagram (redrawn at EndUpdate) and tells the screens,
        /// with the mode shown before.
        /// </summary>
        public void SelectExploitationMode(Guid exploitationMode)
        {
            Guid previous = CurrentShematic.CurrentExploitationMode;
            this.BeginUpdate();
            CurrentShematic.CurrentExploitationMode = exploitationMode;
            this.EndUpdate();
            this.Publish<SelectedExploitationModeChangedEvent, SelectedExploitationModeChangedEventArgs>(new SelectedExploitationModeChangedEventArgs(exploitationMode, previous));
        }

        /// <summary>
        /// Adds to the network a copy of the given operating mode, named as its copy; the modes
        /// window lists it.
        /// </summary>
        public bool AddExploitationMode(Guid exploitationMode)
        {
            var useCase = (UseCaseElectricalNetworkDuplicateExploitationMode)this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode);
            bool added = useCase.LaunchUseCase(exploitationMode);
            if (added)
            {
                useCase.CreatedExploitationMode.Name.DisplayedValue = string.Format(CultureInfo.CurrentCulture, GuiControllerResource.DuplicateExploitationMode_CopyOf, useCase.CreatedExploitationMode.Name.DisplayedValue);
                Session.IsCurrentProjectModified = true;
            }
            return added;
        }

        /// <summary>
        /// Removes the operating mode from the network; a diagram that showed it shows the main
        /// mode.
        /// </summary>
        public bool RemoveExploitationMode(Guid exploitationMode)
        {
            var useCase = (UseCaseElectricalNetworkRemoveExploitationMode)this.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveExploitationMode);
            bool removed = useCase.LaunchUseCase(exploitationMode);
            if (removed)
            {
                Session.IsCurrentProjectModified = true;
                if (CurrentShematic.CurrentExploitationMode == exploitationMode)
                {
                    this.SelectExploitationMode(CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id);
                }
            }
            return removed;
        }

        #endregion

        #region report

        /// <summary>
        /// The reports of the current project (091's split: full, main, one per switchboard or
        /// busbar part, distribution and disconnected blocks) with their generation state.
        /// </summary>
        public List<ReportItem> ReportStatusList { get; private set; }

        /// <summary>
        /// Makes a new report builder in the report language and splits the current project into
        /// its reports; a build still running is forgotten, and the report screen hears it cancelled.
        /// </summary>
        public void RefreshReportGenerationBuilder()
        {
            ReportItem forgotten;
            lock (this.reportLock)
            {
                forgotten = this.generatingReport;
                if (this.reportGenerator != null)
                {
                    this.reportGenerator.ReportGenerationComplete -= this.ReportGenerationComplete;
                    this.reportGenerator.ReportTableFailedToUpdate -= this.ReportGenerationFailed;
                    this.reportGenerator.Dispose();
                }
                this.generatingReport = null;
                this.cancelledReportRunning = this.startAfterCancelledReport = false;
                this.IsNotGeneratingReport = true;
                this.reportGenerator = new SRPReportGenerator(this.ReportCulture);
                this.reportGenerator.ReportGenerationComplete += this.ReportGenerationComplete;
                this.reportGenerator.ReportTableFailedToUpdate += this.ReportGenerationFailed;
                this.ReportStatusList = this.reportGenerator.SplitReport(Session.CurrentKernelProject, Session.MaxFunctionalBlocksPerReport);
                this.InitReportBuilder();
            }
            if (forgotten != null)
            {
                this.PublishReportUpdate(forgotten, GeneralReportUpdateEventType.Cancel);
            }
        }

        /// <summary>
        /// Takes a new picture of the diagram for the reports.
        /// </summary>
        public void ReinitDiagrammSnapshot()
        {
            this.diagramSnapshot = this.diagramExporter == null ? null : this.diagramExporter.ExportDiagramImage(ReportSnapshotMaxWidth, ReportSnapshotMaxHeight);
            if (this.reportGenerator != null)
            {
                this.InitReportBuilder();
            }
        }

        private void InitReportBuilder()
        {
            this.reportGenerator.InitBuilder(GeneralReportName + ".doc", "CascadingReport.doc", "DiscriminationReport.doc", "CableReport.doc",
                this.ReportCulture, Session.CurrentKernelProject, Session.CurrentGuiProject, this.diagramSnapshot, false);
        }

        /// <summary>
        /// Builds the next selected report in the background; the report screen hears of its
        /// start, end or cancel through GeneralReportUpdateEvent and then asks for the next one.
        /// </summary>
        public void GendocReportBuilder_ReportGenerationStart()
        {
            ReportItem report;
            lock (this.reportLock)
            {
                if (this.cancelledReportRunning)
                {
                    // The cancelled build still runs: the next one starts when it ends.
                    this.startAfterCancelledReport = true;
                    return;
                }
                report = this.ReportStatusList == null ? null : this.ReportStatusList.FirstOrDefault(r => r.IsChecked && r.Status == ReportGenerationStatus.Selected);
                this.generatingReport = report;
                this.IsNotGeneratingReport = report == null;
                if (report == null)
                {
                    return;
                }
                Directory.CreateDirectory(Session.ApplicationTemporaryDirectoryPath);
                report.Path = Path.Combine(Session.ApplicationTemporaryDirectoryPath, report.Id.ToString());
                report.Status = ReportGenerationStatus.InProgress;
            }
            this.PublishReportUpdate(report, GeneralReportUpdateEventType.Start);
            this.reportGenerator.BuildReportAsync(GeneralReportName, report.Id, report.Type, report.Name, report.SwitchBoards);
        }

        /// <summary>
        /// Cancels the report being built. 091's CancelCurrentReportGeneration aborts its thread,
        /// which .NET 10 does not support: the build runs to its end and its result is dropped.
        /// </summary>
        public void GendocReportBuilder_ReportGenerationCancel()
        {
            ReportItem report;
            lock (this.reportLock)
            {
                report = this.generatingReport;
                if (report == null)
                {
                    return;
                }
                this.generatingReport = null;
                this.cancelledReportRunning = true;
                report.Status = ReportGenerationStatus.Canceled;
            }
            this.PublishReportUpdate(report, GeneralReportUpdateEventType.Cancel);
        }

        private void ReportGenerationComplete(object sender, ReportGeneratorEventArgs e)
        {
            ReportItem report = this.EndReportBuild();
            if (report != null)
            {
                SRPReportGenerator.SaveReport(report.Path + ".doc", e.ReportStream);
                report.Status = ReportGenerationStatus.Finished;
                this.PublishReportUpdate(report, GeneralReportUpdateEventType.End);
                // The full report is the project's general report.
                if (report.Type == ReportType.Full)
                {
                    this.Publish<GeneralReportChangedEvent, GeneralReportChangedEventArgs>(new GeneralReportChangedEventArgs { GeneralReportStream = e.ReportStream });
                }
            }
        }

        private void ReportGenerationFailed(object sender, EventArgs e)
        {
            ReportItem report = this.EndReportBuild();
            if (report != null)
            {
                report.Status = ReportGenerationStatus.Error;
                this.PublishReportUpdate(report, GeneralReportUpdateEventType.Cancel);
            }
        }

        /// <summary>
        /// The report whose build has ended, or null for a cancelled build (a start asked for
        /// meanwhile then goes on).
        /// </summary>
        private ReportItem EndReportBuild()
        {
            lock (this.reportLock)
            {
                if (!this.cancelledReportRunning)
                {
                    ReportItem report = this.generatingReport;
                    this.generatingReport = null;
                    return report;
                }
                this.cancelledReportRunning = false;
                if (!this.startAfterCancelledReport)
                {
                    return null;
                }
                this.startAfterCancelledReport = false;
            }
            this.GendocReportBuilder_ReportGenerationStart();
            return null;
        }

        private void PublishReportUpdate(ReportItem report, GeneralReportUpdateEventType type)
        {
            this.Publish<GeneralReportUpdateEvent, GeneralReportUpdateEventArgs>(new GeneralReportUpdateEventArgs { ReportId = report.Id, Type = type });
        }

        /// <summary>
        /// Saves the generated reports, each under its name, in a folder the user picks.
        /// </summary>
        public void ExportReport(List<ReportItem> reports)
        {
            string folderPath = GUIWindowTools.BrowseDialog(string.Empty, reports.Select(r => r.Name).ToList(), GuiControllerResource.ExportReport_Folder_Title, ".doc", true);
            if (!string.IsNullOrEmpty(folderPath))
            {
                this.ExportReport(reports, folderPath);
            }
        }

        public void ExportReport(List<ReportItem> reports, string folderPath)
        {
            foreach (ReportItem report in reports)
            {
                SRPReportGenerator.SaveReport(Path.Combine(folderPath, report.Name + ".doc"), new MemoryStream(File.ReadAllBytes(report.Path + ".doc")));
            }
        }

        /// <summary>
        /// Builds the preview document of a functional block (or the "no preview" one while the
        /// block has no calculated solution) and hands it to the solution screen.
        /// </summary>
        public void UpdateFunctionnalBlockPreview(Guid functionalBlockIdentifier)
        {
            KernelProject kernelProject = Session.CurrentKernelProject;
            Guid currentComponent = this.selectedComponents.Count > 0 ? this.selectedComponents[0] : Guid.Empty;
            using (var generator = new SRPReportGenerator(this.ReportCulture))
            {
                MemoryStream preview = SRPReportGenerator.IsFunctionalBlockCanBePreviewed(kernelProject, functionalBlockIdentifier)
                    ? generator.Build("FunctionalBlockPreview.doc", this.ReportCulture, kernelProject, Session.CurrentGuiProject, functionalBlockIdentifier, false, currentComponent)
                    : generator.PreviewNotAvaiable(this.ReportCulture, kernelProject, Session.CurrentGuiProject, currentComponent);
                this.Publish<FunctionnalBlockPreviewChangedEvent, FunctionnalBlockPreviewChangedEventArgs>(new FunctionnalBlockPreviewChangedEventArgs { FunctionnalBlockPreviewStream = preview });
            }
        }

        #endregion

        #region printing

        public PrintDocument PrintProject()
        {
            return this.diagramPrinting == null ? null : this.diagramPrinting.PrintDocument(this.PrintSetupStructure);
        }

        public void CallShowWarning()
        {
            if (this.diagramPrinting != null) this.diagramPrinting.ShowAllWarnings();
        }

        public void CallHideWarning()
        {
            if (this.diagramPrinting != null) this.diagramPrinting.HideAllWarnings();
        }

        public bool ShowDiagramBorders()
        {
            if (this.diagramPrinting == null)
            {
                return false;
            }
            this.diagramPrinting.ShowDiagramBorders = !this.diagramPrinting.ShowDiagramBorders;
            return this.diagramPrinting.ShowDiagramBorders;
        }

        public void UpdateSettings(Syncfusion.Windows.Forms.Diagram.PrintZoom printZoom, PaperSize paperSize, bool landscape, Margins margins)
        {
            this.PrintSetupStructure.PrintZoom = printZoom;
            this.PrintSetupStructure.PaperSize = paperSize;
            this.PrintSetupStructure.Landscape = landscape;
            this.PrintSetupStructure.Margins = margins;
            if (this.diagramPrinting != null)
            {
                this.diagramPrinting.UpdateSettings(this.PrintSetupStructure);
            }
        }

        #endregion

        internal void Publish<TEvent, TPayload>(TPayload payload) where TEvent : Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>, new()
        {
            if (this.eventAggregator != null)
            {
                this.eventAggregator.GetEvent<TEvent>().Publish(payload);
            }
        }
    }
}
