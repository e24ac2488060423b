/*
 * Turns each component of an electrical network into a calculation object and sorts the results
 * into a power-source dictionary and a component dictionary, both keyed by component id.
 * BuildComponentCalculationDictionary is the entry point. It clears the displayed error flags,
 * checks earthing and RCD rules per component, and builds each calculation object through
 * CreateCalculationComponent. It then filters the caller's fixed parameter dictionary and
 * initialises parameters for every entry. Settings copied at creation time (Functionnalities,
 * PECorrectionFactor, the busbar error flag and the impedance-propagation flag) must be set before
 * the build call. The exploitation-mode id collection is handed to every calculation object's
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        /// Network passed to the most recent BuildComponentCalculationDictionary call; its
        /// ElectricalComponents are walked three times there.
        /// </summary>
        private ElectricalNetwork electricalNetwork;
        /// <summary>
        /// Per-component calculation parameters keyed by component id. A build either replaces this
        /// with the caller's fixed dictionary, keeping only ids it produced, or with a new empty
        /// dictionary.
        /// </summary>
        private Dictionary<Guid, CalculationParameterComponent> calculationParameterComponentDictionaryProperty;
        private Dictionary<Guid, double[]> calculatedSrt;
        private Dictionary<Guid, Dictionary<Guid, ElectricalNetworkComponent>> _listSourcesWithDownstream;
        /// <summary>
        /// Ids of every busbar met while creating calculation components. Entries are added only if
        /// not already present, so each id appears once.
        /// </summary>
        private List<Guid> networkBusbarDictionary;
        /// <summary>
        /// Exploitation-mode ids gathered from the network. This same collection instance is passed
        /// into every calculation component constructor.
        /// </summary>
        private Collection<Guid> exploitationModeCollectionProperty = new Collection<Guid>();
        /// <summary>
        /// Calculation objects for power sources only: NetSource, NetLVNetworkFeeder and
        /// NetSynchronousGenerator, keyed by network component id.
        /// </summary>
        private CalculationComponentDictionary networkPowerSourceCalculationDictionary;
        /// <summary>
        /// Calculation objects for every non-source component that CreateCalculationComponent could
        /// build, keyed by network component id.
        /// </summary>
        private CalculationComponentDictionary networkComponentCalculationDictionary;
        private CalculationConnexionDictionary networkCalculationConnexionDictionary;
        private IIdentifiableDictionary<CalculationConnexion> networkShortCircuitConnectionDictionaryProperty;
        private int componentsWithValidSolutionCountProperty;
        private int componentsWithNoSolutionCountProperty;
        private int componentsWithErrorCountProperty;
        private ElectricalNetworkSizingResult newElectricalNetworkSolutionProperty;
        private ElectricalNetworkSizingResult oldElectricalNetworkSolutionProperty;
        /// <summary>
        /// Copied into each calculation component's DisableOverridedComponentImpedancePropagation
        /// during a build, so changing it afterwards does not reach components already created.
        /// </summary>
        private bool disableOverridedCalculateDownstreamPropagatedImpedanceProperty;
        /// <summary>
        /// Backing value for NewCalculationFlipFlop; assigning through the property raises
        /// PropertyChanged.
        /// </summary>
        private bool newCalculationFlipFlopProperty;
        private bool isCalculatedProperty;
        private List<CalculationRcd> rcdCalculations;
        private double transformerUkrt;
        private double generatorXsubdPercent;
        private bool rcdFound;
        private ObservableCollection<object> networkComponentCalculationInSearchOrder;
        private Dictionary<CalculationComponent, CalculationComponent> calculationComponentToUseForCurrentSourceAnalyzing;
        private FunctionalBlock currentCalculationSource;
        private Dictionary<CalculationComponent, CalculationComponentByPass> calculationComponentToByPass;
        /// <summary>
        /// Static, so it is shared by all controllers; every new controller resets it to zero.
        /// </summary>
        private static double distancefromorigin;
        /// <summary>
        /// Static like distancefromorigin; each constructor call clears it back to null for every
        /// instance.
        /// </summary>
        private static ElectricalNetworkComponent btsDistributionComponent;
        private List<CalculationComponent> _listNoProtectionComponent = new List<CalculationComponent>();

        /// <summary>
        /// Creates empty dictionaries and collections so a build can add to them straight away, and
        /// resets the two static fields.
        /// </summary>
        public NetworkCalculationController()
        {
            // All five calculation features start enabled. SizeSwitch decides whether switches
            // need a solution, and VerifyTopologyRules gates the RCD and earthing checks in the
            // build.
            this.Functionnalities = new CalculationFunctionnalities { ComputeCumulatedVoltageDrop = true, TestFiliation = true, VerifyTopologyRules = true, SizeSwitch = true, VerifyCompensationRules = true };
            this.networkBusbarDictionary = new List<Guid>();
            this.networkPowerSourceCalculationDictionary = new CalculationComponentDictionary();
            this.networkComponentCalculationDictionary = new CalculationComponentDictionary();
            this.networkComponentCalculationInSearchOrder = new ObservableCollection<object>();
            this.networkShortCircuitConnectionDictionaryProperty = new IIdentifiableDictionary<CalculationConnexion>();
            this.calculationParameterComponentDictionaryProperty = new Dictionary<Guid, CalculationParameterComponent>();
            this.calculatedSrt = new Dictionary<Guid, double[]>();
            this.networkCalculationConnexionDictionary = new CalculationConnexionDictionary();
            distancefromorigin = 0;
            btsDistributionComponent = null;
        }

        /// <summary>
        /// Copied onto each CalculationBusbar when it is created, so it must be set before
        /// BuildComponentCalculationDictionary runs.
        /// </summary>
        public bool TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError { get; set; }
        /// <summary>
        /// Copied onto each CalculationCable at creation; set it before building or cables keep the
        /// value they were built with.
        /// </summary>
        public double PECorrectionFactor { get; set; }

        /// <summary>
        /// The backing delegate is marked NonSerialized, so subscribed handlers are not carried
        /// along when the controller is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<object> NetworkComponentCalculationInSearchOrder
        {
            get { return this.networkComponentCalculationInSearchOrder; }
            set { this.networkComponentCalculationInSearchOrder = value; }
        }

        public CalculationComponentDictionary NetworkPowerSourceCalculationDictionary
        {
            get
            {
                return this.networkPowerSourceCalculationDictionary;
            }
            set
            {
                this.networkPowerSourceCalculationDictionary = value;
            }
        }

        public CalculationComponentDictionary NetworkComponentCalculationDictionary
        {
            get
            {
                return this.networkComponentCalculationDictionary;
            }
            set
            {
                this.networkComponentCalculationDictionary = value;
            }
        }

        /// <summary>
        /// Read-only view of the valid-solution counter; this class offers no public setter for it.
        /// </summary>
        public int ComponentsWithValidSolutionCount
        {
            get
            {
                return this.componentsWithValidSolutionCountProperty;
            }
        }

        public ElectricalNetworkSizingResult NewElectricalNetworkSolution
        {
            get
            {
                return this.newElectricalNetworkSolutionProperty;
            }
            set
            {
                this.newElectricalNetworkSolutionProperty = value;
            }
        }

        public IIdentifiableDictionary<CalculationConnexion> NetworkShortCircuitConnectionDictionary
        {
            get
            {
                return this.networkShortCircuitConnectionDictionaryProperty;
            }
            set
            {
                this.networkShortCircuitConnectionDictionaryProperty = value;
            }
        }

        public bool DisableOverridedCalculateDownstreamPropagatedImpedance
        {
            get
            {
                return this.disableOverridedCalculateDownstreamPropagatedImpedanceProperty;
            }
            set
            {
                this.disableOverridedCalculateDownstreamPropagatedImpedanceProperty = value;
            }
        }

        public CalculationConnexionDictionary NetworkCalculationConnexionDictionary
        {
            get
            {
                return this.networkCalculationConnexionDictionary;
            }
            set
            {
                this.networkCalculationConnexionDictionary = value;
            }
        }

        public bool IsCalculated
        {
            get
            {
                return this.isCalculatedProperty;
            }
            set
            {
                this.isCalculatedProperty = value;
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the new value equals the old one,
        /// so listeners are notified each time it is set.
        /// </summary>
        public bool NewCalculationFlipFlop
        {
            get { return this.newCalculationFlipFlopProperty; }
            set
            {
                this.newCalculationFlipFlopProperty = value;
                if (this.PropertyChanged != null)
                {
                    // The event is read once in the check and again in the call; a handler removed
                    // between the two reads could leave it null.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("NewCalculationFlipFlop"));
                }
            }
        }

        public Dictionary<Guid, CalculationParameterComponent> CalculationParameterComponentDictionary
        {
            get
            {
                return this.calculationParameterComponentDictionaryProperty;
            }

            set
            {
                this.calculationParameterComponentDictionaryProperty = value;
            }
        }

        /// <summary>
        /// Read by CreateCalculationComponent for SizeSwitch and assigned to each calculation
        /// component it creates; VerifyTopologyRules here also decides whether the build runs the
        /// rule check.
        /// </summary>
        public CalculationFunctionnalities Functionnalities { get; set; }
        public PowerComboSizingController PowerComboSizingController { get; set; }

        /// <summary>
        /// Returns false if any RCD rule, TN-C rule or busbar coupling check fails, otherwise true.
        /// The calculation dictionaries are filled either way. Existing entries are kept on repeat
        /// ids, so a second call on the same controller adds only new ids.
        /// </summary>
        public bool BuildComponentCalculationDictionary(ElectricalNetwork myElectricalNetwork, Dictionary<Guid, CalculationParameterComponent> myFixedCalculationComponentDictionary)
        {
            // Starts a fresh RCD calculation list for this build.
            this.rcdCalculations = new List<CalculationRcd>();
            this.electricalNetwork = myElectricalNetwork;
            // Maps each exploitation-mode id to its displayed name. Every calculation component
            // receives this map together with the id collection.
            Dictionary<Guid, string> operatingModeNames = new Dictionary<Guid, string>();
            foreach (Guid key in myElectricalNetwork.ExploitationModeDictionary.Keys)
            {
                this.exploitationModeCollectionProperty.Add(key);
                operatingModeNames.Add(key, myElectricalNetwork.ExploitationModeDictionary[key].Name.DisplayedValue);
            }
            global::JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections.ComponentDictionary electricalComponents = this.electricalNetwork.ElectricalComponents;
            // Resets every displayed error flag to "None" before the rules run, so a component is
            // shown as "Error" only if this build marks it again. Components without a
            // DisplayedResult are skipped.
            foreach (ElectricalNetworkComponent networkComponent in electricalComponents.Values)
            {
                if (networkComponent.DisplayedResult == null)
                {
                    continue;
                }
                networkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "None";
            }
            bool hasTopologyError = false;
            foreach (ElectricalNetworkComponent networkComponent in electricalComponents.Values)
            {
                // The rule check runs before the calculation object is built. A true result marks
                // the whole build as failed, but the component is still added to the dictionaries.
                if (this.Functionnalities.VerifyTopologyRules && this.VerifyTopologyRules(networkComponent))
                {
                    hasTopologyError = true;
                }
                CalculationComponent calculationComponent = null;
                // Defaults to needing a solution, and a NotConnected choice turns that off.
                // CreateCalculationComponent can still override it: a NotConnected surge arrester
                // ends up true, while a NotConnected circuit breaker stays false because its case
                // leaves the flag alone.
                bool solutionRequired = true;
                if (networkComponent.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.NotConnected.ToString())
                {
                    solutionRequired = false;
                }
                bool isPowerSource = false;
                if (networkComponent != null)
                {
                    // Build passes null as the starting calculation object, so a component type
                    // not handled in the switch comes back null and is skipped below.
                    calculationComponent = this.CreateCalculationComponent(operatingModeNames, networkComponent, calculationComponent, ref solutionRequired, ref isPowerSource);
                    if (calculationComponent != null)
                    {
                        calculationComponent.DisableOverridedComponentImpedancePropagation = this.disableOverridedCalculateDownstreamPropagatedImpedanceProperty;
                        // Marks components whose owning functional block is a SourceBlock,
                        // whatever their own type.
                        if (calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                        {
                            calculationComponent.IsSourceBlockComponent = true;
                        }
                        calculationComponent.SolutionRequired = solutionRequired;
                        if (!isPowerSource)
                        {
                            // Non-source components go into the component dictionary. The
                            // ContainsKey guard keeps the first object if an id repeats, instead
                            // of letting Add throw.
                            if (!this.networkComponentCalculationDictionary.ContainsKey(networkComponent.Id))
                            {
                                this.networkComponentCalculationDictionary.Add(networkComponent.Id, calculationComponent);
                            }
                            // A couplable component inside a coupling needs at least one Input
                            // terminal with a connected connection. Output terminals and
                            // unconnected inputs do not count. If none qualifies, a coupling error
                            // is sent and the build fails.
                            if (networkComponent is ICouplable && ((ICouplable)networkComponent).ParentCoupling != null)
                            {
                                bool hasConnectedUpstream = false;
                                foreach (Terminal terminal in ((ICouplable)networkComponent).AllTerminals.Values)
                                {
                                    if (terminal.Type != TerminalType.Input || terminal.ConnectedConnection == null)
                                    {
                                        continue;
                                    }
                                    hasConnectedUpstream = true;
                                    break;
                                }
                                if (!hasConnectedUpstream)
                                {
                                    SendTopologyMessage(networkComponent.Id, "Sizing.CheckCouplingSources.Error.NoSourceForBusbarCoupling", new INotifyingParameter[] { networkComponent.Name });
                                    hasTopologyError = true;
                                }
                            }
                        }
                        else if (!this.networkPowerSourceCalculationDictionary.ContainsKey(networkComponent.Id))
                        {
                            this.networkPowerSourceCalculationDictionary.Add(networkComponent.Id, calculationComponent);
                        }
                    }
                }
            }
            // The caller's dictionary is adopted by reference, not copied, so the removals below
            // also change the caller's object.
            if (myFixedCalculationComponentDictionary != null)
            {
                this.calculationParameterComponentDictionaryProperty = myFixedCalculationComponentDictionary;
                // Keys are copied to a list first because removing from a Dictionary while
                // enumerating its Keys would throw. Any id that is in neither the component nor
                // the source dictionary is dropped.
                foreach (Guid id in this.calculationParameterComponentDictionaryProperty.Keys.ToList<Guid>())
                {
                    if (this.networkComponentCalculationDictionary.Keys.Contains<Guid>(id) || this.networkPowerSourceCalculationDictionary.Keys.Contains<Guid>(id))
                    {
                        continue;
                    }
                    this.calculationParameterComponentDictionaryProperty.Remove(id);
                }
            }
            else
            {
                this.calculationParameterComponentDictionaryProperty = new Dictionary<Guid, CalculationParameterComponent>();
            }
            // Parameters are initialised for every entry, all non-source components first and then
            // the power sources.
            foreach (KeyValuePair<Guid, CalculationComponent> componentEntry in this.networkComponentCalculationDictionary)
            {
                this.InitParameterCalculationComponent(componentEntry.Key, componentEntry.Value);
            }
            foreach (KeyValuePair<Guid, CalculationComponent> sourceEntry in this.networkPowerSourceCalculationDictionary)
            {
                this.InitParameterCalculationComponent(sourceEntry.Key, sourceEntry.Value);
            }
            // On a topology error, a new empty sizing result is stored and passed to
            // UpdateNewSizing before the method returns false.
            if (hasTopologyError)
            {
                this.newElectricalNetworkSolutionProperty = new ElectricalNetworkSizingResult();
                UpdateNewSizing(this.newElectricalNetworkSolutionProperty);
            }
            // Runs for every NetBusbar regardless of errors, removing the message filters for four
            // RCD and earthing keys registered on that busbar's id.
            foreach (ElectricalNetworkComponent networkComponent in electricalComponents.Values)
            {
                if (!(networkComponent is NetBusbar))
                {
                    continue;
                }
                IComparable[] ids = new IComparable[] { networkComponent.Id };
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Sizing.Topology.Error.SourceOrAllBubarShouldHaveRcds", ids);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Sizing.Topology.Error.NoRcdInTnc", ids);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Sizing.Topology.Warning.ShouldAddPic", ids);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Sizing.Topology.Warning.RcdShoulbBeLinkToSameEarth", ids);
            }
            // True only when no rule check and no coupling check set the error flag.
            return !hasTopologyError;
        }

        /// <summary>
        /// Chooses the calculation subclass from the component type and casts the component to the
        /// matching network class. NetSource, NetLVNetworkFeeder and NetSynchronousGenerator set
        /// isPowersource and IsRootComponent. solutionRequired is forced true, forced false or left
        /// as the caller set it, depending on the case. Types with no case return the object passed
        /// in unchanged.
        /// </summary>
        private CalculationComponent CreateCalculationComponent(Dictionary<Guid, string> operatingModeNames, ElectricalNetworkComponent myElectricalNetworkComponent, CalculationComponent myComponentCalculation, ref bool solutionRequired, ref bool isPowersource)
        {
            switch (myElectricalNetworkComponent.ElectricalNetworkComponentType)
            {
                // Sources, feeders and generators are roots of the calculation and never need a
                // solution of their own.
                case ElectricalNetworkComponentTypeEnumeration.NetSource:
                    isPowersource = true;
                    myComponentCalculation = new CalculationSource((NetSource)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    myComponentCalculation.IsRootComponent = true;
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder:
                    isPowersource = true;
                    myComponentCalculation = new CalculationLVNetworkFeeder((NetLvNetworkFeeder)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    myComponentCalculation.IsRootComponent = true;
                    solutionRequired = false;
                    break;
                // Transformers, both MV and LV, are calculated but never sized, so
                // solutionRequired is forced false.
                case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                    myComponentCalculation = new CalculationPowerTransformer((NetPowerTransformer)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                    myComponentCalculation = new CalculationLVPowerTransformer((NetLVPowerTransformer)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator:
                    isPowersource = true;
                    myComponentCalculation = new CalculationSynchronousGenerator((NetSynchronousGenerator)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    myComponentCalculation.IsRootComponent = true;
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear:
                    myComponentCalculation = new CalculationMVSwitchgear((NetMVSwitchgear)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                // A "Generic" MV protection needs no solution and keeps type None. Any other value
                // needs a solution: "Relay" maps to Relay, "FuseCombinationUnit" maps to Fuse, and
                // any other string stays None while still requiring a solution.
                case ElectricalNetworkComponentTypeEnumeration.NetMVProtection:
                    {
                        NetMVProtection netMVProtection = (NetMVProtection)myElectricalNetworkComponent;
                        CalculationMVProtectionType protectionType = CalculationMVProtectionType.None;
                        if (netMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Generic")
                        {
                            solutionRequired = false;
                        }
                        else
                        {
                            solutionRequired = true;
                            if (netMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Relay")
                            {
                                protectionType = CalculationMVProtectionType.Relay;
                            }
                            else if (netMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
                            {
                                protectionType = CalculationMVProtectionType.Fuse;
                            }
                        }
                        myComponentCalculation = new CalculationMVProtection(netMVProtection, this.exploitationModeCollectionProperty, operatingModeNames, protectionType);
                        break;
                    }
                // Switches need a solution exactly when the SizeSwitch feature is on. This
                // overrides the NotConnected default from the caller in both directions.
                case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
                    myComponentCalculation = new CalculationSwitch((NetSwitch)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    if (this.Functionnalities.SizeSwitch)
                    {
                        solutionRequired = true;
                    }
                    else
                    {
                        solutionRequired = false;
                    }
                    break;
                // Circuit breakers, fuse combination units, LV and MV cables and the three BTS
                // types leave solutionRequired as the caller set it: true unless the component is
                // NotConnected.
                case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
                    myComponentCalculation = new CalculationCircuitBreaker((NetCircuitBreaker)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
                    myComponentCalculation = new CalculationFuseCombinationUnit((NetFuseCombinationUnit)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    break;
                // Busbars are never sized here. They get the rating-error flag, and their id is
                // recorded once in the busbar list.
                case ElectricalNetworkComponentTypeEnumeration.NetBusbar:
                    myComponentCalculation = new CalculationBusbar((NetBusbar)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);

                    solutionRequired = false;
                    (myComponentCalculation as CalculationBusbar).TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError = TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError;
                    if (!this.networkBusbarDictionary.Contains(myElectricalNetworkComponent.Id))
                    {
                        this.networkBusbarDictionary.Add(myElectricalNetworkComponent.Id);
                    }
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetCable:
                    myComponentCalculation = new CalculationCable((NetCable)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    ((CalculationCable)myComponentCalculation).PECorrectionFactor = this.PECorrectionFactor;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetMVCable:
                    myComponentCalculation = new CalculationMVCable((NetMVCable)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    break;
                // Low-voltage loads, asynchronous motors and MV loads all share CalculationLoad
                // through a cast to NetLoad, so each of these component types must be castable to
                // NetLoad.
                case ElectricalNetworkComponentTypeEnumeration.NetLoad:
                case ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor:
                case ElectricalNetworkComponentTypeEnumeration.NetMVLoad:
                    myComponentCalculation = new CalculationLoad((NetLoad)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:
                    myComponentCalculation = new CalculationCapacitor((NetCapacitor)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                // Variable speed drives and surge arresters always require a solution, even when
                // marked NotConnected.
                case ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive:
                    myComponentCalculation = new CalculationVariableSpeedDrive((NetVariableSpeedDrive)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = true;
                    break;
                // The three busway variants are built through the INetBts interface rather than
                // one concrete class.
                case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
                case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
                case ElectricalNetworkComponentTypeEnumeration.NetBts:
                    myComponentCalculation = new CalculationBts((INetBts)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetUps:
                    myComponentCalculation = new CalculationUps((NetUps)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = false;
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester:
                    myComponentCalculation = new CalculationSurgeArrester((NetSurgeArrester)myElectricalNetworkComponent, this.exploitationModeCollectionProperty, operatingModeNames);
                    solutionRequired = true;
                    break;
            }
            // IsTerminalCircuit is computed only after Functionnalities is assigned, and only when
            // a calculation object exists.
            if (myComponentCalculation != null)
            {
                myComponentCalculation.Functionnalities = Functionnalities;
                myComponentCalculation.IsTerminalCircuit = TestIfComponentIsTerminalCircuit(myComponentCalculation);
            }
            return myComponentCalculation;
        }

        /// <summary>
        /// Returns true only for an error that must stop the build. Warnings are sent as messages
        /// but return false. Components whose electrical part is not an IRcdOwner are skipped.
        /// </summary>
        private bool VerifyTopologyRules(ElectricalNetworkComponent myElectricalNetworkComponent)
        {
            if (!(myElectricalNetworkComponent.ElectricalComponent is IRcdOwner))
            {
                return false;
            }

            var myRcdOwner = (IRcdOwner)myElectricalNetworkComponent.ElectricalComponent;

            // Earthing arrangements without a case here return false without any message.
            switch (myElectricalNetworkComponent.ElectricalComponent.ReadSeaAsEnum())
            {
                // TN-C with an RCD requested is an error: the displayed flag is set to "Error",
                // the NoRcdInTnc message is sent and true is returned. TN-C without an RCD request
                // passes.
                case SystemEarthingArrangementEnumeration.TNC:
                    {
                        if (myRcdOwner.RcdRequested)
                        {
                            myElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                            SendTopologyMessage(myElectricalNetworkComponent.Id, "Sizing.Topology.Error.NoRcdInTnc", new INotifyingParameter[] { myElectricalNetworkComponent.Name });
                            return true;
                        }
                        break;
                    }
                // TN-C-S only sends the warning about linking parallel RCDs and never fails the
                // build.
                case SystemEarthingArrangementEnumeration.Tncs:
                    {
                        WarnToLinkRcdToSameSourceIfParalelle(myElectricalNetworkComponent, myRcdOwner);
                        break;
                    }
                // For this arrangement the warning is sent first, then the result of the
                // missing-RCD check on the source or main busbar decides the return value.
                case SystemEarthingArrangementEnumeration.Tnsc:
                    {
                        WarnToLinkRcdToSameSourceIfParalelle(myElectricalNetworkComponent, myRcdOwner);
                        return CheckForMisssingRcdOnSourceOrOnMainBusbar(myElectricalNetworkComponent, myRcdOwner);
                    }
                // IT earthing may send the PIC warning for source-block components, then the
                // parallel-RCD warning, and never fails the build.
                case SystemEarthingArrangementEnumeration.IT:
                    {
                        CheckForSourcesWarnForPic(myElectricalNetworkComponent);
                        WarnToLinkRcdToSameSourceIfParalelle(myElectricalNetworkComponent, myRcdOwner);
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Sends the ShouldAddPic warning only when the component's owning block is a source block.
        /// The message uses default(Guid) instead of the component's id and carries no parameters.
        /// </summary>
        private static void CheckForSourcesWarnForPic(ElectricalNetworkComponent myElectricalNetworkComponent)
        {
            if (!myElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock()) return;
            SendTopologyMessage(default(Guid), "Sizing.Topology.Warning.ShouldAddPic", new INotifyingParameter[0]);
        }
    }
}
