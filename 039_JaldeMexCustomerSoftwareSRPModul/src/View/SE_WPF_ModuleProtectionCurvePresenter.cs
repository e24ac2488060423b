using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Resources;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using Resources = JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Resources;
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    public class SE_WPF_ModuleProtectionCurvePresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleProtectionCurvePresenter
    {
        /// <summary>
        /// The transformer whose utility, damage and inrush curves were last loaded from a file, and
        /// those curves by transformer, for the LV and the MV side.
        /// </summary>
        public static Guid CurrentTransformerGuid { get; set; }

        public static readonly Dictionary<Guid, Collection<Point>> UtilityCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();
        public static readonly Dictionary<Guid, Collection<Point>> DamageCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();
        public static readonly Dictionary<Guid, Collection<Point>> InrushCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();
        public static readonly Dictionary<Guid, Collection<Point>> MvUtilityCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();
        public static readonly Dictionary<Guid, Collection<Point>> MvDamageCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();
        public static readonly Dictionary<Guid, Collection<Point>> MvInrushCurvePointsDictionary = new Dictionary<Guid, Collection<Point>>();

        private List<CurveViewTypeExt> curveViewTypes;

        ProtectionCurve downStreamProtectionCurve;
        ProtectionCurve upStreamProtectionCurve;

        RcdCurve downStreamRcdCurve;
        RcdCurve upStreamRcdCurve;

        private ObservableCollection<ProtectionCurve> protectionCurveCollection;
        public ObservableCollection<ProtectionCurve> ProtectionCurveCollection
        {
            get
            {
                if (protectionCurveCollection == null)
                {
                    protectionCurveCollection = new ObservableCollection<ProtectionCurve>();
                }
                return protectionCurveCollection;
            }
        }
        private string title;
        private string selectivityStatus;
        
        private Dictionary<string, bool> stateOfCurveDecoratorVisibility;

        private ObservableCollection<DecoratorCurve> decoratorCurveCollection;
        public ObservableCollection<DecoratorCurve> DecoratorCurveCollection
        {
            get
            {
                if (decoratorCurveCollection == null)
                {
                    decoratorCurveCollection = new ObservableCollection<DecoratorCurve>();
                }
                return decoratorCurveCollection;
            }
        }

        private ObservableCollection<ConductorThermalCurve> conductorThermalCurveCollection;
        public ObservableCollection<ConductorThermalCurve> ConductorThermalCurveCollection
        {
            get
            {
                if (conductorThermalCurveCollection == null)
                {
                    conductorThermalCurveCollection = new ObservableCollection<ConductorThermalCurve>();
                }
                return conductorThermalCurveCollection;
            }
        }

        private ObservableCollection<ConductorThermalCurve> secondConductorThermalCurveCollection;
        public ObservableCollection<ConductorThermalCurve> SecondConductorThermalCurveCollection
        {
            get
            {
                if (secondConductorThermalCurveCollection == null)
                {
                    secondConductorThermalCurveCollection = new ObservableCollection<ConductorThermalCurve>();
                }
                return secondConductorThermalCurveCollection;
            }
        }

        private ObservableCollection<RcdCurve> rcdCurveCollection;
        public ObservableCollection<RcdCurve> RcdCurveCollection
        {
            get
            {
                if (rcdCurveCollection == null)
                {
                    rcdCurveCollection = new ObservableCollection<RcdCurve>();
                }
                return rcdCurveCollection;
            }
        }

        private string curveBookmark;
        public string CurveBookmark
        {
            get { return curveBookmark; }
            set
            {
                if (curveBookmark != value)
                {
                    curveBookmark = value;
                    base.OnPropertyChanged("CurveBookmark");
                }
            }
        }
        private const string MVCurveTypeName = "MVProtection";
        private readonly ViewContext emptyViewContext;
        private readonly ViewContext protectionViewContext;
        private readonly ViewContext cableViewContext;
        private readonly ViewContext rcdViewContext;
        private CurveViewType currentViewType;
        public CurveViewType CurrentViewType
        {
            get
            {
                return currentViewType;
            }
            set
            {
                if (currentViewType != value)
                {
                    currentViewType = value;
                    updateViewType();
                    base.OnPropertyChanged("CurrentViewType");
                }
            }
        }
        
        private bool cableSettingVisibility;
        public bool CableSettingVisibility
        {
            get
            {
                return this.cableSettingVisibility;
            }
            set
            {
                if (this.cableSettingVisibility != value)
                {
                    this.cableSettingVisibility = value;
                    this.OnPropertyChanged("CableSettingVisibility");
                }
            }
        }

        private bool secondCableSettignVisibility;
        public bool SecondCableSettingVisibility
        {
            get
            {
                return this.secondCableSettignVisibility;
            }
            set
            {
                if (this.secondCableSettignVisibility != value)
                {
                    this.secondCableSettignVisibility = value;
                    this.OnPropertyChanged("SecondCableSettingVisibility");
                }
            }
        }
        private string cableSettingTitle;
        public string CableSettingTitle
        {
            get
            {
                return this.cableSettingTitle;
            }
            set
            {
                if (this.cableSettingTitle != value)
                {
                    this.cableSettingTitle = value;
                    this.OnPropertyChanged("CableSettingTitle");
                }
            }
        }

        private string secondCableSettingTitle;
        public string SecondCableSettingTitle
        {
            get
            {
                return this.secondCableSettingTitle;
            }
            set
            {
                if (this.secondCableSettingTitle != value)
                {
                    this.secondCableSettingTitle = value;
                    this.OnPropertyChanged("SecondCableSettingTitle");
                }
            }
        }
        private bool diagramVisibility;
        public bool DiagramVisibility
        {
            get
            {
                return this.diagramVisibility;
            }
            set
            {
                if (this.diagramVisibility != value)
                {
                    this.diagramVisibility = value;
                    // The help text is shown exactly when the diagram is hidden.
                    this.HelpTextVisibility = diagramVisibility ? Visibility.Hidden : Visibility.Visible;
                    this.OnPropertyChanged("DiagramVisibility");
                }
            }

        }
        private Visibility helpTextVisibility;
        public Visibility HelpTextVisibility
        {
            get
            {
                return helpTextVisibility;
            }
            set
            {
                if (helpTextVisibility != value)
                {
                    helpTextVisibility = value;
                    OnPropertyChanged("HelpTextVisibility");
                }
            }
        }


        public ToProtectionCurveDelegate ToProtectionCurve
        {
            get;
            set;
        }
        public Dictionary<string, bool> StateOfCurveDecoratorVisibility
        {
            get
            {
                return this.stateOfCurveDecoratorVisibility;
            }
        }

        public IList<CurveViewTypeExt> CurvesTypes
        {
            get
            {
                return this.curveViewTypes;
            }
        }

        private double minX;
        public double MinX
        {
            set
            {
                if (minX != value)
                {
                    minX = value;
                    OnPropertyChanged("MinX");
                }
            }
            get
            {
                return minX;
            }
        }

        private double maxX;
        public double MaxX
        {
            set
            {
                if (maxX != value)
                {
                    maxX = value;
                    OnPropertyChanged("MaxX");
                }
            }
            get
            {
                return maxX;
            }
        }

        private double zoom;
        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                if (zoom != value)
                {
                    zoom = value;
                    OnPropertyChanged("Zoom");
                }
            }
        }
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string SelectivityStatus
        {
            get
            {
                return selectivityStatus;
            }
            set
            {
                if (selectivityStatus != value)
                {
                    selectivityStatus = value;
                    OnPropertyChanged("SelectivityStatus");
                }
            }
        }

        SelectivityIconStatusType selectivityIconStatus;
        public SelectivityIconStatusType SelectivityIconStatus
        {
            get { return selectivityIconStatus; }
            set
            {
                if (selectivityIconStatus != value)
                {
                    selectivityIconStatus = value;
                    OnPropertyChanged("SelectivityIconStatus");
                }
            }

        }       
        
        private double minY;
        public double MinY
        {
            set
            {
                if (minY != value)
                {
                    minY = value;
                    OnPropertyChanged("MinY");
                }
            }
            get
            {
                return minY;
            }
        }

        private double maxY;
        public double MaxY
        {
            set
            {
                if (maxY != value)
                {
                    maxY = value;
                    OnPropertyChanged("MaxY");
                }
            }
            get
            {
                return maxY;
            }
        }

        private string axisOrdinateLabel;
        public string AxisOrdinateLabel
        {
            get
            {
                return axisOrdinateLabel;
            }
            set
            {
                if (axisOrdinateLabel != value)
                {
                    axisOrdinateLabel = value;
                    OnPropertyChanged("AxisOrdinateLabel");
                }
            }
        }

        private string axisAbscisceLabel;
        public string AxisAbscisceLabel
        {
            get
            {
                return axisAbscisceLabel;
            }
            set
            {
                if (axisAbscisceLabel != value)
                {
                    axisAbscisceLabel = value;
                    OnPropertyChanged("AxisAbscisceLabel");
                }
            }
        }
        public List<CurveViewTypeExt> CurveViewTypes
        {
            get
            {
                return this.curveViewTypes;
            }
        }


        public DelegateCommand<object> SelectingCurveTypeCommandDelegate { get; private set; }
        public void DoSelectingCurveTypeCommandDelegate(object obj)
        {
            this.DisplayCurve((CurveViewTypeExt)obj);
        }

        private void DisplayCurve(CurveViewTypeExt curve)
        {
           CurrentViewType=curve.CurveViewType;
        }
        private string MVCurveType = string.Empty;
        /// <summary>
        /// All contexts share one decorator visibility dictionary, so a marker hidden in one view
        /// stays hidden in the others. Setting CurrentViewType here also sets the initial bookmark
        /// and selection flags.
        /// </summary>
        public SE_WPF_ModuleProtectionCurvePresenter(IEventAggregator eventaggregator):base(eventaggregator)
        {
            this.stateOfCurveDecoratorVisibility = new Dictionary<string, bool>();
            this.emptyViewContext = new ViewContext(this.stateOfCurveDecoratorVisibility);
            this.protectionViewContext = new ViewContext(this.stateOfCurveDecoratorVisibility);
            this.cableViewContext = new ViewContext(this.stateOfCurveDecoratorVisibility);
            this.rcdViewContext = new ViewContext(this.stateOfCurveDecoratorVisibility);
            this.initializeCurveViewTypes();
            this.emptyViewContext.DiagramVisibility = false;
            this.CurrentViewType = CurveViewType.Protection;
            // Only the sub-view change event is subscribed here. The remaining events are attached
            // while the curve sub-view is shown and detached when it is left.
            EventAggregator.GetEvent<SubViewChangedEvent>().Subscribe(this.SubViewChangedEventHandler, ThreadOption.UIThread);
            this.Zoom=100;

        }

        private void SubscribeToEvent()
        {
            EventAggregator.GetEvent<ShematicSelectionChangedEvent>()
                .Subscribe(this.ShematicSelectionChangedHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>().Subscribe(SelectedExpModeChangedEventHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<ForceSubViewRefreshEvent>().Subscribe(ForceSubViewRefreshEventHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<ZoomProtectionCurveEvent>().Subscribe(ZoomProtectionCurveEventHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<GetProtectionCurveImageEvent>().Subscribe(ToProtectionCurveImageEventHandler);
        }

        private void UnsubscribeToEvent()
        {
            EventAggregator.GetEvent<ShematicSelectionChangedEvent>()
                .Unsubscribe(this.ShematicSelectionChangedHandler);
            EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>().Unsubscribe(SelectedExpModeChangedEventHandler);
            EventAggregator.GetEvent<ForceSubViewRefreshEvent>().Unsubscribe(ForceSubViewRefreshEventHandler);
            EventAggregator.GetEvent<ZoomProtectionCurveEvent>().Unsubscribe(ZoomProtectionCurveEventHandler);
            EventAggregator.GetEvent<GetProtectionCurveImageEvent>().Unsubscribe(ToProtectionCurveImageEventHandler);
        }

        /// <summary>
        /// Initialize curve view types collection
        /// </summary>
        private void initializeCurveViewTypes()
        {
            this.SelectingCurveTypeCommandDelegate = new DelegateCommand<object>(DoSelectingCurveTypeCommandDelegate);
            this.curveViewTypes = new List<CurveViewTypeExt>();

            CurveViewTypeExt protectionCurveType = new CurveViewTypeExt
            {
                CurveViewType = CurveViewType.Protection,
                CurveViewTypeName = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_MenuItem_Protection,
                DisplayCurveCommand = SelectingCurveTypeCommandDelegate
            };
            this.CurveViewTypes.Add(protectionCurveType);

            CurveViewTypeExt cableCurveType = new CurveViewTypeExt
            {
                CurveViewType = CurveViewType.Cable,

                CurveViewTypeName = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_MenuItem_Cable,
                DisplayCurveCommand = SelectingCurveTypeCommandDelegate

            };
            this.CurveViewTypes.Add(cableCurveType);

            CurveViewTypeExt rcdCurveType = new CurveViewTypeExt
            {
                CurveViewType = CurveViewType.DDR,

                CurveViewTypeName = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_MenuItem_DDR,
                DisplayCurveCommand = SelectingCurveTypeCommandDelegate

            };
            this.CurveViewTypes.Add(rcdCurveType);

            CurveBookmark = "5-Discrimination";
        }


        /// <summary>
        /// Switches the shown context and help bookmark, then marks exactly one menu entry as
        /// selected.
        /// </summary>
        private void updateViewType()
        {
            switch (currentViewType)
            {
                case CurveViewType.Protection:
                    loadViewContext(protectionViewContext);
                    if (MVCurveType == MVCurveTypeName)
                    {
                        this.CurveBookmark = "DiscriminationMVLV";
                    }
                    else
                    {
                        this.CurveBookmark = "5-Discrimination";
                    }
                    break;
                case CurveViewType.Cable:
                    loadViewContext(cableViewContext);
                    this.CurveBookmark =  "23-i2t";
                    break;
                case CurveViewType.DDR:
                    loadViewContext(rcdViewContext);
                    this.CurveBookmark =  "24-RCD-Discrimination";
                    break;
            }
            foreach (var curveType in CurveViewTypes)
            {
                curveType.IsCurveSelected = currentViewType == curveType.CurveViewType;
            }
        }

        /// <summary>
        /// Rebuilds all three contexts for the single selected component in the current operating
        /// mode. An empty context is shown first, so a selection of zero or several items, or no
        /// project, leaves a blank diagram. Only the first two protection couples are used.
        /// </summary>
        private void ShematicSelectionChangedAction()
        {
            loadViewContext(emptyViewContext);

            if (Session.GuiController.ClonedSelectedComponents.Count == 1 && Session.CurrentKernelProject != null && Session.CurrentKernelProject.NetworkSelectivityController != null)
            {
                ProtectionCouple protectionCouple = null;
                if (Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]) != null &&
                    Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]).Count > 0)
                {
                    protectionCouple = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0])[0];
                }
                if (protectionCouple != null)
                {
                    loadProtectionCouple(protectionCouple);
                    if (Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]) != null &&
                    Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]).Count > 1)
                    {
                        ProtectionCouple secondProtectionCouple = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0])[1];
                        if (secondProtectionCouple != null)
                        {
                            loadProtectionCoupleSecondWiring(secondProtectionCouple);
                        }
                    }
                }
                else
                {
                    // With no protection couple, the protection and cable contexts are cleared.
                    // The RCD context is handled separately below.
                    protectionViewContext.ResetContext(stateOfCurveDecoratorVisibility);
                    cableViewContext.ResetContext(stateOfCurveDecoratorVisibility);
                    if (currentLoadedProtectionCouple != null)
                    {
                        currentLoadedProtectionCouple.ProtectionCoupleChanged -= new EventHandler<EventArgs>(protectionCouple_ProtectionCoupleChanged);
                        currentLoadedProtectionCouple = null;
                    }
                }
                RcdCouple rcdCouple = Session.CurrentKernelProject.NetworkSelectivityController.GetRcdCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]);
                if (rcdCouple != null)
                {
                    loadRcdCouple(rcdCouple);
                }
                else
                {
                    rcdViewContext.ResetContext(stateOfCurveDecoratorVisibility);
                }
            }                
        }

        /// <summary>
        /// Replaces every bound collection and property with the context's values. The collections
        /// are cleared first so that curves from a previous context do not remain.
        /// </summary>
        private void loadViewContext(ViewContext viewContext)
        {
            ProtectionCurveCollection.Clear();
            DecoratorCurveCollection.Clear();
            ConductorThermalCurveCollection.Clear();
            SecondConductorThermalCurveCollection.Clear();
            RcdCurveCollection.Clear();
            DiagramVisibility = viewContext.DiagramVisibility;
            Title = viewContext.Title;
            SelectivityStatus = viewContext.SelectivityStatus;
            AxisAbscisceLabel = viewContext.AxisAbscisceLabel;
            AxisOrdinateLabel = viewContext.AxisOrdinateLabel;
            CableSettingVisibility = viewContext.CableSettingVisibility;
            CableSettingTitle = viewContext.CableSettingTitle;
            SecondCableSettingTitle = viewContext.SecondCableSettingTitle;
            SecondCableSettingVisibility = viewContext.SecondCableSettingVisibility;
            MinX = viewContext.MinX;
            MaxX = viewContext.MaxX;
            MinY = viewContext.MinY;
            MaxY = viewContext.MaxY;
            SelectivityIconStatus = viewContext.SelectivityIconStatus;
            foreach (ProtectionCurve protectionCurve in viewContext.ProtectionCurves)
            {
                ProtectionCurveCollection.Add(protectionCurve);
            }
            foreach (ConductorThermalCurve conductorThermalCurve in viewContext.ConductorThermalCurves)
            {
                ConductorThermalCurveCollection.Add(conductorThermalCurve);
            }
            foreach (ConductorThermalCurve conductorThermalCurve in viewContext.SecondConductorThermalCurves)
            {
                SecondConductorThermalCurveCollection.Add(conductorThermalCurve);
            }
            foreach (DecoratorCurve decoratorCurve in viewContext.DecoratorCurves)
            {
                DecoratorCurveCollection.Add(decoratorCurve);
            }
            foreach (RcdCurve rcdCurve in viewContext.RcdCurves)
            {
                RcdCurveCollection.Add(rcdCurve);
            }
        }

        /// <summary>
        /// Subscribe and Unsubscribe come in pairs, following the sub-view switching. Two
        /// curve-view events in a row without a switch between them would subscribe twice.
        /// </summary>
        private void SubViewChangedEventHandler(SubViewChangedEventArgs e)
        {
            if (e.SubViewType == SubViewType.Curve)
            {
                SubscribeToEvent();
                ShematicSelectionChangedAction();
            }
            else
            {
                UnsubscribeToEvent();
                loadViewContext(emptyViewContext);
            }
        }

        private void ShematicSelectionChangedHandler(ShematicSelectionChangedEventArgs args)
        {
            ShematicSelectionChangedAction();
        }

        private void ForceSubViewRefreshEventHandler(ForceSubViewRefreshEventArgs e)
        {
            // Any other sub-view id blanks the diagram instead of leaving stale curves.
            if (e.SubViewId == "CurveView" || e.SubViewId == "All")
            {
                ShematicSelectionChangedAction();
            }
            else
            {
                loadViewContext(emptyViewContext);
            }
        }

        /// <summary>
        /// ToProtectionCurve is set by the view. If it has not been set, the image stream on the
        /// request stays untouched.
        /// </summary>
        private void ToProtectionCurveImageEventHandler(GetProtectionCurveImageEventArgs e)
        {
            if (ToProtectionCurve != null)
            {
                e.ImageStream = ToProtectionCurve();
            }
        }
        private void ZoomProtectionCurveEventHandler(ZoomProtectionCurveEventArgs e)
        {
            if (e.ZoomReset)
            {
                Zoom = e.ZoomFactor;
            }
            else
            {

                // ZoomFactor is a percentage step applied on top of the current zoom, and the
                // result is never below 100. Example: 200 with -60 gives 80, which is raised to
                // 100. A reset uses the factor directly as the new zoom, without the floor.
                double zoom = Zoom * (1 + e.ZoomFactor / 100);
                if (zoom < 100)
                    zoom = 100;
                Zoom = zoom;
            }
        }
        private void SelectedExpModeChangedEventHandler(SelectedExploitationModeChangedEventArgs e)
        {
            ShematicSelectionChangedAction();
        }

        ProtectionCouple currentLoadedProtectionCouple;
        /// <summary>
        /// When the loaded couple changes, it is rebuilt, and the second couple is fetched again
        /// from the current selection. This handler assumes that a project and its selectivity
        /// controller are present.
        /// </summary>
        private void protectionCouple_ProtectionCoupleChanged(object sender, EventArgs e)
        {
            ProtectionCouple protectionCouple = sender as ProtectionCouple;
            if (protectionCouple != null)
            {
                loadProtectionCouple(protectionCouple);
            }
            if (Session.GuiController.ClonedSelectedComponents.Count >= 1 && Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]) != null &&
                    Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]).Count > 1)
            {
                ProtectionCouple secondProtectionCouple = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0])[1];
                if (secondProtectionCouple != null)
                {
                    loadProtectionCoupleSecondWiring(secondProtectionCouple);
                }
            }
            if (Session.GuiController.ClonedSelectedComponents.Count >= 1)
            {
                RcdCouple rcdCouple = Session.CurrentKernelProject.NetworkSelectivityController.GetRcdCouple(Session.CurrentShematic.CurrentExploitationMode, Session.GuiController.ClonedSelectedComponents[0]);
                if (rcdCouple != null)
                {
                    loadRcdCouple(rcdCouple);
                }
            }
        }

        RcdCouple currentLoadedRcdCouple;
        private void currentLoadedRcdCouple_RcdCoupleChanged(object sender, EventArgs e)
        {
            RcdCouple rcdCouple = sender as RcdCouple;
            if (rcdCouple != null)
            {
                loadRcdCouple(rcdCouple);
            }
        }
        /// <summary>
        /// Rebuilds the protection and cable contexts from one couple. The RCD context is reset
        /// too, so loadRcdCouple must run after this method, as ShematicSelectionChangedAction
        /// does.
        /// </summary>
        private void loadProtectionCouple(ProtectionCouple protectionCouple)
        {
            protectionViewContext.ResetContext(stateOfCurveDecoratorVisibility);
            cableViewContext.ResetContext(stateOfCurveDecoratorVisibility);
            rcdViewContext.ResetContext(stateOfCurveDecoratorVisibility);

            // Only one couple stays subscribed. The old handler is detached before the new couple
            // is attached.
            if (currentLoadedProtectionCouple != null)
            {
                currentLoadedProtectionCouple.ProtectionCoupleChanged -= new EventHandler<EventArgs>(protectionCouple_ProtectionCoupleChanged);
            }

            currentLoadedProtectionCouple = protectionCouple;
            currentLoadedProtectionCouple.ProtectionCoupleChanged += new EventHandler<EventArgs>(protectionCouple_ProtectionCoupleChanged);

            protectionViewContext.AxisAbscisceLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_XLabel;
            protectionViewContext.AxisOrdinateLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_YLabel;

            string downStreamProtectionLabel = "";
            string downStreamProtectionExportLabel = "";

            SwitchgearSolution downStreamSwitchgearSolution = protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as SwitchgearSolution;
            if (downStreamSwitchgearSolution != null)
            {
                downStreamProtectionLabel = buildProtectionCurveLabel(downStreamSwitchgearSolution);
                downStreamProtectionExportLabel = buildProtectionExportCurveLabel(downStreamSwitchgearSolution);
            }

            // For an MV fuse, this label replaces the switchgear label. The title still uses the
            // export label, which stays empty for MV devices.
            if (protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution is MVProtectionSolution)
            {
                MVProtectionSolution protectionSolution = protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as MVProtectionSolution;
                if (protectionSolution.FuseType != null)
                {
                    downStreamProtectionLabel = "- " + protectionSolution.Range + " " + protectionSolution.Rating + "A";
                }
            }

            protectionViewContext.Title = protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue 
                                          +" : "
                                          + downStreamProtectionExportLabel;

            cableViewContext.Title = protectionViewContext.Title;
            
            if (protectionCouple.ProtectedCalculationCable != null && protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent!=null)
            {
                cableViewContext.Title += "\r";
                cableViewContext.Title += protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent.Name.DisplayedValue;

            }

            // The couple's limits are log10 exponents. Math.Pow turns them into axis values, so an
            // exponent of 4 becomes 10000.
            protectionViewContext.MinX = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMinX);
            protectionViewContext.MaxX = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMaxX);
            protectionViewContext.MinY = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMinY);
            // Math.Pow returns infinity when the exponent is too large. In that case MinY is set
            // from MaxY - 1 instead, which puts MinY one decade below MaxY.
            if(double.IsInfinity(protectionViewContext.MinY))
                protectionViewContext.MinY = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMaxY - 1);

            protectionViewContext.MaxY = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMaxY);

            // The cable view uses the same X and Y range as the protection view, MinY with the
            // same infinity guard.
            cableViewContext.MinX = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMinX);
            cableViewContext.MaxX = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMaxX);
            cableViewContext.MinY = protectionViewContext.MinY;
            cableViewContext.MaxY = Math.Pow(10, protectionCouple.CoupleSquaredLogGeometryLimits.NoInfinityMaxY);


            // Points to the right of MaxX are removed from the couple's own point lists before the
            // curve is built. The same point is also removed from the low list if it appears
            // there. Removing items while still enumerating would throw, so the points are
            // gathered into a list first.
            List<System.Windows.Point> greaterPointDelList = new List<Point>();
            foreach (var point in protectionCouple.DownstreamHightPoints)
            {
                if (point.X > protectionViewContext.MaxX)
                    greaterPointDelList.Add(point);
            }
            foreach (var point in greaterPointDelList)
            {
                if (protectionCouple.DownstreamHightPoints.Contains(point))
                    protectionCouple.DownstreamHightPoints.Remove(point);
                if (protectionCouple.DownstreamLowPoints.Contains(point))
                    protectionCouple.DownstreamLowPoints.Remove(point);
            }
            // The same downStreamProtectionCurve instance is placed in both the protection context
            // and the cable context.
            downStreamProtectionCurve = new ProtectionCurve(protectionCouple.DownstreamHightPoints, protectionCouple.DownstreamLowPoints, SRPColors.SkyBlue, SRPColors.SkyBlue, protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue + " " + downStreamProtectionLabel, protectionCouple.DownStreamProtectionFunctionSettings, protectionCouple.DownStreamMVRelayProtectionFunctionSettings, new SolidColorBrush(Colors.Black), new SolidColorBrush(Colors.Black));
            // A thicker stroke marks MV relay curves, both downstream and upstream.
            if (protectionCouple.DownStreamMVRelayProtectionFunctionSettings != null)
                downStreamProtectionCurve.StrokePath.StrokeThickness = 2;
            protectionViewContext.ProtectionCurves.Add(downStreamProtectionCurve);
            
            cableViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_CableViewTitle;
            if (protectionCouple.ProtectedCalculationCable != null && protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent!=null)
            {
                cableViewContext.CableSettingVisibility = true;
                cableViewContext.CableSettingTitle = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_ProtectedCable + " : " + protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent.Name.DisplayedValue;

            }
            cableViewContext.AxisAbscisceLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_XLabel;
            cableViewContext.AxisOrdinateLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_YLabel;
            cableViewContext.ProtectionCurves.Add(downStreamProtectionCurve);

            // setting selectivity status & up stream curve
            if (protectionCouple.UpStreamProtection != null)
            {
                string upStreamProtectionLabel = "";
                string upStreamProtectionExportLabel = "";

                // create up stream curve
                SwitchgearSolution upStreamSwitchgearSolution = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as SwitchgearSolution;
                if (upStreamSwitchgearSolution != null)
                {
                    upStreamProtectionLabel = buildProtectionCurveLabel(upStreamSwitchgearSolution);
                    upStreamProtectionExportLabel = buildProtectionExportCurveLabel(upStreamSwitchgearSolution);
                }

                if (protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution is MVProtectionSolution)
                {
                    MVProtectionSolution protectionSolution = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as MVProtectionSolution;
                    if (protectionSolution.FuseType != null)
                    {
                        upStreamProtectionLabel = "- " + protectionSolution.Range + " " + protectionSolution.Rating + "A";
                    }
                }
                
                // The upstream curve is trimmed against the same protection MaxX as the downstream
                // curve.
                List<System.Windows.Point> upStreamPointDelList = new List<Point>();
                foreach (var point in protectionCouple.UpstreamHightPoints)
                {
                    if (point.X > protectionViewContext.MaxX)
                        upStreamPointDelList.Add(point);
                }
                foreach (var point in upStreamPointDelList)
                {
                    if (protectionCouple.UpstreamHightPoints.Contains(point))
                        protectionCouple.UpstreamHightPoints.Remove(point);
                    if (protectionCouple.UpstreamLowPoints.Contains(point))
                        protectionCouple.UpstreamLowPoints.Remove(point);
                }
                // For an MV relay, one extra low point is added at the X of the first high point,
                // raised to MaxY. This closes the back of the curve with a vertical edge. The
                // point is added to the shared couple only if it is not already there.
                if (protectionCouple.UpStreamMVRelayProtectionFunctionSettings != null && protectionCouple.UpstreamHightPoints.Count > 0)
                {
                    Point mvProtectionBackCurveVerticalEndPoint = new Point(protectionCouple.UpstreamHightPoints[0].X, protectionViewContext.MaxY);
                    if (!protectionCouple.UpstreamLowPoints.Contains(mvProtectionBackCurveVerticalEndPoint))
                        protectionCouple.UpstreamLowPoints.Add(mvProtectionBackCurveVerticalEndPoint);
                }
                protectionViewContext.Title += "\r";
                protectionViewContext.Title += protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue + " : " + upStreamProtectionExportLabel;
                upStreamProtectionCurve = new ProtectionCurve(protectionCouple.UpstreamHightPoints, protectionCouple.UpstreamLowPoints, SRPColors.FuchiaRed, SRPColors.FuchiaRed, protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue + " " + upStreamProtectionLabel, protectionCouple.UpStreamProtectionFunctionSettings, protectionCouple.UpStreamMVRelayProtectionFunctionSettings, new SolidColorBrush(Colors.White), new SolidColorBrush(Colors.Black));
                protectionViewContext.ProtectionCurves.Add(upStreamProtectionCurve);
                if (protectionCouple.UpStreamProtection != null)
                {
                    MVProtectionSolution protectionSolution = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as MVProtectionSolution;
                    if (protectionSolution != null)
                        upStreamProtectionCurve.StrokePath.StrokeThickness = 2;
                }
                switch (protectionCouple.Selectivity)
                {
                    case SelectivityStates.None:
                    case SelectivityStates.Null:
                    case SelectivityStates.Limited:
                        // double.MinValue marks "no limit". Any larger value is shown, rounded
                        // down, as limited discrimination.
                        if (protectionCouple.SelectivityLimit > double.MinValue)
                        {
                            protectionViewContext.SelectivityStatus = string.Format(System.Globalization.CultureInfo.CurrentUICulture, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_LimitedDiscrimination, Math.Floor(protectionCouple.SelectivityLimit));
                        }
                        else
                        {
                            protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_NoDiscrimination;
                        }
                        protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;
                        break;
                    case SelectivityStates.NotApplicable:
                    case SelectivityStates.NonApplicable:
                            protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;
                            protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_DiscrimanationNonApplicable;
                        
                        break;
                    case SelectivityStates.Nd:
                    case SelectivityStates.NonApplicableForLvLvTransformer:
                        protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_DiscrimanationNonApplicableForLvLvTransformer;
                        protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;

                        break;
                    case SelectivityStates.Ma:
                    case SelectivityStates.NonApplicableForMutualisation:
                        protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_DiscrimanationNonApplicableForMutualisation;
                        protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.NonApplicable;

                        break;
                    case SelectivityStates.Me:
                    case SelectivityStates.NonApplicableForCoupling:
                        protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_DiscrimanationNonApplicableForCoupling;
                        protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.NonApplicable;

                        break;
                    default:
                        protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_FullDiscrimination;
                        protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.Total;
                        break;
                }
            }
            else
            {
                protectionViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_DiscrimanationNonApplicableForNoneUpstreamLvProtection;
                protectionViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;
            }
            // The displayed selectivity text is written back onto the couple for reporting.
            protectionCouple.SelectivityStatus = protectionViewContext.SelectivityStatus;

            // setting boundary lines

            if (protectionCouple.SizingCurrent > 0)
            {
                protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.SizingCurrent, Colors.Black, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_ISizing), stateOfCurveDecoratorVisibility);
                cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.SizingCurrent, Colors.Black, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_ISizing), stateOfCurveDecoratorVisibility);
                protectionCouple.ProtectionIb = protectionCouple.SizingCurrent;
            }
            // The polarity decides which short-circuit currents are drawn and copied into the
            // ProtectionIk* fields. A polarity not listed here leaves those fields unchanged. The
            // polarities the kernel's components carry are read beside this screen's names for them.
            switch (protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
            {
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.C2P:
                    // Ik3max is drawn only if it falls inside the X range, so the marker cannot
                    // widen the axis beyond the trimmed curves.
                    if (protectionCouple.Ik3MaxShortCircuit > 0 && protectionCouple.Ik3MaxShortCircuit <= protectionViewContext.MaxX)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik3MaxShortCircuit, Colors.Red, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik3Max), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik2MinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik2MinShortCircuit > 0)
                    {
                        cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1LVMinShortCircuit, Colors.Orange, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1LVmin), stateOfCurveDecoratorVisibility);
                    }
                    protectionCouple.ProtectionIkLVmin = protectionCouple.Ik1LVMinShortCircuit;
                    protectionCouple.ProtectionIkLVminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1LVMin");
                    protectionCouple.ProtectionIkMaxName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik3Max");
                    protectionCouple.ProtectionIkMax = protectionCouple.Ik3MaxShortCircuit;
                    protectionCouple.ProtectionIkminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik2Min");
                    protectionCouple.ProtectionIkmin = protectionCouple.Ik2MinShortCircuit;
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.P1M:
                    if (protectionCouple.Ik3MaxShortCircuit > 0 && protectionCouple.Ik3MaxShortCircuit <= protectionViewContext.MaxX)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik3MaxShortCircuit, Colors.Red, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik3Max), stateOfCurveDecoratorVisibility);
                    }
                    // In P1M, a missing Ik1LVmin switches the minimum to Ik1min. That marker goes
                    // only to the cable view, and ProtectionIkmin uses it as well.
                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        if (protectionCouple.Ik2MinShortCircuit > 0)
                        {
                            protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2min), stateOfCurveDecoratorVisibility);
                        }
                    }
                    else if (protectionCouple.Ik1MinShortCircuit > 0)
                    {
                        cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1min), stateOfCurveDecoratorVisibility);
                    }

                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1LVMinShortCircuit, Colors.Orange, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1LVmin), stateOfCurveDecoratorVisibility);
                    }
                    protectionCouple.ProtectionIkLVmin = protectionCouple.Ik1LVMinShortCircuit;
                    protectionCouple.ProtectionIkLVminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1LVMin");
                    protectionCouple.ProtectionIkMaxName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik3Max");
                    protectionCouple.ProtectionIkMax = protectionCouple.Ik3MaxShortCircuit;
                    //Check Ik1lv = 0
                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        protectionCouple.ProtectionIkminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik2Min");
                        protectionCouple.ProtectionIkmin = protectionCouple.Ik2MinShortCircuit;
                    }
                    else
                    {
                        protectionCouple.ProtectionIkminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1Min");
                        protectionCouple.ProtectionIkmin = protectionCouple.Ik1MinShortCircuit;
                    }
                    break;
                case PolarityEnumeration.C3P:
                    if (protectionCouple.Ik2MaxShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MaxShortCircuit, Colors.Red, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2Max), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik2MinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik2MinShortCircuit > 0)
                    {
                        cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik2MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik2min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1LVMinShortCircuit, Colors.Orange, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1LVmin), stateOfCurveDecoratorVisibility);
                    }
                    protectionCouple.ProtectionIkLVmin = protectionCouple.Ik1LVMinShortCircuit;
                    protectionCouple.ProtectionIkLVminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1LVMin");
                    protectionCouple.ProtectionIkMaxName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik2Max");
                    protectionCouple.ProtectionIkMax = protectionCouple.Ik2MaxShortCircuit;
                    protectionCouple.ProtectionIkminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik2Min");
                    protectionCouple.ProtectionIkmin = protectionCouple.Ik2MinShortCircuit; 
                    break;
                case PolarityEnumeration.OnePhaseNeutral:
                case PolarityEnumeration.C1P:
                    if (protectionCouple.Ik1MaxShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1MaxShortCircuit, Colors.Red, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1Max), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik1MinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik1MinShortCircuit > 0)
                    {
                        cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1MinShortCircuit, Colors.Blue, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1min), stateOfCurveDecoratorVisibility);
                    }
                    if (protectionCouple.Ik1LVMinShortCircuit > 0)
                    {
                        protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.Ik1LVMinShortCircuit, Colors.Orange, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_Ik1LVmin), stateOfCurveDecoratorVisibility);
                    }
                    protectionCouple.ProtectionIkLVmin = protectionCouple.Ik1LVMinShortCircuit;
                    protectionCouple.ProtectionIkLVminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1LVMin");
                    protectionCouple.ProtectionIkMaxName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik1Max");
                    protectionCouple.ProtectionIkMax = protectionCouple.Ik1MaxShortCircuit;
                    protectionCouple.ProtectionIkminName = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1Min");
                    protectionCouple.ProtectionIkmin = protectionCouple.Ik1MinShortCircuit;
                    break;
            }
            if (protectionCouple.IfShortCircuit > 0)
            {
                protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.IfShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If), stateOfCurveDecoratorVisibility);
                protectionCouple.ProtectionIfName = protectionCouple.ReadLocalizedShortLabel("ProtectionIfName.If");
                protectionCouple.ProtectionIf = protectionCouple.IfShortCircuit;
            }
            // When both If and If2min are positive, If2min is written last, so it wins in
            // ProtectionIf and ProtectionIfName.
            if (protectionCouple.If2minShortCircuit > 0)
            {
                protectionViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.If2minShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If2min), stateOfCurveDecoratorVisibility);
                protectionCouple.ProtectionIfName = protectionCouple.ReadLocalizedShortLabel("ProtectionIfName.If2min");
                protectionCouple.ProtectionIf = protectionCouple.If2minShortCircuit;
            }

            if (protectionCouple.ProtectedPhaseCableCurve != null)
            {
                cableViewContext.ConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPhaseCableCurve, Colors.Red, "ProtectedPhaseCableCurve", protectionCouple.CableThermalSettings.PhaseSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PhLabel));
            }
            if (protectionCouple.ProtectedNeutralCableCurve != null)
            {
                cableViewContext.ConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedNeutralCableCurve, Colors.Blue, "ProtectedNeutralCableCurve", protectionCouple.CableThermalSettings.NeutralseSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_NeutralLabel));
            }
            if (protectionCouple.ProtectedPeCableCurve != null)
            {
                cableViewContext.ConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPeCableCurve, Colors.Yellow, "ProtectedPeCableCurve", protectionCouple.CableThermalSettings.PeSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PeLabel));
            }
            if (protectionCouple.ProtectedPenCableCurve != null)
            {
                cableViewContext.ConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPenCableCurve, Colors.Yellow, "ProtectedPenCableCurve", protectionCouple.CableThermalSettings.PenSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PenLabel));
            }

            if (protectionCouple.IfShortCircuit > 0)
            {
                cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.IfShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If), stateOfCurveDecoratorVisibility);
            }
            if (protectionCouple.If2minShortCircuit > 0)
            {
                cableViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(protectionCouple.If2minShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If2min), stateOfCurveDecoratorVisibility);
            }
            //Fill curve title for Report
            protectionCouple.ProtectionCurveTitle = protectionViewContext.Title;
            protectionCouple.CableCurveTitle = cableViewContext.Title;
            // MVCurveType decides which bookmark updateViewType picks for the protection view. It
            // must therefore be set before the call that follows.
            if (protectionCouple.DownStreamProtection != null && protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent is NetMVProtection)
                this.MVCurveType = MVCurveTypeName;
            else
                this.MVCurveType = string.Empty;
            // updateViewType reloads whichever context is current, so the newly filled data
            // appears without the user changing tabs.
            updateViewType();
        }

        /// <summary>
        /// Adds the second protected cable's heating curves to the cable view only. Titles, axes
        /// and markers still come from the first couple. This method also resets MVCurveType based
        /// on this second couple.
        /// </summary>
        private void loadProtectionCoupleSecondWiring(ProtectionCouple protectionCouple)
        {
            if (protectionCouple.ProtectedCalculationCable != null && protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent != null)
            {
                cableViewContext.SecondCableSettingVisibility = true;
                cableViewContext.SecondCableSettingTitle = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_ProtectedCable + " : " + protectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent.Name.DisplayedValue;
            }
            // Second-cable heating curves are skipped when the downstream device is an MV
            // protection.
            if (!(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution is MVProtectionSolution))
            {
                if (protectionCouple.ProtectedPhaseCableCurve != null)
                {
                    cableViewContext.SecondConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPhaseCableCurve, Colors.Pink, "ProtectedPhaseCableCurve", protectionCouple.CableThermalSettings.PhaseSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PhLabel));
                }
                if (protectionCouple.ProtectedNeutralCableCurve != null)
                {
                    cableViewContext.SecondConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedNeutralCableCurve, Colors.Cyan, "ProtectedNeutralCableCurve", protectionCouple.CableThermalSettings.NeutralseSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_NeutralLabel));
                }
                if (protectionCouple.ProtectedPeCableCurve != null)
                {
                    cableViewContext.SecondConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPeCableCurve, Colors.LimeGreen, "ProtectedPeCableCurve", protectionCouple.CableThermalSettings.PeSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PeLabel));
                }
                if (protectionCouple.ProtectedPenCableCurve != null)
                {
                    cableViewContext.SecondConductorThermalCurves.Add(new ConductorThermalCurve(protectionCouple.ProtectedPenCableCurve, Colors.LimeGreen, "ProtectedPenCableCurve", protectionCouple.CableThermalSettings.PenSetting, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Cable_PenLabel));
                }
            }
            if (protectionCouple.DownStreamProtection != null && protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent is NetMVProtection)
                this.MVCurveType = MVCurveTypeName;
            else
                this.MVCurveType = string.Empty;
            updateViewType();
        }

        /// <summary>
        /// Tooltip label split over two lines. The export variant below keeps it on one line with
        /// dashes, for titles.
        /// </summary>
        private static string buildProtectionCurveLabel(SwitchgearSolution downStreamCBS)
        {
            var builder = downStreamCBS.IBreakDesignation.Value + "\r\n"
                            + downStreamCBS.IProtectDesignation.Value + " - "
                            + downStreamCBS.IProtectRating.DisplayedValue + " A";
            return builder;
        }

        private static string buildProtectionExportCurveLabel(SwitchgearSolution downStreamCBS)
        {
            var builder = downStreamCBS.IBreakDesignation.Value + " - "
                            + downStreamCBS.IProtectDesignation.Value + " - "
                            + downStreamCBS.IProtectRating.DisplayedValue + " A";
            return builder;
        }
        private void loadRcdCouple(RcdCouple rcdCouple)
        {
            rcdViewContext.ResetContext(stateOfCurveDecoratorVisibility);
            // A couple with no downstream RCD leaves the RCD view in its reset state. The previous
            // couple's change subscription stays attached in that case.
            if (rcdCouple.DownStreamRcd == null)
            {
                return;
            }
            // Only one RcdCouple is subscribed at a time. The old handler is detached first so
            // that a change to a couple that is no longer selected does not reload the view.
            if (this.currentLoadedRcdCouple != null)
            {
                this.currentLoadedRcdCouple.RcdCoupleChanged -= currentLoadedRcdCouple_RcdCoupleChanged;
            }

            this.currentLoadedRcdCouple = rcdCouple;
            this.currentLoadedRcdCouple.RcdCoupleChanged += currentLoadedRcdCouple_RcdCoupleChanged;


            rcdViewContext.AxisAbscisceLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_XLabel;
            rcdViewContext.AxisOrdinateLabel = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_YLabel;
            rcdViewContext.Title = rcdCouple.DownStreamRcd.Designation;

            // These two values are base-10 exponents, not currents. They are turned into axis
            // limits with Math.Pow at the end of this method.
            var minXAxis = 3d;
            double maxXAxis = -1;
            // The If and If2min markers and axis widening come from the protection couple that was
            // loaded last. If no protection couple is loaded, neither the markers nor the extra
            // range on the right are added.
            if (currentLoadedProtectionCouple != null)
            {
                if (currentLoadedProtectionCouple.IfShortCircuit > 0)
                {
                    rcdViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(currentLoadedProtectionCouple.IfShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If), stateOfCurveDecoratorVisibility);
                    // minXAxis starts at exponent 3 and can only grow, so the RCD axis always
                    // reaches at least 1000. Example: If = 4500 gives Floor(Log10(4500) + 1) =
                    // Floor(4.65) = 4, so MaxX becomes 10^4 so that the If marker fits.
                    minXAxis = Math.Max(minXAxis, Math.Floor(Math.Log10(currentLoadedProtectionCouple.IfShortCircuit) + 1));
                }
                if (currentLoadedProtectionCouple.If2minShortCircuit > 0)
                {
                    rcdViewContext.AddDecoratorCurve(new VerticalDecoratorCurve(currentLoadedProtectionCouple.If2minShortCircuit, Colors.Green, Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Protection_If2min), stateOfCurveDecoratorVisibility);
                    minXAxis = Math.Max(minXAxis, Math.Floor(Math.Log10(currentLoadedProtectionCouple.If2minShortCircuit) + 1));
                }
            }

            // maxXAxis starts at -1 and only ever goes lower through Math.Min, so the RCD
            // axis's left edge is at most 10^-1. Example: a downstream left-top X of 0.03
            // gives Floor(Log10(0.03)) = -2, so MinX becomes 10^-2 = 0.01.
            maxXAxis = Math.Min(maxXAxis, Math.Floor(Math.Log10(currentLoadedRcdCouple.DownStreamRcdCurveLeftTop.X)));

            // The top of each RCD curve is forced to Y = 10000, which is above the fixed MaxY of
            // 10^3. The vertical leg therefore always runs off the top of the plot. The new point
            // is written back into the shared couple.
            Point downRcdPt = currentLoadedRcdCouple.DownStreamRcdCurveLeftTop;

            Point convertedDownRcdPt = new Point(downRcdPt.X, 10000);

            // This assignment changes the RcdCouple object itself, so other readers of
            // DownStreamRcdCurveLeftTop will see Y = 10000 from now on.
            currentLoadedRcdCouple.DownStreamRcdCurveLeftTop = new Point(convertedDownRcdPt.X, convertedDownRcdPt.Y);

            downStreamRcdCurve = new RcdCurve(currentLoadedRcdCouple.DownStreamRcdCurveLeftTop, currentLoadedRcdCouple.DownStreamRcdCurveLeftBottom, currentLoadedRcdCouple.DownStreamRcdCurveRightBottom,SRPColors.SkyBlue, rcdCouple.DownStreamRcd.Designation + " (" + rcdCouple.DownStreamElectricalComponent.Name.DisplayedValue + ")", currentLoadedRcdCouple.DownStreamRcdFunctionSettings,false);
            rcdViewContext.RcdCurves.Add(downStreamRcdCurve);

            if (currentLoadedRcdCouple.UpStreamRcd != null)
            {
                maxXAxis = Math.Min(maxXAxis, Math.Floor(Math.Log10(currentLoadedRcdCouple.UpStreamRcdCurveLeftTop.X)));

                rcdViewContext.Title += " - ";
                rcdViewContext.Title += currentLoadedRcdCouple.UpStreamRcd.Designation;
                Point upRcdPt = currentLoadedRcdCouple.UpStreamRcdCurveLeftTop;
                Point convertedUpRcdPt = new Point(upRcdPt.X, 10000);
                currentLoadedRcdCouple.UpStreamRcdCurveLeftTop = new Point(convertedUpRcdPt.X, convertedUpRcdPt.Y);
                upStreamRcdCurve = new RcdCurve(currentLoadedRcdCouple.UpStreamRcdCurveLeftTop, currentLoadedRcdCouple.UpStreamRcdCurveLeftBottom, currentLoadedRcdCouple.UpStreamRcdCurveRightBottom, SRPColors.FuchiaRed, currentLoadedRcdCouple.UpStreamRcd.Designation + " (" + rcdCouple.UpStreamElectricalComponent.Name.DisplayedValue + ")", currentLoadedRcdCouple.UpStreamRcdFunctionSettings, true);
                rcdViewContext.RcdCurves.Add(upStreamRcdCurve);

                // Any selectivity value not listed here leaves the status and icon as ResetContext
                // set them.
                switch (rcdCouple.Selectivity)
                {

                    case SelectivityStates.Total:
                        rcdViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_FullDiscrimination;
                        rcdViewContext.SelectivityIconStatus = SelectivityIconStatusType.Total;
                        break;

                    case SelectivityStates.Limited:
                        rcdViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_LimitedDiscrimination;
                        rcdViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;

                        break;
                    case SelectivityStates.Null:
                    case SelectivityStates.None:
                        rcdViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_NoDiscrimination;
                        rcdViewContext.SelectivityIconStatus = SelectivityIconStatusType.None;
                        break;
                    case SelectivityStates.NotApplicable:
                    case SelectivityStates.NonApplicable:
                        rcdViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_NonApplicableDiscrimination;
                        rcdViewContext.SelectivityIconStatus = SelectivityIconStatusType.NonApplicable;
                        break;
                }
            }
            else
            {
                rcdViewContext.SelectivityStatus = Resources.SE_WPF_ModuleProtectionCurveViewResource.CurveModule_Rcd_NonApplicableDiscrimination;
                rcdViewContext.SelectivityIconStatus = SelectivityIconStatusType.NonApplicable;
            }
            // The title and status are copied back onto the couple so that report output uses the
            // same text as the view.
            rcdCouple.RcdCurveTitle = rcdViewContext.Title;
            rcdCouple.RcdSelectivityStatus = rcdViewContext.SelectivityStatus;

            // The names are swapped on purpose: maxXAxis holds the lowest exponent and becomes
            // MinX, and minXAxis holds the highest exponent and becomes MaxX.
            rcdViewContext.MinX = Math.Pow(10, maxXAxis);
            rcdViewContext.MaxX = Math.Pow(10, minXAxis);
            // The RCD time axis is fixed to 0.01 to 1000, whatever the couple contains.
            rcdViewContext.MinY = Math.Pow(10, -2);
            rcdViewContext.MaxY = Math.Pow(10, 3);

            updateViewType();
        }                                              
    }
}
