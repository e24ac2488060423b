#define CODE_ANALYSIS
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.Export;
using ConnectionPointType = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.ConnectionPointType;
using Point = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Point;
using Size = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Size;


namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Controls
{
    /// <summary>
    /// This class represents a custom diagram based on BASE editor.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class reference all the necessary classes")]
    public class SRPDiagram : Syncfusion.Windows.Forms.Diagram.Controls.Diagram, ISelectionNotified, IControlledUpdating, IExportDiagram, IDiagramReset, IComponentImageGenerator, ISchematicToolOwner, IDiagramPrinting, IAnnotationInfoProvider, ILinkInfoProvider
    {
        public static event EventHandler<AskConnectionEventArgs> ConnectionAsking;
        public static event EventHandler<AskConnectionEventArgs> ReconnectionAsking;
        public static event EventHandler<AskConnectionEventArgs> Connecting;
        public static event EventHandler<AskConnectionEventArgs> Reconnecting;
        public static event EventHandler<AskConnectionEventArgs> Disconnecting;
        public static event EventHandler<MovingEventArgs> OnNodeMoving;
        public static event EventHandler<ResizingEventArgs> OnNodeResizing;
        public static event EventHandler<EventArgs> OnNodeDeleteting;
        public static event EventHandler<SelectingEventArgs> SelectingNode;

        private static Dictionary<ConnectionPointType, Syncfusion.Windows.Forms.Diagram.ConnectionPointType> schematicToSyncfusionConnectionPointTypeMapping = initializeSchematicToSyncfusionConnectionPointTypeMapping();
        private static Dictionary<BusinessAnnotationTypes, SyncfusionDiagramAnnotationType> schematicToSyncfusionAnnotationTypeMapping = initializeSchematicToSyncfusionAnnotationTypeMapping();

        /// <summary>
        /// Cached handles to private library fields that IControlledUpdating.EndUpdate writes
        /// directly. GetField returns null if the library renames a field, and the later SetValue
        /// calls then throw.
        /// </summary>
        private static FieldInfo modelUpdateRequestsField = typeof(Syncfusion.Windows.Forms.Diagram.Model).GetField("m_iUpdateRequests", BindingFlags.NonPublic | BindingFlags.Instance);
        private static FieldInfo modelInUpdateField = typeof(Syncfusion.Windows.Forms.Diagram.Model).GetField("m_bInUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
        private static FieldInfo controllerUpdateRequestsField = typeof(Syncfusion.Windows.Forms.Diagram.Controller).GetField("m_nUpdateRequests", BindingFlags.NonPublic | BindingFlags.Instance);
        private static FieldInfo linkManagerSubTransactionsField = typeof(Syncfusion.Windows.Forms.Diagram.LinkManager).GetField("m_nSubTransactions", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The tolerance used to detect overlapping components.
        /// </summary>
        private const float overlappingTolerance = 10f;

        private ToolTip diagramToolTip;

        #region special attribute

        private Dictionary<Guid, SRPGroup> srpGroups;
        private Dictionary<Guid, SRPOrthogonalLink> srpOrthogonalLinks;
        private static int m_zoomWheelIncrementStep = -1;

        private SingleLineDiagramData singleLineDiagramData;

        private BusinessAnnotationDisplayModeCircleList currentDisplayMode;

        #endregion //special attribute

        #region accessor

        private Collection<SRPActionBar> visibleActionBars = new Collection<SRPActionBar>();
        public SRPModel SRPModel
        {
            get
            {
                return this.Model as SRPModel;
            }
        }

        public SingleLineDiagramData SingleLineDiagramData
        {
            get { return this.singleLineDiagramData; }
            set
            {
                if (this.singleLineDiagramData != value)
                {
                    // The old data is unhooked and the drawing cleared before the new data is
                    // built, so no graphic from the old data stays in the lookups.
                    if (this.singleLineDiagramData != null)
                    {
                        this.unRegisterSingleLineDiagramData();
                    }
                    this.singleLineDiagramData = value;
                    if (this.singleLineDiagramData != null)
                    {
                        this.registerSingleLineDiagramData();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the zoom wheel increment step.
        /// </summary>
        /// <value>The zoom wheel increment step.</value>
        public static int ZoomWheelIncrementStep
        {
            get { return m_zoomWheelIncrementStep; }
            set { m_zoomWheelIncrementStep = value; }
        }
        #endregion //accessor

		private bool showDiagramBorders;

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SRPDiagram"/> class.
        /// </summary>
        public SRPDiagram()
        {
            this.Model = new SRPModel();
            this.Model.RenderingStyle.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.srpGroups = new Dictionary<Guid, SRPGroup>();
            this.srpOrthogonalLinks = new Dictionary<Guid, SRPOrthogonalLink>();
            this.View.Grid.HorizontalSpacing = 5;
            this.View.Grid.VerticalSpacing = 5;
            this.DefaultContextMenuEnabled = false;
            this.diagramToolTip = new ToolTip();
            this.diagramToolTip.AutoPopDelay = 5000;

            //Event AFTER DOCUMENT setting base editor locked
            this.Model.EventSink.DocumentBeginUpdate += new EventHandler(this.EventSink_DocumentBeginUpdate_Locking);
        }

        //
        // prevent zoom on wheel default function behavior
        //
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Reviewed. Suppression is OK here.")]
        protected override void OnVScrollBarValueChanged(object sender, EventArgs e)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Reviewed. Suppression is OK here.")]
        protected override void OnDoubleClick(EventArgs e)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Reviewed. Suppression is OK here.")]
        protected override void OnHScrollBarValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Initializes the schematic to syncfusion connection point type mapping.
        /// </summary>
        /// <returns>Conversion result dictionary.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method reference all the connection points within the solution and so must be complete.")]
        private static Dictionary<ConnectionPointType, Syncfusion.Windows.Forms.Diagram.ConnectionPointType> initializeSchematicToSyncfusionConnectionPointTypeMapping()
        {
            Dictionary<ConnectionPointType, Syncfusion.Windows.Forms.Diagram.ConnectionPointType> dico = new Dictionary<ConnectionPointType, Syncfusion.Windows.Forms.Diagram.ConnectionPointType>();
            // DirectUpsInput maps to InPort as Input does; they are told apart later by the port's
            // CustomName.
            dico.Add(ConnectionPointType.Input, Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort);
            dico.Add(ConnectionPointType.Output, Syncfusion.Windows.Forms.Diagram.ConnectionPointType.OutPort);
            dico.Add(ConnectionPointType.Coupling, Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Both);
            dico.Add(ConnectionPointType.DirectUpsInput, Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort);
            return dico;
        }
        /// <summary>
        /// Initializes the schematic to syncfusion annotation type mapping.
        /// </summary>
        /// <returns>Conversion result dictionary.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method reference all the annotation within the solution and so must be complete.")]
        private static Dictionary<BusinessAnnotationTypes, SyncfusionDiagramAnnotationType> initializeSchematicToSyncfusionAnnotationTypeMapping()
        {
            Dictionary<BusinessAnnotationTypes, SyncfusionDiagramAnnotationType> dico = new Dictionary<BusinessAnnotationTypes, SyncfusionDiagramAnnotationType>();

            dico.Add(BusinessAnnotationTypes.DesignKs, SyncfusionDiagramAnnotationType.DesignKs);
            dico.Add(BusinessAnnotationTypes.DesignLength, SyncfusionDiagramAnnotationType.DesignLength);
            dico.Add(BusinessAnnotationTypes.Name, SyncfusionDiagramAnnotationType.Name);
            dico.Add(BusinessAnnotationTypes.DesignPf, SyncfusionDiagramAnnotationType.DesignPf);
            dico.Add(BusinessAnnotationTypes.DesignProtectionMVTime, SyncfusionDiagramAnnotationType.DesignProtectionMVTime);
            dico.Add(BusinessAnnotationTypes.DesignSk3minSk3max, SyncfusionDiagramAnnotationType.DesignSk3minSk3max);
            dico.Add(BusinessAnnotationTypes.DesignSr, SyncfusionDiagramAnnotationType.DesignSr);
            dico.Add(BusinessAnnotationTypes.DesignQr, SyncfusionDiagramAnnotationType.DesignQr);
            dico.Add(BusinessAnnotationTypes.DesignSystemEarthingArrangement, SyncfusionDiagramAnnotationType.DesignSystemEarthingArrangement);
            dico.Add(BusinessAnnotationTypes.DesignVr, SyncfusionDiagramAnnotationType.DesignVr);
            dico.Add(BusinessAnnotationTypes.DesignVrInputVrOutputNoLoad, SyncfusionDiagramAnnotationType.DesignVrInputVrOutputNoLoad);
            dico.Add(BusinessAnnotationTypes.DesignLVLVTransformerIr, SyncfusionDiagramAnnotationType.DesignLVLVTransformerIr);
            dico.Add(BusinessAnnotationTypes.CalculLVLVTransformerUcc, SyncfusionDiagramAnnotationType.CalculLVLVTransformerUcc);
            dico.Add(BusinessAnnotationTypes.DesignLVLVTransformerSr, SyncfusionDiagramAnnotationType.DesignLVLVTransformerSr);
            dico.Add(BusinessAnnotationTypes.DesignLvNetworkFeederIr, SyncfusionDiagramAnnotationType.DesignLvNetworkFeederIr);
            dico.Add(BusinessAnnotationTypes.DesignLoadNumber, SyncfusionDiagramAnnotationType.DesignLoadNumber);
            dico.Add(BusinessAnnotationTypes.DesignSwitch, SyncfusionDiagramAnnotationType.DesignSwitch);
            dico.Add(BusinessAnnotationTypes.SolutionRangeName, SyncfusionDiagramAnnotationType.SolutionRangeName);
            dico.Add(BusinessAnnotationTypes.SolutionRating, SyncfusionDiagramAnnotationType.SolutionRating);
            dico.Add(BusinessAnnotationTypes.SolutionFuseRangeName, SyncfusionDiagramAnnotationType.SolutionFuseRangeName);
            dico.Add(BusinessAnnotationTypes.LoadComputedIk1Max, SyncfusionDiagramAnnotationType.LoadComputedIk1Max);
            dico.Add(BusinessAnnotationTypes.LoadComputedIk2Max, SyncfusionDiagramAnnotationType.LoadComputedIk2Max);
            dico.Add(BusinessAnnotationTypes.LoadComputedIk3Max, SyncfusionDiagramAnnotationType.LoadComputedIk3Max);
            dico.Add(BusinessAnnotationTypes.LoadComputedIk1Min, SyncfusionDiagramAnnotationType.LoadComputedIk1Min);
            dico.Add(BusinessAnnotationTypes.LoadComputedIk2Min, SyncfusionDiagramAnnotationType.LoadComputedIk2Min);
            dico.Add(BusinessAnnotationTypes.LoadComputedIf, SyncfusionDiagramAnnotationType.LoadComputedIf);
            dico.Add(BusinessAnnotationTypes.LoadComputedIf2min, SyncfusionDiagramAnnotationType.LoadComputedIf2min);
            dico.Add(BusinessAnnotationTypes.SourceCalculIk3Max, SyncfusionDiagramAnnotationType.SourceCalculIk3Max);
            dico.Add(BusinessAnnotationTypes.SourceComputedIk3Max, SyncfusionDiagramAnnotationType.SourceComputedIk3Max);
            dico.Add(BusinessAnnotationTypes.SourceComputedIk3Min, SyncfusionDiagramAnnotationType.SourceComputedIk3Min);
            dico.Add(BusinessAnnotationTypes.BusbarCalculIb, SyncfusionDiagramAnnotationType.BusbarCalculIb);
            dico.Add(BusinessAnnotationTypes.BusbarCalculIk3max, SyncfusionDiagramAnnotationType.BusbarCalculIk3max);
            dico.Add(BusinessAnnotationTypes.BusbarCalculIk1min, SyncfusionDiagramAnnotationType.BusbarCalculIk1min);
            dico.Add(BusinessAnnotationTypes.BusbarCalculIf, SyncfusionDiagramAnnotationType.BusbarCalculIf);
            dico.Add(BusinessAnnotationTypes.BusbarCalculIf2min, SyncfusionDiagramAnnotationType.BusbarCalculIf2min);
            dico.Add(BusinessAnnotationTypes.TransformerCalculUkr, SyncfusionDiagramAnnotationType.TransformerCalculUkr);
            dico.Add(BusinessAnnotationTypes.LVLVTransformerCalculIk3max, SyncfusionDiagramAnnotationType.LVLVTransformerCalculIk3max);
            dico.Add(BusinessAnnotationTypes.LVLVTransformerCalculIk1min, SyncfusionDiagramAnnotationType.LVLVTransformerCalculIk1min);
            dico.Add(BusinessAnnotationTypes.UpsBatteryBackup, SyncfusionDiagramAnnotationType.UpsBatteryBackup);
            dico.Add(BusinessAnnotationTypes.UpsIk3, SyncfusionDiagramAnnotationType.UpsIk3);
            dico.Add(BusinessAnnotationTypes.UpsSolutionSummary, SyncfusionDiagramAnnotationType.UpsSolutionSummary);
            dico.Add(BusinessAnnotationTypes.CableSolutionSummary, SyncfusionDiagramAnnotationType.CableSolutionSummary);
            dico.Add(BusinessAnnotationTypes.CableSolutionPhaseConductor, SyncfusionDiagramAnnotationType.CableSolutionPhaseConductor);
            dico.Add(BusinessAnnotationTypes.CableSolutionPEConductor, SyncfusionDiagramAnnotationType.CableSolutionPEConductor);
            dico.Add(BusinessAnnotationTypes.CableSolutionPENConductor, SyncfusionDiagramAnnotationType.CableSolutionPENConductor);
            dico.Add(BusinessAnnotationTypes.CableSolutionNeutralConductor, SyncfusionDiagramAnnotationType.CableSolutionNeutralConductor);
            dico.Add(BusinessAnnotationTypes.CableCalculIb, SyncfusionDiagramAnnotationType.CableCalculIb);
            dico.Add(BusinessAnnotationTypes.CableCalculDu, SyncfusionDiagramAnnotationType.CableCalculDu);
            dico.Add(BusinessAnnotationTypes.CableCalculCumulatedDeltaU3Ph, SyncfusionDiagramAnnotationType.CableCalculCumulatedDeltaU3Ph);
            dico.Add(BusinessAnnotationTypes.CableCalculCumulatedDeltaU2Ph, SyncfusionDiagramAnnotationType.CableCalculCumulatedDeltaU2Ph);
            dico.Add(BusinessAnnotationTypes.CableCalculCumulatedDeltaU1Ph, SyncfusionDiagramAnnotationType.CableCalculCumulatedDeltaU1Ph);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionDesignation, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionDesignation);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionProtectionDesignation, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionProtectionDesignation);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionPolarity, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionPolarity);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIb, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIb);
            dico.Add(BusinessAnnotationTypes.FuseSolutionTypeTechnology, SyncfusionDiagramAnnotationType.FuseSolutionTypeTechnology);
            dico.Add(BusinessAnnotationTypes.FuseCarrierDesignation, SyncfusionDiagramAnnotationType.FuseCarrierDesignation);
            dico.Add(BusinessAnnotationTypes.FuseSolutionPolarity, SyncfusionDiagramAnnotationType.FuseSolutionPolarity);
            dico.Add(BusinessAnnotationTypes.FuseCalculIb, SyncfusionDiagramAnnotationType.FuseCalculIb);
            dico.Add(BusinessAnnotationTypes.SwitchboardIp, SyncfusionDiagramAnnotationType.SwitchboardIp);
            dico.Add(BusinessAnnotationTypes.SwitchboardRange, SyncfusionDiagramAnnotationType.SwitchboardRange);
            dico.Add(BusinessAnnotationTypes.SwitchboardRating, SyncfusionDiagramAnnotationType.SwitchboardRating);
            dico.Add(BusinessAnnotationTypes.CapacitorReactivePowerInstalled, SyncfusionDiagramAnnotationType.CapacitorReactivePowerInstalled);
            dico.Add(BusinessAnnotationTypes.CapacitorPollution, SyncfusionDiagramAnnotationType.CapacitorPollution);
            dico.Add(BusinessAnnotationTypes.CapacitorNatureType, SyncfusionDiagramAnnotationType.CapacitorNatureType);
            dico.Add(BusinessAnnotationTypes.CapacitorTotalReactivePowerToCompensate, SyncfusionDiagramAnnotationType.CapacitorTotalReactivePowerToCompensate);
            dico.Add(BusinessAnnotationTypes.TargetCosPhi, SyncfusionDiagramAnnotationType.TargetCosPhi);
            dico.Add(BusinessAnnotationTypes.VSDCSAMaxDownstream, SyncfusionDiagramAnnotationType.VSDCSAMaxDownstream);
            dico.Add(BusinessAnnotationTypes.MotorEfficiency, SyncfusionDiagramAnnotationType.MotorEfficiency);
            dico.Add(BusinessAnnotationTypes.MotorPower, SyncfusionDiagramAnnotationType.MotorPower);
            dico.Add(BusinessAnnotationTypes.ContactorDesignation, SyncfusionDiagramAnnotationType.ContactorDesignation);
            dico.Add(BusinessAnnotationTypes.ContactorCoordination, SyncfusionDiagramAnnotationType.ContactorCoordination);
            dico.Add(BusinessAnnotationTypes.ThermalRelayDesignation, SyncfusionDiagramAnnotationType.ThermalRelayDesignation);
            dico.Add(BusinessAnnotationTypes.ThermalRelayTripClass, SyncfusionDiagramAnnotationType.ThermalRelayTripClass);
            dico.Add(BusinessAnnotationTypes.DebugPolarity, SyncfusionDiagramAnnotationType.DebugPolarity);
            dico.Add(BusinessAnnotationTypes.DebugPower1, SyncfusionDiagramAnnotationType.DebugPower1);
            dico.Add(BusinessAnnotationTypes.DebugPowerMotor, SyncfusionDiagramAnnotationType.DebugPowerMotor);
            dico.Add(BusinessAnnotationTypes.DebugIDemand, SyncfusionDiagramAnnotationType.DebugIDemand);
            dico.Add(BusinessAnnotationTypes.DebugBreakingTimeDDR, SyncfusionDiagramAnnotationType.DebugBreakingTimeDDR);
            dico.Add(BusinessAnnotationTypes.DebugISource, SyncfusionDiagramAnnotationType.DebugISource);
            dico.Add(BusinessAnnotationTypes.DebugTHDI, SyncfusionDiagramAnnotationType.DebugTHDI);
            dico.Add(BusinessAnnotationTypes.DebugCachedSolution, SyncfusionDiagramAnnotationType.DebugCachedSolution);
            dico.Add(BusinessAnnotationTypes.DebugIsVoltageDefined, SyncfusionDiagramAnnotationType.DebugIsVoltageDefined);
            dico.Add(BusinessAnnotationTypes.DebugUpsSEA, SyncfusionDiagramAnnotationType.DebugUpsSEA);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionEnhancedBreakingCapacity, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionEnhancedBreakingCapacity);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionDiscrimination, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionDiscrimination);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerSolutionRcdDiscrimination, SyncfusionDiagramAnnotationType.CircuitBreakerSolutionRcdDiscrimination);
            dico.Add(BusinessAnnotationTypes.ModularContactorDesignation, SyncfusionDiagramAnnotationType.ModularContactorDesignation);
            dico.Add(BusinessAnnotationTypes.ModularContactorRating, SyncfusionDiagramAnnotationType.ModularContactorRating);
            dico.Add(BusinessAnnotationTypes.ModularContactorInterruptedPoles, SyncfusionDiagramAnnotationType.ModularContactorInterruptedPoles);
            dico.Add(BusinessAnnotationTypes.SurgeArresterType, SyncfusionDiagramAnnotationType.SurgeArresterType);
            dico.Add(BusinessAnnotationTypes.SurgeArresterImax, SyncfusionDiagramAnnotationType.SurgeArresterImax);
            dico.Add(BusinessAnnotationTypes.SurgeArresterRiskCategory, SyncfusionDiagramAnnotationType.SurgeArresterRiskCategory);
            dico.Add(BusinessAnnotationTypes.SurgeArresterUn, SyncfusionDiagramAnnotationType.SurgeArresterUn);
            dico.Add(BusinessAnnotationTypes.FuseDiscrimination, SyncfusionDiagramAnnotationType.FuseDiscrimination);
            dico.Add(BusinessAnnotationTypes.FuseRcdDiscrimination, SyncfusionDiagramAnnotationType.FuseRcdDiscrimination);
            dico.Add(BusinessAnnotationTypes.SwitchDiscrimination, SyncfusionDiagramAnnotationType.SwitchDiscrimination);
            dico.Add(BusinessAnnotationTypes.SoftStarterDesignation, SyncfusionDiagramAnnotationType.SoftStarterDesignation);
            dico.Add(BusinessAnnotationTypes.LoadFactorKu, SyncfusionDiagramAnnotationType.LoadFactorKu);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIf, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIf);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIk1Max, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIk1Max);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIk2Max, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIk2Max);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIk3Max, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIk3Max);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIk1Min, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIk1Min);
            dico.Add(BusinessAnnotationTypes.CircuitBreakerCalculIk2Min, SyncfusionDiagramAnnotationType.CircuitBreakerCalculIk2Min);
            dico.Add(BusinessAnnotationTypes.SwitchBoardHeatTag, SyncfusionDiagramAnnotationType.SwitchBoardHeatTag);
            dico.Add(BusinessAnnotationTypes.SwitchBoardGateWay, SyncfusionDiagramAnnotationType.SwitchBoardGateWay);
            return dico;
        }

        /// <summary>
        /// Converts the display mode.
        /// </summary>
        /// <param name="businessDisplayMode">The business display mode.</param>
        /// <returns>
        /// Result of the conversion.
        /// </returns>
        private static SyncfusionAnnotationDisplayMode convertDisplayMode(BusinessAnnotationDisplayMode businessDisplayMode)
        {
            // Relies on the two display mode enums having the same numeric values.
            return (SyncfusionAnnotationDisplayMode)businessDisplayMode;
        }

        private SRPController SRPController
        {
            get
            {
                return this.Controller as SRPController;
            }
        }

        /// <summary>
        /// Gets the graphical group corresponding to a business identifier.
        /// </summary>
        /// <param name="componentGuid">The component GUID.</param>
        /// <returns>The group, or null if none is registered.</returns>
        private SRPGroup getSRPGroupFromGuid(Guid componentGuid)
        {
            // Returns null for an unknown identifier; callers skip their work in that case.
            if (this.srpGroups.ContainsKey(componentGuid))
            {
                return this.srpGroups[componentGuid];
            }
            return null;
        }

        /// <summary>
        /// Gets the graphical link corresponding to a business identifier.
        /// </summary>
        /// <param name="connectionGuid">The connection GUID.</param>
        /// <returns>The link, or null if none is registered.</returns>
        private SRPOrthogonalLink getSRPOrthogonalLinkFromGuid(Guid connectionGuid)
        {
            if (this.srpOrthogonalLinks.ContainsKey(connectionGuid))
            {
                return this.srpOrthogonalLinks[connectionGuid];
            }
            return null;
        }

        #region Override Method
        /// <summary>
        /// Creates the model.
        /// </summary>
        /// <returns>The SRP model.</returns>
        public override Syncfusion.Windows.Forms.Diagram.Model CreateModel()
        {
            return new SRPModel();
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <returns>The SRP view.</returns>
        public override Syncfusion.Windows.Forms.Diagram.View CreateView()
        {
            return new SRPView();
        }

        /// <summary>
        /// Creates the controller.
        /// </summary>
        /// <returns>The SRP controller.</returns>
        public override DiagramController CreateController()
        {
            return new SRPController(new MeasureString(this.measureString));
        }

        /// <summary>
        /// Measures a text in model units.
        /// </summary>
        /// <param name="textToMeasure">The text to measure.</param>
        /// <param name="font">The font.</param>
        /// <returns>The size of the text.</returns>
        private SizeF measureString(string textToMeasure, Font font)
        {
            // Returns the size in the model's measurement units, or SizeF.Empty when no Graphics
            // can be made.
            Graphics graphics = this.CreateGraphics();
            if (graphics != null)
            {
                SizeF textSize = graphics.MeasureString(textToMeasure, font);
                textSize = MeasureUnitsConverter.FromPixels(textSize, this.Model.MeasurementUnits);
                graphics.Dispose();
                return textSize;
            }
            return SizeF.Empty;
        }

        /// <summary>
        /// Initializes the layout and registers the tool events.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();
            this.AllowDrop = true;
            // Pasted copies are offset by the overlap tolerance, 10 units on each axis, so they do
            // not land exactly on the original.
            this.Controller.PasteOffset = new SizeF(overlappingTolerance, overlappingTolerance);
            this.LayoutManager = null;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "diagram";
            this.ScrollGranularity = 0.1f;
            this.SmartSizeBox = false;
            this.TabIndex = 0;
            this.Text = "diagram";
            this.View.Grid.Visible = false;
            this.Dock = DockStyle.Fill;
            this.VScroll = true;
            this.HScroll = true;
            this.DoubleBuffered = true;
            // Sets the shared wheel step to 10 whenever a diagram is laid out, overwriting any
            // value set through ZoomWheelIncrementStep before.
            m_zoomWheelIncrementStep = 10;
            this.View.Magnification = DefaultMagnification;
            // These tool events are static, so the diagram drops its earlier subscriptions before
            // subscribing again, and Dispose drops them.
            this.unsubscribeToolEvents();
            SRPMoveTool.ConnectionAsking += new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_OnAskConnection);
            SRPMoveTool.ReconnectionAsking += new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_ReconnectionAsking);
            SRPMoveTool.Connecting += new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Connecting);
            SRPMoveTool.Reconnecting += new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Reconnecting);
            SRPMoveTool.Disconnecting += new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Disconnecting);
            SRPMoveTool.NodeMoving += new EventHandler<MovingEventArgs>(this.SRPMoveTool_OnNodeMoving);
            SRPMoveTool.SelectingNode += new EventHandler<SelectingEventArgs>(this.SRPSelectTool_SelectingNode);
            SRPSelectTool.SelectingNode += new EventHandler<SelectingEventArgs>(this.SRPSelectTool_SelectingNode);
            SRPResizeTool.ResizingNode += new EventHandler<ResizingEventArgs>(this.SRPResizeTool_ResizingNode);
            SRPSelectTool.ToolTipShow += new EventHandler<ToolTipToolEventArgs>(this.SRPSelectTool_ToolTipShow);
        }

        /// <summary>
        /// Detaches this diagram from the static tool events.
        /// </summary>
        private void unsubscribeToolEvents()
        {
            SRPMoveTool.ConnectionAsking -= new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_OnAskConnection);
            SRPMoveTool.ReconnectionAsking -= new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_ReconnectionAsking);
            SRPMoveTool.Connecting -= new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Connecting);
            SRPMoveTool.Reconnecting -= new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Reconnecting);
            SRPMoveTool.Disconnecting -= new EventHandler<AskConnectionEventArgs>(this.SRPMoveTool_Disconnecting);
            SRPMoveTool.NodeMoving -= new EventHandler<MovingEventArgs>(this.SRPMoveTool_OnNodeMoving);
            SRPMoveTool.SelectingNode -= new EventHandler<SelectingEventArgs>(this.SRPSelectTool_SelectingNode);
            SRPSelectTool.SelectingNode -= new EventHandler<SelectingEventArgs>(this.SRPSelectTool_SelectingNode);
            SRPResizeTool.ResizingNode -= new EventHandler<ResizingEventArgs>(this.SRPResizeTool_ResizingNode);
            SRPSelectTool.ToolTipShow -= new EventHandler<ToolTipToolEventArgs>(this.SRPSelectTool_ToolTipShow);
        }

        /// <summary>
        /// Releases the static tool event subscriptions.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.unsubscribeToolEvents();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.MouseEnter"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Takes keyboard focus on mouse entry so that shortcuts work without a click.
            this.Focus();
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.MouseWheel"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Reviewed. Suppression is OK here.")]
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            //IF NOT DOING THAT THEN A SMALL EXCEPTION FROM TIME TO TIME
            if (this.View != null)
            {
                if (this.ClientRectangle.Contains(e.Location))
                {
                    // Zooms by a fixed step per wheel notch, whatever the size of Delta; only its
                    // sign picks the direction.
                    this.ZoomOnPointByFactor(e.Location, m_zoomWheelIncrementStep, (e.Delta > 0 ? true : false));
                }
            }
        }

        /// <summary>
        /// Handles the key down event: navigation, display mode cycling, deletion and shortcuts.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The display mode ring is built on the first key press. It starts at Design and
            // cycles through the listed modes back to Design, so PageDown after IsVoltageDefined
            // returns to Design.
            if (this.currentDisplayMode == null)
            {
                this.currentDisplayMode = new BusinessAnnotationDisplayModeCircleList(BusinessAnnotationDisplayMode.Design);
                BusinessAnnotationDisplayMode[] nextModes = new BusinessAnnotationDisplayMode[]
                {
                    BusinessAnnotationDisplayMode.Polarity,
                    BusinessAnnotationDisplayMode.SEA,
                    BusinessAnnotationDisplayMode.Solution,
                    BusinessAnnotationDisplayMode.VR,
                    BusinessAnnotationDisplayMode.Power1,
                    BusinessAnnotationDisplayMode.PowerMotor,
                    BusinessAnnotationDisplayMode.IDemand,
                    BusinessAnnotationDisplayMode.ISource,
                    BusinessAnnotationDisplayMode.THDI,
                    BusinessAnnotationDisplayMode.DebugCachedSolution,
                    BusinessAnnotationDisplayMode.SwitchState,
                    BusinessAnnotationDisplayMode.IsVoltageDefined
                };
                BusinessAnnotationDisplayModeCircleList lastMode = this.currentDisplayMode;
                foreach (BusinessAnnotationDisplayMode mode in nextModes)
                {
                    lastMode.Next = new BusinessAnnotationDisplayModeCircleList(mode, lastMode);
                    lastMode = lastMode.Next;
                }
                lastMode.Next = this.currentDisplayMode;
                this.currentDisplayMode.Previous = lastMode;
            }

            // Modifier keys alone go straight to the base handler, so combinations such as Ctrl+A
            // reach this switch with e.Control set.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    GuiController.CancelCurrentAction();
                    break;
                // Arrow keys are consumed so that they neither scroll nor move the selection.
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    e.Handled = true;
                    break;
                // Display mode cycling works only when debug information is available. Otherwise
                // the key passes on to the controller.
                case Keys.PageUp:
                    if (JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.AreDebugInformationAvailable)
                    {
                        e.Handled = true;
                        this.currentDisplayMode = this.currentDisplayMode.Previous;
                        if (this.currentDisplayMode != null)
                        {
                            ((IControlledUpdating)this).BeginUpdate();
                            this.singleLineDiagramData.DisplayMode = this.currentDisplayMode.CurrentMode;
                            ((IControlledUpdating)this).EndUpdate();
                        }
                    }
                    break;
                case Keys.PageDown:
                    if (JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.AreDebugInformationAvailable)
                    {
                        e.Handled = true;
                        this.currentDisplayMode = this.currentDisplayMode.Next;
                        if (this.currentDisplayMode != null)
                        {
                            ((IControlledUpdating)this).BeginUpdate();
                            this.singleLineDiagramData.DisplayMode = this.currentDisplayMode.CurrentMode;
                            ((IControlledUpdating)this).EndUpdate();
                        }
                    }
                    break;
                case Keys.Delete:
                    if (OnNodeDeleteting != null)
                    {
                        OnNodeDeleteting(this, new EventArgs());
                    }
                    e.Handled = true;
                    break;
                case Keys.F1:
                    GuiController.OpenHelp();
                    break;
                case Keys.A:
                    if (e.Control)
                    {
                        this.SelectAllCircuit();
                    }
                    break;
                case Keys.Z:
                    if (e.Control)
                    {
                        GuiController.Undo();
                    }
                    break;
                case Keys.C:
                    if (e.Control)
                    {
                        GuiController.CopySelectedCircuits();
                    }
                    break;
                case Keys.V:
                    if (e.Control)
                    {
                        GuiController.PasteCopiedCircuits();
                    }
                    break;
                case Keys.R:
                    if (e.Control)
                    {
                        GuiController.ArrangeAll();
                    }
                    break;
                case Keys.O:
                    if (e.Control)
                    {
                        GuiController.OpenProject();
                    }
                    break;
                case Keys.P:
                    if (e.Control)
                    {
                        GuiController.CallPrintPreviewEvent();
                    }
                    break;
                case Keys.D:
                    if (e.Control)
                    {
                        try
                        {
                            ExportDxf.ExportToDxf(this.singleLineDiagramData, "c:\\test.dxf");
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                    break;
                case Keys.S:
                    if (e.Control)
                    {
                        GuiController.SaveProject();
                    }
                    break;
                case Keys.N:
                    if (e.Control)
                    {
                        GuiController.NewProject();
                    }
                    break;
                default:
                    break;
            }

            // Keys not handled here go first to the diagram controller and then to the base
            // control.
            if (!e.Handled)
            {
                this.Controller.OnKeyDown(e);
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// This method is called when a key is pressed, registered as a command key. 
        /// </summary>
        /// <param name="msg">A System.Windows.Forms.Message, passed by reference, that represents the Win32 message to process.</param>
        /// <param name="keyData">One of the System.Windows.Forms.Keys values that represents the key to process.</param>
        /// <returns>True, if the command specified by key is a valid command for this control.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape and F9 are taken before normal key handling; F9 copies through the
            // controller.
            bool bHandled;

            if (keyData == Keys.Escape)
            {

                bHandled = this.ProcessEscapeKey();

            }
            else if (keyData == Keys.F9)
            {
                this.Controller.Copy();
                bHandled = true;
            }

            else
            {
                bHandled = base.ProcessCmdKey(ref msg, keyData);
            }

            return bHandled;
        }
        #endregion // override

        #region public function

        /// <summary>
        /// Zooms the view around a client point.
        /// </summary>
        /// <param name="point">The client point.</param>
        /// <param name="zoomWheelIncrementStep">The magnification step.</param>
        /// <param name="increase">if set to <c>true</c> zooms in, otherwise zooms out.</param>
        public void ZoomOnPointByFactor(System.Drawing.Point point, int zoomWheelIncrementStep, bool increase)
        {
            // The early returns still pass through the finally block, so EndUpdate runs on every
            // path.
            try
            {
                this.BeginUpdate(Syncfusion.Windows.Forms.BeginUpdateOptions.None);
                // Records where the cursor sits in model units and in client units before the
                // zoom. After the magnification changes, the origin is moved so the same model
                // point stays under the cursor.
                PointF modelPoint = this.Controller.ConvertToModelCoordinates(new PointF(point.X, point.Y));
                SizeF modelOffset = new SizeF(modelPoint.X - this.View.Origin.X, modelPoint.Y - this.View.Origin.Y);
                SizeF clientOffset = this.Controller.ConvertFromModelToClientCoordinates(modelOffset);
                float magnification = this.View.Magnification;
                if (increase)
                {
                    // Zoom in stops once magnification exceeds 1000. A value of exactly 1000 may
                    // still grow once, for example 1000 + 10 = 1010.
                    if (magnification > 1000f)
                    {
                        return;
                    }
                    magnification += zoomWheelIncrementStep;
                }
                else
                {
                    // Zoom out never reaches zero or below. With a step of 10, a magnification of
                    // 10 stays at 10, and 30 goes to 20.
                    if (magnification <= zoomWheelIncrementStep)
                    {
                        return;
                    }
                    magnification -= zoomWheelIncrementStep;
                }
                this.View.Magnification = magnification;
                SizeF newModelOffset = this.Controller.ConvertToModelCoordinates(clientOffset);
                // Example: the model point is (500, 300) and the client offset converts back to
                // (400, 240) at the new zoom. The origin then becomes (100, 60), which keeps (500,
                // 300) under the cursor.
                this.View.Origin = new PointF(modelPoint.X - newModelOffset.Width, modelPoint.Y - newModelOffset.Height);
            }
            finally
            {
                this.EndUpdate(true);
            }
        }

        /// <summary>
        /// This is the method to call to select objects from the diagram.
        /// </summary>
        /// <param name="components">The set of guid corresponding to the components to be selected.</param>
        /// <param name="circuits">The set of guid corresponding to the circuits to be selected.</param>
        /// <param name="switchBoards">The set of guid corresponding to the switchboards to be selected.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method work well with a high level of complexity.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        public void SelectObjects(Collection<Guid> components, Collection<Guid> circuits, Collection<Guid> switchBoards)
        {
            //If the parameter is an empty collection, pick the existing selection as base (i.e MultiSelect is active)
            //else pick empty collection as base
            NodeCollection nodesInModelSelection = this.Controller.SelectionList;
            NodeCollection nodesToAdd = new NodeCollection();
            NodeCollection nodesToRemove = new NodeCollection();
            NodeCollection allNewNodes = new NodeCollection();
            if (circuits != null)
            {
                foreach (Guid guidComponent in circuits)
                {
                    Node currentNode = getSRPGroupFromGuid(guidComponent);
                    SRPCircuit srpCircuit = currentNode as SRPCircuit;
                    if (srpCircuit != null)
                    {
                        // Selected circuits are moved just behind the model's front depth so they
                        // draw above the others.
                        srpCircuit.ZOrder = SRPModel.ZOrderDepth - 1;
                    }
                    if (currentNode != null)
                    {
                        allNewNodes.Add(currentNode);
                        if (!nodesInModelSelection.Contains(currentNode))
                        {
                            nodesToAdd.Add(currentNode);
                        }
                    }
                }
            }

            if (switchBoards != null)
            {
                foreach (Guid guidSwitchBoard in switchBoards)
                {
                    // A switchboard is selected through the circuits that hold its components; the
                    // same circuit can be added more than once.
                    if (this.singleLineDiagramData.ClonedBusinessSwitchBoards.ContainsKey(guidSwitchBoard))
                    {
                        BusinessComplexeComponent businessSwitchBoard = this.singleLineDiagramData.ClonedBusinessSwitchBoards[guidSwitchBoard] as BusinessComplexeComponent;
                        if (businessSwitchBoard != null)
                        {
                            foreach (BusinessComponent currentBusinessComponent in businessSwitchBoard.ClonedBusinessComponents.Values)
                            {
                                SRPComponent currentComponent = getSRPGroupFromGuid(currentBusinessComponent.BusinessIdentifier) as SRPComponent;
                                if (currentComponent != null)
                                {
                                    SRPResizeableCircuit parentCircuit = currentComponent.Parent as SRPResizeableCircuit;
                                    if (parentCircuit != null)
                                    {
                                        parentCircuit.ZOrder = SRPModel.ZOrderDepth - 1;
                                        allNewNodes.Add(parentCircuit);
                                        if (!nodesInModelSelection.Contains(parentCircuit))
                                        {
                                            nodesToAdd.Add(parentCircuit);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (components != null)
            {
                // An empty component list hides every action bar shown earlier; a null list leaves
                // them as they are.
                if (components.Count == 0)
                {
                    foreach (SRPActionBar currentActionBar in visibleActionBars)
                    {
                        currentActionBar.Visible = false;
                    }
                    visibleActionBars.Clear();
                }
                foreach (Guid guidComponent in components)
                {
                    Node currentNode = getSRPGroupFromGuid(guidComponent);
                    if (currentNode != null)
                    {
                        SRPComponent currentComponent = currentNode as SRPComponent;
                        if (currentComponent != null)
                        {
                            if (currentComponent.ActionBar != null)
                            {
                                currentComponent.ActionBar.Visible = true;
                                visibleActionBars.Add(currentComponent.ActionBar);
                                // The action bar is placed above its component, and the component
                                // above its parent circuit.
                                currentComponent.ActionBar.ZOrder = currentComponent.ZOrderDepth - 1;
                            }
                            SRPCircuit parentCircuit = currentComponent.Parent as SRPCircuit;
                            if (parentCircuit != null)
                            {
                                currentComponent.ZOrder = parentCircuit.ZOrderDepth - 1;
                                parentCircuit.ZOrder = SRPModel.ZOrderDepth - 1;
                            }
                        }
                        allNewNodes.Add(currentNode);
                        if (!nodesInModelSelection.Contains(currentNode))
                        {
                            nodesToAdd.Add(currentNode);
                        }
                    }
                }
            }

            foreach (Node currentNode in nodesInModelSelection)
            {
                if (!allNewNodes.Contains(currentNode))
                {
                    SRPComponent currentComponent = currentNode as SRPComponent;
                    if (currentComponent != null)
                    {
                        // A component dropping out of the selection has its action bar hidden. The
                        // bar stays in visibleActionBars until the next empty component list.
                        if (currentComponent.ActionBar != null)
                        {
                            currentComponent.ActionBar.Visible = false;
                        }
                    }
                    nodesToRemove.Add(currentNode);
                }
            }

            if (nodesToAdd.Count != 0 || nodesToRemove.Count != 0)
            {
                this.BeginUpdate();
                nodesInModelSelection.Remove(nodesToRemove);
                nodesInModelSelection.AddRange(nodesToAdd);
                this.EndUpdate();
            }
        }
        #endregion //public function


        #region SRP to Syncfusion class binding
        //registered anchors, SRPComponent must have the same property as the anchors.
        private void insertComplexeComponent(BusinessComplexeComponent businessComplexeComponent, bool userInsert)
        {
            SRPCircuit newInsert = SyncfusionSymbolCreator.Instance.InitializeNewComplexeComponent(businessComplexeComponent.ComplexeComponentType);
            newInsert.Name = businessComplexeComponent.BusinessIdentifier.ToString();
            newInsert.BusinessIdentifier = businessComplexeComponent.BusinessIdentifier;
            newInsert.PinPointOffset = new SizeF(0, 0);

            newInsert.PinPoint = new PointF(businessComplexeComponent.TopLeft.X, businessComplexeComponent.TopLeft.Y);

            if (newInsert.MainAnnotation != null)
            {
                initSwitchboardAnnotations(newInsert, businessComplexeComponent);
            }

            Point positionOffset = businessComplexeComponent.TopLeft;
            Dictionary<ComponentType, SRPComponentTypes> componentTypeToDependentComponentTypeMap = SyncfusionSymbolCreator.DiagramDataToDiagramComponentTypes;
            List<BusinessResizeableComponent> resizeableComponentsWithNoPosition = new List<BusinessResizeableComponent>();
            foreach (BusinessComponent businessComponent in businessComplexeComponent.ClonedBusinessComponents.Values)
            {
                foreach (SRPComponent srpComponent in newInsert.SrpComponents.Values)
                {
                    // A graphical sub-component is paired with the first business component of the
                    // mapped type that is still unclaimed. A BusinessIdentifier of Guid.Empty
                    // marks it as unclaimed. Pairing therefore depends on the order of both
                    // collections when a type occurs twice.
                    if (componentTypeToDependentComponentTypeMap[businessComponent.ComponentType] == srpComponent.ComponentType && srpComponent.BusinessIdentifier == Guid.Empty)
                    {
                        associateGraphicalToBusinessComponents(businessComponent, srpComponent);

                        //the following part manage size positioning of the graphical component and proxy graphicals, it must be done before the connection point association
                        BusinessResizeableComponent businessResizeableComponent = businessComponent as BusinessResizeableComponent;
                        if (businessResizeableComponent != null)
                        {
                            resizeableComponentsWithNoPosition.Add(businessResizeableComponent);
                            ISRPResizeable currentSrcGraphicalResizeable = srpComponent as ISRPResizeable;
                            if (currentSrcGraphicalResizeable != null)
                            {
                                currentSrcGraphicalResizeable.IncreaseStep = businessResizeableComponent.IncreaseStep;
                            }
                        }
                        foreach (SRPConnectionPoint connectionPoint in srpComponent.InPorts)
                        {
                            connectionPoint.BusinessCircuitIdentifier = businessComplexeComponent.BusinessIdentifier;
                            connectionPoint.BusinessComponentIdentifier = businessComponent.BusinessIdentifier;

                            PointF tmpPosition = connectionPoint.GetPosition();

                            foreach (KeyValuePair<Guid, BusinessConnectionPoint> cpList in businessComponent.ClonedConnectionPoints)
                            {
                                // For in-ports, the Input and DirectInput business points are told
                                // apart by the port's CustomName. The business point takes the
                                // graphical port's position, and the port takes the business key.
                                // The first match ends the search, so each port claims at most one
                                // business point.
                                if (cpList.Value.PointType == ConnectionPointType.Input && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort && connectionPoint.CustomName == "MainInPort")
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.DirectUpsInput && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort && connectionPoint.CustomName == "DirectInPort")
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Coupling && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Both)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Output && !connectionPoint.IsRightCoupler && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.OutPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Output && connectionPoint.IsRightCoupler && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.OutPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                            }
                        }
                        // Out-ports are matched by point type alone, with no CustomName test,
                        // unlike the in-ports above.
                        foreach (SRPConnectionPoint connectionPoint in srpComponent.OutPorts)
                        {
                            PointF tmpPosition = connectionPoint.GetPosition();
                            connectionPoint.BusinessCircuitIdentifier = businessComplexeComponent.BusinessIdentifier;
                            connectionPoint.BusinessComponentIdentifier = businessComponent.BusinessIdentifier;
                            foreach (KeyValuePair<Guid, BusinessConnectionPoint> cpList in businessComponent.ClonedConnectionPoints)
                            {
                                if (cpList.Value.PointType == ConnectionPointType.Input && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.DirectUpsInput && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.InPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Coupling && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Both)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Output && !connectionPoint.IsRightCoupler && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.OutPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                                else if (cpList.Value.PointType == ConnectionPointType.Output && connectionPoint.IsRightCoupler && connectionPoint.ConnectionPointType == Syncfusion.Windows.Forms.Diagram.ConnectionPointType.OutPort)
                                {
                                    cpList.Value.TopLeft = new Point(tmpPosition.X, tmpPosition.Y);
                                    connectionPoint.BusinessIdentifier = cpList.Key;
                                    break;
                                }
                            }
                        }

                        // Registered under the business identifier just assigned. A duplicate
                        // identifier makes Dictionary.Add throw.
                        this.srpGroups.Add(srpComponent.BusinessIdentifier, srpComponent);
                        // When loading a saved diagram, each sub-component is placed at its stored
                        // business position, converted into the circuit's node coordinates.
                        if (!userInsert && !SingleLineDiagramData.AutomaticGeneration)
                        {
                            srpComponent.PinPoint = newInsert.ConvertToNodeCoordinates(new PointF(businessComponent.TopLeft.X, businessComponent.TopLeft.Y));
                            newInsert.PinPointOffset = new SizeF();
                        }
                        else
                        {
                            // For user inserts and automatic generation, the business
                            // sub-components are laid out one after another from the circuit's
                            // top-left corner.
                            businessComponent.Translate(new Size(positionOffset.X, positionOffset.Y));
                            // Bar-type circuits chain their parts to the right by width; all
                            // others stack downwards by height. Example: starting at (0, 0), parts
                            // 20 high land at Y 0, 20 and 40.
                            if (businessComponent.OwnerComponent.ComplexeComponentType == ComplexeComponentType.LVBusbarVertical ||
                                businessComponent.OwnerComponent.ComplexeComponentType == ComplexeComponentType.MVBusbarVertical ||
                                businessComponent.OwnerComponent.ComplexeComponentType == ComplexeComponentType.LVBusbarHorizontal ||
                                businessComponent.OwnerComponent.ComplexeComponentType == ComplexeComponentType.LVTransformerBarHorizontal)
                            {
                                positionOffset = new Point(positionOffset.X + businessComponent.Bounding.Width, positionOffset.Y);
                            }
                            else
                            {
                                positionOffset = new Point(positionOffset.X, positionOffset.Y + businessComponent.Bounding.Heigth);
                            }
                        }
                        break;
                    }
                }
            }


            foreach (SRPOrthogonalLink link in newInsert.SrpLinks.Values)
            {
                // Each internal link is bound to the business connection found through the
                // business identifier of its head port. Links with no business connection are not
                // registered.
                BusinessConnection tmpCnx = singleLineDiagramData.GetBusinessConnectionFromPoint(((SRPConnectionPoint)link.HeadEndPoint.Port).BusinessIdentifier);
                if (tmpCnx != null)
                {
                    link.BusinessIdentifier = tmpCnx.BusinessIdentifier;
                    this.srpOrthogonalLinks.Add(link.BusinessIdentifier, link);
                }
            }

            if (userInsert)
            {
                newInsert.Inserting = true;
            }

            // Must come before RegisterGraphicalInsert and the annotation sync, which work on the
            // circuit once it is part of the model.
            this.Model.AppendChild(newInsert);

            if (newInsert.NotRigidComponent != null)
            {
                newInsert.DefineReferenceLink(newInsert.NotRigidComponent.IdInCircuit, singleLineDiagramData.GetOppositeConnectedComponentName);
                newInsert.NotRigidComponent.AddActionBarItems(initializeShowHideCableActionBarItems());
                newInsert.ReferenceLink.IsReferenceLink = businessComplexeComponent.ShowNotRigidPartAsReference;

                businessComplexeComponent.ShowNotRigidPartAsReferenceChanged += new EventHandler<EventArgs>(this.businessComplexeComponent_ShowNotRigidPartAsReferenceChanged);

            }

            //should be called after this.base.Model.AppendChild(newInsert)
            this.RegisterGraphicalInsert(newInsert);
            newInsert.SynchronizeMainAnnotationPosition();
            this.srpGroups.Add(newInsert.BusinessIdentifier, newInsert);

            if (newInsert.NotRigidComponent != null)
            {
                this.updateActionItemCableState(businessComplexeComponent.ShowNotRigidPartAsReference ? ActionItemCableStateTypes.Hidden : ActionItemCableStateTypes.Visible, businessComplexeComponent);
            }

            PointF position = PointF.Empty;
            if (userInsert)
            {
                // The drop position is the mouse position snapped to the grid and converted to
                // model units.
                position = this.Controller.ConvertToModelCoordinates(this.Controller.View.Grid.GetNearestGridPoint(this.PointToClient(Control.MousePosition)));
                bool translate = true;
                // If any sub-component is resizeable, the whole circuit is not translated here;
                // the loop below moves only those parts instead.
                foreach (KeyValuePair<Guid, BusinessComponent> businessComponent in businessComplexeComponent.ClonedBusinessComponents)
                {
                    if (resizeableComponentsWithNoPosition.Contains(businessComponent.Value as BusinessResizeableComponent))
                    {
                        translate = false;
                        break;
                    }
                }
                if (translate == true)
                {
                    businessComplexeComponent.Translate(position.X, position.Y, false);
                }

            }
            foreach (BusinessResizeableComponent resizeableComponentWithNoPosition in resizeableComponentsWithNoPosition)
            {
                if (userInsert)
                {
                    resizeableComponentWithNoPosition.Translate(position.X, position.Y, true);
                    newInsert.PinPoint = position;
                }
                // Size and connection points of resizeable parts are computed only now, because
                // they depend on the final translation.
                resizeableComponentWithNoPosition.InitializeSizeAndConnectionPoint();
                resizeableComponentWithNoPosition.UpdateDynamicConnectionPoint();
            }

            // Clears the selection so that the new circuit does not join an old one.
            this.Controller.SelectionList.Clear();
            // While pasting, Insert is not called here; the paste handler drives placement through
            // its own move tool.
            if (!SingleLineDiagramData.PastingComponentState)
            {
                newInsert.Insert();
            }

 
            if (userInsert)
            {
                NodeCollection nodesToMove = new NodeCollection();
                if (newInsert != null)
                {
                    nodesToMove.Add(newInsert);
                }
                // Hands the new circuit to a move tool in insertion mode so that it follows the
                // mouse until dropped.
                SRPMoveTool tool = SRPMoveTool.CreateSRPMoveTool(this.SRPController, null, nodesToMove, MovingTypes.Insertion, false);
                this.Controller.ActiveTool = (Tool)tool;
            }
        }

        /// <summary>
        /// Copies label, value and display mode of the four switchboard annotations from the
        /// business component to the graphic. Each annotation is copied only when both sides exist.
        /// </summary>
        private static void initSwitchboardAnnotations(SRPCircuit newInsert, BusinessComplexeComponent businessComplexeComponent)
        {
            // Indexing the mapping throws if one of these four types is missing from it.
            SRPAnnotationText name = newInsert.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[BusinessAnnotationTypes.Name]);
            SRPAnnotationText ip = newInsert.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[BusinessAnnotationTypes.SwitchboardIp]);
            SRPAnnotationText rating = newInsert.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[BusinessAnnotationTypes.SwitchboardRating]);
            SRPAnnotationText range = newInsert.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[BusinessAnnotationTypes.SwitchboardRange]);
            Annotation nameAnn = businessComplexeComponent.ComponentAnnotation.Annotation(BusinessAnnotationTypes.Name);
            Annotation ipAnn = businessComplexeComponent.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardIp);
            Annotation ratingAnn = businessComplexeComponent.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardRating);
            Annotation rangeAnn = businessComplexeComponent.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardRange);
            if (nameAnn != null && name != null)
            {
                name.SetLabel(nameAnn.Label);
                name.SetValue(nameAnn.Value);
                name.SetDisplayMode(convertDisplayMode(nameAnn.DisplayMode));
            }
            if (rangeAnn != null && range != null)
            {
                range.SetLabel(rangeAnn.Label);
                range.SetValue(rangeAnn.Value);
                range.SetDisplayMode(convertDisplayMode(rangeAnn.DisplayMode));
            }
            if (ratingAnn != null && rating != null)
            {
                rating.SetLabel(ratingAnn.Label);
                rating.SetValue(ratingAnn.Value);
                rating.SetDisplayMode(convertDisplayMode(ratingAnn.DisplayMode));
            }
            if (ipAnn != null && ip != null)
            {
                ip.SetLabel(ipAnn.Label);
                ip.SetValue(ipAnn.Value);
                ip.SetDisplayMode(convertDisplayMode(ipAnn.DisplayMode));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void businessComplexeComponent_ShowNotRigidPartAsReferenceChanged(object sender, EventArgs e)
        {
            BusinessComplexeComponent businessComplexeComponent = sender as BusinessComplexeComponent;
            // The sender must be a complex component that already has a circuit registered.
            SRPCircuit newInsert = srpGroups[businessComplexeComponent.BusinessIdentifier] as SRPCircuit;
            newInsert.ReferenceLink.IsReferenceLink = businessComplexeComponent.ShowNotRigidPartAsReference;
        }


        private static Collection<SRPActionBarItem> initializeShowHideCableActionBarItems()
        {
            // Builds the one toggle item that shows or hides a circuit's cable part, with one
            // tooltip for each state.
            Bitmap visibleCable = BaseNodesResources.VisibleCable;
            Bitmap hiddenCable = BaseNodesResources.HiddenCable;

            Dictionary<string, string> toolTipTextDictionnary = new Dictionary<string, string>();
            toolTipTextDictionnary.Add("Selected", BaseNodesResources.ToolTip_LinkShown);
            toolTipTextDictionnary.Add("Unselected", BaseNodesResources.ToolTip_LinkHidden);
            SRPActionBarToggleButtonItem srpVisibleCableActionBarToggleButtonItem = new SRPActionBarToggleButtonItem(visibleCable, hiddenCable, SRPActionBarItemActionType.VisibleCable, new SizeF(21, 21), toolTipTextDictionnary);

            Collection<SRPActionBarItem> actionBarItems = new Collection<SRPActionBarItem>();

            actionBarItems.Add(srpVisibleCableActionBarToggleButtonItem);

            return actionBarItems;
        }
        #endregion //SRP to Syncfusion class binding

        #region event register/unregister

        /// <summary>
        /// Registers the graphical insert.
        /// </summary>
        /// <param name="newInsert">The new insert.</param>
        private void RegisterGraphicalInsert(SRPCircuit newInsert)
        {
            this.RegisterGraphicalSRPCircuitEvent(newInsert);

            foreach (SRPComponent currentComponent in newInsert.SrpComponents.Values)
            {
                this.RegisterGraphicalSRPComponentEvent(currentComponent);
            }
        }

        /// <summary>
        /// Unregisters the graphical insert.
        /// </summary>
        /// <param name="newInsert">The new insert.</param>
        private void UnregisterGraphicalInsert(SRPCircuit newInsert)
        {
            this.UnregisterGraphicalSRPCircuitEvent(newInsert);

            foreach (SRPComponent currentComponent in newInsert.SrpComponents.Values)
            {
                this.UnregisterGraphicalSRPComponentEvent(currentComponent);
            }
        }

        /// <summary>
        /// Registers the graphical SRP circuit event.
        /// </summary>
        /// <param name="circuit">The circuit.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "circuit.MainAnnotation is checked against null on the first line of the method")]
        private void RegisterGraphicalSRPCircuitEvent(SRPCircuit circuit)
        {
            if (circuit != null && circuit.MainAnnotation != null)
            {
                circuit.MainAnnotation.MouseEnter += new EventHandler<EventArgs>(this.MainAnnotation_MouseEnter);
            }
        }

        /// <summary>
        /// Unregisters the graphical SRP circuit event.
        /// </summary>
        /// <param name="circuit">The circuit.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "circuit.MainAnnotation is checked against null on the first line of the method")]
        private void UnregisterGraphicalSRPCircuitEvent(SRPCircuit circuit)
        {
            if (circuit != null && circuit.MainAnnotation != null)
            {
                circuit.MainAnnotation.MouseEnter -= new EventHandler<EventArgs>(this.MainAnnotation_MouseEnter);
            }
        }

        /// <summary>
        /// Registers the graphical SRP component event.
        /// </summary>
        /// <param name="component">The component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "component.MainAnnotation is checked against null on the first line of the method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "component.ActionBar is checked against null on the first line of the method")]
        private void RegisterGraphicalSRPComponentEvent(SRPComponent component)
        {
            if (component != null)
            {
                if (component.MainAnnotation != null)
                {
                    component.MainAnnotation.MouseEnter += new EventHandler<EventArgs>(this.MainAnnotation_MouseEnter);
                }
                if (component.ActionBar != null)
                {
                    component.ActionBar.ActionBarItemClicked += new EventHandler<EventArgs>(this.ActionBar_ActionBarItemClicked);
                    component.ActionBar.ComponentIdentifier = component.BusinessIdentifier;
                }
            }
        }

        /// <summary>
        /// Unregisters the graphical SRP component event.
        /// </summary>
        /// <param name="component">The component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "component.MainAnnotation is checked against null on the first line of the method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "component.ActionBar is checked against null on the first line of the method")]
        private void UnregisterGraphicalSRPComponentEvent(SRPComponent component)
        {
            if (component != null)
            {
                if (component.MainAnnotation != null)
                {
                    component.MainAnnotation.MouseEnter -= new EventHandler<EventArgs>(this.MainAnnotation_MouseEnter);
                }
                if (component.ActionBar != null)
                {
                    component.ActionBar.ActionBarItemClicked -= new EventHandler<EventArgs>(this.ActionBar_ActionBarItemClicked);
                    component.ActionBar.ComponentIdentifier = component.BusinessIdentifier;

                }

            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the MainAnnotation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void MainAnnotation_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the ToolTipShow event of the SRPSelectTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ToolTipToolEventArgs"/> instance containing the event data.</param>
        private void SRPSelectTool_ToolTipShow(object sender, ToolTipToolEventArgs e)
        {
            if (e.ToolTipText != null)
            {
                // The mouse position is taken relative to the parent but shown relative to this
                // control, and placed 15 right and 5 down of that point. The tooltip closes after
                // 500 ms.
                System.Drawing.Point clientPosition = this.Parent.PointToClient(Control.MousePosition);
                diagramToolTip.Show(e.ToolTipText, this, clientPosition.X + 15, clientPosition.Y + 5, 500);
            }
        }

        /// <summary>
        /// Handles the ComponentMouseEnterSpecificValue event of the MainAnnotation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AnnotationSpecificValueEventArgs"/> instance containing the event data.</param>
        private void MainAnnotation_MouseEnterSpecificValue(object sender, AnnotationSpecificValueEventArgs e)
        {
            if (e.AnnotationText != null)
            {
                diagramToolTip.Hide(this);
                System.Drawing.Point clientPosition = this.Parent.PointToClient(Control.MousePosition);
                diagramToolTip.Show(e.AnnotationText.ToolTip, this, clientPosition.X + 15, clientPosition.Y + 5);
                this.Focus();
            }
        }

        /// <summary>
        /// Handles the ComponentMouseLeaveSpecificValue event of the MainAnnotation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AnnotationSpecificValueEventArgs"/> instance containing the event data.</param>
        private void MainAnnotation_MouseLeaveSpecificValue(object sender, AnnotationSpecificValueEventArgs e)
        {
            diagramToolTip.Hide(this);
        }

        /// <summary>
        /// Handles the ActionBarItemClicked event of the ActionBar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void ActionBar_ActionBarItemClicked(object sender, EventArgs e)
        {
            SRPActionBarItem castedSender = sender as SRPActionBarItem;
            if (castedSender != null)
            {
                switch (castedSender.ActionBarItemActionType)
                {
                    case SRPActionBarItemActionType.SwitchState:
                        this.singleLineDiagramData.ChangeSwitchState(castedSender.ComponentIdentifier);
                        break;
                    case SRPActionBarItemActionType.VisibleCable:
                        GuiController.ChangeVisibleCableState(castedSender.ComponentIdentifier);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion // event register/unregister

        #region SingleLineData binding
        /// <summary>
        /// Registers the single line diagram data.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All the events needs to be registered and so it is impossible to reduces the complexity.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "singleLineDiagramData.DisplayMode", Justification = "Reviewed. Suppression is OK here, singleLineDiagramData already checked")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "singleLineDiagramData.CurrentExploitationMode", Justification = "Reviewed. Suppression is OK here, singleLineDiagramData already checked")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "singleLineDiagramData.EmptyDiagram_HelpText", Justification = "Reviewed. Suppression is OK here, singleLineDiagramData already checked")]
        private void registerSingleLineDiagramData()
        {
            // Builds the whole graphic from the data inside one update. Components and connections
            // already in the lookup are skipped, so a second call adds only what is missing.
            if (this.singleLineDiagramData != null)
            {
                this.BeginUpdate();
                this.SRPModel.GetSwitchboardGuidComponentList = new GetSwitchboardGuidComponentList(this.singleLineDiagramData.GetSwitchboardGuidComponentList);
                SRPView sRPView = this.View as SRPView;
                sRPView.MutualSourceToLink = new GetMutualSourceToLink(this.singleLineDiagramData.SourceMutualisationIdentifiers);

                // The resize and connection point handlers are attached before the insert loop
                // because inserting resizeable components raises those events.
                this.singleLineDiagramData.SingleLineDiagramDataComponentResized += new EventHandler<SingleLineDiagramDataComponenResizedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentResized);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointAdded += new EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointRemoved += new EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointRemoved);

                foreach (BusinessComplexeComponent businessComplexeComponent in this.singleLineDiagramData.ClonedBusinessComplexeComponents.Values)
                {
                    if (!this.srpGroups.ContainsKey(businessComplexeComponent.BusinessIdentifier))
                    {
                        this.insertComplexeComponent(businessComplexeComponent, false);
                    }
                }
                foreach (BusinessConnection connection in this.singleLineDiagramData.ClonedBusinessConnections.Values)
                {
                    // Connections with an empty identifier have no graphic.
                    if (!this.srpOrthogonalLinks.ContainsKey(connection.BusinessIdentifier) && connection.BusinessIdentifier != Guid.Empty)
                    {
                        this.insertConnection(connection, connection.FirstPoint.BusinessIdentifier, connection.SecondPoint.BusinessIdentifier);
                    }
                }
                // The add, move and remove handlers are attached only after the initial build, so
                // building does not insert components twice.
                this.singleLineDiagramData.SingleLineDiagramDataComponentAdded += new EventHandler<SingleLineDiagramDataComponentEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentMoved += new EventHandler<SingleLineDiagramDataComponentMovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentRemoved += new EventHandler<SingleLineDiagramDataComponentEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentRemoved);
                this.singleLineDiagramData.SingleLineDataComponentChanged += new EventHandler<SingleLineDiagramDataComponentChangedEventArg>(this.singleLineDiagramData_SingleLineDataComponentChanged);
                this.singleLineDiagramData.SingleLineDiagramDataConnectionAdded += new EventHandler<SingleLineDiagramDataConnectionEventArg>(this.singleLineDiagramData_SingleLineDiagramDataConnectionAdded);
                this.singleLineDiagramData.SingleLineDiagramDataConnectionRemoved += new EventHandler<SingleLineDiagramDataConnectionEventArg>(this.singleLineDiagramData_SingleLineDiagramDataConnectionRemoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentAnnotationChanged += new EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentAnnotationChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointMoved += new EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointChanged += new EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentVisualChanged += new EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentVisualChanged);
                this.singleLineDiagramData.SingleLineDiagramDataExploitationModeChanged += new EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataExploitationModeChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentActionToolItemStateChanged += new EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentActionToolItemStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentManualChoiceStateChanged += new EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentManualChoiceStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentSolutionErrorStateChanged += new EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentSolutionErrorStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentSelectivityStateChanged += new EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentSelectivityStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentVisibilityChanged += new EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentVisibilityChanged);
                this.singleLineDiagramData.SingleLineDiagramDataEditModeChanged += new EventHandler<SingleLineDiagramDataEditModeChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataEditModeChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentsPasted += new EventHandler<SingleLineDiagramDataComponentsPastedEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentsPasted);
                // Pushes the current display, style, exploitation mode and visibility state onto
                // the new graphic.
                this.singleLineDiagramData.UpdateDisplayMode();
                this.singleLineDiagramData.UpdateDynamicVisualStyle();
                this.singleLineDiagramData.UpdateCurrentExploitationMode(this.singleLineDiagramData.CurrentExploitationMode);
                this.singleLineDiagramData.UpdateMutualSourcesInternalVisibility();
                this.singleLineDiagramData.UpdateLvSwitchboardAnnotation();

                // The help text node is read-only, so it is unlocked only for the time of this
                // write.
                this.SRPModel.EmptyHelpTextNode.ReadOnly = false;
                this.SRPModel.EmptyHelpTextNode.Text = this.singleLineDiagramData.EmptyDiagram_HelpText;
                this.SRPModel.EmptyHelpTextNode.ReadOnly = true;

                this.RestoreDefaultZoomFactor();
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Starts a move tool in paste mode on the pasted circuits, keeping the current tool to
        /// return to. Identifiers with no graphic are skipped.
        /// </summary>
        private void singleLineDiagramData_SingleLineDiagramDataComponentsPasted(object sender, SingleLineDiagramDataComponentsPastedEventArg e)
        {
            NodeCollection nodeToMove = new NodeCollection();
            foreach (Guid blockGuid in e.FunctionalBlockIdentifier)
            {
                Node srpCircuitNode = this.getSRPGroupFromGuid(blockGuid);
                if (srpCircuitNode != null)
                {
                    nodeToMove.Add(srpCircuitNode);
                }
            }
            var m = SRPMoveTool.CreateSRPMoveTool(this.SRPController, this.Controller.ActiveTool, nodeToMove, MovingTypes.Pasting, false);
            this.Controller.ActiveTool = m;
        }

        /// <summary>
        /// Unregisters the single line diagram data.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All the events needs to be registered and so it is impossible to reduces the complexity.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "All the events needs to be unregistered.")]
        private void unRegisterSingleLineDiagramData()
        {
            // Detaches every handler that registerSingleLineDiagramData attached, then empties the
            // model and both lookups. It does this even when no data was set.
            if (this.singleLineDiagramData != null)
            {
                this.singleLineDiagramData.SingleLineDiagramDataComponentAdded -= new EventHandler<SingleLineDiagramDataComponentEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentMoved -= new EventHandler<SingleLineDiagramDataComponentMovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentRemoved -= new EventHandler<SingleLineDiagramDataComponentEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentRemoved);
                this.singleLineDiagramData.SingleLineDataComponentChanged -= new EventHandler<SingleLineDiagramDataComponentChangedEventArg>(this.singleLineDiagramData_SingleLineDataComponentChanged);
                this.singleLineDiagramData.SingleLineDiagramDataConnectionAdded -= new EventHandler<SingleLineDiagramDataConnectionEventArg>(this.singleLineDiagramData_SingleLineDiagramDataConnectionAdded);
                this.singleLineDiagramData.SingleLineDiagramDataConnectionRemoved -= new EventHandler<SingleLineDiagramDataConnectionEventArg>(this.singleLineDiagramData_SingleLineDiagramDataConnectionRemoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentAnnotationChanged -= new EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentAnnotationChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentResized -= new EventHandler<SingleLineDiagramDataComponenResizedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentResized);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointAdded -= new EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointRemoved -= new EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointRemoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointMoved -= new EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentConnectionPointChanged -= new EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentVisualChanged -= new EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentVisualChanged);
                this.singleLineDiagramData.SingleLineDiagramDataExploitationModeChanged -= new EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataExploitationModeChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentActionToolItemStateChanged -= new EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentActionToolItemStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentManualChoiceStateChanged -= new EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentManualChoiceStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentSelectivityStateChanged -= new EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentSelectivityStateChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentVisibilityChanged -= new EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataComponentVisibilityChanged);
                this.singleLineDiagramData.SingleLineDiagramDataEditModeChanged -= new EventHandler<SingleLineDiagramDataEditModeChangedEventArg>(this.singleLineDiagramData_SingleLineDiagramDataEditModeChanged);
                this.singleLineDiagramData.SingleLineDiagramDataComponentsPasted -= new EventHandler<SingleLineDiagramDataComponentsPastedEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentsPasted);


            }

            SRPModel.GetSwitchboardGuidComponentList = null;
            base.Model.Clear();
            this.srpGroups.Clear();
            this.srpOrthogonalLinks.Clear();
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentMoved event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentMovedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentMoved(object sender, SingleLineDiagramDataComponentMovedEventArg e)
        {
            SRPGroup srpGroup = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
            if (srpGroup != null)
            {
                // The graphical group is shifted by the business delta (new minus old) rather than
                // placed at the new position, so an offset already present in the graphic is kept.
                srpGroup.Translate(e.NewPosition.X - e.OldPosition.X, e.NewPosition.Y - e.OldPosition.Y);
                SRPCircuit movedCircuitGroup = srpGroup as SRPCircuit;
                if (movedCircuitGroup != null)
                {
                    foreach (SRPGroup circuitGroup in this.srpGroups.Values)
                    {
                        SRPCircuit circuitGroup2 = circuitGroup as SRPCircuit;
                        if (circuitGroup2 != null && circuitGroup2 != movedCircuitGroup)
                        {
                            // The check runs both ways because
                            // verifyOverlappedNonConnectedComponent only tests the end points of
                            // its first argument.
                            if (this.verifyOverlappedNonConnectedComponent(movedCircuitGroup, circuitGroup2) || this.verifyOverlappedNonConnectedComponent(circuitGroup2, movedCircuitGroup))
                            {
                                // Only the first moved circuit found for a given overlapped
                                // circuit is recorded; the key is the overlapped circuit.
                                if (!e.NotConnectedOverlappingComponents.ContainsKey(circuitGroup2.BusinessIdentifier))
                                {
                                    e.NotConnectedOverlappingComponents.Add(circuitGroup2.BusinessIdentifier, movedCircuitGroup.BusinessIdentifier);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one unconnected end point of movedCircuit lies inside
        /// circuit's bounds widened by overlappingTolerance. It returns false as soon as any
        /// connected end point of movedCircuit is linked to circuit, because circuits that are
        /// connected to each other count as not overlapping.
        /// </summary>
        private bool verifyOverlappedNonConnectedComponent(SRPCircuit movedCircuit, SRPCircuit circuit)
        {
            List<SRPConnectionPoint> connectionPointList = new List<SRPConnectionPoint>(movedCircuit.TailEndPoints);
            connectionPointList.AddRange(movedCircuit.HeadEndPoints);

            bool overlap = false;

            foreach (SRPConnectionPoint currentCP in connectionPointList)
            {
                PointF currentCpModelPosition = currentCP.Container.ConvertToModelCoordinates(currentCP.GetPosition());
                if (currentCP.Connections.Count == 0)
                {
                    // With a tolerance of 10 and a bounding box from X 100 to 200, an end point at
                    // X 95 counts as inside and one at X 89 does not. The same 10-unit margin
                    // applies on every side.
                    if (currentCpModelPosition.Y >= circuit.BoundingRectangle.Top - overlappingTolerance &&
                        currentCpModelPosition.Y <= circuit.BoundingRectangle.Bottom + overlappingTolerance &&
                        currentCpModelPosition.X >= circuit.BoundingRectangle.Left - overlappingTolerance &&
                        currentCpModelPosition.X <= circuit.BoundingRectangle.Right + overlappingTolerance)
                    {
                        overlap = true;
                    }
                }
                else
                {
                    SRPConnectionPoint remoteConnectionPoint = this.SRPModel.GetConnectedSRPConnectionPoint(currentCP);
                    if (remoteConnectionPoint != null && remoteConnectionPoint.BusinessCircuitIdentifier == circuit.BusinessIdentifier)
                    {
                        // A real connection to the other circuit overrides any overlap found
                        // earlier in the loop, and the loop ends at once.
                        overlap = false;
                        break;
                    }
                }
            }

            return overlap;
        }
        /// <summary>
        /// Handles the SingleLineDiagramDataComponentResized event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponenResizedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentResized(object sender, SingleLineDiagramDataComponenResizedEventArg e)
        {
            ISRPResizeable srpResizeableComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPResizeable;
            if (srpResizeableComponent != null)
            {
                srpResizeableComponent.UpdatePositionAndSize(new PointF(e.NewPosition.X, e.NewPosition.Y), new SizeF(e.NewSize.Width, e.NewSize.Heigth));
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentConnectionPointAdded event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentConnectionPointAddedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointAdded(object sender, SingleLineDiagramDataComponentConnectionPointAddedEventArg e)
        {
            SRPResizeableComponent srpResizeableComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPResizeableComponent;
            if (srpResizeableComponent != null)
            {
                // The new graphical point gets the business point's position and key, and its
                // point type is converted through the mapping.
                SRPConnectionPoint addedCP = srpResizeableComponent.AddConnectionPoint(new PointF(e.BusinessConnectionPoint.TopLeft.X, e.BusinessConnectionPoint.TopLeft.Y), e.BusinessConnectionPoint.BusinessIdentifier, e.BusinessComponent.BusinessIdentifier, schematicToSyncfusionConnectionPointTypeMapping[e.BusinessConnectionPoint.PointType]);
                if (addedCP != null)
                {
                    addedCP.BusinessIdentifier = e.BusinessConnectionPoint.BusinessIdentifier;
                    addedCP.BusinessComponentIdentifier = srpResizeableComponent.BusinessIdentifier;
                    // The parent of a resizeable component is expected to be an SRPCircuit,
                    // because of the cast.
                    addedCP.BusinessCircuitIdentifier = ((SRPCircuit)srpResizeableComponent.Parent).BusinessIdentifier;
                }
            }
        }


        /// <summary>
        /// Handles the SingleLineDiagramDataComponentConnectionPointRemoved event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentConnectionPointRemovedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointRemoved(object sender, SingleLineDiagramDataComponentConnectionPointRemovedEventArg e)
        {
            SRPResizeableComponent srpResizeableComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPResizeableComponent;
            if (srpResizeableComponent != null)
            {
                srpResizeableComponent.RemoveConnectionPoint(e.BusinessConnectionPoint.BusinessIdentifier, schematicToSyncfusionConnectionPointTypeMapping[e.BusinessConnectionPoint.PointType]);
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentConnectionPointMoved event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentConnectionPointMovedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointMoved(object sender, SingleLineDiagramDataComponentConnectionPointMovedEventArg e)
        {
            ISRPResizeable srpResizeableComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPResizeable;
            if (srpResizeableComponent != null)
            {
                srpResizeableComponent.MoveConnectionPoint(new PointF(e.BusinessConnectionPoint.TopLeft.X, e.BusinessConnectionPoint.TopLeft.Y), e.BusinessConnectionPoint.BusinessIdentifier);
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentConnectionPointChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentConnectionPointChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentConnectionPointChanged(object sender, SingleLineDiagramDataComponentConnectionPointChangedEventArg e)
        {
            SRPResizeableComponent srpResizeableComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPResizeableComponent;
            if (srpResizeableComponent != null)
            {
                srpResizeableComponent.UpdateConnectionPoint(e.OldBusinessConnectionPoint.BusinessIdentifier, e.NewBusinessConnectionPoint.BusinessIdentifier);
            }
        }

        /// <summary>
        /// Handles the SingleLineDataComponentChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDataComponentChanged(object sender, SingleLineDiagramDataComponentChangedEventArg e)
        {
            SRPGroup group = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentVisualChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentVisualChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentVisualChanged(object sender, SingleLineDiagramDataComponentVisualChangedEventArg e)
        {
            switch (e.VisualChangedType)
            {
                case VisualChangedType.Conductor:
                    ISRPDynamicVisual srpDynamicVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicVisual;
                    if (srpDynamicVisual != null)
                    {
                        srpDynamicVisual.ApplyVisualType(e.VisualConductorChangedType);
                    }
                    break;
                case VisualChangedType.Ups:
                    ISRPDynamicUpsVisual srpDynamicUpsVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicUpsVisual;
                    if (srpDynamicUpsVisual != null)
                    {
                        srpDynamicUpsVisual.ApplyVisualType(e.VisualUpsChangedType);
                    }
                    break;
                case VisualChangedType.UpsTransfo:
                    ISRPDynamicUpsTransfoVisual srpDynamicUpsTransfoTypeOfVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicUpsTransfoVisual;
                    if (srpDynamicUpsTransfoTypeOfVisual != null)
                    {
                        srpDynamicUpsTransfoTypeOfVisual.ApplyVisualType(e.VisualTransfoUpsChangedTypes);
                    }
                    break;
                case VisualChangedType.SEA:
                    ISRPDynamicSEAVisual visualSeatyVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicSEAVisual;
                    if (visualSeatyVisual != null)
                    {
                        visualSeatyVisual.ApplyVisualType(e.VisualSeaChangedType);
                    }
                    break;
                case VisualChangedType.LVLVTransformerType:
                    ISRPDynamicLVLVTransformerTypeVisual srpDynamicLVLVTransformerTypeVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicLVLVTransformerTypeVisual;
                    if (srpDynamicLVLVTransformerTypeVisual != null)
                    {
                        srpDynamicLVLVTransformerTypeVisual.ApplyVisualType(e.VisualLVLVTransformerTypes);
                    }
                    break;
                case VisualChangedType.DDR:
                    ISRPDynamicDDRVisual srpDynamicDDRVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicDDRVisual;
                    if (srpDynamicDDRVisual != null)
                    {
                        srpDynamicDDRVisual.ApplyVisualType(e.VisualDDRChangedType);
                    }
                    break;
                case VisualChangedType.NoProtection:
                    ISRPDynamicNoProtectionVisual srpDynamicNoProtectionDDRVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicNoProtectionVisual;
                    BusinessComponent businessComponentMV = e.BusinessComponent;
                    if (businessComponentMV != null)
                    {
                        if (businessComponentMV.OwnerComponent.ComplexeComponentType == ComplexeComponentType.LVBusbarHorizontal ||
                            businessComponentMV.OwnerComponent.ComplexeComponentType == ComplexeComponentType.MVBusbarVertical ||
                            businessComponentMV.OwnerComponent.ComplexeComponentType == ComplexeComponentType.LVBusbarVertical)
                        {
                            if (srpDynamicNoProtectionDDRVisual != null)
                                break;
                        }
                        else
                        {
                            if (srpDynamicNoProtectionDDRVisual != null)
                            {
                                srpDynamicNoProtectionDDRVisual.ApplyVisualType(e.VisualNoProtection);
                                break;
                            }
                        }
                    }
                    break;
                case VisualChangedType.UpstreamProtection:
                    ISRPDynamicUpstreamProtectionVisual srpDynamicUpstreamProtectionTypeOfVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicUpstreamProtectionVisual;
                    if (srpDynamicUpstreamProtectionTypeOfVisual != null)
                    {
                        srpDynamicUpstreamProtectionTypeOfVisual.ApplyVisualType(e.VisualUpstreamProtectionChangedType);
                    }
                    break;
                case VisualChangedType.Contactor:
                    ISRPDynamicContactorVisual srpDynamicContactorVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicContactorVisual;
                    if (srpDynamicContactorVisual != null)
                    {
                        srpDynamicContactorVisual.ApplyVisualType(e.VisualContactorChangedType);
                    }
                    break;
                case VisualChangedType.MotorStarter:
                    ISRPDynamicMotorStarterTypeOfVisual srpDynamicMotorStarterVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicMotorStarterTypeOfVisual;
                    if (srpDynamicMotorStarterVisual != null)
                    {
                        srpDynamicMotorStarterVisual.ApplyVisualType(e.VisualMotorStarterChangedType);
                    }
                    break;
                case VisualChangedType.IsReversing:
                    ISRPDynamicReversingVisual srpDynamicReversingVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicReversingVisual;
                    if (srpDynamicReversingVisual != null)
                    {
                        srpDynamicReversingVisual.ApplyVisualType(e.VisualReversingChangedType);
                    }
                    break;
                case VisualChangedType.EarthConnectionTypeOf:
                    ISRPDynamicEarthConnectionTypeOfVisual srpDynamicEarthConnectionTypeOfVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicEarthConnectionTypeOfVisual;
                    if (srpDynamicEarthConnectionTypeOfVisual != null)
                    {
                        srpDynamicEarthConnectionTypeOfVisual.ApplyVisualType(e.VisualEarthConnectionTypeOfChangedType);
                    }
                    break;
                case VisualChangedType.FeedState:
                    ISRPDynamicFeedTypeOfVisual srpDynamicFeedTypeOfVisual = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as ISRPDynamicFeedTypeOfVisual;
                    if (srpDynamicFeedTypeOfVisual != null)
                    {
                        srpDynamicFeedTypeOfVisual.ApplyVisualType(e.VisualFeedTypeOfChangedType);
                        // A component with a fake ending applies the same feed type a second time
                        // to the group looked up by its own identifier.
                        if (((SRPComponent)srpDynamicFeedTypeOfVisual).HasFakeEnding)
                        {
                            ISRPDynamicFeedTypeOfVisual srpDynamicFeedTypeOfVisualfakeEnding = this.getSRPGroupFromGuid(((SRPComponent)srpDynamicFeedTypeOfVisual).BusinessIdentifier) as ISRPDynamicFeedTypeOfVisual;
                            if (srpDynamicFeedTypeOfVisualfakeEnding != null)
                            {
                                srpDynamicFeedTypeOfVisualfakeEnding.ApplyVisualType(e.VisualFeedTypeOfChangedType);
                            }
                        }
                    }
                    break;
                case VisualChangedType.ProtectionMVTypeOf:
                    SRPMVProtection mvProtection = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPMVProtection;
                    if (mvProtection != null && mvProtection.MainAnnotation != null)
                    {
                        mvProtection.ApplyVisualType(e.VisualProtectionMVTypeOf);
                    }
                    break;
                case VisualChangedType.AnnotationVisibleType:
                    SRPGroup sRPMV = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
                    if (sRPMV != null)
                    {
                        // Only the main annotation's visibility changes; the component itself
                        // stays shown.
                        if (sRPMV.MainAnnotation != null)
                            sRPMV.MainAnnotation.Visible = e.VisualAnnotationVisibleType == VisualAnnotationVisibleTypes.Visible;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentActionToolItemStateChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentActionToolItemStateChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentActionToolItemStateChanged(object sender, SingleLineDiagramDataComponentActionToolItemStateChangedEventArg e)
        {
            // A component with a switch-state item updates that item. A business identifier
            // without a component is taken to be a circuit, whose cable visibility item is updated
            // instead.
            SRPComponent srpComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPComponent;
            if (srpComponent != null)
            {
                if (e.ActionItemSwitchStateType != ActionItemSwitchStateTypes.Hidden && srpComponent.ActionBar != null)
                {
                    ISRPActionBarItemSelectable srpActionBarItemSelectable = srpComponent.ActionBar.ActionBarItemFromType(SRPActionBarItemActionType.SwitchState) as ISRPActionBarItemSelectable;
                    if (srpActionBarItemSelectable != null)
                    {
                        switch (e.ActionItemSwitchStateType)
                        {
                            case ActionItemSwitchStateTypes.Open:
                                srpActionBarItemSelectable.Selected = true;
                                break;
                            case ActionItemSwitchStateTypes.Closed:
                                srpActionBarItemSelectable.Selected = false;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else //try to update a cable visual state update
            {
                this.updateActionItemCableState(e.AtionItemCableStateType, e.BusinessComponent);
            }
        }

        private void updateActionItemCableState(ActionItemCableStateTypes actionItemCableStateType, BusinessComponent businessComponent)
        {
            SRPCircuit srpCircuit = this.getSRPGroupFromGuid(businessComponent.BusinessIdentifier) as SRPCircuit;
            // The default value of ActionItemCableStateTypes means no change.
            if (srpCircuit != null && actionItemCableStateType != default(ActionItemCableStateTypes) && srpCircuit.ActionBarReferenceLinkComponentOwner.ActionBar != null)
            {
                ISRPActionBarItemSelectable srpNotRigidPartHiddenShownActionBarItemSelectable = srpCircuit.ActionBarReferenceLinkComponentOwner.ActionBar.ActionBarItemFromType(SRPActionBarItemActionType.VisibleCable) as ISRPActionBarItemSelectable;
                if (srpNotRigidPartHiddenShownActionBarItemSelectable != null)
                {
                    switch (actionItemCableStateType)
                    {
                        case ActionItemCableStateTypes.Hidden:
                            srpNotRigidPartHiddenShownActionBarItemSelectable.Selected = false;
                            break;
                        case ActionItemCableStateTypes.Visible:
                            srpNotRigidPartHiddenShownActionBarItemSelectable.Selected = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Handles the SingleLineDiagramDataComponentManualChoiceStateChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentManualChoiceStateChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentManualChoiceStateChanged(object sender, SingleLineDiagramDataComponentManualChoiceStateChangedEventArg e)
        {
            SRPComponent srpComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPComponent;
            if (srpComponent != null && e.NotificationManualChoiceStateType != NotificationManualChoiceStateTypes.Hidden && srpComponent.NotificationBar != null)
            {
                SRPNotificationImageSwitcherItem srpNotificationManuelChoiceImageSwitcherItem;
                // DDR components use their own manual choice item.
                if (!e.IsDDR)
                {
                    srpNotificationManuelChoiceImageSwitcherItem = srpComponent.NotificationBar.ActionBarItemFromType(SRPNotificationBarItemType.ManualChoiceState) as SRPNotificationImageSwitcherItem;
                }
                else
                {
                    srpNotificationManuelChoiceImageSwitcherItem = srpComponent.NotificationBar.ActionBarItemFromType(SRPNotificationBarItemType.ManualDDRChoiceState) as SRPNotificationImageSwitcherItem;
                }
                if (srpNotificationManuelChoiceImageSwitcherItem != null)
                {
                    switch (e.NotificationManualChoiceStateType)
                    {
                        case NotificationManualChoiceStateTypes.Automatic:
                            // The state node is chosen by the enum name as text, so the item's
                            // node names must match these values.
                            srpNotificationManuelChoiceImageSwitcherItem.ShowStateNode(NotificationManualChoiceStateTypes.Automatic.ToString());
                            break;
                        case NotificationManualChoiceStateTypes.Manual:
                            srpNotificationManuelChoiceImageSwitcherItem.ShowStateNode(NotificationManualChoiceStateTypes.Manual.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Handles the statenode of the SingleLineDiagramDataComponentSelectivityStateChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentSelectivityStateChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentSelectivityStateChanged(object sender, SingleLineDiagramDataComponentSelectivityStateChangedEventArg e)
        {
            SRPComponent srpComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPComponent;

            if (srpComponent != null && e.NotificationSelectivityStateType != NotificationSelectivityStateTypes.Hidden && srpComponent.NotificationBar != null)
            {

                SRPNotificationImageSwitcherItem srpNotificationSelectivityImageSwitcherItem = srpComponent.NotificationBar.ActionBarItemFromType(SRPNotificationBarItemType.SelectivityState) as SRPNotificationImageSwitcherItem; if (srpNotificationSelectivityImageSwitcherItem != null)
                {
                    srpNotificationSelectivityImageSwitcherItem.ShowStateNode(e.NotificationSelectivityStateType.ToString());
                }
            }
        }
        /// <summary>
        /// Hides every warning icon and every visible action bar. It records which bars were
        /// visible, keyed by component identifier, so that ShowAllWarnings can restore them.
        /// </summary>
        public void HideAllWarnings()
        {
            SRPModel test = (this.Model as SRPModel);
            int max = test.ChildCount;
            // The record is emptied on each call, so only the state from the last hide is kept.
            if (tempiconStates1 == null)
            {
                tempiconStates1 = new Dictionary<string, bool>();
            }
            else
            {
                tempiconStates1.Clear();
            }
            for (int i = 0; i < max; ++i)
            {
                SRPCircuit currentCircuit = test.GetChild(i) as SRPCircuit;
                if ((currentCircuit != null) && (currentCircuit.SrpComponents != null) && (currentCircuit.SrpComponents.Count > 0))
                {
                    // maintenant je recupere les composants
                    foreach (KeyValuePair<int, SRPComponent> currentComponent in currentCircuit.SrpComponents)
                    {
                        SRPComponent curSrpComponent = currentComponent.Value;
                        if ((curSrpComponent != null) && (curSrpComponent.NotificationBar != null))
                        {
                            int maxNotifItems = currentComponent.Value.NotificationBar.ChildCount;
                            for (int j = 0; j < maxNotifItems; ++j)
                            {
                                SRPNotificationImageSwitcherItem current = currentComponent.Value.NotificationBar.GetChild(j) as SRPNotificationImageSwitcherItem;
                                if (current != null)
                                {
                                    current.HideStateNodeWarning();
                                }
                            }
                            // Icon actions !
                            SRPActionBar tutu = currentComponent.Value.ActionBar;
                            if (tutu != null)
                            {
                                int maxActItems = tutu.ChildCount;
                                for (int j = 0; j < maxActItems; ++j)
                                {
                                    if (tutu.Visible)
                                    {
                                        tempiconStates1.Add(tutu.ComponentIdentifier.ToString(), tutu.Visible);
                                        tutu.Visible = false;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows all warning icons again and restores the action bars that HideAllWarnings recorded
        /// as visible. Bars it did not record keep their current state.
        /// </summary>
        public void ShowAllWarnings()
        {
            SRPModel test = (this.Model as SRPModel);
            int max = test.ChildCount;
            for (int i = 0; i < max; ++i)
            {
                SRPCircuit currentCircuit = test.GetChild(i) as SRPCircuit;
                if ((currentCircuit != null) && (currentCircuit.SrpComponents != null) && (currentCircuit.SrpComponents.Count > 0))
                {
                    // maintenant je recupere les composants
                    foreach (KeyValuePair<int, SRPComponent> currentComponent in currentCircuit.SrpComponents)
                    {
                        SRPComponent curSrpComponent = currentComponent.Value;
                        if ((curSrpComponent != null) && (curSrpComponent.NotificationBar != null))
                        {
                            int maxNotifItems = currentComponent.Value.NotificationBar.ChildCount;
                            for (int j = 0; j < maxNotifItems; ++j)
                            {
                                SRPNotificationImageSwitcherItem current = currentComponent.Value.NotificationBar.GetChild(j) as SRPNotificationImageSwitcherItem;
                                if (current != null)
                                {
                                    current.ShowStateNodeWarning();
                                }
                            }
                            // Icon actions !
                            SRPActionBar tutu = currentComponent.Value.ActionBar;
                            if (tutu != null)
                            {
                                foreach (var item in tempiconStates1)
                                {
                                    if (tutu.ComponentIdentifier.ToString() == item.Key)
                                    {
                                        tutu.Visible = item.Value;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            this.Refresh();
        }
        private Dictionary<string, bool> tempiconStates1;


        /// <summary>
        /// Handles the SingleLineDiagramDataComponentVisibilityChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentVisibilityChangedEventArg"/> instance containing the event data.</param>
        private void singleLineDiagramData_SingleLineDiagramDataComponentVisibilityChanged(object sender, SingleLineDiagramDataComponentVisibilityChangedEventArg e)
        {
            // The component and its parent circuit's main annotation must both support internal
            // visibility; both are set to the same value.
            SRPGroup g = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
            SRPCircuit parentC = g.Parent as SRPCircuit;
            ISetInternalVisibility internalVisibility = g as ISetInternalVisibility;
            ISetInternalVisibility annotationVisibility = parentC.MainAnnotation as ISetInternalVisibility;

            internalVisibility.SetInternalVisibility(e.Visible);
            annotationVisibility.SetInternalVisibility(e.Visible);
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentSolutionErrorStateChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentSolutionErrorStateChanged(object sender, SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg e)
        {
            SRPComponent srpComponent = this.getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier) as SRPComponent;
            if (srpComponent != null && srpComponent.NotificationBar != null)
            {
                SRPNotificationImageSwitcherItem srpNotificationSolutionImageSwitcherItem = srpComponent.NotificationBar.ActionBarItemFromType(SRPNotificationBarItemType.SolutionState) as SRPNotificationImageSwitcherItem;
                if (srpNotificationSolutionImageSwitcherItem != null)
                {
                    srpNotificationSolutionImageSwitcherItem.ShowStateNode(e.NotificationSolutionErrorStateType.ToString());
                }
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataExploitationModeChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataExploitationModeChangedEventArg"/> instance containing the event data.</param>
        private void singleLineDiagramData_SingleLineDiagramDataExploitationModeChanged(object sender, SingleLineDiagramDataExploitationModeChangedEventArg e)
        {
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataEditModeChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataEditModeChangedEventArg"/> instance containing the event data.</param>
        private void singleLineDiagramData_SingleLineDiagramDataEditModeChanged(object sender, SingleLineDiagramDataEditModeChangedEventArg e)
        {
            switch (e.NewEditMode)
            {
                case SingleLineDiagramDataEditModeEnumeration.Edition:
                    this.SRPController.IsReadOnly = false;
                    break;
                case SingleLineDiagramDataEditModeEnumeration.Reading:
                    this.SRPController.IsReadOnly = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentRemoved event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentRemoved(object sender, SingleLineDiagramDataComponentEventArg e)
        {
            this.removeComplexeComponent(e.BusinessComponent as BusinessComplexeComponent);
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentAdded event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentAdded(object sender, SingleLineDiagramDataComponentEventArg e)
        {
            switch (e.BusinessComponent.ComponentType)
            {
                case ComponentType.Primitive:
                    break;
                case ComponentType.ComplexeComponent:
                    BusinessComplexeComponent businessComplexeComponent = e.BusinessComponent as BusinessComplexeComponent;
                    if (businessComplexeComponent != null)
                    {
                        switch (businessComplexeComponent.ComplexeComponentType)
                        {
                            case ComplexeComponentType.FakeEnding:
                            case ComplexeComponentType.LVSwitchboardComplexeComponent:
                                //il n'y a pas d'objet graphique correspondant
                                //mais l'objet metier doit etre cree pour gerer les cables
                                //il ne faut pas creer d'objet graphique
                                break;
                            default:
                                // Automatic generation, switching and pasting count as
                                // programmatic, and their components are placed from the business
                                // model. Only other additions are treated as user inserts that
                                // follow the mouse.
                                bool userAdd = SingleLineDiagramData.AutomaticGeneration ||
                                SingleLineDiagramData.SwitchingComponentState ||
                                SingleLineDiagramData.SwitchingFunctionalBlockState ||
                                SingleLineDiagramData.PastingComponentState;

                                this.insertComplexeComponent(businessComplexeComponent, !userAdd);
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataConnectionRemoved event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataConnectionEventArg"/> instance containing the event data.</param>
        private void singleLineDiagramData_SingleLineDiagramDataConnectionRemoved(object sender, SingleLineDiagramDataConnectionEventArg e)
        {
            this.removeConnection(e.BusinessConnection);
        }

        /// <summary>
        /// Handles the SingleLineDiagramDataComponentAnnotationChanged event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataComponentAnnotationChangedEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void singleLineDiagramData_SingleLineDiagramDataComponentAnnotationChanged(object sender, SingleLineDiagramDataComponentAnnotationChangedEventArg e)
        {
            SRPGroup srpComponent = null;
            BusinessComponent businessComponent = null;
            // The owning business component is found two levels up from the annotation.
            if (e.Annotation != null && e.Annotation.Parent != null && e.Annotation.Parent.Parent != null)
            {
                businessComponent = e.Annotation.Parent.Parent as BusinessComponent;
                srpComponent = this.getSRPGroupFromGuid(businessComponent.BusinessIdentifier);
            }
            if (businessComponent != null && srpComponent != null)
            {
                SRPAnnotationText srpAnnotationText = null;
                switch (e.ComponentAnnotationChangedType)
                {
                    case ComponentAnnotationChangedType.ValueChanged:
                        // Types missing from the mapping are ignored rather than throwing.
                        if (schematicToSyncfusionAnnotationTypeMapping.ContainsKey(e.Annotation.ComponentAnnotationType) && srpComponent.MainAnnotation != null)
                        {
                            srpAnnotationText = srpComponent.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[e.Annotation.ComponentAnnotationType]);
                        }
                        if (srpAnnotationText != null)
                            srpAnnotationText.SetValue(businessComponent.ComponentAnnotation.Annotation(e.Annotation.ComponentAnnotationType).Value);
                        break;
                    case ComponentAnnotationChangedType.VisibilityChanged:
                        if (schematicToSyncfusionAnnotationTypeMapping.ContainsKey(e.Annotation.ComponentAnnotationType) && srpComponent.MainAnnotation != null)
                        {
                            srpComponent.MainAnnotation.ShowHideAnnotationType(schematicToSyncfusionAnnotationTypeMapping[e.Annotation.ComponentAnnotationType], businessComponent.ComponentAnnotation.Annotation(e.Annotation.ComponentAnnotationType).Visibility);
                        }
                        break;
                    case ComponentAnnotationChangedType.DisplayModeChanged:
                        if (srpComponent.MainAnnotation != null)
                        {
                            switch (businessComponent.ComponentAnnotation.DisplayMode)
                            {
                                case BusinessAnnotationDisplayMode.Design:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.Design;
                                    break;
                                case BusinessAnnotationDisplayMode.Solution:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.Solution;
                                    break;
                                case BusinessAnnotationDisplayMode.Computed:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.Computed;
                                    break;
                                case BusinessAnnotationDisplayMode.SEA:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.SEA;
                                    break;
                                case BusinessAnnotationDisplayMode.VR:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.VR;
                                    break;
                                case BusinessAnnotationDisplayMode.Polarity:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.Polarity;
                                    break;
                                case BusinessAnnotationDisplayMode.Power1:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.Power1;
                                    break;
                                case BusinessAnnotationDisplayMode.PowerMotor:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.PowerMotor;
                                    break;
                                case BusinessAnnotationDisplayMode.IDemand:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.IDemand;
                                    break;
                                case BusinessAnnotationDisplayMode.ISource:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.ISource;
                                    break;
                                case BusinessAnnotationDisplayMode.THDI:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.THDI;
                                    break;
                                case BusinessAnnotationDisplayMode.DebugCachedSolution:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.DebugCachedSolution;
                                    break;
                                case BusinessAnnotationDisplayMode.SwitchState:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.SwitchState;
                                    break;
                                case BusinessAnnotationDisplayMode.IsVoltageDefined:
                                    srpComponent.MainAnnotation.DisplayMode = SyncfusionAnnotationDisplayMode.IsVoltageDefined;
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The hit region is rebuilt because the annotation's text or visibility can change
                // its size.
                srpComponent.UpdateHitRegion();
            }

        }

        /// <summary>
        /// Handles the SingleLineDiagramDataConnectionAdded event of the singleLineDiagramData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SingleLineDiagramDataConnectionEventArg"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void singleLineDiagramData_SingleLineDiagramDataConnectionAdded(object sender, SingleLineDiagramDataConnectionEventArg e)
        {
            e.Succeed = this.insertConnection(e.BusinessConnection, e.GraphicalOutputPointIdentifier, e.GraphicalInputPointIdentifier);
        }

        /// <summary>
        /// Removes the complexe component.
        /// </summary>
        /// <param name="businessComplexeComponent">The business complexe component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        private void removeComplexeComponent(BusinessComplexeComponent businessComplexeComponent)
        {
            // Fake endings have no graphic, so only the business side is removed.
            switch (businessComplexeComponent.ComplexeComponentType)
            {
                case ComplexeComponentType.FakeEnding:
                    //les fake ending n'ont pas d'objet graphique
                    //l'objet métier doit etre supprimé
                    break;
                default:
                    businessComplexeComponent.ShowNotRigidPartAsReferenceChanged -= new EventHandler<EventArgs>(this.businessComplexeComponent_ShowNotRigidPartAsReferenceChanged);

                    SRPGroup graphicalComplexeComponent = this.getSRPGroupFromGuid(businessComplexeComponent.BusinessIdentifier);

                    if (graphicalComplexeComponent != null)
                    {
                        // Removes the circuit from the model first, then unhooks its events, then
                        // removes it and its sub-components from the lookup. This keeps srpGroups
                        // in step with what is drawn.
                        this.Model.RemoveChild(graphicalComplexeComponent);
                        SRPCircuit graphicalSRPCircuit = graphicalComplexeComponent as SRPCircuit;
                        if (graphicalSRPCircuit != null)
                        {
                            this.UnregisterGraphicalInsert(graphicalSRPCircuit);
                            foreach (SRPComponent srpComponent in graphicalSRPCircuit.SrpComponents.Values)
                            {
                                this.srpGroups.Remove(srpComponent.BusinessIdentifier);
                            }
                        }
                        this.srpGroups.Remove(graphicalComplexeComponent.BusinessIdentifier);
                    }
                    break;
            }

        }

        /// <summary>
        /// Inserts the connection.
        /// </summary>
        /// <param name="businessConnection">The business connection.</param>
        /// <param name="graphicalOutputPointIdentifier">The graphical output point identifier.</param>
        /// <param name="graphicalInputPointIdentifier">The graphical input point identifier.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "businessConnection.ConnectionStyle is checked against null on the first line of the method")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="The method is simple, despite the if and else.")]
        private bool insertConnection(BusinessConnection businessConnection, Guid graphicalOutputPointIdentifier, Guid graphicalInputPointIdentifier)
        {

            // Creates the graphical link for a business connection, or adopts one that already
            // exists. Returns false when either end component or connection point cannot be found.
            SRPComponent srcComponent = null;

            BusinessComponent testsrc = singleLineDiagramData.ClonedBusinessComponents[businessConnection.FirstPoint.OwnerIdentifier];
            // A component linked to a fake ending is drawn through the component it is linked to,
            // so the link attaches there.
            if (testsrc != null && testsrc.IsLinkedToFake)
            {
                srcComponent = this.getSRPGroupFromGuid(testsrc.LinkedBusinessComponentIdentifier) as SRPComponent;
            }
            else
            {
                srcComponent = this.getSRPGroupFromGuid(businessConnection.FirstPoint.OwnerIdentifier) as SRPComponent;
            }

            SRPComponent dstComponent = null;

            BusinessComponent test = singleLineDiagramData.ClonedBusinessComponents[businessConnection.SecondPoint.OwnerIdentifier];
            // On the second end, the redirection applies only to a right-coupler point.
            if (test != null && test.IsLinkedToFake && businessConnection.SecondPoint.IsRightCoupler)
            {
                dstComponent = this.getSRPGroupFromGuid(test.LinkedBusinessComponentIdentifier) as SRPComponent;
            }
            else
            {
                dstComponent = this.getSRPGroupFromGuid(businessConnection.SecondPoint.OwnerIdentifier) as SRPComponent;
            }
            if (srcComponent != null && dstComponent != null)
            {
                // The identifiers passed in name the graphical points, which can differ from the
                // business points of the connection.
                SRPConnectionPoint srcPoint = srcComponent.GetSRPConnectionPointFromBusinessIdentifier(graphicalOutputPointIdentifier, schematicToSyncfusionConnectionPointTypeMapping[businessConnection.FirstPoint.PointType]);
                SRPConnectionPoint dstPoint = dstComponent.GetSRPConnectionPointFromBusinessIdentifier(graphicalInputPointIdentifier, schematicToSyncfusionConnectionPointTypeMapping[businessConnection.SecondPoint.PointType]);

                //if there is already a connection from the srp point
                if (srcPoint != null && dstPoint != null)
                {
                    //link of the existing model update
                    //and itendifies it
                    if (srcPoint.Connections.Count == 1 && dstPoint.Connections.Count == 1)
                    {
                        if (srcPoint.Connections[0].Container == dstPoint.Connections[0].Container)
                        {
                            SRPOrthogonalLink newLink = srcPoint.Connections[0].Container as SRPOrthogonalLink;
                            newLink.BusinessIdentifier = businessConnection.BusinessIdentifier;
                            this.srpOrthogonalLinks.Add(newLink.BusinessIdentifier, newLink);
                        }

                    }
                    else
                    {

                        //link the two point and identifies it
                        SRPOrthogonalLink srpLink = new SRPOrthogonalLink(srcPoint.GetPosition(), dstPoint.GetPosition());
                        // The link starts horizontal unless it runs from a horizontal component to
                        // a vertical one.
                        srpLink.IsHorizontal = !((srcComponent.OrientationType == OrientationTypes.Horizontal) && (dstComponent.OrientationType == OrientationTypes.Vertical));
                        // The head and tail are tried in both orders because each point accepts
                        // only ends of its own direction. If neither order fits, the link is still
                        // added unconnected.
                        if (dstPoint.CanConnect(srpLink.HeadEndPoint) && srcPoint.CanConnect(srpLink.TailEndPoint))
                        {
                            dstPoint.Connect(srpLink.HeadEndPoint);
                            srcPoint.Connect(srpLink.TailEndPoint);
                        }
                        else if (dstPoint.CanConnect(srpLink.TailEndPoint) && srcPoint.CanConnect(srpLink.HeadEndPoint))
                        {
                            dstPoint.Connect(srpLink.TailEndPoint);
                            srcPoint.Connect(srpLink.HeadEndPoint);
                        }

                        this.SRPModel.AppendChild(srpLink);

                        srpLink.BusinessIdentifier = businessConnection.BusinessIdentifier;
                        this.srpOrthogonalLinks.Add(srpLink.BusinessIdentifier, srpLink);
                    }

                    // Returns true once both points are found, even when the existing-link branch
                    // adopts nothing.
                    return true;

                }
            }
            return false;
        }

        /// <summary>
        /// Removes the connection.
        /// </summary>
        /// <param name="businessConnection">The business connection.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        private void removeConnection(BusinessConnection businessConnection)
        {
            SRPOrthogonalLink srpOrthogonalLink = this.getSRPOrthogonalLinkFromGuid(businessConnection.BusinessIdentifier);
            if (srpOrthogonalLink != null)
            {
                // The connection point identifiers held by the model must be dropped before the
                // link leaves the model.
                this.SRPModel.RemoveconnectedConnectionPointIdentifiers(srpOrthogonalLink);
                this.Model.RemoveChild(srpOrthogonalLink);

                this.srpOrthogonalLinks.Remove(srpOrthogonalLink.BusinessIdentifier);
            }
        }

        /// <summary>
        /// Copies the business identity, the fake-ending link and all annotation texts onto the
        /// graphical component. For fixed-size components, the graphical size is written back into
        /// the business bounding box.
        /// </summary>
        private static void associateGraphicalToBusinessComponents(BusinessComponent businessComponent, SRPComponent component)
        {
            component.BusinessIdentifier = businessComponent.BusinessIdentifier;
            if (businessComponent.LinkedBusinessComponentIdentifier != Guid.Empty)
            {
                SRPFakeEnding fakeEnding = component as SRPFakeEnding;
                if (fakeEnding != null)
                {
                    fakeEnding.LinkedToIdentifier = businessComponent.LinkedBusinessComponentIdentifier;
                }
            }

            if (component.MainAnnotation != null)
            {
                // Every BusinessAnnotationTypes value must have an entry in the mapping; a value
                // without one throws KeyNotFoundException here.
                foreach (BusinessAnnotationTypes currentAnnotationType in Enum.GetValues(typeof(BusinessAnnotationTypes)))
                {
                    SRPAnnotationText srpText = component.MainAnnotation.AnnotationFromType(schematicToSyncfusionAnnotationTypeMapping[currentAnnotationType]);
                    Annotation annotation = businessComponent.ComponentAnnotation != null ? businessComponent.ComponentAnnotation.Annotation(currentAnnotationType) : null;
                    if (annotation != null && srpText != null)
                    {
                        srpText.SetLabel(annotation.Label);
                        srpText.SetValue(annotation.Value);
                        srpText.SetDisplayMode(convertDisplayMode(annotation.DisplayMode));
                        srpText.GlobalVisiblility = annotation.Visibility;
                    }
                }
            }
            // Resizeable components keep their business size, because the graphic follows them
            // rather than the other way round.
            if (!(businessComponent is BusinessResizeableComponent))
            {
                businessComponent.Bounding = new Size(component.Size.Width, component.Size.Height);
            }
        }

        /// <summary>
        /// Processes the escape key.
        /// </summary>
        /// <returns>If key has been processed.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Node cannot be null here.")]
        private bool ProcessEscapeKey()
        {
            // Escape does the first of three things that applies: end text editing without saving,
            // abort the running tool, or notify an empty selection. The focus is cleared in every
            // case.
            bool handled = false;
            this.FocusManager.FocusedNode = null;

            if (this.Controller.TextEditor.IsEditing)
            {
                this.Controller.TextEditor.EndEdit(false);
                handled = true;
            }
            else if (this.Controller.ActiveTool.InAction)
            {
                GuiController.CancelCurrentAction();
                this.Controller.UpdateInfo.UpdateRefreshRect(this.Controller.ActiveTool.WorkRect);
                // Abort returns the tool to activate next, which is set only after the view is
                // updated.
                Tool activeTool = this.Controller.ActiveTool.Abort();
                this.UpdateView();
                this.Controller.ActiveTool = activeTool;
                handled = true;
            }
            else if (this.Controller.SelectionList.Count > 0)
            {
                // An empty SelectingEventArgs asks listeners to clear the selection.
                SelectingEventArgs eh = new SelectingEventArgs();
                notifySelecting(eh);
                handled = true;
            }
            this.Refresh();
            return handled;
        }

        /// <summary>
        /// Selects all the circuits of the diagram.
        /// </summary>
        private void SelectAllCircuit()
        {
            // Selects only whole circuits, not their sub-components.
            SelectingEventArgs selectingEventArgs = new SelectingEventArgs();
            foreach (SRPGroup group in this.srpGroups.Values)
            {
                if (group is SRPCircuit)
                {
                    selectingEventArgs.AddNode(group);
                }
            }
            notifySelecting(selectingEventArgs);
        }
        #endregion //SingleLine to SRP class binding

        #region event release
        /// <summary>
        /// Handles the NodeMoving event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MovingEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_OnNodeMoving(object sender, MovingEventArgs e)
        {
            if (OnNodeMoving != null)
            {
                // The static events report the SRPDiagram type as sender, not the instance.
                OnNodeMoving(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the <see cref="E:ResizingNode"/> event of the SRPResizeTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ResizingEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPResizeTool_ResizingNode(object sender, ResizingEventArgs e)
        {
            if (OnNodeResizing != null)
            {
                OnNodeResizing(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the <see cref="ConnectionAsking"/> event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AskConnectionEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_OnAskConnection(object sender, AskConnectionEventArgs e)
        {
            if (ConnectionAsking != null)
            {
                ConnectionAsking(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the ReconnectionAsking event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AskConnectionEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_ReconnectionAsking(object sender, AskConnectionEventArgs e)
        {
            if (ReconnectionAsking != null)
            {
                ReconnectionAsking(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the <see cref="Connecting"/> event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AskConnectionEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_Connecting(object sender, AskConnectionEventArgs e)
        {
            if (Connecting != null)
            {
                Connecting(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the <see cref="Reconnecting"/> event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AskConnectionEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_Reconnecting(object sender, AskConnectionEventArgs e)
        {
            if (Reconnecting != null)
            {
                Reconnecting(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the Disconnecting event of the SRPMoveTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AskConnectionEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPMoveTool_Disconnecting(object sender, AskConnectionEventArgs e)
        {
            if (Disconnecting != null)
            {
                Disconnecting(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Handles the OnSelectingNode event of the SRPSelectTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectingEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private void SRPSelectTool_SelectingNode(object sender, SelectingEventArgs e)
        {
            notifySelecting(e);
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This method simply raises the events.")]
        private static void notifySelecting(SelectingEventArgs e)
        {
            if (SelectingNode != null)
            {
                SelectingNode(typeof(SRPDiagram), e);
            }
        }

        /// <summary>
        /// Locks the diagram updates when the document begins an update.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventHandlerPriority(true)]
        private void EventSink_DocumentBeginUpdate_Locking(object sender, EventArgs e)
        {
            ((IControlledUpdating)this).BeginUpdate();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show diagram borders].
        /// </summary>
        /// <value><c>true</c> if [show diagram borders]; otherwise, <c>false</c>.</value>
        public bool ShowDiagramBorders
        {
            get { return this.showDiagramBorders; }
            set
            {
                if (this.showDiagramBorders != value)
                {
                    this.showDiagramBorders = value;
                    // Page settings are created on first use because drawing borders needs a page
                    // size.
                    if (this.showDiagramBorders && this.View.PageSettings == null)
                    {
                        this.View.PageSettings = new PrintSetupDialog().PageSettings;
                    }
                    this.View.PageBorderStyle.ShowBorder = this.showDiagramBorders;
                    this.Refresh();
                }
            }
        }
        #endregion //event release

        #region manage sync in and out update model
        /// <summary>
        /// Updates the settings.
        /// </summary>
        /// <param name="printSetupStructure">The print setup structure.</param>
        public void UpdateSettings(PrintSetupStructure printSetupStructure)
        {
            // PrintZoom is copied field by field and then replaced as a whole; the page settings
            // are refreshed before the view updates.
            this.View.PrintZoom.SheetsAcross = printSetupStructure.PrintZoom.SheetsAcross;
            this.View.PrintZoom.SheetsDown = printSetupStructure.PrintZoom.SheetsDown;
            this.View.PageSettings.PrinterSettings = printSetupStructure.PrinterSettings;
            this.View.PageSettings.PaperSize = printSetupStructure.PaperSize;
            this.View.PageSettings.Margins = printSetupStructure.Margins;
            this.View.PageSettings.Landscape = printSetupStructure.Landscape;
            this.View.PrintZoom = printSetupStructure.PrintZoom;
            this.View.RefreshPageSettings();
            this.UpdateView();
        }

        /// <summary>
        /// Exports the page as bitmaps.
        /// </summary>
        /// <returns>All the bitmaps corresponding to the pages.</returns>
        public Collection<Bitmap> ExportPageAsBitmaps()
        {
            return (this.View as SRPView).ExportPageAsBitmaps();
        }

        /// <summary>
        /// Prints the document.
        /// </summary>
        /// <param name="printSetupStructure">The print setup structure.</param>
        /// <returns>The print document corresponding to the settings.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "printSetupStructure is validate by the PrintSetupDialog and cannot be null.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="printDocument is disposed in PrintSetupDialog")]
        public PrintDocument PrintDocument(PrintSetupStructure printSetupStructure)
        {
            this.UpdateSettings(printSetupStructure);
            PrintDocument printDocument = this.CreatePrintDocument();
            printDocument.PrinterSettings = printSetupStructure.PrinterSettings;
            return printDocument;
        }

        /// <summary>
        /// Gets or sets the print header page.
        /// </summary>
        /// <value>The print header page.</value>
        public PrintHeaderPageDelegate PrintHeaderPage
        {
            get { return (this.View as SRPView).PrintHeaderPage; }
            set { (this.View as SRPView).PrintHeaderPage = value; }
        }

        /// <summary>
        /// Holds the private update counters of the Syncfusion model, controller and link manager
        /// at extreme values. The diagram then stays in its update state across any number of
        /// nested changes and is not redrawn for each one. The field lookups here start from the
        /// runtime type's base types, so they depend on the exact class depth of SRPModel and
        /// SRPController.
        /// </summary>
        void IControlledUpdating.BeginUpdate()
        {
            FieldInfo fi0 = this.Model.GetType().BaseType.GetField("m_iUpdateRequests", BindingFlags.NonPublic | BindingFlags.Instance);
            fi0.SetValue(this.Model, 999);

            FieldInfo fi1 = this.Controller.GetType().BaseType.BaseType.GetField("m_nUpdateRequests", BindingFlags.NonPublic | BindingFlags.Instance);
            fi1.SetValue(this.Controller, 999);

            FieldInfo fi2 = this.Model.LinkManager.GetType().GetField("m_nSubTransactions", BindingFlags.NonPublic | BindingFlags.Instance);
            fi2.SetValue(this.Model.LinkManager, -999);
        }

        /// <summary>
        /// Flushes the locked state once and then locks again. The counters drop to 1, the link,
        /// bridge and document end-update steps run, and the view is refreshed. After that the same
        /// extreme values as in BeginUpdate are written back, so the diagram is still locked when
        /// this returns. Annotations and the printable bounds are updated first so that the refresh
        /// draws them current.
        /// </summary>
        void IControlledUpdating.EndUpdate()
        {
            foreach (KeyValuePair<Guid, SRPGroup> currentGroup in this.srpGroups)
            {
                if (currentGroup.Value.MainAnnotation != null)
                {
                    currentGroup.Value.MainAnnotation.UpdateAnnotation();
                }
            }
            this.SRPController.UpdatePrintableBoundsModelContent();

            // A value of 1 together with the in-update flag cleared makes the following end-update
            // calls act as the outermost one.
            modelUpdateRequestsField.SetValue(this.Model, 1);
            modelInUpdateField.SetValue(this.Model, false);
            controllerUpdateRequestsField.SetValue(this.Controller, 1);
            linkManagerSubTransactionsField.SetValue(this.Model.LinkManager, 1);

            this.Model.LinkManager.EndSynchronization();
            this.Model.BridgeManager.EndUpdateIntersection();
            this.Model.EventSink.RaiseDocumentEndUpdate();

            // The refresh must happen while the counters are low; after the next four lines the
            // model is locked again.
            this.Refresh();
            modelUpdateRequestsField.SetValue(this.Model, 999);
            controllerUpdateRequestsField.SetValue(this.Controller, 999);
            linkManagerSubTransactionsField.SetValue(this.Model.LinkManager, -999);
            // The in-update flag is restored last, matching the lock the constructor's
            // DocumentBeginUpdate handler keeps in place.
            modelInUpdateField.SetValue(this.Model, true);
        }
        #endregion //manage sync in and out update model


        #region IDiagramReset Support
        /// <summary>
        /// Resets this instance. There is nothing to reset for the diagram.
        /// </summary>
        public void Reset()
        {
            this.Controller.ActivateTool("SelectTool");
        }
        #endregion //IDiagramReset Support

        #region Export dedicated method
        /// <summary>
        /// Exports the image from component type.
        /// </summary>
        /// <param name="componentType">Type of the component.</param>
        /// <returns>
        /// The image.
        /// </returns>
        public Image ExportComponentImage(ComponentType componentType)
        {
            return SyncfusionSymbolCreator.Instance.GetImageFromComponentType(componentType);
        }

        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public System.Drawing.Image ExportDiagramImage(int maxWidth, int maxHeight)
        {
            SRPView srpView = this.View as SRPView;
            // Saves the view's export limits, applies the requested ones for this single export,
            // and then restores them.
            int currentMaxWidth = -1;
            int currentMaxHeight = -1;

            if (srpView != null)
            {
                currentMaxWidth = srpView.MaxExportDiagramAsImageWidth;
                currentMaxHeight = srpView.MaxExportDiagramAsImageHeight;
                srpView.MaxExportDiagramAsImageWidth = maxWidth;
                srpView.MaxExportDiagramAsImageHeight = maxHeight;
            }
            System.Drawing.Image exportResult = ExportDiagramAsImage(false);
            
            if (srpView != null)
            {
                srpView.MaxExportDiagramAsImageWidth = currentMaxWidth;
                srpView.MaxExportDiagramAsImageHeight = currentMaxHeight;
            }
            return exportResult;
        }

        #endregion //Export dedicated method

        #region zoom and preview management

        /// <summary>
        /// Activates the Pan tool.
        /// </summary>
        public void SelectPanTool()
        {
            this.ActivateTool("PanTool");
        }

        /// <summary>
        /// Selects the default tool.
        /// </summary>
        public void SelectDefaultTool()
        {
            this.ActivateTool("SelectTool");
        }

        /// <summary>
        /// Activates the zoom tool.
        /// </summary>
        /// <param name="factor">The factor.</param>
        public void Zoom(float factor)
        {
            SRPZoomTool zoomTool = (SRPZoomTool)this.Controller.GetTool("ZoomTool");
            // The factor is truncated to an int step; its sign picks the cursor.
            zoomTool.ZoomIncrement = (int)factor;
            if (factor > 0)
            {
                if (zoomPlusCursor == null)
                {
                    zoomPlusCursor = new Cursor(ToolsResources.ZoomPlus.GetHicon());
                }
                zoomTool.ToolCursor = zoomPlusCursor;
            }
            else
            {
                if (zoomMinusCursor == null)
                {
                    zoomMinusCursor = new Cursor(ToolsResources.ZoomMinus.GetHicon());
                }
                zoomTool.ToolCursor = zoomMinusCursor;
            }

            if (this.ActivateTool("ZoomTool"))
            {
                zoomTool.ForceRefreshCursor();
            }
        }

        /// <summary>
        /// this method restore a readable zoom factor and focus the view on the top left corner.
        /// </summary>
        public void RestoreDefaultZoomFactor()
        {
            // Layouting is set while the model resizes and the view resets, and cleared even if an
            // exception is thrown. The origin leaves 150 model units of space to the left at the
            // default magnification of 80.
            try
            {
                this.singleLineDiagramData.Layouting = true;
                this.SRPController.UpdateModelSizeToModelContent();
                this.View.Origin = new PointF(-150f, 0);
                this.View.Magnification = DefaultMagnification;
                this.Refresh();
            }
            finally
            {
                this.singleLineDiagramData.Layouting = false;
            }
        }
        /// <summary>
        /// the default magnification parameter value
        /// </summary>
        private const float DefaultMagnification = 80f;

        /// <summary>
        /// Zoom cursors, created once and shared.
        /// </summary>
        private static Cursor zoomPlusCursor;
        private static Cursor zoomMinusCursor;
        #endregion // zoom

        /// <summary>
        /// Annotations the info.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="posX">The pos X.</param>
        /// <param name="posY">The pos Y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="annotationText">The annotation text.</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "5#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "4#")]
        public void AnnotationInfo(Guid guid, ref float posX, ref float posY, ref float width, ref float height, ref string annotationText)
        {
            // Leaves the ref values unchanged when the identifier has no group or no main
            // annotation.
            if (this.srpGroups.ContainsKey(guid) && this.srpGroups[guid].MainAnnotation != null)
            {
                posX = this.srpGroups[guid].MainAnnotation.PinPoint.X;
                posY = this.srpGroups[guid].MainAnnotation.PinPoint.Y;
                width = this.srpGroups[guid].MainAnnotation.AnnotationBoudingRectangle.Width;
                height = this.srpGroups[guid].MainAnnotation.AnnotationBoudingRectangle.Height;
                annotationText = this.srpGroups[guid].MainAnnotation.AnnotationText;
            }
        }

        /// <summary>
        /// Links the info.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="posX">The points X.</param>
        /// <param name="posY">The points Y.</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "2#")]
        public void LinkInfo(Guid guid, ref List<float> posX, ref List<float> posY)
        {
            // Appends the link's points in model coordinates to the given lists; nothing is added
            // for an unknown identifier.
            if (this.srpOrthogonalLinks.ContainsKey(guid))
            {
                foreach (PointF point in this.srpOrthogonalLinks[guid].GetPoints())
                {
                    PointF tmpPoint = this.srpOrthogonalLinks[guid].ConvertToModelCoordinates(point);
                    posX.Add(tmpPoint.X);
                    posY.Add(tmpPoint.Y);
                }
            }
        }

        /// <summary>
        /// Gets an Indication if the zoom tool is activated.
        /// </summary>
        /// <value><c>true</c> if [is zoom activated]; otherwise, <c>false</c>.</value>
        public bool IsZoomActivated
        {
            get
            {
                return this.SRPController.ActiveTool is SRPZoomTool;
            }
        }

        /// <summary>
        /// Gets an Indication if the pan tool is activated.
        /// </summary>
        /// <value><c>true</c> if [is pan tool activated]; otherwise, <c>false</c>.</value>
        public bool IsPanToolActivated
        {
            get
            {
                return this.SRPController.ActiveTool is PanTool;
            }
        }

        /// <summary>
        /// Gets an Indication if the default tool is activated.
        /// </summary>
        /// <value><c>true</c> if [is default tool activated]; otherwise, <c>false</c>.</value>
        public bool IsDefaultToolActivated
        {
            get
            {
                return this.SRPController.ActiveTool is SRPSelectTool;
            }
        }

        /// <summary>
        /// The type of the business annotation display mode circle list.
        /// </summary>
        internal class BusinessAnnotationDisplayModeCircleList
        {
            /// <summary>
            /// The previous mode.
            /// </summary>
            private BusinessAnnotationDisplayModeCircleList previous;

            /// <summary>
            /// The current display mode.
            /// </summary>
            private BusinessAnnotationDisplayMode currentMode;

            /// <summary>
            /// The next mode.
            /// </summary>
            private BusinessAnnotationDisplayModeCircleList next;

            /// <summary>
            /// Initializes a new instance of the <see cref="BusinessAnnotationDisplayModeCircleList"/> class.
            /// </summary>
            /// <param name="currentMode">The current mode.</param>
            public BusinessAnnotationDisplayModeCircleList(BusinessAnnotationDisplayMode currentMode)
            {
                this.currentMode = currentMode;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="BusinessAnnotationDisplayModeCircleList"/> class.
            /// </summary>
            /// <param name="currentMode">The current mode.</param>
            /// <param name="previous">The previous.</param>
            public BusinessAnnotationDisplayModeCircleList(BusinessAnnotationDisplayMode currentMode, BusinessAnnotationDisplayModeCircleList previous)
            {
                this.currentMode = currentMode;
                this.previous = previous;
            }

            /// <summary>
            /// Gets or sets the previous.
            /// </summary>
            /// <value>The previous.</value>
            internal BusinessAnnotationDisplayModeCircleList Previous
            {
                get { return this.previous; }
                set { this.previous = value; }
            }

            /// <summary>
            /// Gets the current mode.
            /// </summary>
            /// <value>The current mode.</value>
            internal BusinessAnnotationDisplayMode CurrentMode
            {
                get { return this.currentMode; }
            }

            /// <summary>
            /// Gets or sets the next.
            /// </summary>
            /// <value>The next.</value>
            internal BusinessAnnotationDisplayModeCircleList Next
            {
                get { return this.next; }
                set { this.next = value; }
            }
        }
    }
}
