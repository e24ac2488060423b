using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Wpf.Events;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// View model of the single-line schematic editor. It exposes the circuit palette, the three
    /// annotation mode flags, the zoom, hand, arrow and border tool commands, and mirrors project,
    /// task, validity and layout events into bindable state.
    /// </summary>
    public class SE_WPF_ModuleSchematicPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleSchematicPresenter
    {
        /// <summary>
        /// IList of PaletteElement
        /// </summary>
        public IList<PaletteElement> Palette { get; set; }

        /// <summary>
        /// List of string liste name for favoris.
        /// </summary>
        public List<string> ListeNomsFavoris { get; set; }

        private SingleLineDiagramData _SingleLineDiagramData = null;
        public SingleLineDiagramData SingleLineDiagramData
        {
            get
            {
                return _SingleLineDiagramData;
            }
            set
            {
                _SingleLineDiagramData = value;
                OnPropertyChanged("SingleLineDiagramData");
            }
        }

        private bool _SolutionValidity = false;
        public bool SolutionValidity
        {
            get
            {
                return _SolutionValidity;
            }
            set
            {
                _SolutionValidity = value;
                OnPropertyChanged("SolutionValidity");
            }
        }

        private bool _AnnotationDesign = false;
        public bool AnnotationDesign
        {
            get
            {
                return _AnnotationDesign;
            }
            set
            {
                _AnnotationDesign = value;
                OnPropertyChanged("AnnotationDesign");

                // Raises its own change first, then clears the other two flags. Setting them to
                // false never cascades back, because only a true value triggers the clearing.
                if (_AnnotationDesign == true)
                {
                    // These 2 states are mutually exclusive
                    AnnotationSolution = AnnotationComputed = default(bool);
                }
            }
        }
        private bool _AnnotationSolution = false;
        public bool AnnotationSolution
        {
            get
            {
                return _AnnotationSolution;
            }
            set
            {
                _AnnotationSolution = value;
                // The other two flags are cleared before this change is raised, so bindings see at
                // most one true flag when it arrives.
                if (_AnnotationSolution == true)
                {
                    // These 2 states are mutually exclusive
                    AnnotationDesign = AnnotationComputed = default(bool);
                }
                OnPropertyChanged("AnnotationSolution");
            }
        }

        private bool _AnnotationComputed = false;
        public bool AnnotationComputed
        {
            get
            {
                return _AnnotationComputed;
            }
            set
            {
                _AnnotationComputed = value;
                if (_AnnotationComputed == true)
                {
                    // These 2 states are mutually exclusive
                    AnnotationDesign = AnnotationSolution = default(bool);
                }
                OnPropertyChanged("AnnotationComputed");
            }
        }

        /// <summary>
        /// Name of the highlighted component in the schematic
        /// </summary>
        private string _ElementName;
        public string ElementName
        {
            get
            {
                return _ElementName;
            }
            set
            {
                _ElementName = value;
                OnPropertyChanged("ElementName");
            }
        }

        /// <summary>
        /// Type of the highlighted component in the schematic
        /// </summary>
        private string _ElementType;
        public string ElementType
        {
            get
            {
                return _ElementType;
            }
            set
            {
                _ElementType = value;
                OnPropertyChanged("ElementType");
            }
        }

        /// <summary>
        /// Current selected component.
        /// </summary>
        private PaletteElement _SelectedElement;
        public PaletteElement SelectedElement
        {
            get
            {
                return _SelectedElement;
            }
            set
            {
                _SelectedElement = value;
            }
        }

        /// <summary>
        /// Indicates if we are in a zoom in action 
        /// </summary>
        private bool isZoomPlus = true;

        public bool IsZoomPlus
        {
            get
            {
                return isZoomPlus;
            }
            set
            {
                isZoomPlus = value;
                OnPropertyChanged("IsZoomPlus");
                OnPropertyChanged("IsZoomMinus");
            }
        }

        /// <summary>
        /// Derived from isZoomPlus and has no field of its own. This is why the IsZoomPlus setter
        /// also raises IsZoomMinus.
        /// </summary>
        public bool IsZoomMinus
        {
            get
            {
                return !isZoomPlus;
            }
        }

        /// <summary>
        /// Display the DockSplitter in modal mode whereas dragging.
        /// </summary>
        private bool dockSplitterIsDragging = false;

        public bool DockSplitterIsDragging
        {
            get
            {
                return dockSplitterIsDragging;
            }
            set
            {
                dockSplitterIsDragging = value;
                OnPropertyChanged("DockSplitterIsDragging");
            }
        }


        /// <summary>
        /// Select the schematic element in the palette, it happens when :
        /// - the user clicks with the left mouse button on the palette
        /// - the user clicks with a right  mouse button on the schematic .
        /// </summary>
        public void cmdSelectPaletteElementExecuted( RoutedEventArgs re)
        {
            if (re != null)
            {
                // OriginalSource must be a ToggleButton whose DataContext is a PaletteElement. Any
                // other source makes this cast throw, because the null check below only covers
                // null.
                ToggleButton cb = (ToggleButton)re.OriginalSource;
                if (cb != null)
                {
                    SelectedElement = (PaletteElement)cb.DataContext;
                    // Condition Verification, we only allow the user to activate palette elements implemented in kernel 

                    if (SelectedElement.IsImplementedInKernel == true)
                    {
                        // The circuit is requested from the controller before the palette is
                        // dimmed and the name and type are shown, so the displayed state follows
                        // the request.
                        Session.GuiController.AddNewCircuit(SelectedElement.BlockType);
                        // change the opacity of the palette button
                        PaletteOpacity = 0.25;
                        // Refresh The Element Name and Type
                        ElementName = SelectedElement.ElementName;
                        ElementType = SelectedElement.ElementType.ToString();
                    }
                    else
                    {
                        // Unchecks the toggle so a palette entry that is not implemented in the
                        // kernel does not stay pressed.
                        SelectedElement.IsSelected = false;
                    }

                }
            }
        }

        /// <summary>
        /// Opacity of the palette object according to the action
        /// </summary>
        private double paletteOpacity = 1; // is displayed in all cases 
        public double PaletteOpacity
        {
            get { return paletteOpacity; }
            set
            {
                paletteOpacity = value;
                OnPropertyChanged("PaletteOpacity");
            }
        }

        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChanged
        /// </summary>
        public DelegateCommand<object> SelectingAnnotationTypeCommandDelegate { get; private set; }
        public void DoSelectingAnnotationTypeCommandDelegate(object obj)
        {
            // obj is parsed by its ToString name. A name that is not a
            // BusinessAnnotationDisplayMode member makes Enum.Parse throw, and a null obj throws
            // before parsing.
            BusinessAnnotationDisplayMode param = (BusinessAnnotationDisplayMode)Enum.Parse(typeof(BusinessAnnotationDisplayMode), obj.ToString());
            JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.ChangeSchematicAnnotationType(param);
        }

        /// <summary>
        /// EventOccursWhereDisplayBorderClicked
        /// </summary>
        public DelegateCommand<object> ShowBordersCommandDelegate { get; private set; }
        public void DoShowBordersCommandDelegate(object obj)
        {
            // The flag takes whatever the controller returns after toggling, so the button shows
            // the controller's actual border state.
            ShowBorderShown = JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.ShowDiagramBorders();
        }

        #region Display Border

        /// <summary>
        /// Display boders
        /// </summary>
        private bool _ShowBorderShown = false;
        public bool ShowBorderShown
        {
            get
            {
                return _ShowBorderShown;
            }
            set
            {
                _ShowBorderShown = value;
                OnPropertyChanged("ShowBorderShown");
            }
        }

        #endregion

        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChangedArrow
        /// </summary>
        public DelegateCommand<object> SelectingArrowCommandDelegate { get; private set; }

        public DelegateCommand<object> ReorganizeSchematicCommandDelegate { get; private set; }

        public void DoSelectingArrowCommandDelegate(object obj)
        {
            JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.SwitchToSchematicDefaultTool();
        }

        public void DoReorganizeSchematicCommandDelegate(object obj)
        {
            JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.ArrangeAll();
        }

        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChanged
        /// </summary>
        public DelegateCommand<object> SelectingHandCommandDelegate { get; private set; }
        public void DoSelectingHandCommandDelegate(object obj)
        {
            JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.SwitchToSchematicHandTool();
        }


        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChanged
        /// </summary>
        public DelegateCommand<object> SelectingZoomFactorPlusCommandDelegate { get; private set; }
        public void DoSelectingZoomFactorPlusCommandDelegate(object obj)
        {
            ToggleButton toggleButton = obj as ToggleButton;
            if (toggleButton != null)
            {
                toggleButton.IsChecked = true;
            }
            // Must be set before the shared zoom handler runs, because that handler reads
            // isZoomPlus to pick the sign.
            IsZoomPlus = true;
            DoSelectingZoomFactorCommandDelegate(null);
        }

        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChanged
        /// </summary>
        public DelegateCommand<object> SelectingZoomFactorMinusCommandDelegate { get; private set; }
        public void DoSelectingZoomFactorMinusCommandDelegate(object obj)
        {
            ToggleButton toggleButton = obj as ToggleButton;
            if (toggleButton != null)
            {
                toggleButton.IsChecked = true;
            }
            // Same order as the zoom-in path: the sign is set first, then the shared zoom handler
            // is called.
            IsZoomPlus = false;
            DoSelectingZoomFactorCommandDelegate(null);
        }

        public DelegateCommand<object> SelectingZoomFactorCommandDelegate { get; private set; }
        public void DoSelectingZoomFactorCommandDelegate(object obj)
        {
            // The factor is 0.25f * 100 = 25 when zooming in and -25 when zooming out.
            if (isZoomPlus == true)
            {
                // the default factor is of 25%
                JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.SwitchToSchematicZoomTool((float)(0.25f * 100));
            }
            else
            {
                JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.SwitchToSchematicZoomTool((float)-(0.25f * 100));
            }
        }

        /// <summary>
        /// EventOccursWhereCurrentSchematicEditingToolChanged
        /// Raised on SelectingDefaultZoomFactor
        /// </summary>
        public DelegateCommand<object> SelectingDefaultZoomFactorCommandDelegate { get; private set; }
        /// <summary>
        /// DelegateCommand called on SelectingDefaultZoomFactor
        /// </summary>
        /// <param name="obj"></param>
        public void DoSelectingDefaultZoomFactorCommandDelegate(object obj)
        {
            JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.RestoreDefaultSchematicZoomFactor();
        }

        /// <summary>
        /// The SE_WPF_ModuleSchematicPresenter constructor
        /// </summary>
        public SE_WPF_ModuleSchematicPresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {

            // Palette is initialized already
            Palette = GUIController.SchematicToKernelCiruitTypeMappingKey;

            // Initialisation of the favoris List by reading on the XML file
            ListeNomsFavoris = LoadXMLForFavoris();


            // Registers to NewProject Event
            NewProjectCompletedEvent ev = EventAggregator.GetEvent<NewProjectCompletedEvent>();
            ev.Subscribe(NewProjectCompletedHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);

            EventAggregator.GetEvent<WinformOverlapEvent>().Subscribe(WinformOverlapEventHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            EventAggregator.GetEvent<DisableInterfaceEvent>().Subscribe(DisableInterfaceHandler, ThreadOption.PublisherThread);

            EventAggregator.GetEvent<DockSplitterDragEvent>().Subscribe(DockSplitterDragEventHandler, ThreadOption.PublisherThread);

            // These subscriptions hold the presenter through weak references, so they do not keep
            // it alive.
            EventAggregator.GetEvent<AddComponentEvent>().Subscribe(AddComponentEventHandler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);
            EventAggregator.GetEvent<RemoveComponentEvent>().Subscribe(EscapeComponentEventHandler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);

            EventAggregator.GetEvent<ComponentCreatedEvent>().Subscribe(CreateComponentEventHandler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);
            
            EventAggregator.GetEvent<SolutionValidityChangedEvent>().Subscribe(SolutionValidityChangedHandler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);

            //Business and Annotation Events
            EventAggregator.GetEvent<AnnotationTypeChangedEvent>().Subscribe(AnnotationTypeChangedEventHandler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);

            EventAggregator.GetEvent<SelectedTaskChangedEvent2>().Subscribe(SelectedTaskChangedEvent2Handler, ThreadOption.UIThread, keepSubscriberReferenceAlive: false);


        	// Starts in Design annotation mode, which also clears the Solution and Computed flags.
        	this.AnnotationDesign = true;
        	this.SelectingAnnotationTypeCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingAnnotationTypeCommandDelegate));
        	this.ShowBordersCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoShowBordersCommandDelegate));
        	this.SelectingArrowCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingArrowCommandDelegate));
        	this.ReorganizeSchematicCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoReorganizeSchematicCommandDelegate));
        	this.SelectingHandCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingHandCommandDelegate));
        	this.SelectingZoomFactorPlusCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingZoomFactorPlusCommandDelegate));
        	this.SelectingZoomFactorMinusCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingZoomFactorMinusCommandDelegate));
        	this.SelectingZoomFactorCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingZoomFactorCommandDelegate));
        	this.SelectingDefaultZoomFactorCommandDelegate = new DelegateCommand<object>(new Action<object>(this.DoSelectingDefaultZoomFactorCommandDelegate));
        	// The initial state is zoom in with an opaque palette, matching the field defaults.
        	// Setting it through the properties raises the change notifications.
        	this.IsZoomPlus = true;
        	this.PaletteOpacity = 1d;

        }

        #region EventAggregator Methods

        /// <summary>
        /// Handler for NewProjectCompleted event. 
        /// </summary>
        private void NewProjectCompletedHandler(NewProjectCompletedEventArgs e)
        {
            SingleLineDiagramData = Session.CurrentShematic;
            // The annotation choice shows the mode of the diagram handed (a new one's Design, an opened one's as saved;
            // its Computed is the choice's ComputedCurrent), not the previous project's.
            if (SingleLineDiagramData != null)
                AnnotationTypeChangedEventHandler(new AnnotationTypeChangedEventArgs(SingleLineDiagramData.DisplayMode == BusinessAnnotationDisplayMode.Computed ? BusinessAnnotationDisplayMode.ComputedCurrent : SingleLineDiagramData.DisplayMode));
            // AutomaticGeneration is static and shared. It is reset to false right after the
            // network is registered, so a later NewProjectCompleted does not register and
            // rearrange the network a second time. The registration call receives the flag while
            // it is still true, so the reset must stay after it.
            if (JaldeMex.CustomerSoftware.SRP.Diagram.SingleLineDiagramData.AutomaticGeneration == true)
            {
                // We register the network of the current project to the schematic.
                SingleLineDiagramData.RegisterElectricalNetwork(
                    Session.CurrentKernelProject.CurrentElectricalNetwork, JaldeMex.CustomerSoftware.SRP.Diagram.SingleLineDiagramData.AutomaticGeneration);
                JaldeMex.CustomerSoftware.SRP.Diagram.SingleLineDiagramData.AutomaticGeneration = false;

                // The layout is arranged only after the network is registered; arranging first
                // would have no components to place.
                Session.GuiController.ArrangeAll();
            }
        }



        /// <summary>
        /// Enables or disables the view when a Windows Forms window overlaps it.
        /// </summary>
        /// <param name="e">The <see cref="WinformOverlapEventArgs"/> for this Method</param>

        private void WinformOverlapEventHandler(WinformOverlapEventArgs e)
        {
            // The view is disabled while a Windows Forms window overlaps it and enabled again once
            // the overlap ends.
            IsViewEnable = !e.IsOverlappingWinform;
        }

        /// <summary>
        /// Disable the interface of this view.
        /// </summary>
        /// <param name="arg"></param>
        public virtual void DisableInterfaceHandler(DisableInterfaceEventArgs arg)
        {
            IsViewEnable = !arg.IsViewDisable;
            // The handler runs on the publisher's thread. It waits until Render priority has been
            // processed so the disabled state is drawn before the publisher goes on with its work.
            WPFHelpers.WaitForPriority(DispatcherPriority.Render);
        }

        private void DockSplitterDragEventHandler(DockSplitterDragEventArgs dragEventArgs)
        {
            DockSplitterIsDragging = dragEventArgs.IsDragging;
        }

        private void AddComponentEventHandler(AddComponentEventArgs e)
        {
            ClearPaletteSelection();
        }

        private void EscapeComponentEventHandler(RemoveComponentEventArgs e)
        {
            ClearPaletteSelection();
        }

        private void CreateComponentEventHandler(ComponentCreatedEventArgs e)
        {
            // Selection of the component in the Palette
            if ((Session.KernelController.CurrentProject.CurrentElectricalNetwork as NetGroup).FunctionalBlocks.ContainsKey(e.CreatedComponent))
            {

                FunctionalBlock FBK = Session.KernelController.CurrentProject.CurrentElectricalNetwork.GetFunctionalBlock(e.CreatedComponent);
                FunctionalBlockTypeEnumeration FKtypes = FBK.BlockType;

                // Exactly the entries whose BlockType matches the created block end up selected.
                // If several entries share that type, all of them are selected.
                foreach (PaletteElement PE in Palette)
                {
                    if (FKtypes.Equals(PE.BlockType))
                    {
                        PE.IsSelected = true;
                    }
                    else
                    {
                        PE.IsSelected = false;
                    }
                }
            }
        }

        private void SolutionValidityChangedHandler(SolutionValidityChangedEventArgs e)
        {
            SolutionValidity = e.Validity;
        }

        private void AnnotationTypeChangedEventHandler(AnnotationTypeChangedEventArgs e)
        {
            // Every mode the switch does not list falls back to Design. Each case sets all three
            // flags explicitly, so the result does not depend on the order of the setters.
            switch (e.businessAnnotationDisplayMode)
            {
                case BusinessAnnotationDisplayMode.Solution:
                    AnnotationDesign = false;
                    AnnotationSolution = true;
                    AnnotationComputed = false;
                    break;
                case BusinessAnnotationDisplayMode.Design:
                    AnnotationDesign = true;
                    AnnotationSolution = false;
                    AnnotationComputed = false;
                    break;
                case BusinessAnnotationDisplayMode.ComputedCurrent:
                    AnnotationDesign = false;
                    AnnotationSolution = false;
                    AnnotationComputed = true;
                    break;
                default:
                    AnnotationDesign = true;
                    AnnotationSolution = false;
                    AnnotationComputed = false;
                    break;
            }
        }


        private void SelectedTaskChangedEvent2Handler(SelectedTaskChangedEventArgs e)
        {
            IUserTask userTask = e.UserTask as IUserTask;
            // Nothing happens until a project has set the diagram data, or when the task is not an
            // IUserTask.
            if (userTask != null && _SingleLineDiagramData != null)
            {
                // Only the protection curve task switches to curve editing. Every other task
                // returns the diagram to network editing.
                if (userTask.Id == "TaskId_ProtectionCurve")
                {
                    _SingleLineDiagramData.SingleLineDiagramDataEditMode = SingleLineDiagramDataEditModeEnumeration.CurveEditor;
                }
                else
                {
                    _SingleLineDiagramData.SingleLineDiagramDataEditMode = SingleLineDiagramDataEditModeEnumeration.NetworkEditor;
                }

                // Conversion messages are shown once, on the first task change after loading a
                // file. They are then cleared so later task changes do not show them again.
                if (Session.KernelController.MessageOnConvertedFileLoad != null && Session.KernelController.MessageOnConvertedFileLoad.Count > 0)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.WriteNow, Session.KernelController.MessageOnConvertedFileLoad);
                    Session.KernelController.MessageOnConvertedFileLoad.Clear();
                }
            }
        }

        #endregion EventAggregator Methods

        /// <summary>
        /// Restores full palette opacity and unselects every entry. This undoes what adding a
        /// circuit from the palette did.
        /// </summary>
        private void ClearPaletteSelection()
        {
            PaletteOpacity = 1;
            foreach (PaletteElement PE in Palette)
            {
                PE.IsSelected = false;
            }
        }

        #region Static XmlReader Methods

        /// <summary>
        /// Checking XML File for FavorisList
        /// </summary>
        /// <returns>List string</returns>
        static private List<string> LoadXMLForFavoris()
        {
            System.IO.FileInfo info = ParameterFilesManager.GetLocalizedHMIFile("SchematicFavorisList.param");
            // Create an XML document object 
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities referenced by the parameter file are
            // not fetched.
            xmlDoc.XmlResolver = null;
            // The file must exist and contain well-formed XML, otherwise Load throws and the
            // presenter is never constructed.
            xmlDoc.Load(info.FullName);
            List<string> list_CircuitTypeFav = new List<string>();
            System.Xml.XmlNodeList nodeList_CircuitTypeFav = xmlDoc.GetElementsByTagName("PaletteElement");


            for (int i = 0; i < nodeList_CircuitTypeFav.Count; i++)
            {
                System.Xml.XmlAttributeCollection elem_CircuitTypeFav = nodeList_CircuitTypeFav[i].Attributes;
                // Only the first attribute of each PaletteElement node is read, whatever its name.
                // A node without attributes makes this line throw. A file with no PaletteElement
                // nodes yields an empty list.
                list_CircuitTypeFav.Add(elem_CircuitTypeFav[0].Value);
            }
            return list_CircuitTypeFav;

        }

        #endregion


    }
}
