namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Collections.ObjectModel;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    ///<summary>
    ///Represent a calculation component based on an electrical network component. This class is abstract.
    ///</summary>
    /// -
    ///<slot>
    ///Parameters
    /// _______________________________________________________
    /// | Data                          | Value
    /// ---------------------------------------------------------------------
    /// |  Name                         | Text     
    /// |  ComponentId                  | a GUID     
    /// |  TemplateSelected             | an Element list    
    /// |  Upstream connection set      | CalculationConnexion     
    /// |  Downstream connection set    | CalculationConnexion     
    /// |  Invalid solution status      | Yes/No
    /// |  Calculation warning status   | Yes/No
    /// |  Connected to power source    | Yes/No
    /// |  offer searched               | Yes/No
    /// |  Offer found                  | Yes/No
    /// |  Downstream propagated impedance calculated |Yes/No
    /// 								   
    /// -
    ///<slot>
    ///Behaviour
    ///<slot>
    ///_______________________________________________________
    ///| Operation		                    | Goal	
    ///---------------------------------------------------------------------
    ///| FindSolutionList                   | To Calculate the component offer list based on the calculus.
    ///| CalculateUpstreamShortCircuitCurrent| To calculate the component upstream hort circuit current.
    ///| CalculateDownstreamPropagatedImpedance| To calculate the component downstream propagated impedance.
    ///| SelectPreviousOffer                | To select the previous offer of the component based on the calculus.
    ///| UpdateOfferFoundState              | This operation will updates the component offer state, according to the current selected offer.
    ///|CheckFixedSolution                  | Specifies whether the fixed solution is valid.
    ///| CheckCalculation					| Specifies whether the calculation is valid.
    ///| ComponentMustBeSized               | Specifies whether the component must be sized.
    ///| ReadVoltageDropValues              | Return the calculation component's voltage drop values of each exploitation.
    ///| PropagateUpstreamVoltageDrop       | Add the parent component's voltage drops values to the current calculation component's voltage drops values of each exploitation.
    ///| CalculateVoltageDrop               | Calculate the component's voltage drops values of each exploitation.
    ///| CheckVoltageDropSum                | Check if the sum of the component's voltage drops values and the parent component's voltage drops values respect limit of each exploitation.
    ///| CreateExploitationComponentCalculation | Create an instance of ExploitationComponentCalculation

    public abstract class CalculationComponent : IIdentifiable, IShortCircuitCurrent
    {

        #region Members

        private Guid componentId;
        private IIdentifiableDictionary<ElectricalNetworkComponent> electricalComponentDictionaryProperty;
        private IIdentifiableDictionary<CalculationConnexion> upstreamConnectionSetProperty;
        private IIdentifiableDictionary<CalculationConnexion> downstreamConnectionSetProperty;
        private IIdentifiableDictionary<CalculationComponent> componentCalculationExcludedFromUpstreamShortCircuitProperty = new IIdentifiableDictionary<CalculationComponent>();
        private bool allUpstreamConnectionsInCalculationProperty;
        private bool allDownstreamConnectionsInCalculationProperty;
        private bool offerSearchedProperty;
        private bool downstreamPropagatedImpedanceCalculatedProperty;
        private Collection<CalculationComponent> sizingResultCopiedToAnotherComponentCalculationsProperty;
        private bool isRootComponentProperty;
        private bool isGhostProperty;
        private CalculationComponent ghostOfComponentProperty;
        private bool invalidSolutionErrorOccurProperty;
        private bool calculationWarningOccurProperty;
        private string nameProperty = "";
        private ElectricalNetworkComponent designElectricalNetworkComponentProperty;
        private readonly Dictionary<Guid, string> _exploitationModeNames;
        private bool solutionRequiredProperty;
        private bool connectedToPowerSourceProperty;
        private ExploitationModeComponentDictionary<ExploitationComponentCalculation> exploitationComponentCalculationDictionaryProperty = new ExploitationModeComponentDictionary<ExploitationComponentCalculation>();

        /// This component's SizingController is created and managed by network sizing. However, it should not be managed by CalculationComponent.
        private SizingController componentSizingControllerProperty;
        private PropagatedImpedanceSet _ShortCircuitImpedanceSetProperty;

        /// Boolean property that is used to prevent overrided modification of impedance by component calculation
        private bool disableOverridedComponentImpedancePropagationProperty;

        private bool isSourceBlockComponentProperty;
        private bool isFixedSizingProperty;
        private bool isSimulatedSizingProperty;
        private bool isFixedPropagatedImpedanceProperty;

        private SizingTrackingManagement _sizingTracking = new SizingTrackingManagement();
        private IBreakProtection upstreamShortCircuitProtectionComponentProperty;
        private bool isTerminalCircuitProperty;
        private bool offerFoundProperty;
        private ComponentSizingResult componentSizingResultProperty;
        private SizingWishes sizingWishes;
        private SizingMessageCollection calculationMessageCollectionProperty;
        private PolarityEnumeration _defaultSizingPolarity;

        /// <summary>
        /// The phase connection of this component.
        /// </summary>
        private PhaseConnectionEnumeration _PhaseConnectionProperty;
        
        #endregion

        #region Constructor and parameters

        /// <summary>
        /// Initializes a new, empty instance of the CalculationComponent class.
        /// </summary>
        private CalculationComponent()
        {
            this.TotalVoltageDrop = new VoltageDropValues();
            MessagesLocalizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
            sizingResultCopiedToAnotherComponentCalculationsProperty = new Collection<CalculationComponent>();
        }

        /// <summary>
        /// Initializes a new instance of the CalculationComponent class based on an electrical network component
        /// and electrical network component calculation properties of each exploitation mode.
        /// </summary>
        /// <param name="myElectricalComponent">The electrical network component associated with this</param>
        /// <param name="exploitationModeCollection">Component's exploitation mode collection.</param>
        /// <param name="exploitationModeNames">Dictionary with the exploitation name for each ID.</param>
        /// <param name="theCreateExploitationComponentCalculationDelegate">Create calculation component for CU LV 2018.07 and later version.</param>
        protected CalculationComponent(ElectricalNetworkComponent myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames, CreateExploitationComponentCalculationDelegate theCreateExploitationComponentCalculationDelegate) : this()
        {
            electricalComponentDictionaryProperty = new IIdentifiableDictionary<ElectricalNetworkComponent>();
            upstreamConnectionSetProperty = new IIdentifiableDictionary<CalculationConnexion>();
            downstreamConnectionSetProperty = new IIdentifiableDictionary<CalculationConnexion>();

            componentId = Guid.NewGuid();
            designElectricalNetworkComponentProperty = myElectricalComponent;
            _exploitationModeNames = exploitationModeNames;
            
            this.electricalComponentDictionaryProperty.Add(myElectricalComponent.Id, myElectricalComponent);
            this._ShortCircuitImpedanceSetProperty = new PropagatedImpedanceSet();
            this.VoltageDropImpedanceSetValue = new VoltageDropImpedanceSet();

            // Creates calculation component by exploitationMode
            this.exploitationComponentCalculationDictionaryProperty = new ExploitationModeComponentDictionary<ExploitationComponentCalculation>();
            if (exploitationModeCollection != null)
            {
                foreach (Guid exploitationModeId in exploitationModeCollection)
                {
                    // One per-mode calculation is created for each mode id. A duplicate id makes
                    // Add fail; a null collection leaves the dictionary empty.
                    this.exploitationComponentCalculationDictionaryProperty.Add(exploitationModeId, theCreateExploitationComponentCalculationDelegate.Invoke(this, exploitationModeId));
                }
            }

            // This needs the design component, so it comes last. A null component would already
            // have failed at the Add above.
            componentSizingResultProperty = this.designElectricalNetworkComponentProperty.CreateNewSizingResult();
        }
        

        /// <summary>
        /// Initializes a new instance of the CalculationComponent class based on an electrical network component
        /// and electrical network component calculation properties of each exploitation mode.
        /// </summary>
        /// <param name="myElectricalComponent">The electrical network component associated with this</param>
        /// <param name="exploitationModeCollection">Component's exploitation mode collection.</param>
        /// <param name="exploitationModeNames">Dictionary with the exploitation name for each ID.</param>
        protected CalculationComponent(ElectricalNetworkComponent myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : this(myElectricalComponent, exploitationModeCollection, exploitationModeNames, CreateExploitationComponentCalculation)
        {
        }

        #endregion

        /// <summary>
        /// OwnedCalculationRcd is a container for all calculation RCD linked to the instance calculation component.
        /// </summary>
        public CalculationRcd OwnedCalculationRcd
        {
            get
            {
                return _ownedCalculationRcd;
            }
            set
            {
                _ownedCalculationRcd = value;
            }
        }

        private CalculationRcd _ownedCalculationRcd;

        public bool IsCheckedBeforeSizing { get; set; }

        /// <summary>
        /// Determines if the component has a fixed result.
        /// </summary>
        public bool ResultIsFixed
        {
            // The result counts as fixed only for a non-simulated, fixed-sizing, non-ghost
            // component that has a result.
            get { return !IsSimulatedSizing && IsFixedSizing && (null != ComponentSizingResult) && !IsGhost; }
        }

        /// <summary>
        /// Gets or sets this component's id.
        /// </summary>
        public Guid Id
        {
            get { return this.componentId; }
            set { this.componentId = value; }
        }

        /// <summary>
        /// Gets or sets an object implementing a sizing to a power reference.
        /// </summary>
        public SizingController SizingController { get { return this.componentSizingControllerProperty; } protected set { this.componentSizingControllerProperty = value; } }

        /// <summary>
        /// Gets or sets the component sizing result.
        /// </summary>
        public ComponentSizingResult ComponentSizingResult
        {
            get { return this.componentSizingResultProperty; }
            set { this.componentSizingResultProperty = value; }
        }

        /// <summary>
        /// Gets this component's electrical network dictionary.
        /// </summary>
        public IIdentifiableDictionary<ElectricalNetworkComponent> ElectricalComponentsDictionaryProperty
        {
            get
            {
                if (electricalComponentDictionaryProperty == null)
                    electricalComponentDictionaryProperty = new IIdentifiableDictionary<ElectricalNetworkComponent>();

                return electricalComponentDictionaryProperty;
            }
        }

        /// <summary>
        /// Gets or sets boolean indicating if this component is connected to a power source at or upstream of the component.
        /// </summary>
        public bool ConnectedToPowerSource
        {
            get { return this.connectedToPowerSourceProperty; }
            set { this.connectedToPowerSourceProperty = value; }
        }

        /// <summary>
        /// Gets or sets a boolean indicating wether calculation is possible for this component. 
        /// Calculations are only possible if all upstream components has already a calculation defined.
        /// </summary>
        public bool AllUpstreamConnectionsInCalculation
        {
            get { return this.allUpstreamConnectionsInCalculationProperty; }
            set { this.allUpstreamConnectionsInCalculationProperty = value; }
        }

        /// <summary>
        /// Gets or sets a boolean indicating wether calculation is possible for the downstreams components of this one.
        /// </summary>
        public bool AllDownstreamConnectionsInCalculation
        {
            get { return this.allDownstreamConnectionsInCalculationProperty; }
            set { this.allDownstreamConnectionsInCalculationProperty = value; }
        }

        /// <summary>
        /// Gets the electrical network component associated with this.
        /// </summary>
        public ElectricalNetworkComponent DesignElectricalNetworkComponent { get { return this.designElectricalNetworkComponentProperty; } }

        /// <summary>
        /// Gets or sets the short circuit impedance associated with this component.
        /// </summary>
        public PropagatedImpedanceSet ShortCircuitImpedanceSetValue { get { return this._ShortCircuitImpedanceSetProperty; } set { this._ShortCircuitImpedanceSetProperty = value; } }

        /// <summary>
        /// Gets or sets the voltage drop impedance associated with this component.
        /// </summary>
        public VoltageDropImpedanceSet VoltageDropImpedanceSetValue { get; set; }

        /// <summary>
        /// Gets or sets the status of disable modification of component impedance propagation on override method.
        /// </summary>
        public bool DisableOverridedComponentImpedancePropagation { get { return this.disableOverridedComponentImpedancePropagationProperty; } set { this.disableOverridedComponentImpedancePropagationProperty = value; } }

        /// <summary>
        /// Gets or sets the status of the sizing of this calculation component.
        /// </summary>
        public bool OfferSearched { get { return this.offerSearchedProperty; } set { this.offerSearchedProperty = value; } }

        /// <summary>
        /// Gets or sets the status of the downstream propagated impedance calculation for this component calculation.
        /// </summary>
        public bool DownstreamPropagatedImpedanceCalculated { get { return this.downstreamPropagatedImpedanceCalculatedProperty; } set { this.downstreamPropagatedImpedanceCalculatedProperty = value; } }

        /// <summary>
        /// Gets a boolean indicating whether an offer for this component has been found.
        /// </summary>
        /// <remarks>For fixed sizing components this property is alway true.</remarks>
        public bool OfferFound { get { return this.offerFoundProperty; } internal set { offerFoundProperty = value; } }

        /// <summary>
        /// Gets or sets the sizing wish applied to the calculation component.
        /// </summary>
        public SizingWishes SizingWishes { get { return this.sizingWishes; } set { this.sizingWishes = value; } }

        /// <summary>
        /// Gets or sets the component's invalid solution status.
        /// </summary>
        public bool InvalidSolutionErrorOccur
        {
            get { return this.invalidSolutionErrorOccurProperty; }
            set
            {
                this.invalidSolutionErrorOccurProperty = value;
                if (this.invalidSolutionErrorOccurProperty)
                {
                    // The setter also writes the displayed error status, so setting false
                    // overwrites a "Warning" with "None".
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                }
                else
                {
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "None";
                }
            }
        }

        /// <summary>
        /// Gets or sets the component's failed calculation status.
        /// </summary>
        public bool CalculationWarningOccur
        {
            get { return this.calculationWarningOccurProperty; }
            set
            {
                this.calculationWarningOccurProperty = value;
                // A warning never downgrades an existing "Error". Clearing the warning leaves the
                // displayed status unchanged.
                if (this.calculationWarningOccurProperty && this.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value != "Error")
                {
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Warning";
                }
            }
        }

        /// <summary>
        /// Gets the number of upstream connections where the component is supposed to be connected
        /// </summary>
        /// <returns>the number of upstream connections</returns>
        public int ReadUpstreamConnectionToBeConnectedCount()
        {
            int count = 0;
            foreach (Terminal aTerminal in this.DesignElectricalNetworkComponent.AllTerminals.Values)
            {
                if (aTerminal.Type == TerminalType.Input || aTerminal.Type == TerminalType.TypeNotUsable)
                {
                    if (aTerminal.ConnectedConnection != null)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Gives the boolean indicating if all upstream components has been calculated
        /// </summary>
        public bool AllInputComponentsHaveSolution
        {
            get
            {
                bool result = true;
                // With no flag set, the result is false even when there are no upstream
                // connections.
                if (this.AllUpstreamConnectionsInCalculation)
                {
                    foreach (CalculationConnexion calculationConnexion in this.upstreamConnectionSetProperty.Values)
                    {
                        // An upstream component blocks this one in two cases. If it requires a
                        // solution, it blocks when it is unsearched, has no offer, or is invalid.
                        // If it does not require one, it blocks when its downstream impedance is
                        // not yet propagated.
                        if (((!calculationConnexion.UpstreamConnectedComponent.OfferSearched || !calculationConnexion.UpstreamConnectedComponent.OfferFound) && calculationConnexion.UpstreamConnectedComponent.SolutionRequired) ||
                            (calculationConnexion.UpstreamConnectedComponent.InvalidSolutionErrorOccur && calculationConnexion.UpstreamConnectedComponent.SolutionRequired) ||
                            (!calculationConnexion.UpstreamConnectedComponent.DownstreamPropagatedImpedanceCalculated && !calculationConnexion.UpstreamConnectedComponent.SolutionRequired))
                        {
                            result = false;
                            Log4NetLogger.Info(GetType(), "Upstream connected component [" + calculationConnexion.UpstreamConnectedComponent.Name + "] is not calculated --> component [" + this.Name + "] cannot be calculated ");
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                    Log4NetLogger.Info(GetType(), "Component [" + this.Name + "] is not connected upstream");
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating if the selection of an offer is required for this component.
        /// </summary>
        public bool SolutionRequired { get { return this.solutionRequiredProperty; } set { this.solutionRequiredProperty = value; } }

        /// <summary>
        /// Gets or sets the component's upstream shortcircuit current.
        /// </summary>
        public ComplexCurrent UpstreamShortCircuitCurrent
        {
            get
            {
                IShortCircuitCurrent ShortCircuitInfo = this.componentSizingControllerProperty as IShortCircuitCurrent;
                if (ShortCircuitInfo != null)
                {
                    return ShortCircuitInfo.UpstreamShortCircuitCurrent;
                }
                else
                {
                    return new ComplexCurrent(0, 0);
                }
            }
            set
            {
                IShortCircuitCurrent ShortCircuitInfo = this.componentSizingControllerProperty as IShortCircuitCurrent;
                if (ShortCircuitInfo != null)
                {
                    ShortCircuitInfo.UpstreamShortCircuitCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the component's downstream shortcircuit current.
        /// </summary>
        public ComplexCurrent DownstreamShortCircuitCurrent
        {
            get
            {
                IShortCircuitCurrent ShortCircuitInfo = this.componentSizingControllerProperty as IShortCircuitCurrent;
                if (ShortCircuitInfo != null)
                {
                    return ShortCircuitInfo.DownstreamShortCircuitCurrent;
                }
                else
                {
                    return new ComplexCurrent(0, 0);
                }
            }
            set
            {
                IShortCircuitCurrent ShortCircuitInfo = this.componentSizingControllerProperty as IShortCircuitCurrent;
                if (ShortCircuitInfo != null)
                {
                    ShortCircuitInfo.DownstreamShortCircuitCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of this component.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(this.nameProperty) && this.designElectricalNetworkComponentProperty != null)
                {
                    return this.designElectricalNetworkComponentProperty.Name.Value;
                }
                return this.nameProperty;
            }
            set { this.nameProperty = value; }
        }

        /// <summary>
        /// Gets or sets the upstream component calculation list to exclude from upstream shortcircuit current.
        /// </summary>
        public IIdentifiableDictionary<CalculationComponent> ComponentCalculationExcludedFromUpstreamShortCircuit
        {
            get { return this.componentCalculationExcludedFromUpstreamShortCircuitProperty; }
        }

        /// <summary>
        /// Gets or sets a list of calculation components linked to this one in their calculation resulting data.
        /// </summary>
        public Collection<CalculationComponent> SizingResultCopiedToAnotherComponentCalculations { get { return sizingResultCopiedToAnotherComponentCalculationsProperty; } }

        /// <summary>
        /// Gets or sets the RootComponent status of the calculation component.
        /// </summary>
        public bool IsRootComponent { get { return this.isRootComponentProperty; } set { this.isRootComponentProperty = value; } }

        /// <summary>
        /// Gets this component calculations type dictionary.
        /// </summary>
        public IIdentifiableDictionary<CalculationConnexion> UpstreamConnectionDictionary
        {
            get { return this.upstreamConnectionSetProperty; }
        }

        /// <summary>
        /// Returns the total upstream connection count.
        /// </summary>
        public int UpstreamDesignConnectionCount
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<Guid, CalculationConnexion> elem in this.UpstreamConnectionDictionary)
                    if (elem.Value.ElectricalNetworkConnexion != null)
                        count++;

                return count;
            }
        }

        /// <summary>
        /// Gets this component calculations type dictionary.
        /// </summary>
        public IIdentifiableDictionary<CalculationConnexion> DownstreamConnectionDictionary
        {
            get { return this.downstreamConnectionSetProperty; }
        }

        /// <summary>
        /// Gets or sets the IsGhost status of the calculation component.
        /// </summary>
        public bool IsGhost { get { return this.isGhostProperty; } set { this.isGhostProperty = value; } }

        /// <summary>
        /// Gets or sets the calculation component this ghost component belongs to.
        /// </summary>
        public CalculationComponent GhostOfComponent { get { return this.ghostOfComponentProperty; } set { this.ghostOfComponentProperty = value; } }

        /// <summary>
        /// Gets or sets this component calculations type dictionary.
        /// </summary>
        public ExploitationModeComponentDictionary<ExploitationComponentCalculation> ExploitationComponentCalculationDictionary { get { return this.exploitationComponentCalculationDictionaryProperty; } set { this.exploitationComponentCalculationDictionaryProperty = value; } }

        /// <summary>
        /// Gets or sets the status of sourceblock component.
        /// </summary>
        public bool IsSourceBlockComponent { get { return this.isSourceBlockComponentProperty; } set { this.isSourceBlockComponentProperty = value; } }
        /// <summary>
        /// Gets or sets true if the SizingComponent keeps a fixed value for its impedance.
        /// </summary>
        public bool IsFixedPropagatedImpedance { get { return this.isFixedPropagatedImpedanceProperty; } set { this.isFixedPropagatedImpedanceProperty = value; } }

        /// <summary>
        /// Gets or sets true if the CalculationConnexion keeps a fixed value for voltage drop impedance.
        /// </summary>
        public bool IsFixedVoltageDropImpedance { get; set; }

        /// <summary>
        /// Gets or sets the status of sizing simulation.
        /// </summary>
        public bool IsSimulatedSizing { get { return this.isSimulatedSizingProperty; } set { this.isSimulatedSizingProperty = value; } }

        /// <summary>
        /// Gets or sets the upstream shortcircuit protection.
        /// </summary>
        public IBreakProtection UpstreamShortCircuitProtectionComponent { get { return this.upstreamShortCircuitProtectionComponentProperty; } set { this.upstreamShortCircuitProtectionComponentProperty = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the properties of this component are fixed.
        /// </summary>
        public bool IsTerminalCircuit { get { return this.isTerminalCircuitProperty; } set { this.isTerminalCircuitProperty = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether this component is fixed.
        /// </summary>
        public bool IsFixedSizing { get { return this.isFixedSizingProperty; } set { this.isFixedSizingProperty = value; } }

        /// <summary>
        /// Gets the collection of sizing messages.
        /// </summary>
        /// <value>A collection of sizing messages.</value>
        /// <remarks>This collection shall not be confounded with ComponentSizingResult.SizingMessageCollection which is intended to be displayed in Sizing pane.
        /// This collection is intended for internal use in case of fixed component or custom calculation message.</remarks>
        public SizingMessageCollection CalculationMessageCollection
        {
            get
            {
                if (calculationMessageCollectionProperty == null)
                {
                    calculationMessageCollectionProperty = new SizingMessageCollection();
                }
                return calculationMessageCollectionProperty;
            }
        }

        /// <summary>
        /// Gets or set the phase connection of this component.
        /// </summary>
        public PhaseConnectionEnumeration PhaseConnection { get { return this._PhaseConnectionProperty; } set { this._PhaseConnectionProperty = value; } }

        #region Voltage drop

        /// <summary>
        /// Return the component's maximum three phases voltage drop value based on this component polarity.
        /// </summary>
        protected double MaximumThreePhasesVoltageDrop
        {
            get
            {
                switch (DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
                {
                    case PolarityEnumeration.Polarity_None:
                    case PolarityEnumeration.Polarity_Unknown:
                        return double.NaN;
                    case PolarityEnumeration.ThreePhases:
                    case PolarityEnumeration.ThreePhasesNeutral:
                    case PolarityEnumeration.Polarity_3P3N:
                    case PolarityEnumeration.Polarity_3P4N:
                        // Starts at double.MinValue, so with no modes the result is MinValue, not
                        // NaN.
                        double maxThreePhasesVoltageDrop = double.MinValue;

                        foreach (ExploitationComponentCalculation exploitationComponentCalculation in this.ExploitationComponentCalculationDictionary.Values)
                        {
                            if (maxThreePhasesVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.ThreePhasedVoltageDrop)
                            {
                                maxThreePhasesVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.ThreePhasedVoltageDrop;
                            }
                        }
                        return maxThreePhasesVoltageDrop;
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Return the component's maximum two phase voltage drop value based on this component polarity.
        /// </summary>
        protected double MaximumTwoPhasesVoltageDrop
        {
            get
            {
                switch (DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
                {
                    case PolarityEnumeration.TwoPhases:
                    case PolarityEnumeration.Polarity_2P:
                        // Takes the worst of the three phase–phase drops across all modes, for 2P
                        // only.
                        double maxTwoPhasesVoltageDrop = double.MinValue;
                        foreach (ExploitationComponentCalculation exploitationComponentCalculation in this.ExploitationComponentCalculationDictionary.Values)
                        {
                            if (maxTwoPhasesVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase2VoltageDrop)
                            {
                                maxTwoPhasesVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase2VoltageDrop;
                            }
                            if (maxTwoPhasesVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase2Phase3VoltageDrop)
                            {
                                maxTwoPhasesVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase2Phase3VoltageDrop;
                            }
                            if (maxTwoPhasesVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase3VoltageDrop)
                            {
                                maxTwoPhasesVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase3VoltageDrop;
                            }
                        }
                        return maxTwoPhasesVoltageDrop;
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Return the component's maximum one phase voltage drop value based on this component polarity.
        /// </summary>
        protected double MaximumOnePhaseVoltageDrop
        {
            get
            {
                switch (DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
                {
                    case PolarityEnumeration.OnePhaseNeutral:
                    case PolarityEnumeration.Polarity_1P2N:
                        double maxOnePhaseVoltageDrop = double.MinValue;
                        foreach (ExploitationComponentCalculation exploitationComponentCalculation in this.ExploitationComponentCalculationDictionary.Values)
                        {
                            if (maxOnePhaseVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase1NeutralVoltageDrop)
                            {
                                maxOnePhaseVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase1NeutralVoltageDrop;
                            }
                            if (maxOnePhaseVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase2NeutralVoltageDrop)
                            {
                                maxOnePhaseVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase2NeutralVoltageDrop;
                            }
                            if (maxOnePhaseVoltageDrop < exploitationComponentCalculation.TotalVoltageDrop.Phase3NeutralVoltageDrop)
                            {
                                maxOnePhaseVoltageDrop = exploitationComponentCalculation.TotalVoltageDrop.Phase3NeutralVoltageDrop;
                            }
                        }
                        return maxOnePhaseVoltageDrop;
                    default:
                        return double.NaN;
                }
            }
        }

        #endregion

        #region Behaviour

        /// <summary>
        /// Gets or sets the component's messages localizer.
        /// </summary>
        protected IMessageLocalizer MessagesLocalizer { get; set; }

        /// <summary>
        /// Function defining the list of functionnalities modifying calculation process.
        /// </summary>
        public CalculationFunctionnalities Functionnalities { get; set; }

        /// <summary>
        /// To Calculate the component offer list based on the calculus.
        /// </summary>
        protected abstract void FindSolutionList();

        /// <summary>
        /// Create the exploitationComponentCalculation
        /// </summary>
        /// <param name="parentComponent">Parent CalculationComponent</param>
        /// <param name="myExploitationModeId">The ID of the exploitation mode</param>
        /// <returns>ExploitationComponentCalculation</returns>
        public static ExploitationComponentCalculation CreateExploitationComponentCalculation(CalculationComponent parentComponent, Guid myExploitationModeId)
        {
            return new ExploitationComponentCalculation(parentComponent, myExploitationModeId);
        }

        /// <summary>
        /// Check if the component could be calculate  
        /// </summary>
        /// <returns>Result of the check</returns>
        public virtual bool CheckBeforeSizing()
        {
            bool result = true;


            // The checks are chained so only the first failure produces a message.
            // IsCheckedBeforeSizing is set whatever the outcome.
            if (this.designElectricalNetworkComponentProperty.ElectricalComponent.Polarity.Value == PolarityEnumeration.Polarity_Unknown.ToString() && this.DefaultSizingPolarity == PolarityEnumeration.Polarity_Unknown)
            {
                AddSizingMessage("CRTL.NetworkSizing.Warning.UndefinedComponentPolarity", this.DesignElectricalNetworkComponent.Name);
                result = false;
            }

            if (result && (!this.designElectricalNetworkComponentProperty.IsVoltageDefined))
            {
                AddSizingMessage("CRTL.NetworkSizing.Warning.ComponentNotfeeded", this.DesignElectricalNetworkComponent.Name);
                result = false;
            }

            // A component fails only if both the demanded and the sourced current are zero or
            // less.
            if (result && this.designElectricalNetworkComponentProperty.CurrentMaxDemand <= 0 && this.designElectricalNetworkComponentProperty.CurrentMaxSource <= 0)
            {
                AddSizingMessage("CRTL.NetworkSizing.Warning.UndefinedComponentCurrent", this.DesignElectricalNetworkComponent.Name);
                result = false;
            }

            this.IsCheckedBeforeSizing = true;
            return result;
        }

        /// <summary>
        /// To Calculate the component offer list and update Offer.
        /// </summary>
        public void FindSolutionListAndUpdateOffer()
        {
            this.FindSolutionList();
            this.UpdateOfferFoundState();
        }

        /// <summary>
        /// To calculate the component upstream short circuit current.
        /// </summary>
        public void CalculateUpstreamShortCircuitCurrent()
        {
            // The current is reset first and then raised to the largest apparent downstream
            // current over the eligible parents. With no eligible parent, it stays at 0. The
            // setter does nothing when the sizing controller is not an IShortCircuitCurrent, so
            // the result is then always read back as 0.
            this.UpstreamShortCircuitCurrent = new ComplexCurrent(0, 0);
            foreach (CalculationConnexion connexion in this.upstreamConnectionSetProperty.Values)
            {
                // Connections flagged as used for short-circuit propagation are skipped, as are
                // parents in the exclusion dictionary.
                if (!connexion.UsedForShortCircuitPropagation)
                {
                    CalculationComponent upstreamconnectedComponent = connexion.UpstreamConnectedComponent;

                    if (!this.ComponentCalculationExcludedFromUpstreamShortCircuit.ContainsKey(upstreamconnectedComponent.Id))
                    {
                        IShortCircuitCurrent shortCircuitComponent = upstreamconnectedComponent;
                        if (shortCircuitComponent != null)
                        {
                            // Compares on apparent current only. A strict < means the first parent
                            // wins ties.
                            if (this.UpstreamShortCircuitCurrent.ApparentCurrent < shortCircuitComponent.DownstreamShortCircuitCurrent.ApparentCurrent)
                            {
                                this.UpstreamShortCircuitCurrent = shortCircuitComponent.DownstreamShortCircuitCurrent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To Calculate the short circuit impedance for the instance CalculationComponent
        /// </summary>
        protected virtual void CalculateShortCircuitImpedance()
        {
        }

        /// <summary>
        /// To calculate the component downstream propagated impedance.
        /// </summary>
        public void CalculateDownstreamPropagatedImpedance()
        {
            // A fixed impedance keeps the existing ShortCircuitImpedanceSetValue instead of
            // recomputing it.
            if (!this.IsFixedPropagatedImpedance)
            {
                this.CalculateShortCircuitImpedance();
            }

            foreach (ExploitationComponentCalculation exploitationComponentCalculation in this.exploitationComponentCalculationDictionaryProperty.Values)
            {
                // When overriding is disabled, the base propagation is used even if a subclass
                // overrides the per-mode method.
                if (!this.disableOverridedComponentImpedancePropagationProperty)
                {
                    CalculateDownstreamPropagatedImpedance(exploitationComponentCalculation.ExploitationModeId);
                }
                else
                {
                    BaseCalculateDownstreamPropagatedImpedance(exploitationComponentCalculation.ExploitationModeId);
                }
            }
            this.DownstreamPropagatedImpedanceCalculated = true;
        }

        /// <summary>
        /// To Calculate the downstream propagated impedance for specified exploitation mode Id of the instance CalculationComponent
        /// </summary>
        /// <param name="exploitationModeId">The ID of the specified exploitation mode</param>
        protected virtual void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            BaseCalculateDownstreamPropagatedImpedance(exploitationModeId);
        }

        /// <summary>
        /// To Calculate the downstream propagated impedance for specified exploitation mode Id of the instance CalculationComponent
        /// </summary>
        /// <param name="exploitationModeId">The ID of the specified exploitation mode</param>
        private void BaseCalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            ExploitationComponentCalculation theCalculationComponent = this.exploitationComponentCalculationDictionaryProperty[exploitationModeId];
            // Order matters. The downstream set is copied from the upstream set before the
            // upstream set is altered by the merge and the UPS step. The component's own impedance
            // is added to the downstream set only.
            theCalculationComponent.UpstreamPropagatedImpedanceSet.CopyTo(theCalculationComponent.DownstreamPropagatedImpedanceSet);
            theCalculationComponent.UpstreamPropagatedImpedanceSet.MergeMutualSourcePartOnly(this.ShortCircuitImpedanceSetValue);
            theCalculationComponent.UpstreamPropagatedImpedanceSet.SetImpedanceFromUpstreamUps(this.ShortCircuitImpedanceSetValue);

            theCalculationComponent.DownstreamPropagatedImpedanceSet.Add(this.ShortCircuitImpedanceSetValue);
        }

        public void CompareImpedanceToUpstreamUpsImpedance(PropagatedImpedanceSet upImpedance, PropagatedImpedanceSet downImpedance)
        {
            // Without an upstream UPS set there is nothing to compare against.
            if (null == upImpedance.UpsImpedanceSet)
            {
                return;
            }
            switch (DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
            {
                case PolarityEnumeration.Polarity_None:
                case PolarityEnumeration.Polarity_Unknown:
                case PolarityEnumeration.Polarity_2P:
                default:
                    break;
                case PolarityEnumeration.Polarity_3P3N:
                case PolarityEnumeration.Polarity_3P4N:
                    // When the downstream impedance is no greater than the UPS one, the UPS set
                    // replaces it. For three-phase polarities, the Ik2/Ik3 phase impedance is
                    // compared.
                    if (downImpedance.ZPhaseIk23Max.Impedance <= upImpedance.UpsImpedanceSet.ZPhaseIk23Max.Impedance)
                    {
                        upImpedance.UpsImpedanceSet.CopyTo(downImpedance);
                        upImpedance.SetImpedanceFromUpstreamUps(downImpedance);
                    }
                    break;
                case PolarityEnumeration.Polarity_1P2N:
                    // For 1P2N, the comparison uses the phase plus neutral Ik1 impedance sum.
                    if ((downImpedance.ZPhaseIk1Max.Impedance + downImpedance.ZNeutralIk1Max.Impedance) <=
                        (upImpedance.UpsImpedanceSet.ZPhaseIk1Max.Impedance + upImpedance.UpsImpedanceSet.ZNeutralIk1Max.Impedance))
                    {
                        upImpedance.UpsImpedanceSet.CopyTo(downImpedance);
                        upImpedance.SetImpedanceFromUpstreamUps(downImpedance);
                    }
                    break;
            }
        }

        /// <summary>
        /// To select the previous offer of the component based on the calculus.
        /// </summary>
        /// <param name="myPreviousSelectedOffer">The solution object to select</param>
        /// <returns>The result of the selection by the sizing controller</returns>
        public bool SelectPreviousOffer(Solution myPreviousSelectedOffer)
        {
            return this.SizingController.SelectPreviousManuallySelectedSolution(myPreviousSelectedOffer);
        }

        /// <summary>
        /// This operation will updates the component offer state, according to the current selected offer.
        /// </summary>
        protected void UpdateOfferFoundState()
        {
            // The state is reset before each evaluation. Fixed sizing always counts as found;
            // otherwise an offer is found only when the controller has a current solution.
            offerFoundProperty = false;

            if (this.IsFixedSizing)
            {
                offerFoundProperty = true;
                return;
            }

            if (this.componentSizingControllerProperty != null &&
                this.componentSizingControllerProperty.ComponentSizingResult != null &&
                this.componentSizingControllerProperty.ComponentSizingResult.CurrentSolution != null)
            {
                offerFoundProperty = true;
                return;
            }
        }

        /// <summary>
        /// Specifies whether the fixed solution is valid.
        /// </summary>
        /// <returns>Returns true if it is a valid solution.</returns>
        public virtual bool CheckFixedSolution()
        {
            return true;
        }

        /// <summary>
        /// Specifies whether the calculation is valid.
        /// </summary>
        /// <returns>Returns true if it is a valid Calulation.</returns>
        public virtual bool CheckCalculation()
        {
            return true;
        }

        /// <summary>
        /// Specifies whether the component must be sized.
        /// </summary>
        /// <param name="myExploitationModeId">The ID of the exploitation mode in return</param>
        /// <returns>Returns true if it the component must be sized.</returns>
        public bool ComponentMustBeSized(Guid myExploitationModeId)
        {
            return (this.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary)[myExploitationModeId].IsVoltageDefined.Value;
        }

        //Interface ICauseVoltageDrop only for core
        public VoltageDropValues TotalVoltageDrop { get; set; }

        public VoltageDropValues MaxTotalVoltageDrop
        {
            get
            {
                // The maximum starts from default values, so drops below those defaults are never
                // reported.
                VoltageDropValues result = new VoltageDropValues();

                foreach (ExploitationComponentCalculation exploitationComponentCalculation in this.ExploitationComponentCalculationDictionary.Values)
                {
                    result.Phase1NeutralVoltageDrop = Math.Max(result.Phase1NeutralVoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase1NeutralVoltageDrop);
                    result.Phase1Phase2VoltageDrop = Math.Max(result.Phase1Phase2VoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase2VoltageDrop);
                    result.Phase1Phase3VoltageDrop = Math.Max(result.Phase1Phase3VoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase3VoltageDrop);
                    result.Phase2NeutralVoltageDrop = Math.Max(result.Phase2NeutralVoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase2NeutralVoltageDrop);
                    result.Phase2Phase3VoltageDrop = Math.Max(result.Phase2Phase3VoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase2Phase3VoltageDrop);
                    result.Phase3NeutralVoltageDrop = Math.Max(result.Phase3NeutralVoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.Phase3NeutralVoltageDrop);
                    result.ThreePhasedVoltageDrop = Math.Max(result.ThreePhasedVoltageDrop, exploitationComponentCalculation.TotalVoltageDrop.ThreePhasedVoltageDrop);
                }

                return result;
            }
        }

        public Dictionary<Guid, string> ExploitationModeNames
        {
            get { return _exploitationModeNames; }
        }

        /// <summary>
        /// Default sizing polarity.
        /// </summary>
        public PolarityEnumeration DefaultSizingPolarity
        {
            get { return _defaultSizingPolarity; }
            set { _defaultSizingPolarity = value; }
        }

        public SizingTrackingManagement SizingTracking
        {
            get { return _sizingTracking; }
            set { _sizingTracking = value; }
        }


        private CalculationConnexion downCalculationConnexion;
        public CalculationConnexion DownCalculationConnexion
        {
            get { return downCalculationConnexion; }
            set { downCalculationConnexion = value; }
        }

        /// <summary>
        /// Return the CalculationComponent's voltage drops values of each exploitation
        /// </summary>
        /// <returns>The CalculationComponent's voltage drops values of each exploitation</returns>
        public Dictionary<Guid, VoltageDropValues> ReadVoltageDropValues()
        {
            Dictionary<Guid, VoltageDropValues> voltageDrops = new Dictionary<Guid, VoltageDropValues>();
            foreach (Guid exploitationID in this.ExploitationComponentCalculationDictionary.Keys)
            {
                // The values are the live TotalVoltageDrop objects, not copies.
                voltageDrops.Add(exploitationID, ReadVoltageDropValues(exploitationID));
            }
            return voltageDrops;
        }

        /// <summary>
        /// Return the CalculationComponent's voltage drops values of the exploitation mode specified
        /// </summary>
        /// <param name="exploitationId">The ID of the exploitation mode</param>
        /// <returns>The CalculationComponent's voltage drops values of the exploitation mode specified</returns>
        public VoltageDropValues ReadVoltageDropValues(Guid exploitationId)
        {
            return this.ExploitationComponentCalculationDictionary[exploitationId].TotalVoltageDrop;
        }

        /// <summary>
        /// Add the parent CalculationComponent's voltage drops values to the current CalculationComponent's voltage drops values of each exploitation
        /// </summary>
        /// <param name="upStreamVoltageDropValues">Parent CalculationComponent's voltage drops values</param>
        public void PropagateUpstreamVoltageDrop(Dictionary<Guid, VoltageDropValues> upStreamVoltageDropValues)
        {
            foreach (Guid exploitationID in this.ExploitationComponentCalculationDictionary.Keys)
            {
                VoltageDropValues upStreamValues = upStreamVoltageDropValues[exploitationID];
                // Each mode keeps the maximum between its current upstream drop and the incoming
                // one. With several parents, the worst path wins. Every mode of this component
                // must exist as a key in the argument, or the indexer throws.
                this.ExploitationComponentCalculationDictionary[exploitationID].UpstreamVoltageDrop.TakeMax(upStreamValues);
            }
        }

        /// <summary>
        /// Calculate the CalculationComponent's voltage drops values of each exploitation
        /// </summary>
        public virtual void CalculateVoltageDrop()
        {
            // If any upstream neighbour is an LV power transformer, the upstream drop is discarded
            // in every mode and this component's total starts from zero.
            bool isDownStreamFromTransformer = false;
            bool betweenBtsAndToProtection = false;
            #region Filter Upstream voltage drop if the component is downstream of a transformer

            foreach (CalculationConnexion link in UpstreamConnectionDictionary.Values)
            {
                if (link.UpstreamConnectedComponent is CalculationLVPowerTransformer)
                {
                    isDownStreamFromTransformer = true;
                    break;
                }
            }

            #endregion
            
            foreach (Guid exploitationId in this.ExploitationComponentCalculationDictionary.Keys)
            {
                #region Filter Upstream voltage drop if the component is downstream of a transformer

                if (isDownStreamFromTransformer)
                {
                    // A fresh value, so the Add calls below never touch an upstream object.
                    this.ExploitationComponentCalculationDictionary[exploitationId].TotalVoltageDrop = new VoltageDropValues();
                }
                else
                {
                    // This assigns the same UpstreamVoltageDrop instance, not a copy. The Add on
                    // TotalVoltageDrop further down therefore also changes UpstreamVoltageDrop for
                    // this mode.
                    this.ExploitationComponentCalculationDictionary[exploitationId].TotalVoltageDrop = this.ExploitationComponentCalculationDictionary[exploitationId].UpstreamVoltageDrop;
                }
                #endregion

                if (this.DesignElectricalNetworkComponent is ICauseVoltageDrop)
                {
                    // && binds tighter than ||. The condition reads: (network feeder and the
                    // feature is enabled) or not a network feeder. A network feeder with
                    // Functionnalities null is skipped.
                    if (this.DesignElectricalNetworkComponent is NetLvNetworkFeeder && Functionnalities != null && Functionnalities.IsInitialLVNetwokFeederVoltageDropMustBeTakenInCare || !(this.DesignElectricalNetworkComponent is NetLvNetworkFeeder))
                    {
                        ICauseVoltageDrop voltageDropComponent = (ICauseVoltageDrop) this.DesignElectricalNetworkComponent;
                        ImpedanceSet upstreamImpedanceSet = this.BuildImpedanceSet();
                        object[] parameters = this.GetParametersVoltageDropCalculation();

                        VoltageDropValues innerVoltageDropValue;

                        // A circuit breaker or fuse-combination unit fed by a BTS distribution
                        // with simple sorting takes the BTS's impedance set as its upstream set.
                        // The flag set here also lets an interconnection switch still compute a
                        // drop.
                        if (this is CalculationProtection)
                        {
                            foreach (CalculationConnexion link in UpstreamConnectionDictionary.Values)
                            {
                                if (link.UpstreamConnectedComponent is CalculationBts && link.UpstreamConnectedComponent.DesignElectricalNetworkComponent is NetBtsDistribution)
                                {
                                    if (((link.UpstreamConnectedComponent.DesignElectricalNetworkComponent as NetBtsDistribution).ElectricalComponent).FeedersDistribution.Value == FeedersDistributionType.Feeders_Simple_Sorting.ToString())
                                    {
                                        if (DesignElectricalNetworkComponent is NetCircuitBreaker || DesignElectricalNetworkComponent is NetFuseCombinationUnit)
                                        {
                                            betweenBtsAndToProtection = true;
                                            upstreamImpedanceSet = link.UpstreamConnectedComponent.BuildImpedanceSet();
                                        }
                                    }
                                }
                            }
                        }

                        // Interconnection switches get no drop unless they sit between such a BTS
                        // and the protection.
                        if (!(this.DesignElectricalNetworkComponent is NetInterconnectionSwitch && betweenBtsAndToProtection == false)) //We don't want voltage drop in interconnection switches
                        {
                            innerVoltageDropValue = voltageDropComponent.CalculateVoltageDrop(exploitationId, upstreamImpedanceSet, parameters);

                            if (PhaseConnection == PhaseConnectionEnumeration.PhaseConnectionAutoNeutralOnPhase)
                            {
                                // create a specific calculation to compensate the voltage drop of the component connected to Neutral.
                                var lastElectricalComponent = DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().Last().ElectricalComponent;
                                if (lastElectricalComponent.AutoPhaseList != null)
                                {
                                    innerVoltageDropValue = GetPhaseConnectionVoltageDrop(innerVoltageDropValue, PhaseConnection, lastElectricalComponent.AutoPhaseList);
                                }
                                else
                                {
                                    // With no auto list, the auto-neutral case falls back to
                                    // Phase1–Neutral.
                                    innerVoltageDropValue = GetPhaseConnectionVoltageDrop(innerVoltageDropValue, PhaseConnectionEnumeration.Neutral_Phase1, new List<PhaseConnectionEnumeration>());
                                }
                            }
                            else
                            {
                                innerVoltageDropValue = GetPhaseConnectionVoltageDrop(innerVoltageDropValue, PhaseConnection, new List<PhaseConnectionEnumeration>());
                            }
                            // For an interconnection switch, the computed drop goes only into
                            // TestUpstreamBtsVoltageDrop, and only for switch or protection
                            // calculations. InnerVoltageDrop is left untouched, yet the total
                            // below still receives the drop.
                            if (!(this.DesignElectricalNetworkComponent is NetInterconnectionSwitch))
                            {
                                this.ExploitationComponentCalculationDictionary[exploitationId].InnerVoltageDrop = innerVoltageDropValue;
                            }
                            else
                            {
                                if (this is CalculationSwitch || this is CalculationProtection)
                                {
                                    this.ExploitationComponentCalculationDictionary[exploitationId].TestUpstreamBtsVoltageDrop = innerVoltageDropValue;
                                }
                            }

                            this.ExploitationComponentCalculationDictionary[exploitationId].TotalVoltageDrop.Add(innerVoltageDropValue);

                            //In interconnection switch, we must add upstream impedance in inner voltage drop to display "Protection" in results pane instead of "Block", because when fixed sizing is present, default result for interconnection switch is "Block"
                            if (this.DesignElectricalNetworkComponent is NetBts && this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BlockType_Interconnection)
                            {
                                // Relies on at least one upstream connection; FirstValue of an
                                // empty dictionary would fail. The upstream component's inner drop
                                // for the same mode is added onto this one's.
                                this.ExploitationComponentCalculationDictionary[exploitationId].InnerVoltageDrop.Add(
                                    this.UpstreamConnectionDictionary.FirstValue.UpstreamConnectedComponent.ExploitationComponentCalculationDictionary[exploitationId].InnerVoltageDrop);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuild all voltage drop values to the phase connection.
        /// </summary>
        /// <param name="componentVoltageDrop">Entry voltage drop value</param>
        /// <param name="phaseConnection">Phase connection of the component</param>
        /// <param name="phaseListForAuto">List of phases</param>
        /// <returns>The new voltage drop values</returns>
        private static VoltageDropValues GetPhaseConnectionVoltageDrop(VoltageDropValues componentVoltageDrop, PhaseConnectionEnumeration phaseConnection, List<PhaseConnectionEnumeration> phaseListForAuto)
        {
            VoltageDropValues finalVoltageDropValues;
            // Phase_Any (All), a source that no connection feeds (still Unknown, as the propagation
            // reads it) and the plain automatic connection keep every value unchanged and return
            // the same instance.
            if (phaseConnection == PhaseConnectionEnumeration.Phase_Any || phaseConnection == PhaseConnectionEnumeration.All ||
                phaseConnection == PhaseConnectionEnumeration.Unknown || phaseConnection == PhaseConnectionEnumeration.PhaseConnectionAuto)
            {
                finalVoltageDropValues = componentVoltageDrop;
            }
            else
            {
                // For a fixed connection, only the three-phase value, the selected pair and the
                // impedances are kept. The other phase values stay at their defaults.
                finalVoltageDropValues = new VoltageDropValues();

                // We propagate the threephased value properly.
                finalVoltageDropValues.ThreePhasedVoltageDrop = componentVoltageDrop.ThreePhasedVoltageDrop;

                switch (phaseConnection)
                {
                    case PhaseConnectionEnumeration.Neutral_Phase1:
                    case PhaseConnectionEnumeration.Ph1:
                        // The worst of the three phase–neutral drops is assigned to the connected
                        // phase. Example: 1.2, 1.5 and 1.1 give Phase1Neutral = 1.5.
                        finalVoltageDropValues.Phase1NeutralVoltageDrop = VoltageDropValues.Max(
                                componentVoltageDrop.Phase1NeutralVoltageDrop,
                                componentVoltageDrop.Phase2NeutralVoltageDrop,
                                componentVoltageDrop.Phase3NeutralVoltageDrop);
                        //Note: We could propagate the Phase1Phase2VoltageDrop and Phase1Phase3VoltageDrop but what about phase1phase2  value?
                        break;
                    case PhaseConnectionEnumeration.Neutral_Phase2:
                    case PhaseConnectionEnumeration.Ph2:
                        finalVoltageDropValues.Phase2NeutralVoltageDrop = VoltageDropValues.Max(
                               componentVoltageDrop.Phase1NeutralVoltageDrop,
                               componentVoltageDrop.Phase2NeutralVoltageDrop,
                               componentVoltageDrop.Phase3NeutralVoltageDrop);
                        //Note: We could propagate the Phase1Phase2VoltageDrop and Phase2Phase3VoltageDrop but what about phase1phase2  value?
                        break;
                    case PhaseConnectionEnumeration.Neutral_Phase3:
                    case PhaseConnectionEnumeration.Ph3:
                        finalVoltageDropValues.Phase3NeutralVoltageDrop = VoltageDropValues.Max(
                              componentVoltageDrop.Phase1NeutralVoltageDrop,
                              componentVoltageDrop.Phase2NeutralVoltageDrop,
                              componentVoltageDrop.Phase3NeutralVoltageDrop);
                        //Note: We could propagate the Phase1Phase3VoltageDrop and Phase2Phase3VoltageDrop but what about phase1phase2  value?
                        break;
                    case PhaseConnectionEnumeration.Phase1Phase2:
                    case PhaseConnectionEnumeration.Ph12:
                        // The same rule applies to phase–phase drops: the largest of the three is
                        // assigned to the selected pair.
                        finalVoltageDropValues.Phase1Phase2VoltageDrop = VoltageDropValues.Max(
                              componentVoltageDrop.Phase1Phase2VoltageDrop,
                              componentVoltageDrop.Phase2Phase3VoltageDrop,
                              componentVoltageDrop.Phase1Phase3VoltageDrop);
                        //Note: We could propagate the Phase1NeutralVoltageDrop, Phase2NeutralVoltageDrop? Phase3NeutralVoltageDrop? But the previous values are clear...
                        break;
                    case PhaseConnectionEnumeration.Phase1Phase3:
                    case PhaseConnectionEnumeration.Ph31:
                        finalVoltageDropValues.Phase1Phase3VoltageDrop = VoltageDropValues.Max(
                              componentVoltageDrop.Phase1Phase2VoltageDrop,
                              componentVoltageDrop.Phase2Phase3VoltageDrop,
                              componentVoltageDrop.Phase1Phase3VoltageDrop);
                        //Note: We could propagate the Phase1NeutralVoltageDrop, Phase2NeutralVoltageDrop? Phase3NeutralVoltageDrop? But the previous values are clear...
                        break;
                    case PhaseConnectionEnumeration.Phase2Phase3:
                    case PhaseConnectionEnumeration.Ph23:
                        finalVoltageDropValues.Phase2Phase3VoltageDrop = VoltageDropValues.Max(
                         componentVoltageDrop.Phase1Phase2VoltageDrop,
                         componentVoltageDrop.Phase2Phase3VoltageDrop,
                         componentVoltageDrop.Phase1Phase3VoltageDrop);
                        //Note: We could propagate the Phase1NeutralVoltageDrop, Phase2NeutralVoltageDrop? Phase3NeutralVoltageDrop? But the previous values are clear...
                        break;
                    case PhaseConnectionEnumeration.PhaseConnectionAutoNeutralOnPhase:

                        // Each phase present in the auto list receives the worst phase–neutral
                        // drop. Several phases can be filled at once.
                        if (phaseListForAuto.Contains(PhaseConnectionEnumeration.Neutral_Phase1))
                        {
                            finalVoltageDropValues.Phase1NeutralVoltageDrop = VoltageDropValues.Max(
                                    componentVoltageDrop.Phase1NeutralVoltageDrop,
                                    componentVoltageDrop.Phase2NeutralVoltageDrop,
                                    componentVoltageDrop.Phase3NeutralVoltageDrop);
                            //Note: We could propagate the Phase1Phase2VoltageDrop and Phase1Phase3VoltageDrop but what about phase1phase2  value?
                        }

                        if (phaseListForAuto.Contains(PhaseConnectionEnumeration.Neutral_Phase2))
                        {
                            finalVoltageDropValues.Phase2NeutralVoltageDrop = VoltageDropValues.Max(
                                   componentVoltageDrop.Phase1NeutralVoltageDrop,
                                   componentVoltageDrop.Phase2NeutralVoltageDrop,
                                   componentVoltageDrop.Phase3NeutralVoltageDrop);
                            //Note: We could propagate the Phase1Phase2VoltageDrop and Phase2Phase3VoltageDrop but what about phase1phase2  value?
                        }

                        if (phaseListForAuto.Contains(PhaseConnectionEnumeration.Neutral_Phase3))
                        {
                            finalVoltageDropValues.Phase3NeutralVoltageDrop = VoltageDropValues.Max(
                                  componentVoltageDrop.Phase1NeutralVoltageDrop,
                                  componentVoltageDrop.Phase2NeutralVoltageDrop,
                                  componentVoltageDrop.Phase3NeutralVoltageDrop);
                            //Note: We could propagate the Phase1Phase3VoltageDrop and Phase2Phase3VoltageDrop but what about phase1phase2  value?
                            break;
                        }
                        break;

                }
                // Now we propagate impedances.
                finalVoltageDropValues.PhaseImpedance = componentVoltageDrop.PhaseImpedance;
                finalVoltageDropValues.NeutralImpedance = componentVoltageDrop.NeutralImpedance;

            }
            return finalVoltageDropValues;
        }

        /// <summary>
        /// Get the CalculationComponent's specific voltage drop parameters
        /// </summary>
        protected virtual object[] GetParametersVoltageDropCalculation()
        {
            return null;
        }

        /// <summary>
        /// Get the CalculationComponent's specific ImpedanceSet values
        /// </summary>
        /// <returns>Component's impedanceSet</returns>
        protected virtual ImpedanceSet BuildImpedanceSet()
        {
            return null;
        }

        /// <summary>
        /// Check if the sum of the CalculationComponent's voltage drops values and the parent CalculationComponent's voltage drops values respect limit of each exploitation
        /// </summary>
        public void CheckVoltageDropSum()
        {
            // Motors are checked before plain loads. Because this is an if/else chain, a component
            // is only ever checked once.
            if (this.DesignElectricalNetworkComponent is NetAsynchronousMotor)
            {
                CheckVoltageDropIsCorrectForStartingMotor((NetAsynchronousMotor)this.DesignElectricalNetworkComponent, this.ReadVoltageDropValues());
            }
            else if (this.DesignElectricalNetworkComponent is NetLoad)
            {
                CheckVoltageDropIsCorrectForLoads((NetLoad)this.DesignElectricalNetworkComponent, this.ReadVoltageDropValues());
            }
        }
        /// <summary>
        /// Check if the sum of the the CalculationComponent of load's voltage drops values respect limit of each exploitation
        /// </summary>
        private void CheckVoltageDropIsCorrectForLoads(NetLoad netLoad, Dictionary<Guid, VoltageDropValues> voltageDropValues)
        {
            AbstractLoad loadAsAbstractLoad = netLoad.ElectricalLoadItem;
            // Read on the phase the circuit stands on (this component's, under which its drops are written): below a one-phase board its own connection reads Ph1.
            PhaseConnectionEnumeration phaseConnection = this.PhaseConnection;

            List<string> exploitationModeForMaximumStandardThreshold = new List<string>();

            // Reset before the loop so the maximum reflects only this check. Every drop is
            // compared against this value; if all drops are negative, the maximum stays at 0.
            loadAsAbstractLoad.MaximumTotalVoltageDrop = 0;

            foreach (Guid exploitationId in voltageDropValues.Keys)
            {
                ExploitationNetLoad exploitationModeElectricalComponent = (ExploitationNetLoad)netLoad.ExploitationElectricalComponentDictionary[exploitationId];
                if (phaseConnection == PhaseConnectionEnumeration.PhaseConnectionAutoNeutralOnPhase)
                {
                    #region LoadPhaseConnection

                    // With automatic neutral-on-phase, each phase in the load's auto list is
                    // evaluated in turn. The per-mode TotalVoltageDrop and VoltageDropIsToHigh end
                    // up holding the last phase evaluated. The maximum and the mode-name list
                    // consider all phases, so one mode name can be added more than once.
                    foreach (PhaseConnectionEnumeration connection in loadAsAbstractLoad.AutoPhaseList)
                    {
                        double totalVoltageDrop = GetTotalVoltageDrop(voltageDropValues[exploitationId], connection);
                        exploitationModeElectricalComponent.TotalVoltageDrop = totalVoltageDrop;
                        exploitationModeElectricalComponent.VoltageDropIsToHigh = totalVoltageDrop > loadAsAbstractLoad.DeltaUMax.Value;
                        if (loadAsAbstractLoad.MaximumTotalVoltageDrop < totalVoltageDrop)
                        {
                            loadAsAbstractLoad.MaximumTotalVoltageDrop = totalVoltageDrop;
                        }

                        if (loadAsAbstractLoad.DeltaUMax.Value < totalVoltageDrop)
                        {
                            exploitationModeForMaximumStandardThreshold.Add(this.ExploitationModeNames[exploitationId]);
                        }
                    }

                    #endregion
                }
                else
                {
                    #region LoadPhaseConnection

                    double totalVoltageDrop = GetTotalVoltageDrop(voltageDropValues[exploitationId], phaseConnection);

                    exploitationModeElectricalComponent.TotalVoltageDrop = totalVoltageDrop;
                    exploitationModeElectricalComponent.VoltageDropIsToHigh = totalVoltageDrop > loadAsAbstractLoad.DeltaUMax.Value;
                    if (loadAsAbstractLoad.MaximumTotalVoltageDrop < totalVoltageDrop)
                    {
                        loadAsAbstractLoad.MaximumTotalVoltageDrop = totalVoltageDrop;
                    }

                    if (loadAsAbstractLoad.DeltaUMax.Value < totalVoltageDrop)
                    {
                        exploitationModeForMaximumStandardThreshold.Add(this.ExploitationModeNames[exploitationId]);
                    }
                    #endregion
                }
            }

            // The overall flag is true when at least one mode exceeded DeltaUMax, counting
            // strictly greater only.
            loadAsAbstractLoad.VoltageDropIsToHigh = exploitationModeForMaximumStandardThreshold.Count > 0;

            if (loadAsAbstractLoad.VoltageDropIsToHigh)
            {
                // Whether an excess is reported as an error or a warning depends on the displayed
                // text being exactly "True".
                if (loadAsAbstractLoad.VoltageDropHighIsError.DisplayedValue == "True")
                {
                    var uS_ErrorVoltageDropToHighForPassiveLoad = new SizingMessage(
                            netLoad.Id,
                            Guid.Empty,
                            "Sizing.VoltageDrop.Error.VoltageDropIsToHighForPassiveLoad",
                            ElectricalNetworkCalculationDictionaryAccessor.Instance,
                            netLoad.Name,
                            ElectricalPropertyBuilder.Build(Math.Round(loadAsAbstractLoad.MaximumTotalVoltageDrop, 2), Power10Ratio.Unit, MksaUnit.Percent),
                            loadAsAbstractLoad.DeltaUMax,
                            ElectricalPropertyBuilder.Build(CreateModesNameString(exploitationModeForMaximumStandardThreshold))
                        );
                    this.ComponentSizingResult.SizingMessageCollection.Add(uS_ErrorVoltageDropToHighForPassiveLoad); 
                }
                else
                {
                    var uS_WarnningVoltageDropToHighForPassiveLoad = new SizingMessage(
                        netLoad.Id,
                        Guid.Empty,
                        "Sizing.VoltageDrop.Warning.VoltageDropIsToHighForPassiveLoad",
                        ElectricalNetworkCalculationDictionaryAccessor.Instance,
                        netLoad.Name,
                        ElectricalPropertyBuilder.Build(Math.Round(loadAsAbstractLoad.MaximumTotalVoltageDrop, 2), Power10Ratio.Unit, MksaUnit.Percent),
                        loadAsAbstractLoad.DeltaUMax,
                        ElectricalPropertyBuilder.Build(CreateModesNameString(exploitationModeForMaximumStandardThreshold))
                    );
                    this.ComponentSizingResult.SizingMessageCollection.Add(uS_WarnningVoltageDropToHighForPassiveLoad);
                }
            }
        }
        /// <summary>
        /// Check if the sum of the the CalculationComponent of motor's voltage drops values respect limit of each exploitation
        /// </summary>
        private void CheckVoltageDropIsCorrectForStartingMotor(NetAsynchronousMotor netMotor, Dictionary<Guid, VoltageDropValues> voltageDropValues)
        {
            AsynchronousMotor loadAsAbstractLoad = netMotor.ElectricalLoadItem as AsynchronousMotor;
            if (loadAsAbstractLoad != null)
            {
                PhaseConnectionEnumeration phaseConnection = PhaseConnectionFinder.GetPhaseConnectionValue(netMotor.OwnerFunctionalBlock);


                List<string> exploitationModeForMaximumStandardThreshold = new List<string>();
                List<string> exploitationModeForMaximumStartupThreshold = new List<string>();

                // Both maxima start at 0 so they are recomputed from this run's modes only.
                loadAsAbstractLoad.MaximumTotalVoltageDrop = 0;
                loadAsAbstractLoad.MaximumTotalStartupVoltageDrop = 0;

                foreach (Guid exploitationId in voltageDropValues.Keys)
                {
                    ExploitationNetLoad exploitationModeElectricalComponent = (ExploitationNetLoad)netMotor.ExploitationElectricalComponentDictionary[exploitationId];

                    // The motor path always uses the block's single phase connection. Unlike
                    // loads, it has no loop over an automatic phase list. GetTotalVoltageDrop
                    // throws for any connection value it does not map, including the automatic
                    // ones.
                    double totalVoltageDrop = GetTotalVoltageDrop(voltageDropValues[exploitationId], phaseConnection);

                    exploitationModeElectricalComponent.TotalVoltageDrop = totalVoltageDrop;
                    exploitationModeElectricalComponent.VoltageDropIsToHigh = totalVoltageDrop > loadAsAbstractLoad.DeltaUMax.Value;

                    if (loadAsAbstractLoad.MaximumTotalVoltageDrop < totalVoltageDrop)
                    {
                        loadAsAbstractLoad.MaximumTotalVoltageDrop = totalVoltageDrop;
                    }

                    if (loadAsAbstractLoad.DeltaUMax.Value < totalVoltageDrop)
                    {
                        exploitationModeForMaximumStandardThreshold.Add(this.ExploitationModeNames[exploitationId]);
                    }


                    #region Motor Voltage drop

                    double deltaUStartup = 0;

                    // Any exception in the startup formula leaves the startup drop at 0, so that
                    // mode is never flagged for startup. Division by zero on doubles does not
                    // throw, though; it yields Infinity or NaN, which flow into the comparisons
                    // below instead.
                    try
                    {
                        double RPhase = GetPhaseImpedanceValue(voltageDropValues[exploitationId]).Resistance;
                        double XPhase = GetPhaseImpedanceValue(voltageDropValues[exploitationId]).Reactance;

                        double cosPhi = loadAsAbstractLoad.CosPhiRated.Value;
                        // Derived from the rated cos φ. For example, cos φ 0.8 gives sin φ 0.6.
                        double sinPhi = Math.Sqrt(1 - cosPhi * cosPhi);

                        double startInrushCurrent = loadAsAbstractLoad.Ir.Value;
                        double ILR = loadAsAbstractLoad.ILR.Value;

                        // The locked-rotor power factor is derived from Pmr / (Vr·ILR). If this
                        // ratio exceeds 1, the square root below gives NaN rather than throwing,
                        // and NaN then fails every later comparison, so no startup warning is
                        // raised.
                        double cosPhiLRS = (loadAsAbstractLoad.Pmr.Value) / (loadAsAbstractLoad.Vr.Value * ILR);
                        double sinPhiLRS = Math.Sqrt(1 - cosPhiLRS * cosPhiLRS);

                        {
                            // The steady drop arrives as a percentage and is turned into volts
                            // here so it can be added to the inrush term in volts. Example: 3 % of
                            // 400 V gives 12 V.
                            totalVoltageDrop = (totalVoltageDrop * netMotor.ElectricalComponent.Vr.Value) / 100;
                        }

                        // Startup drop in volts: steady drop plus √3·Ir·(R·(cosφLRS·ILR/Ir − cosφ)
                        // + X·(sinφLRS·ILR/Ir − sinφ)), then converted back to percent of Vr.
                        // Example: Vr 400 V and steady drop 2 % give 8 V first; a startup drop of
                        // 24 V then reads as 6 %.
                        deltaUStartup = totalVoltageDrop + (Math.Sqrt(3) * startInrushCurrent * (RPhase * (cosPhiLRS * (ILR / startInrushCurrent) - cosPhi) + XPhase * (sinPhiLRS * (ILR / startInrushCurrent) - sinPhi)));
                        deltaUStartup = (deltaUStartup * 100) / netMotor.ElectricalComponent.Vr.Value;
                    }
                    catch (Exception)
                    {
                        deltaUStartup = 0;
                    }


                    if (loadAsAbstractLoad.MaximumTotalStartupVoltageDrop < deltaUStartup)
                    {
                        loadAsAbstractLoad.MaximumTotalStartupVoltageDrop = deltaUStartup;
                    }

                    // Only modes whose startup drop is strictly above DeltaUMaxDem are listed in
                    // the startup warning.
                    if (loadAsAbstractLoad.DeltaUMaxDem.Value < deltaUStartup)
                    {
                        exploitationModeForMaximumStartupThreshold.Add(this.ExploitationModeNames[exploitationId]);
                    }

                    #endregion

                }

                loadAsAbstractLoad.VoltageDropIsToHigh = exploitationModeForMaximumStandardThreshold.Count > 0;
                loadAsAbstractLoad.StartupVoltageDropIsToHigh = exploitationModeForMaximumStartupThreshold.Count > 0;

                if (loadAsAbstractLoad.VoltageDropIsToHigh)
                {
                    if (loadAsAbstractLoad.VoltageDropHighIsError.DisplayedValue == "True")
                    {
                        var uS_ErrorVoltageDropToHighForMotorLoad = new SizingMessage(
                        netMotor.Id,
                        Guid.Empty,
                        "Sizing.VoltageDrop.Error.VoltageDropIsToHighForMotorLoad",
                        ElectricalNetworkCalculationDictionaryAccessor.Instance,
                        netMotor.Name,
                        ElectricalPropertyBuilder.Build(Math.Round(loadAsAbstractLoad.MaximumTotalVoltageDrop, 2), Power10Ratio.Unit, MksaUnit.Percent),
                        loadAsAbstractLoad.DeltaUMax,
                        ElectricalPropertyBuilder.Build(CreateModesNameString(exploitationModeForMaximumStandardThreshold))
                    );
                        this.ComponentSizingResult.SizingMessageCollection.Add(uS_ErrorVoltageDropToHighForMotorLoad);
                    }
                    else
                    {
                        var uS_WarnningVoltageDropToHighForMotorLoad = new SizingMessage(
                        netMotor.Id,
                        Guid.Empty,
                        "Sizing.VoltageDrop.Warning.VoltageDropIsToHighForMotorLoad",
                        ElectricalNetworkCalculationDictionaryAccessor.Instance,
                        netMotor.Name,
                        ElectricalPropertyBuilder.Build(Math.Round(loadAsAbstractLoad.MaximumTotalVoltageDrop, 2), Power10Ratio.Unit, MksaUnit.Percent),
                        loadAsAbstractLoad.DeltaUMax,
                        ElectricalPropertyBuilder.Build(CreateModesNameString(exploitationModeForMaximumStandardThreshold))
                    );
                        this.ComponentSizingResult.SizingMessageCollection.Add(uS_WarnningVoltageDropToHighForMotorLoad);
                    }
                }
                // A startup excess is always reported as a warning, whatever
                // VoltageDropHighIsError says.
                if (loadAsAbstractLoad.StartupVoltageDropIsToHigh)
                {
                    var uS_WarnningStartupVoltageDropToHighForMotorLoad = new SizingMessage(
                        netMotor.Id,
                        Guid.Empty,
                        "Sizing.VoltageDrop.Warning.StartupVoltageDropIsToHighForMotorLoad",
                        ElectricalNetworkCalculationDictionaryAccessor.Instance,
                        netMotor.Name,
                        ElectricalPropertyBuilder.Build(Math.Round(loadAsAbstractLoad.MaximumTotalStartupVoltageDrop, 2), Power10Ratio.Unit, MksaUnit.Percent),
                        loadAsAbstractLoad.DeltaUMaxDem,
                        ElectricalPropertyBuilder.Build(CreateModesNameString(exploitationModeForMaximumStartupThreshold))
                    );
                    this.ComponentSizingResult.SizingMessageCollection.Add(uS_WarnningStartupVoltageDropToHighForMotorLoad);
                }
            }
        }

        /// <summary>
        /// Get a string from a collection of modeName
        /// </summary>
        /// <param name="modeNames">Collection of modeName</param>
        /// <returns>ModeName string</returns>
        private static string CreateModesNameString(IList<string> modeNames)
        {
            // The capacity argument is only a starting size. Names are joined with " , ", and an
            // empty list gives an empty string.
            StringBuilder message = new StringBuilder(modeNames.Count);
            for (int index = 0; index < modeNames.Count; index++)
            {
                message.Append(modeNames[index]);
                if (index < modeNames.Count - 1)
                {
                    message.Append(" , ");
                }
            }

            return message.ToString();
        }

        /// <summary>
        /// Get the CalculationComponent's voltage drop values based on the phase connection
        /// </summary>
        /// <param name="voltageDropValues">All the CalculationComponent's voltage drops values all exploitation</param>
        /// <param name="phaseConnection">Component's phase connection</param>
        /// <returns>The CalculationComponent's voltage drop values based on the phase connection</returns>
        private static double GetTotalVoltageDrop(VoltageDropValues voltageDropValues, PhaseConnectionEnumeration phaseConnection)
        {
            switch (phaseConnection)
            {
                case PhaseConnectionEnumeration.Neutral_Phase1:
                case PhaseConnectionEnumeration.Ph1:
                    return voltageDropValues.Phase1NeutralVoltageDrop;
                case PhaseConnectionEnumeration.Neutral_Phase2:
                case PhaseConnectionEnumeration.Ph2:
                    return voltageDropValues.Phase2NeutralVoltageDrop;
                case PhaseConnectionEnumeration.Neutral_Phase3:
                case PhaseConnectionEnumeration.Ph3:
                    return voltageDropValues.Phase3NeutralVoltageDrop;
                case PhaseConnectionEnumeration.Phase1Phase2:
                case PhaseConnectionEnumeration.Ph12:
                    return voltageDropValues.Phase1Phase2VoltageDrop;
                case PhaseConnectionEnumeration.Phase1Phase3:
                case PhaseConnectionEnumeration.Ph31:
                    return voltageDropValues.Phase1Phase3VoltageDrop;
                case PhaseConnectionEnumeration.Phase2Phase3:
                case PhaseConnectionEnumeration.Ph23:
                    return voltageDropValues.Phase2Phase3VoltageDrop;
                case PhaseConnectionEnumeration.Phase_Any:
                case PhaseConnectionEnumeration.All:
                    return voltageDropValues.ThreePhasedVoltageDrop;
                default:
                    throw new ArgumentOutOfRangeException("phaseConnection");
            }
        }

        /// <summary>
        /// Get the CalculationComponent's ComplexImpedance values
        /// </summary>
        /// <param name="voltageDropValues">All the CalculationComponent's voltage drops values all exploitation</param>
        /// <returns>The CalculationComponent's phase impedance values</returns>
        private static ComplexImpedance GetPhaseImpedanceValue(VoltageDropValues voltageDropValues)
        {
            return voltageDropValues.PhaseImpedance;
        }


        #region Sizing Messages.

        /// <summary>
        /// Adds a sizing message concerning this component to a collection in the calculation.
        /// </summary>
        /// <param name="messageId">Identifier of the sizing message as stored in resources.</param>
        /// <param name="messageParams">Name of the impacted component.</param>
        protected void AddSizingMessage(string messageId, params INotifyingParameter[] messageParams)
        {
            SizingMessage uS_Message = null;
            
            var divisionId = Guid.Empty ;

            if(this.ComponentSizingResult != null && this.ComponentSizingResult.CurrentSolution != null)
            {
                divisionId = this.ComponentSizingResult.CurrentSolution.Id;
            }

            uS_Message = new SizingMessage(this.DesignElectricalNetworkComponent.Id, divisionId, messageId, this.MessagesLocalizer, messageParams);

            // This manages the case of sizing when this is done through sizing controller.
            if (this.componentSizingControllerProperty != null && !this.IsFixedSizing)
            {
                this.componentSizingControllerProperty.ComponentSizingResult.SizingMessageCollection.Add(uS_Message);
            }
            else
            {
                this.ComponentSizingResult.SizingMessageCollection.Add(uS_Message);
            }
        }


        /// <summary>
        /// Adds a sizing message concerning this component to a collection in the calculation.
        /// </summary>
        /// <param name="message"> Sizing message to add.</param>
        protected void AddSizingMessage(SizingMessage message)
        {
            this.ComponentSizingResult.SizingMessageCollection.Add(message);
        }

        #endregion Sizing Messages.

        protected static PropagatedImpedanceSet CreateMutualisationImpedancesFromImpedances(PropagatedImpedanceSet shortCircuitImpedanceSet)
        {
            return shortCircuitImpedanceSet.Clone();
        }

        protected static PropagatedImpedanceSet CreateUpsImpedancesFromImpedances(PropagatedImpedanceSet shortCircuitImpedanceSet)
        {
            return shortCircuitImpedanceSet.Clone();
        }

        protected void AddSizingMessageWithComponentName(string messsageId, params INotifyingParameter[] parameters)
        {
            // The component name is inserted as the first parameter. The caller's parameters shift
            // by one, so an empty array gives just the name.
            INotifyingParameter[] parametersWithNameInFirstPosition = new INotifyingParameter[parameters.Length + 1];

            parametersWithNameInFirstPosition[0] = this.DesignElectricalNetworkComponent.Name;

            for (int copyIndex = 1; copyIndex <= parameters.Length; copyIndex++)
            {
                parametersWithNameInFirstPosition[copyIndex] = parameters[copyIndex - 1];
            }

            AddSizingMessage(messsageId, parametersWithNameInFirstPosition);
        }

        protected static double FindMaxIkCurrent(CalculationComponent theCalculationComponent)
        {
            double result = 0d;
            // Returns the largest of Ik1, Ik2 and Ik3 max over all upstream connections and modes,
            // or 0 when none have a short-circuit set.
            foreach (CalculationConnexion calculationConnexion in theCalculationComponent.UpstreamConnectionDictionary.Values)
            {
                foreach (ExploitationCalculationConnexion exploitationCalculationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                {
                    if (exploitationCalculationConnexion.ShortCircuitSetValue != null)
                    {
                        if (exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Max > result)
                        {
                            result = exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Max;
                        }
                        if (exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Max > result)
                        {
                            result = exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Max;
                        }
                        if (exploitationCalculationConnexion.ShortCircuitSetValue.Ik3Max > result)
                        {
                            result = exploitationCalculationConnexion.ShortCircuitSetValue.Ik3Max;
                        }
                    }
                }
            }
            return result;
        }

        protected static ICouplable GetFeededCouplableBySourceBlock(FunctionalBlock sourceBlock)
        {
            ICouplable fedItem = null;
            foreach (Terminal aTerminal in sourceBlock.AllTerminals.Values)
            {
                // Only the first connected output terminal is used. The result is null when the
                // opposite owner is not ICouplable or no output is connected.
                if (aTerminal.Type == TerminalType.Output && aTerminal.ConnectedConnection != null)
                {
                    fedItem = aTerminal.ConnectedConnection.FindOppositeTerminal(aTerminal).OwnerComponent as ICouplable;
                    break;
                }
            }
            return fedItem;
        }

        public PowerComboSizingController PowerComboSizingController { get; set; }
        #endregion
    }
}
