using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Wpf.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleElectricalNetwork.View.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Presenter which main goal is to host the child view.
    /// This presenter will also bind the global view and keep it updated.
    /// </summary>
    public class SE_WPF_ModuleElectricalNetworkPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleElectricalNetworkPresenter
    {
        /// <summary>
        /// The highest number of exploitation modes at which adding is still allowed.
        /// </summary>
        private const int CONST_MAXNB_EXPLOITATION_MODES = 20;

        #region Fields

        private readonly IUnityContainer unityContainer;
        private readonly IRegionManager regionManager;

        private IRegion schematicRegion;
        private IRegion propertiesRegion;
        private IRegion gridRegion;

        private FrameworkElement schematicView;
        private FrameworkElement lastPropertiesView;
        private FrameworkElement treeView;
        private FrameworkElement solutionView;
        private FrameworkElement protectionCurveView;
        private FrameworkElement gridView;

        private ObservableCollection<object> calculatedComponents;
        private JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data.CalculationState calculationResult;

        private bool showTree;
        private bool doShowEntries;
        private bool doShowResults;
        private ExploitationModeDictionary kernelExploitationModes;
        private ObservableCollection<ExploitationModeElement> exploitationModes;
        private bool canAddExploitationMode;
        private ExploitationModeElement currentExploitationMode;
        private ExploitationModeElement solutionCurrentExploitationMode;

        private bool isTreeDisplayed;
        private bool isSolutionDisplayed;
        private bool isCurvesDisplayed;
        private bool isZoomPlus;
        private string dockContainerTooltip;
        #endregion

        #region Properties
        public ObservableCollection<object> CalculatedComponents
        {
            get { return calculatedComponents; }
            set
            {
                calculatedComponents = value;
                OnPropertyChanged("CalculatedComponents");
            }
        }

        public JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data.CalculationState CalculationResult
        {
            get { return calculationResult; }
            set
            {
                calculationResult = value;
                OnPropertyChanged("CalculationResult");
            }
        }
        public ExportToExcelGridResultEnum TypeOfExport { get { return typeOfExport; } set { typeOfExport = value; } }
        public bool ShowTree
        {
            get { return showTree; }
            set
            {
                showTree = value;
                OnPropertyChanged("ShowTree");
            }
        }

        public bool DoShowEntries
        {
            get { return doShowEntries; }
            set
            {
                doShowEntries = value;
                OnPropertyChanged("DoShowEntries");
            }
        }

        public bool DoShowResults
        {
            get { return doShowResults; }
            set
            {
                doShowResults = value;
                OnPropertyChanged("DoShowResults");
            }
        }

        public ObservableCollection<ExploitationModeElement> ExploitationModes
        {
            get { return exploitationModes; }
            set
            {
                exploitationModes = value;
                OnPropertyChanged("ExploitationModes");
            }
        }

        public bool CanAddExploitationMode
        {
            get { return canAddExploitationMode; }
            private set
            {
                canAddExploitationMode = value;
                OnPropertyChanged("CanAddExploitationMode");
            }
        }

        public ExploitationModeElement CurrentExploitationMode
        {
            get { return currentExploitationMode; }
            set
            {
                // Compared by reference, so an equal but separate element still counts as a change
                // and is notified.
                if (!ReferenceEquals(currentExploitationMode, value))
                {
                    currentExploitationMode = value;
                    OnPropertyChanged("CurrentExploitationMode");
                }
            }
        }

        public ExploitationModeElement SolutionCurrentExploitationMode
        {
            get { return solutionCurrentExploitationMode; }
            set
            {
                // The setter reacts only to a different instance, then asks the other modules to
                // select it. Setting the same element again publishes nothing.
                if (!ReferenceEquals(solutionCurrentExploitationMode, value))
                {
                    solutionCurrentExploitationMode = value;
                    SelectExploitationMode(value);
                }
            }
        }

        public string GestionMEHyperlinkLabel { get; set; }

        public bool IsTreeDisplayed
        {
            get { return isTreeDisplayed; }
            set
            {
                isTreeDisplayed = value;
                OnPropertyChanged("IsTreeDisplayed");
            }
        }

        public bool IsSolutionDisplayed
        {
            get { return isSolutionDisplayed; }
            set
            {
                isSolutionDisplayed = value;
                OnPropertyChanged("IsSolutionDisplayed");
            }
        }

        public bool IsCurvesDisplayed
        {
            get { return isCurvesDisplayed; }
            set
            {
                isCurvesDisplayed = value;
                OnPropertyChanged("IsCurvesDisplayed");
            }
        }

        public bool IsZoomPlus
        {
            get { return isZoomPlus; }
            set
            {
                isZoomPlus = value;
                // IsZoomMinus is derived from isZoomPlus, so both notifications are raised
                // together.
                OnPropertyChanged("IsZoomPlus");
                OnPropertyChanged("IsZoomMinus");
            }
        }

        public bool IsZoomMinus
        {
            get { return !isZoomPlus; }
        }

        public IList<CurveViewTypeExt> CurvesTypes
        {
            get
            {
                // The curve presenter is resolved from the container on every read, and its
                // CurvesTypes list is returned as it is.
                ISE_WPF_ModuleProtectionCurvePresenter currProtectionCurvePresenter =
                    unityContainer.Resolve<ISE_WPF_ModuleProtectionCurvePresenter>();
                return currProtectionCurvePresenter.CurvesTypes;
            }
        }

        public string DockContainerTooltip
        {
            get { return dockContainerTooltip; }
            set
            {
                dockContainerTooltip = value;
                OnPropertyChanged("DockContainerTooltip");
            }
        }
        #endregion

        #region Actions (commands

        #region Main menu>Calcul
        
        /// <summary>
        /// Calculation Command.
        /// </summary>
        public DelegateCommand<object> RunCalculCommandDelegate { get; private set; }

        /// <summary>
        /// Run EN or DS calculation.
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoRunCalculCommandDelegate(object obj)
        {
            EventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
        }
        #endregion

        #region Main menu>Entries/results 
        public DelegateCommand<object> ApplyGlobalLockCommandDelegate { get; private set; }

        /// <summary>
        /// remove global lock (entry mode).
        /// </summary>
        public DelegateCommand<object> RemoveGlobalLockCommandDelegate { get; private set; }

        /// <summary>
        /// Register the Giving up the results mode.
        /// </summary>
        /// <param name="obj">Any object to pass as a parameter that can be null.</param>
        public void DoApplyGlobalLockCommandDelegate(object obj)
        {
            EventAggregator.GetEvent<ApplyGlobalLockEvent>().Publish(new ApplyGlobalLockEventArgs());
        }

        /// <summary>
        /// Register the Giving up the entry mode.
        /// </summary>
        /// <param name="obj">Any object to pass as a parameter that can be null.</param>
        public void DoRemoveGlobalLockCommandDelegate(object obj)
        {
            EventAggregator.GetEvent<RemoveGlobalLockEvent>().Publish(new RemoveGlobalLockEventArgs());
        }
        #endregion

        #region Main menu>View results
        public DelegateCommand<object> ActivateTreeCommandDelegate { get; private set; }
        /// <summary>
        /// Activates the tree control.
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoActivateTreeCommandDelegate(object obj)
        {
            // The grid and the properties views share the screen. If the grid is showing, it is
            // hidden first so the requested view becomes visible. The same applies to the solution
            // and curve handlers below.
            if (!ShowTree)
            {
                SwitchGridProperties();
            }
            propertiesRegion.Activate(treeView);
            EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Tree));
            // Only the flag of the view just activated stays true. The other two display flags are
            // cleared so that one menu toggle at a time appears selected.
            IsSolutionDisplayed = false;
            IsCurvesDisplayed = false;
        }

        public DelegateCommand<object> ActivateSolutionCommandDelegate { get; private set; }
        /// <summary>
        /// Activates the solution control.
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoActivateSolutionCommandDelegate(object obj)
        {
            if (!ShowTree)
            {
                SwitchGridProperties();
            }
            propertiesRegion.Activate(solutionView);
            EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Solution));
            IsTreeDisplayed = false;
            IsCurvesDisplayed = false;
        }

        public DelegateCommand<object> ActivateCurveCommandDelegate { get; private set; }
        /// <summary>
        /// Activates the protection curve control.
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoActivateCurveCommandDelegate(object obj)
        {
            if (!ShowTree)
            {
                SwitchGridProperties();
            }
            propertiesRegion.Activate(protectionCurveView);
            EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.ProtectionCurve));
            IsTreeDisplayed = false;
            IsSolutionDisplayed = false;
        }

        /// <summary>
        /// Entries command
        /// </summary>
        public DelegateCommand<object> ActivateEntriesCommandDelegate { get; private set; }

        /// <summary>
        /// This function is handler for entries switch.
        /// As we display entries , we do not need to default to collapsing network
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoActivateEntriesCommandDelegate(object obj)
        {
            // The entry/result switch is broadcast first. If the grid is hidden, it is then
            // brought forward, so switching entries or results always ends with the grid visible.
            EventAggregator.GetEvent<SwitchEntryResultEvent>().Publish(new SwitchEntryResultEventArgs(true));
            if (ShowTree)
                SwitchGridProperties();
        }

        /// <summary>
        /// Result command
        /// </summary>
        public DelegateCommand<object> ActivateResultsCommandDelegate { get; private set; }

        /// <summary>
        /// Event handler for results switch
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoActivateResultsCommandDelegate(object obj)
        {
            EventAggregator.GetEvent<SwitchEntryResultEvent>().Publish(new SwitchEntryResultEventArgs(false));
            if (ShowTree)
                SwitchGridProperties();
        }

        /// <summary>
        /// ExploitationModeWindow command
        /// </summary>
        public DelegateCommand<object> ShowExploitationModeWindowCommandDelegate { get; private set; }

        
        /// <summary>
        /// Display the manager modes exploitation window (WINFORM).
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoShowExploitationModeWindowCommandDelegate(object obj)
        {
            // Opens the exploitation modes dialog with this presenter as its data, which lets the
            // dialog call AddExploitationMode, MoveUp and the other mode methods.
            ApplicationServices.Getinstance().controllerService.ShowDialog("ModesExploitation", this, CSEnvironnementSettings.Instance.IsHardwareAccelerated);
        }
        #endregion

        #region Main menu>View
        public DelegateCommand<object> SwitchGrid2PropertiesCommandDelegate { get; private set; }
        /// <summary>
        /// Calls the function for hidding  or show the propeties view (left view)
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        private void DoSwitchGrid2PropertiesCommandDelegate(object obj)
        {
            SwitchGridProperties();
        }
        #endregion

        #region Main menu>Zoom curve factor
        public DelegateCommand<object> SelectingZoomFactorPlusCommandDelegate { get; private set; }
        public void DoSelectingZoomFactorPlusCommandDelegate(object obj)
        {
            IsZoomPlus = true;
            // The direction is set before the shared handler runs, because that handler reads
            // isZoomPlus.
            DoSelectingZoomFactorCommandDelegate(null);
        }

        public DelegateCommand<object> SelectingZoomFactorMinusCommandDelegate { get; private set; }
        public void DoSelectingZoomFactorMinusCommandDelegate(object obj)
        {
            IsZoomPlus = false;
            DoSelectingZoomFactorCommandDelegate(null);
        }

        /// <summary>
        /// Command for the zoom tool in curve.
        /// </summary>
        public DelegateCommand<object> SelectingZoomFactorCommandDelegate { get; private set; }

        /// <summary>
        /// Event handler for a change of zoom (decrease/augmentation 25%)
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoSelectingZoomFactorCommandDelegate(object obj)
        {
            // Each plus or minus command changes the curve zoom by 25 in the chosen direction.
            if (isZoomPlus == true)
                Session.GuiController.SwitchToSchematicZoomToolCurves(25f);
            else
                Session.GuiController.SwitchToSchematicZoomToolCurves(-25f);
        }

        /// <summary>
        /// Command for the default zoom tool in curve.
        /// </summary>
        public DelegateCommand<object> SelectingDefaultZoomFactorCommandDelegate { get; private set; }

        /// <summary>
        /// Event handler for a default zoom (100%)
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoSelectingDefaultZoomFactorCommandDelegate(object obj)
        {
            Session.GuiController.RestoreDefaultSchematicZoomFactorCurves();
        }
        #endregion

        #region Main menu>Export Curves to image
        /// <summary>
        /// Export the curves command
        /// </summary>
        public DelegateCommand<object> ExportCurvesCommandDelegate { get; private set; }

        /// <summary>
        /// Command for export the curves. Saving as .png format
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoExportCurvesCommandDelegate(object obj)
        {
            // Nothing is exported unless the curve view exists and its DataContext is the
            // protection curve presenter.
            if (protectionCurveView != null)
            {
                SE_WPF_ModuleProtectionCurvePresenter se_WPF_ModuleProtectionCurvePresenter = protectionCurveView.DataContext as SE_WPF_ModuleProtectionCurvePresenter;
                if (se_WPF_ModuleProtectionCurvePresenter != null)
                {
                    // Any curve view type other than Cable or DDR is exported as Device.
                    CurveExportType type = CurveExportType.Device;
                    switch (se_WPF_ModuleProtectionCurvePresenter.CurrentViewType)
                    {
                        case (CurveViewType.Cable):
                            type = CurveExportType.Cable;
                            break;
                        case (CurveViewType.DDR):
                            type = CurveExportType.DDR;
                            break;
                    }

                    Session.GuiController.ExportCurvesCommandCurves(type);
                }
            }
        }
        #endregion

        #region Main menu>Export Data
        /// <summary>
        /// Export grid to excel
        /// </summary>
        public DelegateCommand<object> ShowExportToExcelWindowCommandDelegate { get; private set; }

        
        /// <summary>
        /// Display the export to excel window (WINFORM).
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void DoShowExportToExcelWindowCommandDelegate(object obj)
        {
            // The event carries whatever typeOfExport holds once the dialog call returns. That
            // value is set through SetExportGridDataType, and it stays NoExportGridData if nothing
            // set it.
            ApplicationServices.Getinstance().controllerService.ShowDialog("ExportGridDataToExcel", this, CSEnvironnementSettings.Instance.IsHardwareAccelerated);
            EventAggregator.GetEvent<ExportToExcelGridResultEvent>().Publish(new ExportToExcelGridResultEventArgs(typeOfExport));
        }

        private ExportToExcelGridResultEnum typeOfExport = ExportToExcelGridResultEnum.NoExportGridData;
        #endregion

        #endregion

        #region Constructors
        public SE_WPF_ModuleElectricalNetworkPresenter(IEventAggregator eventaggregator, IUnityContainer container)
            : base(eventaggregator)
        {
            unityContainer = container;
            regionManager = unityContainer.Resolve<IRegionManager>();

            ApplyGlobalLockCommandDelegate = new DelegateCommand<object>(DoApplyGlobalLockCommandDelegate);
            RemoveGlobalLockCommandDelegate = new DelegateCommand<object>(DoRemoveGlobalLockCommandDelegate);
            RunCalculCommandDelegate = new DelegateCommand<object>(DoRunCalculCommandDelegate);
            ActivateTreeCommandDelegate = new DelegateCommand<object>(DoActivateTreeCommandDelegate);
            ActivateSolutionCommandDelegate = new DelegateCommand<object>(DoActivateSolutionCommandDelegate);
            ActivateCurveCommandDelegate = new DelegateCommand<object>(DoActivateCurveCommandDelegate);
            ActivateEntriesCommandDelegate = new DelegateCommand<object>(DoActivateEntriesCommandDelegate);
            ActivateResultsCommandDelegate = new DelegateCommand<object>(DoActivateResultsCommandDelegate);
            ShowExploitationModeWindowCommandDelegate = new DelegateCommand<object>(DoShowExploitationModeWindowCommandDelegate);
            SwitchGrid2PropertiesCommandDelegate = new DelegateCommand<object>(DoSwitchGrid2PropertiesCommandDelegate);
            ShowExportToExcelWindowCommandDelegate = new DelegateCommand<object>(DoShowExportToExcelWindowCommandDelegate);
            SelectingZoomFactorPlusCommandDelegate = new DelegateCommand<object>(DoSelectingZoomFactorPlusCommandDelegate);
            SelectingZoomFactorMinusCommandDelegate = new DelegateCommand<object>(DoSelectingZoomFactorMinusCommandDelegate);
            SelectingZoomFactorCommandDelegate = new DelegateCommand<object>(DoSelectingZoomFactorCommandDelegate);
            SelectingDefaultZoomFactorCommandDelegate = new DelegateCommand<object>(DoSelectingDefaultZoomFactorCommandDelegate);
            ExportCurvesCommandDelegate = new DelegateCommand<object>(DoExportCurvesCommandDelegate);
            
            // Events suscribbing. Every task shown goes through the controller, whether the task selector or the
            // program chose it.
            SelectedTaskChangedEvent2 selectTask = eventaggregator.GetEvent<SelectedTaskChangedEvent2>();
            // All handlers run on the UI thread because they touch regions, views and bound
            // collections.
            selectTask.Subscribe(TaskChangeHandler, ThreadOption.UIThread);

            WinformOverlapEvent winformEvent = EventAggregator.GetEvent<WinformOverlapEvent>();
            winformEvent.Subscribe(WinformOverlapEventHandler, ThreadOption.UIThread);

            NewProjectCompletedEvent newProjCompleted = EventAggregator.GetEvent<NewProjectCompletedEvent>();
            newProjCompleted.Subscribe(NewProjectCompletedHandler, ThreadOption.UIThread);

            SelectedExploitationModeChangedEvent selectedExploitationModeChanged = EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>();
            selectedExploitationModeChanged.Subscribe(SelectedExpModeChangedEventHandler, ThreadOption.UIThread);
            
            // The regions must be filled before the flags below are set. SwitchGridProperties and
            // the Activate handlers rely on the views and regions assigned here.
            AddCompositeViews();

            // Zoom defaults to the plus direction. Setting the property also raises IsZoomMinus.
            IsZoomPlus = true;
            // Hide grid
            ShowTree = true;
            IsTreeDisplayed = true;

            GestionMEHyperlinkLabel = "ElecNwk_ExploitationModesManagement".GetStringFromKey(SE_WPF_ModuleElectricalNetworkView.ElectricalNetworkViewResourceManager);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Connect the views to the controls in a standard window the "app object" of the structure SRP application.
        /// </summary>
        private void AddCompositeViews()
        {
            schematicRegion = regionManager.Regions["SchematicRegion"];
            schematicView = AddCompositeView(typeof(ISE_WPF_ModuleSchematicView), typeof(ISE_WPF_ModuleSchematicPresenter), schematicRegion);
            schematicRegion.Activate(schematicView);

            // The tree, solution and curve views share one region, and only one of them is meant
            // to be active at a time. The tree is the default.
            propertiesRegion = regionManager.Regions["TreeRegion"];
            treeView = AddCompositeView(typeof(ISE_WPF_ModuleFBtreeView), typeof(ISE_WPF_ModuleFBtreePresenter), propertiesRegion);
            solutionView = AddCompositeView(typeof(ISE_WPF_ModuleSolutionView), typeof(ISE_WPF_ModuleSolutionPresenter), propertiesRegion);
            protectionCurveView = AddCompositeView(typeof(ISE_WPF_ModuleProtectionCurveView), typeof(ISE_WPF_ModuleProtectionCurvePresenter), propertiesRegion);
            propertiesRegion.Activate(treeView);
            // The controller and the sub views learn which view is shown, as when the user picks one.
            EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Tree));

            gridRegion = regionManager.Regions["GridRegion"];
            gridView = AddCompositeView(typeof(ISE_WPF_ModuleFBGridView), typeof(ISE_WPF_ModuleFBGridPresenter), gridRegion);
        }

        /// <summary>
        /// Instantiate 'viewType'.
        ///     Update viewType.DataContext by an instance of 'presenterType'.
        ///     Add this instance to the region 'region'.
        /// </summary>
        private FrameworkElement AddCompositeView(Type viewType, Type presenterType, IRegion region)
        {
            // The view is resolved from the container and receives a freshly resolved presenter as
            // its DataContext. It is registered in the region under the interface name, which
            // TaskChangeHandler reuses when re-adding the schematic.
            var view = (FrameworkElement)unityContainer.Resolve(viewType);
            var presenter = unityContainer.Resolve(presenterType);
            view.DataContext = presenter;
            region.Add(view, viewType.Name);
            return view;
        }

        /// <summary>
        /// This methods is to show or hide the grid.
        /// In fact, the grid is in the regions so it's different regions who are hidding.
        /// </summary>
        public void SwitchGridProperties()
        {
            // ShowTree true means the grid is hidden and a properties view is shown. The method
            // flips that state. When the grid is shown, it records which properties view was
            // active in lastPropertiesView. When the grid is hidden again, that same view is
            // restored.
            if (!ShowTree)
            {
                ShowTree = true;
                
                DockContainerTooltip = "ElecNwk_DockShowGridTooltip".GetStringFromKey(SE_WPF_ModuleElectricalNetworkView.ElectricalNetworkViewResourceManager);
                
                // On cache le grid, on montre le bon view pas défaut
                if (gridRegion.ActiveViews.Contains(gridView))
                    gridRegion.Deactivate(gridView);

                // Reactivates and re-announces the remembered view only if it is not already
                // active. Without this check, a SubViewChangedEvent would be published twice for
                // the same view.
                if (!propertiesRegion.ActiveViews.Contains(lastPropertiesView))
                {
                    propertiesRegion.Activate(lastPropertiesView);

                    // Publishes the sub-view type that matches the restored view, so listeners see
                    // the same event they would get from the Activate*Command handlers.
                    if (lastPropertiesView == treeView)
                        EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Tree));
                    if (lastPropertiesView == protectionCurveView)
                        EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.ProtectionCurve));
                    if (lastPropertiesView == solutionView)
                        EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Solution));
                } 
            }
            else
            {
                ShowTree = false;
                
                DockContainerTooltip = "ElecNwk_DockHideGridTooltip".GetStringFromKey(SE_WPF_ModuleElectricalNetworkView.ElectricalNetworkViewResourceManager);
                
                // On montre le grid, on fait disparaitre le bon view
                gridRegion.Activate(gridView);
                // The Gridview sub-view event is published before the properties view is
                // deactivated, so listeners learn about the grid first.
                EventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Gridview));

                // Only the first active view in the order tree, solution, curves is remembered. If
                // none of them is active, lastPropertiesView keeps its previous value.
                if (propertiesRegion.ActiveViews.Contains(treeView))
                {
                    propertiesRegion.Deactivate(treeView);
                    lastPropertiesView = treeView;
                }

                else if (propertiesRegion.ActiveViews.Contains(solutionView))
                {
                    propertiesRegion.Deactivate(solutionView);
                    lastPropertiesView = solutionView;
                }
                else if (propertiesRegion.ActiveViews.Contains(protectionCurveView))
                {
                    propertiesRegion.Deactivate(protectionCurveView);
                    lastPropertiesView = protectionCurveView;
                } 
            }
        }

        /// <summary>
        /// Events handler for TaskChange.
        /// Manage the sub-modules availability depending on the selected task.
        /// </summary>
        /// <param name="e"></param>
        private void TaskChangeHandler(SelectedTaskChangedEventArgs e)
        {
            // unlock module only for "electrical network" task selected.
            if (string.Equals(((IUserTask)e.UserTask).Id, "TaskId_ElectricalNetwork", StringComparison.Ordinal))
            {
                // The schematic view is attached only when the electrical network task is
                // selected. For any other task it is removed from its region and the module is
                // disabled.
                if (!schematicRegion.ActiveViews.Contains(schematicView))
                {
                    // Remove the child to the previous parent
                    if (schematicView.Parent is Panel)
                        ((Panel)schematicView.Parent).Children.Remove(schematicView);

                    schematicRegion.Add(schematicView, typeof(ISE_WPF_ModuleSchematicView).Name);
                    schematicRegion.Activate(schematicView);
                }
                IsViewEnable = true;
            }
            else
            {
                if (schematicRegion.ActiveViews.Contains(schematicView))
                {
                    schematicRegion.Deactivate(schematicView);
                    schematicRegion.Remove(schematicView);
                }
                IsViewEnable = false;
            } 
        }

        private void WinformOverlapEventHandler(WinformOverlapEventArgs e)
        {
            // The view is disabled while a WinForms window overlaps it and enabled again once the
            // overlap ends.
            IsViewEnable = !e.IsOverlappingWinform;
        }

        private void NewProjectCompletedHandler(NewProjectCompletedEventArgs e)
        {
            // The view is resolved from the container and reset to its default width for the new
            // project.
            var networkView = (FrameworkElement)unityContainer.Resolve(typeof(ISE_WPF_ModuleElectricalNetworkView));
            if (networkView != null)
            {
                ((SE_WPF_ModuleElectricalNetworkView)networkView).SetDefaultWidth();
            }

            // The mode list is rebuilt for the new project's dictionary before the current mode is
            // looked up. Otherwise the lookup would search the previous project's elements.
            initializeExploitationModeElements();
            if (Session.CurrentShematic != null)
            {
                // Guid.Empty is passed as the second argument, which here stands in for the
                // previous mode.
                SelectedExpModeChangedEventHandler(new SelectedExploitationModeChangedEventArgs(Session.CurrentShematic.CurrentExploitationMode, Guid.Empty));
            }
        }

        /// <summary>
        /// ass the change of exploitation mode in the other modules
        /// </summary>
        /// <param name="e">argument of exploitation mode event containing the new exploitation mode identifier</param>
        private void SelectedExpModeChangedEventHandler(SelectedExploitationModeChangedEventArgs e)
        {
            // If the identifier is not in the list, both current selections become null.
            ExploitationModeElement selectedExpMode = findExploitationModeElement(e.NewModeExploitationIdentifier);
            CurrentExploitationMode = selectedExpMode;
            // The backing field is set directly rather than through
            // SolutionCurrentExploitationMode. The setter calls SelectExploitationMode, which
            // would publish a selecting event back out in response to an incoming change. A
            // property change is raised by hand instead.
            solutionCurrentExploitationMode = selectedExpMode;
            OnPropertyChanged("SolutionCurrentExploitationMode");
        }

        /// <summary>
        /// Notify the exploitation mode selection changed
        /// </summary>
        /// <param name="exploitationModeElement"></param>
        public void SelectExploitationMode(object exploitationModeElement)
        {
            var expMode = exploitationModeElement as ExploitationModeElement;
            if (expMode != null)
            {
                // Only the mode's Id travels in the event. Non-element arguments are ignored.
                EventAggregator.GetEvent<CompositeSelectingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs() { ExploitationMode = expMode.Id });
            }
        }

        /// <summary>
        /// Notify the exploitation mode add selected in the form of the modes exploitation
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void AddExploitationMode(object obj)
        {
            var expModeElement = obj as ExploitationModeElement;
            if (expModeElement != null)
            {
                EventAggregator.GetEvent<CompositeAddingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs() { ExploitationMode = expModeElement.Id });
            }
        }
        
        /// <summary>
        /// Notify the exploitation mode remove selected in the form of the modes exploitation
        /// </summary>
        /// <param name="obj">Any data to pass.</param>
        public void RemoveExploitationMode(object obj)
        {
            var expModeElement = obj as ExploitationModeElement;
            if (expModeElement != null)
            {
                EventAggregator.GetEvent<CompositeRemovingExploitationModeEvent>().Publish(new CompositeExploitationModeEventArgs() { ExploitationMode = expModeElement.Id });
                // After the removal is published, the current mode is re-read from the session's
                // schematic. That mode may have changed, so the selection here follows the kernel
                // rather than the removed element.
                CurrentExploitationMode = findExploitationModeElement(Session.CurrentShematic.CurrentExploitationMode);
            }
        }

        public void MoveUp(object obj)
        {
            // Casts directly, so the argument must be an ExploitationModeElement. An element at
            // index 0 is left in place.
            var expModeElement = (ExploitationModeElement)obj;
            int currentIndex = ExploitationModes.IndexOf(expModeElement);
            if (currentIndex > 0)
            {
                ExploitationModes.Move(currentIndex, currentIndex - 1);
                // After the move, every mode's order is rewritten to its list index, so the kernel
                // order stays 0..n-1. For example, moving the third of [A,B,C] up gives [A,C,B]
                // with orders A=0, C=1, B=2.
                foreach (var modElm in ExploitationModes)
                {
                    kernelExploitationModes.UpdateOrder(modElm.Id, ExploitationModes.IndexOf(modElm));
                }
                // Reordering marks the project modified, so the change is saved like any other
                // edit.
                Session.IsCurrentProjectModified = true;
            }
        }

        public void SetExportGridDataType(ExportToExcelGridResultEnum obj)
        {
            typeOfExport = obj;
        }
        
        public void MoveDown(object obj)
        {
            var expModeElement = (ExploitationModeElement)obj;
            int currentIndex = ExploitationModes.IndexOf(expModeElement);
            // The last element is left in place. The kernel orders are renumbered the same way as
            // in MoveUp.
            if (currentIndex < ExploitationModes.Count - 1)
            {
                ExploitationModes.Move(currentIndex, currentIndex + 1);
                foreach (var modElm in ExploitationModes)
                {
                    kernelExploitationModes.UpdateOrder(modElm.Id, ExploitationModes.IndexOf(modElm));
                }
                Session.IsCurrentProjectModified = true;
            }
        }

        /// <summary>
        /// handler for events ExploitationModeRemoved in ExploitationModeDictionary of the electrical network
        /// </summary>
        /// <param name="sender">the sender object of the event</param>
        /// <param name="e">the event</param>
        private void ExploitationModeDictionary_ExploitationModeRemoved(object sender, ExploitationModeEventArgs e)
        {

            ExploitationModeElement exploitationMode = findExploitationModeElement(e.ExploitationMode.Id);
            if (exploitationMode != null)
            {
                ExploitationModes.Remove(exploitationMode);
                // When one mode or none is left, no element may be removed any more, so at least
                // one mode always stays in the list.
                if (ExploitationModes.Count <= 1)
                {
                    foreach (ExploitationModeElement elt in ExploitationModes)
                    {
                        elt.CanBeRemove = false;
                    }
                    OnPropertyChanged("ExploitationModes");
                }
            }
            // Adding stays allowed up to and including 20 modes and is blocked only above that.
            // For example, with 21 modes CanAddExploitationMode is false.
            if (ExploitationModes.Count > CONST_MAXNB_EXPLOITATION_MODES)
                CanAddExploitationMode = false;
            else
                CanAddExploitationMode = true;

        }

        /// <summary>
        /// handler for events ExploitationModeAdded in ExploitationModeDictionary of the electrical network
        /// </summary>
        /// <param name="sender">the sender object of the event</param>
        /// <param name="e">the event</param>
        private void ExploitationModeDictionary_ExploitationModeAdded(object sender, ExploitationModeEventArgs e)
        {
            
            // A new element is created with its fifth argument false and is subscribed to the
            // kernel mode's changes, so its IsToCompensate flag stays in sync.
            ExploitationModeElement exploitationMode =
                new ExploitationModeElement(e.ExploitationMode.Id, e.ExploitationMode.Name, e.ExploitationMode.Comment, true, false, e.ExploitationMode.OrderPriority, e.ExploitationMode.IsToCompensate);
            e.ExploitationMode.PropertyChanged += ExploitationMode_PropertyChanged;
            ExploitationModes.Add(exploitationMode);

            // The modes are sorted by descending priority and each one is moved to index 0, which
            // leaves the list in ascending priority order. For example, priorities 3, 1, 2 are
            // moved in the order 3, 2, 1 and end as 1, 2, 3.
            IOrderedEnumerable<ExploitationMode> values = kernelExploitationModes.Values.OrderByDescending((em) => em.OrderPriority);

            foreach (ExploitationMode em in values.AsEnumerable())
            {
                if (em != null)
                {
                    IEnumerable<ExploitationModeElement> res = ExploitationModes.Where(eme1 => eme1.Id == em.Id);
                    // First() requires every kernel mode to have an element in the list. The
                    // element added just above covers the new mode.
                    ExploitationModes.Move(ExploitationModes.IndexOf(res.First()), 0);
                }
            }

            // With two or more modes, every mode becomes removable again, which undoes the lock
            // set on removal.
            if (ExploitationModes.Count > 1)
            {
                foreach (ExploitationModeElement elt in ExploitationModes)
                {
                    elt.CanBeRemove = true;
                }
            }
            OnPropertyChanged("ExploitationModes");

            if (ExploitationModes.Count > CONST_MAXNB_EXPLOITATION_MODES)
            {
                CanAddExploitationMode = false;
            }
            else
            {
                CanAddExploitationMode = true;
            }
        }

        private void ExploitationMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsToCompensate is copied from the kernel mode to the element with the same Id.
            // Other property changes are ignored.
            if (e.PropertyName == "IsToCompensate")
            {
                foreach (ExploitationModeElement expModeElt in ExploitationModes)
                {
                    if (((ExploitationMode)sender).Id == expModeElt.Id)
                    {
                        expModeElt.IsToCompensate = ((ExploitationMode)sender).IsToCompensate;
                    }
                }
            }
        }

        private void initializeExploitationModeElements()
        {
            // The handlers are detached from the previous project's dictionary first. Otherwise
            // its add and remove events would keep changing this list after a new project is
            // loaded.
            if (kernelExploitationModes != null)
            {
                kernelExploitationModes.ExploitationModeAdded -= ExploitationModeDictionary_ExploitationModeAdded;
                kernelExploitationModes.ExploitationModeRemoved -= ExploitationModeDictionary_ExploitationModeRemoved;
            }
            
            if (Session.CurrentKernelProject != null)
            {
                kernelExploitationModes = Session.CurrentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary;
                kernelExploitationModes.ExploitationModeAdded += ExploitationModeDictionary_ExploitationModeAdded;
                kernelExploitationModes.ExploitationModeRemoved += ExploitationModeDictionary_ExploitationModeRemoved;

                // The list is replaced rather than cleared, so bindings receive a new collection
                // through the ExploitationModes property change.
                ExploitationModes = new ObservableCollection<ExploitationModeElement>();
                bool sel = false;

                // Elements are built in ascending priority, and the first one (the lowest
                // OrderPriority) is the one marked Selected.
                IOrderedEnumerable<ExploitationMode> values = kernelExploitationModes.Values.OrderBy((em) => em.OrderPriority);

                foreach (ExploitationMode em in values.AsEnumerable())
                {
                    // The fifth argument is true for every mode except the dictionary's main mode.
                    var exploitationMode = new ExploitationModeElement(em.Id, em.Name, em.Comment, true, em.Id != kernelExploitationModes.MainExploitationMode.Id, em.OrderPriority, em.IsToCompensate);
                    em.PropertyChanged += ExploitationMode_PropertyChanged;
                    // Modes can be removed only when the dictionary holds more than one.
                    if (kernelExploitationModes.Count > 1)
                        exploitationMode.CanBeRemove = true;

                    if (!sel)
                    {
                        exploitationMode.Selected = true;
                        sel = true;
                    }

                    ExploitationModes.Add(exploitationMode);

                }
                OnPropertyChanged("ExploitationModes");

            }
            // This runs even when there is no kernel project, in which case the existing
            // ExploitationModes list is counted.
            if (ExploitationModes.Count > CONST_MAXNB_EXPLOITATION_MODES)
            {
                CanAddExploitationMode = false;
            }
            else
            {
                CanAddExploitationMode = true;
            }
        }

        private ExploitationModeElement findExploitationModeElement(Guid id)
        {
            // Returns null when no element has the Id.
            return ExploitationModes.FirstOrDefault((eme) => eme.Id == id);
        }
        #endregion


        /// <summary>
        /// Tells other modules that the dock splitter drag started (true) or ended (false). This
        /// presenter only relays the flag.
        /// </summary>
        internal void DockSplitterDrag(bool isStarted)
        {
            EventAggregator.GetEvent<DockSplitterDragEvent>().Publish(new DockSplitterDragEventArgs(isStarted));
        }
    }
}
