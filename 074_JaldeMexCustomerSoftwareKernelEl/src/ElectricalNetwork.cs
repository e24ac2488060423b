using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// ElectricalNetwork
    /// </summary>
    /// <remarks>
    /// Object Model Element: JaldeMex.CustomerSoftware.ElectricalTopology.ElectricalNetwork
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Legacy code.")]
    [Serializable]
    public class ElectricalNetwork : NetGroup
    {
        #region Fields

        private NetLVSwitchboardDictionary _LVSwitchboardDictionaryProperty;
        private NetLVSwitchboardDictionary _defaultStoredLVSwitchboardDictionaryProperty;
        private int _componentNameUniqueIdentifier;
        private ElectricalDistribution electricalSolutionItem;
        private ExploitationModeDictionary exploitationModeDictionaryProperty;
        [NonSerialized]
        private Dictionary<Guid, ElectricalNetworkComponent> _netComponentWithElectricalComponentIDDictionaryProperty;
        [NonSerialized]
        private bool _isSizingResultValidProperty;
        [NonSerialized]
        private bool _isPolaritySurgeArresterValid;
        private CouplingManager couplingManager;
        private GetMostLeftBusbarOfCoupling getMostLeftBusbarOfCouplingDelegate;
        private bool calledFromActionToExecuteAfer;
        [NonSerialized]
        private DefaultPropertyManager defaultPropertyManager;
        private List<NetLVSwitchboard> _addedLVSwitchboards = new List<NetLVSwitchboard>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ElectricalNetwork class.
        /// </summary>
        protected ElectricalNetwork()
        {
            exploitationModeDictionaryProperty = new ExploitationModeDictionary();
            _LVSwitchboardDictionaryProperty = new NetLVSwitchboardDictionary();
            _defaultStoredLVSwitchboardDictionaryProperty = new NetLVSwitchboardDictionary();

            _netComponentWithElectricalComponentIDDictionaryProperty = new Dictionary<Guid, ElectricalNetworkComponent>();
            couplingManager = new CouplingManager();
        }

        /// <summary>
        /// Property defaultPropertyManager
        /// </summary>
        /// <value>
        /// Read-only property, accesses DefaultPropertyManager object.
        /// </value>
        public DefaultPropertyManager DefaultPropertyManager
        {
            get
            {
                return defaultPropertyManager;
            }
        }

        #endregion

        #region Static Methods

        #region Factory Methods

        /// <summary>
        /// CreateElectricalNetwork
        /// </summary>
        /// <returns>ElectricalNetwork</returns>
        public static ElectricalNetwork CreateElectricalNetwork()
        {
            ElectricalNetwork ret = new ElectricalNetwork();

            InitializeElectricalNetwork(ret);

            return ret;
        }

        /// <summary>
        /// InitializeElectricalNetwork
        /// </summary>
        /// <param name="electricalNetwork">ElectricalNetwork</param>
        public static void InitializeElectricalNetwork(ElectricalNetwork electricalNetwork)
        {
            try
            {
                electricalNetwork.electricalSolutionItem = ElectricalEquipment.Utilities.ElectricalComponentFactory.Instance.CreateElectricalDistribution();

                electricalNetwork.defaultPropertyManager = new DefaultPropertyManager(electricalNetwork.electricalSolutionItem);
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                Console.WriteLine(ex.StackTrace);
                throw;
            }

            electricalNetwork.SubscribeToEvents();
        }

        #endregion

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the property LVSwitchboardList
        /// </summary>
        /// <value>
        /// Accesses List object.
        /// </value>
        public List<NetLVSwitchboard> AddedLVSwitchboards
        {
            get
            {
                if (_addedLVSwitchboards == null)
                {
                    _addedLVSwitchboards = new List<NetLVSwitchboard>();
                }
                return _addedLVSwitchboards;
            }
            set
            {
                _addedLVSwitchboards = value;
            }
        }

        /// <summary>
        /// Gets or sets the property electricalSolution.
        /// </summary>
        /// <value>
        /// Accesses ElectricalDistribution object.
        /// </value>
        public ElectricalDistribution ElectricalDistributionSolutionItem
        {
            get
            {
                return electricalSolutionItem;
            }
            set
            {
                electricalSolutionItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the property exploitationModeList
        /// </summary>
        /// <value>
        /// Accesses ExploitationModeList object.
        /// </value>
        public ExploitationModeDictionary ExploitationModeDictionary
        {
            get
            {
                return exploitationModeDictionaryProperty;
            }
            set
            {
                exploitationModeDictionaryProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the property LVSwitchboardList
        /// </summary>
        /// <value>
        /// Accesses List object.
        /// </value>
        public NetLVSwitchboardDictionary LVSwitchboardDictionary
        {
            get
            {
                return _LVSwitchboardDictionaryProperty;
            }
            set
            {
                _LVSwitchboardDictionaryProperty = value;
            }
        }



        /// <summary> 
        /// Gets or sets the property IsSizingResultValid. 
        /// </summary> 
        /// <value> 
        /// Accesses Boolean object.
        /// </value> 
        public bool IsSizingResultValid
        {
            get
            {
                return _isSizingResultValidProperty;
            }
            set
            {
                _isSizingResultValidProperty = value;
                // Validity is reported as true whenever the network holds no electrical
                // components, even when the sizing flag is false. An empty network always counts
                // as valid.
                PostSolutionValidityChanged(new SolutionValidityEventArgs { IsSolutionValid = _isSizingResultValidProperty || _netComponentWithElectricalComponentIDDictionaryProperty.Count == 0 });
            }
        }

        /// <summary>
        /// IsPolaritySurgeArresterValid
        /// </summary> 
        /// <value>
        /// Accesses Boolean object.
        /// </value> 
        public bool IsPolaritySurgeArresterValid
        {
            get
            {
                return _isPolaritySurgeArresterValid;
            }
            set
            {
                _isPolaritySurgeArresterValid = value;
            }
        }
        #endregion

        #region Methods

        private bool ExistsComponentFromName(string componentName)
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                if (netComponent.Name.DisplayedValue.Trim() == componentName.Trim())
                {
                    return true;
                }
            }

            return false;
        }

        public bool NameExistsInNetwork(string name)
        {
            bool existsInComponents = ExistsComponentFromName(name);
            bool existsInFunctionalBlocks = false;
            bool existsInLVSwitchboards = false;

            foreach (FunctionalBlock functionalComponentBlock in FunctionalBlocks.Values)
            {
                if (functionalComponentBlock.Name.DisplayedValue.Trim() == name.Trim())
                {
                    existsInFunctionalBlocks = true;
                }
            }

            foreach (NetLVSwitchboard lvSwitchboard in LVSwitchboardDictionary.Values)
            {
                if (lvSwitchboard.Name.DisplayedValue.Trim() == name.Trim())
                {
                    existsInLVSwitchboards = true;
                }
            }

            // If an item in one of the lists has the same name as the argument, then retrun true, otherwise return false
            return existsInComponents || existsInFunctionalBlocks || existsInLVSwitchboards;
        }

        /// <summary>
        /// AddElectricalComponentItem
        /// </summary>
        /// <param name="electricalComponentItem"> </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "electricalComponentItem", Justification = "Reviewed. Already validated in kernel")]
        [SuppressMessage("Microsoft.NamingConventions", "CA2204:Literals should be spelled correctly", Justification = "Reviewed. Legacy libraries.")]
        public override void Add(ElectricalNetworkComponent electricalComponentItem)
        {
            electricalComponentItem.OwnerElectricalNetwork = this;
            Kernel.ElectricalEquipment.ElectricalComponent electricalComponent = electricalComponentItem.ElectricalComponent;

            // Setting name & adding it to the network before any other changes is needed to prevent useless observer triggering
            if (string.IsNullOrEmpty(electricalComponentItem.Name.DisplayedValue))
            {
                // The counter is read here but not incremented. Two components added in a row can
                // therefore receive the same base name, and the second-postfix check covers that
                // clash.
                string name = NameTable.RetrieveComponentName(electricalComponent) + " " + _componentNameUniqueIdentifier.ToString();
                // Only one postfix is tried. If the postfixed name is also taken, the duplicate
                // name is kept.
                if (ExistsComponentFromName(name))
                {
                    name = name + NameTable.RetrieveSecondComponentPostfix();
                }
                electricalComponentItem.Name.DisplayedValue = name;
            }

            base.Add(electricalComponentItem, false);


            // Exploitation data carried over from an earlier network or mode set is dropped, so
            // that the component is rebuilt only for this network's modes.
            electricalComponentItem.ExploitationElectricalComponentDictionary.Clear();
            foreach (var terminal in electricalComponentItem.AllTerminals.Values)
            {
                terminal.ExploitationTerminalDictionary.Clear();
            }

            Guid rootExploitationModeId = Guid.Empty;
            // The first key in the mode dictionary acts as the root. It is initialised from
            // scratch, and every later mode is duplicated from it, so all modes start from the
            // same values. With no modes defined, no exploitation data is created.
            foreach (Guid myExploitationModeId in ExploitationModeDictionary.Keys)
            {
                if (rootExploitationModeId == Guid.Empty)
                {
                    rootExploitationModeId = myExploitationModeId;
                    electricalComponentItem.AddExploitationModeProperties(myExploitationModeId);
                    electricalComponentItem.InitComponent(myExploitationModeId);

                    foreach (var terminal in electricalComponentItem.AllTerminals.Values)
                    {
                        terminal.AddExploitationModeProperties(myExploitationModeId);
                    }
                }
                else
                {
                    createExploitationModeElectricalNetworkComponent(rootExploitationModeId, ExploitationModeDictionary[myExploitationModeId], electricalComponentItem);
                }
            }

            // Components without an ElectricalComponent are not indexed.
            // GetElectricalNetworkComponentWithElectricalComponent returns null for them.
            if (electricalComponentItem.ElectricalComponent != null)
            {
                // Dictionary.Add throws if another network component already maps to the same
                // ElectricalComponent Id.
                _netComponentWithElectricalComponentIDDictionaryProperty.Add(electricalComponentItem.ElectricalComponent.Id, electricalComponentItem);
            }

            // The initialisation order is voltage, voltage-defined, earthing arrangement,
            // polarity, and then source current. Each step propagates its own value before the
            // next one runs.
            ElectricalDistribution specs = electricalComponentItem.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;
            double lowVoltageValue = specs.Vr.Value;
            InitComponentVoltageAfterAdd(electricalComponentItem, specs.VrHv, lowVoltageValue);
            InitAllExploitationComponentVoltageDefinedAfterAdd(electricalComponentItem);
            InitComponentSEAAfterAdd(electricalComponentItem, specs);
            InitComponentPolarityAfterAdd(electricalComponentItem);
            var netPowerTransformer = electricalComponentItem as NetPowerTransformer;

            if (netPowerTransformer != null)
            {
                netPowerTransformer.ElectricalComponent.InitializeProjectVrList(ElectricalDistributionSolutionItem.ReadVrList());
            }
            InitAllExploitationComponentSourceCurrentAfterAdd(electricalComponentItem);

            // Defaults are applied and events subscribed only after all propagations. The initial
            // values therefore do not trigger the network's own change handlers.
            defaultPropertyManager.ApplyComponentDefaultProperties(electricalComponentItem);
            SubscribeToElectricalComponentEvents(electricalComponentItem);

            // Check to see if component needs to update some associated data
            CouplingManager.ManageNetworkItemAdded(electricalComponentItem);

            // Register to functional block manager
            NetEvents.OnElectricalNetworkComponentAdded(new ElectricalNetworkComponentEventArgs(electricalComponentItem));
        }

        /// <summary>
        /// RemoveElectricalComponentItem
        /// </summary>
        /// <param name="electricalComponentItem">ElectricalComponent</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "electricalComponentItem", Justification = "Reviewed. Already validated in kernel")]
        public override void Remove(ElectricalNetworkComponent electricalComponentItem)
        {
            Guid electricalComponentIdToRemove = Guid.Empty;
            // The index is keyed by ElectricalComponent Id, so the entry is found by scanning for
            // the network component's Id. This also works if the component's ElectricalComponent
            // has been replaced since it was added.
            foreach (KeyValuePair<Guid, ElectricalNetworkComponent> entry in _netComponentWithElectricalComponentIDDictionaryProperty)
            {
                if (entry.Value.Id == electricalComponentItem.Id)
                {
                    electricalComponentIdToRemove = entry.Key;
                    break;
                }
            }

            if (electricalComponentIdToRemove != Guid.Empty)
            {
                _netComponentWithElectricalComponentIDDictionaryProperty.Remove(electricalComponentIdToRemove);
            }

            base.Remove(electricalComponentItem);

            // Every current mode is expected to exist in the component's exploitation dictionary.
            // A missing key throws KeyNotFoundException.
            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = electricalComponentItem.ExploitationElectricalComponentDictionary[exploitationModeId];
                UnSubscribeToExploitationElectricalNetworkComponentEvents(exploitationElectricalNetworkComponent);
                electricalComponentItem.RemoveExploitationModeProperties(exploitationModeId);
            }

            foreach (var terminal in electricalComponentItem.AllTerminals.Values)
            {
                terminal.FinishComponentExploitationMode();
            }

            // The owner is cleared after base removal and mode cleanup, because the steps above
            // may still reach the network through it.
            electricalComponentItem.OwnerElectricalNetwork = null;

            CouplingManager.ManageNetworkItemRemoved(electricalComponentItem);
        }

        /// <summary>
        /// GetElectricalNetworkComponentFromElectricalComponent
        /// </summary>
        /// <param name="electricalComponentID">Guid</param>
        /// <returns>NetworkElement</returns>
        public ElectricalNetworkComponent GetElectricalNetworkComponentWithElectricalComponent(Guid electricalComponentId)
        {
            if (!_netComponentWithElectricalComponentIDDictionaryProperty.ContainsKey(electricalComponentId))
            {
                return null;
            }
            return _netComponentWithElectricalComponentIDDictionaryProperty[electricalComponentId];
        }

        /// <summary>
        /// AddFunctionalBlockItem
        /// </summary>
        /// <param name="functionalBlockItem">FunctionalBlock</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Already validated in kernel")]
        public override void Add(FunctionalBlock functionalBlockItem)
        {
            functionalBlockItem.OwnerElectricalNetwork = this;

            // Mutualisation is initialised before the block joins the network, so base.Add already
            // sees the synchronized state.
            ISynchronizedFunctionalBlock functionalBlockSynchronized = functionalBlockItem as ISynchronizedFunctionalBlock;
            if (functionalBlockSynchronized != null)
            {
                functionalBlockSynchronized.InitializeMutualisation();
            }

            base.Add(functionalBlockItem);

            // Unlike component names, block names are generated after base.Add, and the shared
            // counter is advanced each time.
            if (string.IsNullOrEmpty(functionalBlockItem.Name.DisplayedValue))
            {
                functionalBlockItem.Name.DisplayedValue = NameTable.RetrieveFunctionalBlockName(functionalBlockItem) + " " + _componentNameUniqueIdentifier;
                _componentNameUniqueIdentifier++;
            }

            if (functionalBlockSynchronized != null)
            {
                functionalBlockSynchronized.PersonalManager.ChildrenChanged += PersonalManager_ChildrenChanged;
            }

            CouplingManager.ManageNetworkItemAdded(functionalBlockItem);
        }

        /// <summary>
        /// RemoveFunctionalBlockItem
        /// </summary>
        /// <param name="functionalBlockItem">FunctionalBlock</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Already validated in kernel")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Legacy code.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Legacy code.")]
        public override void Remove(FunctionalBlock functionalBlockItem)
        {
            try
            {
                // Switchboards created as a side effect of this removal are collected through the
                // temporary NetworkItemAdded handler. The list is cleared first so it holds only
                // this removal's additions.
                AddedLVSwitchboards.Clear();

                LVSwitchboardDictionary.NetworkItemAdded += remove_LVSwitchboardDictionary_NetworkItemAdded;

                // To remove LVSwitchboard(if wiring system) / cell
                var distributionBlock = functionalBlockItem as DistributionBlock;//if wiringSystem
                if (distributionBlock != null)
                {
                    var networkBus = distributionBlock.DistributionItem as NetBusbar;
                    if (networkBus != null)
                    {
                        // Each component connected to the busbar is split out of the busbar's box
                        // before the busbar's switchboard is dropped. This lets the downstream
                        // parts get their own boxes back.
                        foreach (var terminal in networkBus.AllTerminals.Values)
                        {
                            if (terminal.ConnectedConnection != null)
                            {
                                var connectedTerminal =
                                    terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                                if (connectedTerminal != null && connectedTerminal.OwnerComponent != null)
                                {
                                    var superVisedComponentBuilder = connectedTerminal.OwnerComponent as IEnclosedIntoBoxComponent;

                                    splitBusbarFromComponent(networkBus, superVisedComponentBuilder);
                                }
                            }
                        }

                        var lvSwitchBoard = networkBus.BoxComponent;
                        if (lvSwitchBoard != null)
                        {
                            NetLVSwitchboard NetLVSwitchboard = (NetLVSwitchboard)lvSwitchBoard;
                            Remove(NetLVSwitchboard);
                            lvSwitchBoard.EnclosedComponentDictionary.Clear();
                            NetLVSwitchboard.CleanAllEvents();
                        }
                    }
                }

                // The neighbouring terminals are captured before base.Remove, while the
                // connections still exist. They are used afterwards to trim terminals left unused
                // on adjacent distributions.
                Terminal upstreamTerminal = null;
                Terminal downstreamTerminal = null;
                INetSource netSource = functionalBlockItem as INetSource;
                if (netSource != null)
                {
                    if (netSource.Output.ConnectedConnection != null)
                    {
                        upstreamTerminal = netSource.Output.ConnectedConnection.FindOppositeTerminal(netSource.Output);
                    }
                }

                INetLoad netLoad = functionalBlockItem as INetLoad;
                if (netLoad != null)
                {
                    if (netLoad.Input.ConnectedConnection != null)
                    {
                        downstreamTerminal = netLoad.Input.ConnectedConnection.FindOppositeTerminal(netLoad.Input);
                    }
                }
                var capacitor = functionalBlockItem as CapacitorBlock;
                if (capacitor != null)
                {
                    if (capacitor.Input.ConnectedConnection != null)
                    {
                        downstreamTerminal = capacitor.Input.ConnectedConnection.FindOppositeTerminal(capacitor.Input);
                    }
                }

                var interconnectionBlock = functionalBlockItem as IInterconnection;
                if (interconnectionBlock != null)
                {
                    if (interconnectionBlock.FirstTerminal.ConnectedConnection != null)
                    {
                        downstreamTerminal = interconnectionBlock.FirstTerminal.ConnectedConnection.FindOppositeTerminal(interconnectionBlock.FirstTerminal);

                        // When an interconnection block goes away, polarity locks on its
                        // components are released, so that they no longer constrain propagation.
                        foreach (var component in functionalBlockItem.ElectricalComponents.Values)
                        {
                            if (component.ElectricalComponent.Polarity.IsLocked)
                            {
                                component.ElectricalComponent.Polarity.IsLocked = false;
                            }
                        }
                    }
                }

                // For an interconnection, the first terminal gives the downstream neighbour and
                // the second terminal gives the upstream neighbour.
                if (interconnectionBlock != null)
                {
                    if (interconnectionBlock.SecondTerminal.ConnectedConnection != null)
                    {
                        upstreamTerminal = interconnectionBlock.SecondTerminal.ConnectedConnection.FindOppositeTerminal(interconnectionBlock.SecondTerminal);
                    }
                }

                base.Remove(functionalBlockItem);

                functionalBlockItem.OwnerElectricalNetwork = null;
                if (downstreamTerminal != null)
                {
                    var component = downstreamTerminal.OwnerComponent as Distribution;
                    if (component != null)
                    {
                        component.RemoveUnusedTerminals();
                    }
                }

                if (upstreamTerminal != null)
                {
                    var component = upstreamTerminal.OwnerComponent as Distribution;
                    if (component != null)
                    {
                        component.RemoveUnusedTerminals();
                    }
                }

                ISynchronizedFunctionalBlock functionalBlockSynchronized = functionalBlockItem as ISynchronizedFunctionalBlock;

                if (functionalBlockSynchronized != null && functionalBlockSynchronized.PersonalManager != null)
                {
                    functionalBlockSynchronized.PersonalManager.ChildrenChanged -= PersonalManager_ChildrenChanged;
                    functionalBlockSynchronized.ClearMutualisation();
                }

                CouplingManager.ManageNetworkItemRemoved(functionalBlockItem);
            }
            finally
            {
                RemoveGhostSwicthboards();

                if (LVSwitchboardsAnnotationChanged != null)
                {
                    LVSwitchboardsAnnotationChanged(this, null);
                }

                // ManageNetworkItemRemoved is called again here, so after a normal run the
                // coupling manager is notified twice for the same block.
                CouplingManager.ManageNetworkItemRemoved(functionalBlockItem);

                LVSwitchboardDictionary.NetworkItemAdded -= remove_LVSwitchboardDictionary_NetworkItemAdded;
            }
        }

        void remove_LVSwitchboardDictionary_NetworkItemAdded(object sender, NetworkItemEventArgs<NetLVSwitchboard> e)
        {
            AddedLVSwitchboards.Add(e.NetworkItem);
        }

        /// <summary>
        /// A switchboard is treated as a ghost when any enclosed component belongs to a functional
        /// block that is no longer in the network. Removal is deferred to a second loop, because
        /// the dictionary cannot be changed while it is being enumerated.
        /// </summary>
        public void RemoveGhostSwicthboards()
        {
            List<NetLVSwitchboard> MustBeRemoveGhostSwicthboards = new List<NetLVSwitchboard>();
            foreach (NetLVSwitchboard lvSwitchBoard in LVSwitchboardDictionary.Values)
            {
                foreach (IIdentifiable component in lvSwitchBoard.EnclosedComponentDictionary.Values)
                {
                    FunctionalBlock functionalBlock = ((ElectricalNetworkComponent)component).OwnerFunctionalBlock;
                    if (!FunctionalBlocks.ContainsKey(functionalBlock.Id))
                    {
                        // A switchboard with several orphaned components is added several times.
                        // Removing it again is tolerated by the dictionary.
                        MustBeRemoveGhostSwicthboards.Add(lvSwitchBoard);
                    }
                }
            }

            foreach (NetLVSwitchboard lvSwitchBoard in MustBeRemoveGhostSwicthboards)
            {
                LVSwitchboardDictionary.Remove(lvSwitchBoard);
            }
        }

        /// <summary>
        /// This method is associated to the LV switch board called by the remove FunctionBlock only,
        /// because linkSwitchboard.boxComponent is not clean after remove.
        /// </summary>
        public void PatchSwicthboards()
        {
            // Busbars are visited in the order reached from incomers and then generators, so
            // upstream busbars claim their switchboards before downstream ones.
            foreach (ElectricalNetworkComponent netComponent in OrderedElectricalNetworkComponents)
            {
                if (netComponent is NetBusbar)
                {
                    foreach (Terminal terminal in netComponent.AllTerminals.Values)
                    {
                        UpdateSwitchboardAfterConnectionDeconnection(terminal);
                    }
                }
            }
        }
        protected override void RemoveAllComponentFromFunctionnalBlock(FunctionalBlock functionalBlockItem)
        {
            foreach (var component in functionalBlockItem.ElectricalComponents.Values)
            {
                UnSubscribeToElectricalComponentEvents(component);
            }

            base.RemoveAllComponentFromFunctionnalBlock(functionalBlockItem);
        }

        /// <summary>
        /// GetFunctionalBlock
        /// </summary>
        /// <param name="id">Guid</param>
        /// <returns>FunctionalBlock</returns>
        public FunctionalBlock GetFunctionalBlock(Guid id)
        {
            return FunctionalBlocks[id];
        }

        /// <summary>
        /// LVSwitchBoardBoardsAdd
        /// </summary>
        /// <param name="NetLVSwitchboardItem">NetLVSwitchboard</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "NetLVSwitchboardItem", Justification = "Reviewed. Already validated in kernel")]
        [SuppressMessage("Microsoft.NamingConventions", "CA2204:Literals should be spelled correctly", Justification = "Reviewed. Legacy libraries.")]
        public void Add(NetLVSwitchboard NetLVSwitchboardItem)
        {
            NetLVSwitchboardItem.OwnerElectricalNetwork = this;

            NetworkItemNameElectricalProperty name = NetLVSwitchboardItem.Name;
            // The generated text is appended to whatever name is already present, not substituted
            // for it.
            name.DisplayedValue = name.DisplayedValue + NameTable.RetrieveSwitchboardName() + " " + _componentNameUniqueIdentifier;

            _LVSwitchboardDictionaryProperty.Add(NetLVSwitchboardItem);

            _componentNameUniqueIdentifier++;
        }

        /// <summary>
        /// LVSwitchBoardBoardsRemove
        /// </summary>
        /// <param name="NetLVSwitchboardItem">NetLVSwitchboard</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "NetLVSwitchboardItem", Justification = "Reviewed. Already validated in kernel")]
        public void Remove(NetLVSwitchboard NetLVSwitchboardItem)
        {
            _LVSwitchboardDictionaryProperty.Remove(NetLVSwitchboardItem);
            NetLVSwitchboardItem.OwnerElectricalNetwork = null;
        }

        /// <summary>
        /// Restore and KeepDefault move a switchboard between the live dictionary and the
        /// stored-default dictionary. A busbar's default box can then be reinstated after a merge
        /// or split without being recreated.
        /// </summary>
        public void Restore(NetLVSwitchboard NetLVSwitchboardItem)
        {
            DefaultStoredLvSwitchboardDictionaryProperty.Remove(NetLVSwitchboardItem);
            // The guard avoids a duplicate-key add when the switchboard is already live.
            if (!_LVSwitchboardDictionaryProperty.ContainsKey(NetLVSwitchboardItem.Id))
            {
                _LVSwitchboardDictionaryProperty.Add(NetLVSwitchboardItem);
            }
        }

        public void KeepDefault(NetLVSwitchboard NetLVSwitchboardItem)
        {
            _LVSwitchboardDictionaryProperty.Remove(NetLVSwitchboardItem);
            DefaultStoredLvSwitchboardDictionaryProperty.Add(NetLVSwitchboardItem);
        }

        /// <summary>
        /// GetNetLVSwitchboard
        /// </summary>
        /// <param name="id">Id of NetLVSwitchboard</param>
        /// <returns>Corresponding NetLVSwitchboard object</returns>
        public NetLVSwitchboard GetNetLVSwitchboard(Guid id)
        {
            if (_LVSwitchboardDictionaryProperty.ContainsKey(id))
            {
                return _LVSwitchboardDictionaryProperty[id];
            }
            return null;
        }

        #region Add/Remove/Check are they any loop in the network

        #region busbar Switchcoordination
        /// <summary>
        /// Add the upstreamISwitchCoordinated connected to connectionItem to the coordinator's busbar.
        /// </summary>
        /// <param name="connectionItem">the connection item to manage.</param>
        private static void AddConnexionToBusbar(Connection connectionItem, NetBusbar busbar)
        {
            // For a synchronized block, the manager's coordinator is registered instead of the
            // block's own. For other blocks, the block's own coordinator is used, and failing that
            // its downstream coordinated switch.
            ISynchronizedFunctionalBlock synchroFb = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
            if (synchroFb != null)
            {
                ISwitchCoordinatorOwner coordinator = synchroFb.ParentManager as ISwitchCoordinatorOwner;
                if (coordinator != null)
                {
                    busbar.OwnedCoordinator.AddSwitchCoordinated(coordinator.OwnedCoordinator);
                }
            }
            else
            {
                ISwitchCoordinatorOwner ScCoordinatorOwner = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock as ISwitchCoordinatorOwner;
                if (ScCoordinatorOwner != null)
                {
                    busbar.OwnedCoordinator.AddSwitchCoordinated(ScCoordinatorOwner.OwnedCoordinator);
                }
                else
                {
                    ISwitchCoordinated upstreamISwitchCoordinated = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock.DownstreamISwitchCoordinated;
                    if (upstreamISwitchCoordinated != null)
                    {
                        busbar.OwnedCoordinator.AddSwitchCoordinated(upstreamISwitchCoordinated);
                    }
                }
            }
        }

        /// <summary>
        /// Check if connection item is connected to busbar to do the specified action.
        /// </summary>
        /// <param name="connectionItem">the connection item to manage.</param>
        private static void ManageAddConnexionToBusbarInput(Connection connectionItem)
        {
            // A connection with one terminal or fewer has nothing on the far side, so no
            // coordination is set up.
            if (connectionItem.TerminalList.Count > 1)
            {
                NetBusbar busbar = connectionItem.NetworkComponentInput as NetBusbar;
                if (busbar != null)
                {
                    AddConnexionToBusbar(connectionItem, busbar);
                }
            }
        }

        /// <summary>
        /// Remove the upstreamISwitchCoordinated connected to connectionItem to the coordinator's busbar.
        /// </summary>
        /// <param name="connectionItem">the connection item to manage</param>
        private static void RemoveConnexionFromBusbar(Connection connectionItem, NetBusbar busbar)
        {
            ISynchronizedFunctionalBlock synchroFb = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
            if (synchroFb != null)
            {
                ISwitchCoordinatorOwner coordinator = synchroFb.ParentManager as ISwitchCoordinatorOwner;
                if (coordinator != null)
                {
                    busbar.OwnedCoordinator.RemoveSwitchCoordinated(coordinator.OwnedCoordinator);
                }

                // After the removed feeder's coordinator is dropped, the coordinators of sources
                // still feeding the busbar through other inputs are added again. This matters when
                // they share the removed coordinator.
                foreach (Terminal t in busbar.AllTerminals.Values)
                {
                    if (t.Type == TerminalType.Input ||t.Type == TerminalType.DirectUpsInput)
                    {
                        if (t.ConnectedConnection != null
                            && t.ConnectedConnection != connectionItem)
                        {
                            Terminal alternateTerminal = t.ConnectedConnection.FindOppositeTerminal(t);
                            if (alternateTerminal != null)
                            {
                                SourceBlock source = alternateTerminal.OwnerFunctionalBlock as SourceBlock;
                                if ((source != null))
                                {
                                    ISwitchCoordinatorOwner alternatecoordinatorOwner = source.ParentManager as ISwitchCoordinatorOwner;
                                    if (alternatecoordinatorOwner != null)
                                    {
                                        busbar.OwnedCoordinator.AddSwitchCoordinated(alternatecoordinatorOwner.OwnedCoordinator);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                ISwitchCoordinatorOwner scCoordinatorOwner = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock as ISwitchCoordinatorOwner;
                if (scCoordinatorOwner != null)
                {
                    busbar.OwnedCoordinator.RemoveSwitchCoordinated(scCoordinatorOwner.OwnedCoordinator);
                }
                else
                {
                    ISwitchCoordinated upstreamISwitchCoordinated = connectionItem.NetworkComponentOutput.OwnerFunctionalBlock.DownstreamISwitchCoordinated;
                    if (upstreamISwitchCoordinated != null)
                    {
                        busbar.OwnedCoordinator.RemoveSwitchCoordinated(upstreamISwitchCoordinated);
                    }
                }
            }
        }

        /// <summary>
        /// Check if connection item is connected to busbar to do the specified action.
        /// </summary>
        /// <param name="connectionItem">the connection item to manage.</param>
        private static void ManageRemoveConnexionFromBusbarInput(Connection connectionItem)
        {
            if (connectionItem.TerminalList.Count > 1)
            {
                NetBusbar busbar = connectionItem.NetworkComponentInput as NetBusbar;
                if (busbar != null)
                {
                    // For a coupled busbar, the coordination is removed from every busbar of the
                    // coupling, not only the one that is directly connected.
                    if (busbar.ParentCoupling != null)
                    {
                        foreach (ICouplable couplable in busbar.ParentCoupling.Couplables.Values)
                        {
                            NetBusbar workBusbar = couplable as NetBusbar;
                            if (workBusbar != null)
                                RemoveConnexionFromBusbar(connectionItem, workBusbar);
                        }
                    }
                    else
                    {
                        RemoveConnexionFromBusbar(connectionItem, busbar);
                    }
                }
            }
        }

        #endregion busbar Switchcoordination
        /// <summary>
        /// CheckConnectionRules
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <returns>boolean</returns>
        private bool CheckConnectionRules(Connection connection)
        {
            bool result = true;
            double voltageDifference = 0;
            // Terminals with Vr 0 are skipped. All terminals with a non-zero voltage must agree,
            // otherwise the connection is rejected with an exception and never returns false. For
            // example, 400 and 400 pass, and 400 and 230 throw.
            foreach (var terminal in connection.TerminalList.Values)
            {
                if (terminal.Vr != 0)
                {
                    if (voltageDifference != 0)
                    {
                        if (terminal.Vr != voltageDifference)
                        {
                            result = false;
                            throw new Exceptions.InvalidConnectionException("Network.Topology.Terminals.Error.DifferentVoltages", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                        }
                    }
                    else
                    {
                        voltageDifference = terminal.Vr;
                    }
                }
            }

            // The loop check runs from the output side upstream, looking for the input side.
            // Finding it means the new connection would close a loop.
            bool loopExists = DoesTheConnexionIntroduceALoop(connection.NetworkComponentOutput,
                                              connection.NetworkComponentInput);

            if (loopExists)
            {
                throw new Exceptions.InvalidConnectionException("Network.Topology.Connexion.Error.Loop", ElectricalTopologyExceptionDictionaryAccessor.Instance);
            }
            return result;
        }


        #endregion

        /// <summary>
        /// AddConnectionItem
        /// </summary>
        /// <param name="connectionItem"> </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "connectionItem", Justification = "Reviewed. Already validated in kernel")]
        public override void Add(Connection connectionItem)
        {
            // The flag is reset so that only a surge arrester connected below a distribution block
            // in this call can suppress polarity propagation.
            IsPolaritySurgeArresterValid = false;
            connectionItem.OwnerElectricalNetwork = this;

            if (CheckConnectionRules(connectionItem))
            {
                base.Add(connectionItem);
                startSEAPropagationAfterConnection(connectionItem);


                foreach (Terminal terminal in connectionItem.TerminalList.Values)
                {
                    // Terminals that were never connected get per-mode data here. Terminals that
                    // already have entries are left unchanged.
                    if (terminal.ExploitationTerminalDictionary.Count == 0)
                    {
                        foreach (Guid myExploitationModeId in exploitationModeDictionaryProperty.Keys)
                        {
                            terminal.AddExploitationModeProperties(myExploitationModeId);
                        }
                    }
                }

                ManageAddConnexionToBusbarInput(connectionItem);

                CouplingManager.ManageConnectionAdded(connectionItem);
                // if a surge arrester is added then DigitalPolarity can be propagated to sources and components connected directly to busbars
                if ((connectionItem.InputTerminal.OwnerFunctionalBlock as SurgeArresterBlock != null)
                    && (connectionItem.NetworkComponentOutput.OwnerFunctionalBlock as DistributionBlock != null))
                {
                    IsPolaritySurgeArresterValid = true;
                }

                StartPropagationAfterConnexion(connectionItem.TerminalList);
                connectionItem.PhasesConnectionChanged += new EventHandler<PhasesConnectionChangedEventArg>(connectionItem_PhasesConnectionChanged);
                // Only the first terminal is passed. The switchboard update walks to the opposite
                // side itself through the connection.
                foreach (Terminal connectedTerminal in connectionItem.TerminalList.Values)
                {
                    UpdateSwitchboardAfterConnectionDeconnection(connectedTerminal);
                    break;
                }

                updateCableAndBtsIncomerOuterAfterConnexion(connectionItem);
            }
        }

        private static readonly ConditionalWeakTable<Connection, List<KeyValuePair<NetworkItemNameElectricalProperty, PropertyChangedEventHandler>>> _connectionNameChangedHandlers =
            new ConditionalWeakTable<Connection, List<KeyValuePair<NetworkItemNameElectricalProperty, PropertyChangedEventHandler>>>();

        private static void attachNameChangedHandler(Connection connectionItem, NetworkItemNameElectricalProperty name, PropertyChangedEventHandler handler)
        {
            name.PropertyChanged += handler;
            _connectionNameChangedHandlers.GetOrCreateValue(connectionItem).Add(new KeyValuePair<NetworkItemNameElectricalProperty, PropertyChangedEventHandler>(name, handler));
        }

        private static void detachNameChangedHandlers(Connection connectionItem)
        {
            List<KeyValuePair<NetworkItemNameElectricalProperty, PropertyChangedEventHandler>> handlers;
            if (_connectionNameChangedHandlers.TryGetValue(connectionItem, out handlers))
            {
                foreach (KeyValuePair<NetworkItemNameElectricalProperty, PropertyChangedEventHandler> entry in handlers)
                {
                    entry.Key.PropertyChanged -= entry.Value;
                }
                handlers.Clear();
            }
        }

        private static void updateCableAndBtsIncomerOuterAfterConnexion(Connection connectionItem)
        {
            if (connectionItem == null || connectionItem.OutputTerminal == null)
            {
                return;
            }

            detachNameChangedHandlers(connectionItem);

            var netOutCable = connectionItem.OutputTerminal.OwnerComponent as NetCable;
            var netOutBts = connectionItem.OutputTerminal.OwnerComponent as NetBts;

            if (netOutCable != null && connectionItem.InputTerminal != null && connectionItem.InputTerminal.OwnerComponent != null)
            {
                ((DistributedConstantDisplayResult)netOutCable.DisplayedResult).IncomeName.DisplayedValue = connectionItem.InputTerminal.OwnerComponent.Name.DisplayedValue;
                // Each call adds a new anonymous handler to the name's PropertyChanged. The
                // handlers are recorded per connection and detached on disconnection or before
                // this method attaches new ones for the same connection.
                attachNameChangedHandler(connectionItem, connectionItem.InputTerminal.OwnerComponent.Name, delegate(object sender, PropertyChangedEventArgs args)
                                                                                       {
                                                                                           ((DistributedConstantDisplayResult)netOutCable.DisplayedResult).IncomeName.DisplayedValue =
                                                                                               ((NetworkItemNameElectricalProperty)sender).DisplayedValue;
                                                                                       });
            }

            if (netOutBts != null && connectionItem.InputTerminal != null && connectionItem.InputTerminal.OwnerComponent != null)
            {
                ((DistributedConstantDisplayResult)netOutBts.DisplayedResult).IncomeName.DisplayedValue = connectionItem.InputTerminal.OwnerComponent.Name.DisplayedValue;
                attachNameChangedHandler(connectionItem, connectionItem.InputTerminal.OwnerComponent.Name, delegate(object sender, PropertyChangedEventArgs args)
                {
                    ((DistributedConstantDisplayResult)netOutBts.DisplayedResult).IncomeName.DisplayedValue =
                        ((NetworkItemNameElectricalProperty)sender).DisplayedValue;
                });
            }
            

            // The output-side updates above have already run when the input terminal is missing.
            // Only the input-side part is skipped.
            if (connectionItem.InputTerminal == null)
            {
                return;
            }

            var netInCable = connectionItem.InputTerminal.OwnerComponent as NetCable;
            var netInBts = connectionItem.InputTerminal.OwnerComponent as NetBts;

            if (netInCable != null && connectionItem.OutputTerminal != null && connectionItem.OutputTerminal.OwnerComponent != null)
            {
                ((DistributedConstantDisplayResult) netInCable.DisplayedResult).OutcomeName.DisplayedValue =
                    connectionItem.OutputTerminal.OwnerComponent.Name.DisplayedValue;
                attachNameChangedHandler(connectionItem, connectionItem.OutputTerminal.OwnerComponent.Name, delegate(object sender,
                                                                                              PropertyChangedEventArgs
                                                                                                  args)
                                                                                     {
                                                                                         ((DistributedConstantDisplayResult
                                                                                             ) netInCable.DisplayedResult).
                                                                                             OutcomeName.DisplayedValue =
                                                                                             ((
                                                                                                  NetworkItemNameElectricalProperty)

                                                                                                  sender).DisplayedValue;
                                                                                     });
            }

            if (netInBts != null && connectionItem.OutputTerminal != null && connectionItem.OutputTerminal.OwnerComponent != null)
            {
                ((DistributedConstantDisplayResult)netInBts.DisplayedResult).OutcomeName.DisplayedValue = connectionItem.OutputTerminal.OwnerComponent.Name.DisplayedValue;
                attachNameChangedHandler(connectionItem, connectionItem.OutputTerminal.OwnerComponent.Name, delegate(object sender, PropertyChangedEventArgs args)
                {
                    ((DistributedConstantDisplayResult)netInBts.DisplayedResult).OutcomeName.DisplayedValue =
                        ((NetworkItemNameElectricalProperty)sender).DisplayedValue;
                });
            }

        }

        private void StartPropagationAfterConnexion(TerminalDictionary theTerminalDictionary)
        {
            // When a surge arrester was just connected below a distribution, connection-time
            // polarity propagation is skipped.
            if (IsPolaritySurgeArresterValid == false)
            {
                StartPolarityPropagationAfterConnection(theTerminalDictionary);
            }

            StartVoltagePropagationAfterConnection(theTerminalDictionary);


            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                StartPropagationAfterConnexion(false, theTerminalDictionary, exploitationModeId);
            }
        }

        private void StartPropagationAfterUPSConnexion(TerminalDictionary theTerminalDictionary)
        {
            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                StartPropagationAfterUPSConnexion(false, theTerminalDictionary, exploitationModeId);
            }
        }

        /// <summary>
        /// For a UPS branch, voltage-defined propagation always goes both inside the component and
        /// across to the opposite terminals, whatever the switch-state flag says.
        /// </summary>
        private void StartPropagationAfterUPSConnexion(bool switchStateChange, TerminalDictionary theTerminalDictionary, Guid theGuid)
        {
            StartPowerDemandPropagationAfterConnection(this, switchStateChange, theGuid, theTerminalDictionary);
            StartVoltageDefinedPropagationAfterUPSConnection(this, theGuid, theTerminalDictionary);
            StartCurrentSourcePropagationAfterConnection(this, switchStateChange, theGuid, theTerminalDictionary);
        }

        private void StartPropagationAfterConnexion(bool switchStateChange, TerminalDictionary theTerminalDictionary, Guid theGuid)
        {
            StartPowerDemandPropagationAfterConnection(this, switchStateChange, theGuid, theTerminalDictionary);
            StartVoltageDefinedPropagationAfterConnection(this, switchStateChange, theGuid, theTerminalDictionary);
            StartCurrentSourcePropagationAfterConnection(this, switchStateChange, theGuid, theTerminalDictionary);
        }

        private void connectionItem_PhasesConnectionChanged(object sender, PhasesConnectionChangedEventArg e)
        {
            Terminal inputTerminal = e.Connection.GetFirstTerminal(TerminalType.Input);
            // A missing input terminal means the connection has none, as on a UPS link.
            // Propagation has then already started from the UPS itself.
            if (inputTerminal == null)
            {
                return; //already done at origine in case of UPS
            }
            foreach (var exploitationmode in ExploitationModeDictionary.Values)
            {
                Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationmode.Id, PropagationTypeEnumeration.PowerDemandPropagation, new List<Terminal> { inputTerminal });
            }

        }

        /// <summary>
        /// RemoveConnectionItem
        /// </summary>
        /// <param name="connectionItem"> </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "connectionItem", Justification = "Reviewed. Already validated in kernel")]
        public override void Remove(Connection connectionItem)
        {
            updateCableAndBtsIncomerOuterAfterDeconexion(connectionItem);


            ManageRemoveConnexionFromBusbarInput(connectionItem);

            CouplingManager.ManageConnectionRemoved(connectionItem);

            NetBusbar inputBusbar = null;
            if (connectionItem.InputTerminal != null)
            {
                inputBusbar = connectionItem.InputTerminal.OwnerComponent as NetBusbar;
            }
            // The terminals are cloned before base.Remove, because removal empties the
            // connection's own list.
            TerminalDictionary deconnectedTerminalsList = connectionItem.TerminalList.Clone();
            TerminalDictionary UPSBypassTerminalsList = new TerminalDictionary();

            // When a source managed by a parent is unplugged from a distribution, the
            // distribution's other feeding connections are gathered. They are propagated again as
            // new connections so the remaining or bypass feed takes over.
            DistributionBlock deconnectedInputDistributionBlock = connectionItem.InputTerminal.OwnerFunctionalBlock as DistributionBlock;
            if (deconnectedInputDistributionBlock != null)
            {
                SourceBlock deconnectedOutPutSurceBlock = connectionItem.OutputTerminal.OwnerFunctionalBlock as SourceBlock;
                if (deconnectedOutPutSurceBlock != null && deconnectedOutPutSurceBlock.ParentManager != null)
                {
                    foreach (Terminal terminal in deconnectedInputDistributionBlock.AllTerminals.Values)
                    {
                        //get other terminals only
                        if (!deconnectedTerminalsList.ContainsKey(terminal.Id))
                        {
                            if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                            {
                                if (terminal.ConnectedConnection != null)
                                {
                                    // Both ends of each remaining feeder are added. A duplicate Id
                                    // in the dictionary would throw.
                                    UPSBypassTerminalsList.Add(terminal.ConnectedConnection.OutputTerminal.Id, terminal.ConnectedConnection.OutputTerminal);
                                    UPSBypassTerminalsList.Add(terminal.ConnectedConnection.InputTerminal.Id, terminal.ConnectedConnection.InputTerminal);
                                }
                            }
                        }
                    }
                }
            }

            connectionItem.OwnerElectricalNetwork = null;

            base.Remove(connectionItem);
            if (inputBusbar != null)
            {
                // Equipotential bonding is reset to None only when the busbar no longer requires
                // it and the user has not locked it.
                if (!inputBusbar.MustHaveEquipotentialBounding() && !inputBusbar.ElectricalComponent.EquipotentialBoundingTypeOf.IsLocked)
                {
                    if (inputBusbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value != EarthConnectionTypeOfEnumeration.None.ToString())
                    {
                        inputBusbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value = EarthConnectionTypeOfEnumeration.None.ToString();
                    }
                }
            }

            // The disconnection propagation clears the old values first. The re-propagation of the
            // remaining feeds then applies the new source.
            StartPropagationAfterDeconnexion(deconnectedTerminalsList);
            if (UPSBypassTerminalsList.Count > 0)
            {
                StartPropagationAfterConnexion(UPSBypassTerminalsList);
            }



            connectionItem.PhasesConnectionChanged -= new EventHandler<PhasesConnectionChangedEventArg>(connectionItem_PhasesConnectionChanged);

            Terminal inputTerminal = null;
            Terminal outputTerminal = null;

            // If several terminals match a category, the last match wins. Coupler terminals count
            // as input for the switchboard update.
            foreach (Terminal connectedTerminal in deconnectedTerminalsList.Values)
            {
                if (connectedTerminal.Type == TerminalType.Input ||
                    connectedTerminal.Type == TerminalType.DirectUpsInput ||
                    connectedTerminal.Type == TerminalType.Coupler)
                {
                    inputTerminal = connectedTerminal;
                }
                if (connectedTerminal.Type == TerminalType.Output)
                {
                    outputTerminal = connectedTerminal;
                }
            }
            // These calls expect both an output and an input terminal to have been found. A null
            // terminal throws inside them.
            UpdateSwitchboardAfterConnectionDeconnection(outputTerminal);
            UpdateSwitchboardAfterConnectionDeconnection(inputTerminal);
            UpdateInterconnexionAfterConnectionDeconnection(outputTerminal);
            UpdateInterconnexionAfterConnectionDeconnection(inputTerminal);
        }

        void UpdateInterconnexionAfterConnectionDeconnection(Terminal outputTerminal)
        {
            FunctionalBlock ownerFunctionalBlock = outputTerminal.OwnerFunctionalBlock;
            if (ownerFunctionalBlock is InterconnectionBlock)
            {
                // An interconnection is expected to have at least one sorted component. The first
                // and last ones stand for the two switchgears at its ends.
                Switchgear firstSwitchgear = ownerFunctionalBlock.SortedElectricalComponents()[0].ElectricalComponent as Switchgear;

                if (firstSwitchgear != null)
                {
                    ElectricalNetworkComponent lastSwitchgear = ownerFunctionalBlock.SortedElectricalComponents()[ownerFunctionalBlock.SortedElectricalComponents().Count - 1];
                    // A locked phase-current setting on the first switchgear is copied to the last
                    // one's rated current.
                    if (firstSwitchgear != null && firstSwitchgear.ISizePhaseUser.IsLocked)
                        lastSwitchgear.ElectricalComponent.Ir.Value = firstSwitchgear.ISizePhaseUser.Value;
                    //If polarity from switchgear is locked and polarity of last device is overridden,
                    //inner breaker polarity have to be in phase with interconnect polarity.
                    if (firstSwitchgear != null && firstSwitchgear.Polarity.IsLocked &&
                                    !lastSwitchgear.ElectricalComponent.Polarity.IsLocked)
                    {
                        lastSwitchgear.ElectricalComponent.Polarity.Value = firstSwitchgear.Polarity.Value;
                    }

                    // ElementAt(1) needs at least two terminals. When the second terminal is free,
                    // demand and polarity are propagated from the last terminal across each mode.
                    if (lastSwitchgear.AllTerminals.Values.ElementAt(1).ConnectedConnection == null)
                    {
                        List<Terminal> CurrentSourceLastTerminalList = new List<Terminal>();
                        CurrentSourceLastTerminalList.Add(lastSwitchgear.AllTerminals.Values.Last());
                        foreach (ExploitationElectricalNetworkComponent exploitationElectricalComponent in lastSwitchgear.ExploitationElectricalComponentDictionary.Values)
                        {
                            exploitationElectricalComponent.UpdatePowerDemand(true); //update Kps Kpsa Kad in sync.comp.

                            Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationElectricalComponent.ExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, CurrentSourceLastTerminalList);
                            Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationElectricalComponent.ExploitationModeId, PropagationTypeEnumeration.PolarityPropagation, CurrentSourceLastTerminalList);
                        }
                    }
                }

            }
        }

        private static void updateCableAndBtsIncomerOuterAfterDeconexion(Connection connectionItem)
        {
            detachNameChangedHandlers(connectionItem);
            // Unlike the connection-time update, this method does not check terminals for null.
            // Both terminals must be set.
            var netOutCable = connectionItem.OutputTerminal.OwnerComponent as NetCable;
            var netOutBtsDistribution = connectionItem.OutputTerminal.OwnerComponent as NetBtsDistribution;

            if (netOutCable != null)
            {
                ((DistributedConstantDisplayResult)netOutCable.DisplayedResult).IncomeName.Value = "";
            }
            else
            {
                if (netOutBtsDistribution != null)
                {
                    ((DistributedConstantDisplayResult) netOutBtsDistribution.DisplayedResult).IncomeName.Value = "";
                }
            }

            var netInCable = connectionItem.InputTerminal.OwnerComponent as NetCable;
            var netInBtsDistribution = connectionItem.InputTerminal.OwnerComponent as NetBtsDistribution;
            if (netInCable != null)
            {
                ((DistributedConstantDisplayResult)netInCable.DisplayedResult).OutcomeName.Value = "";
            }
            else
            {
                if (netInBtsDistribution != null)
                {
                    ((DistributedConstantDisplayResult)netInBtsDistribution.DisplayedResult).OutcomeName.Value = "";
                }
            }
        }

        /// <summary>
        /// Start propagation from the terminal that have been disconnected
        /// </summary>
        /// <param name="terminal">the disconnected terminal</param>
        public void StartPropagationFromUnconnectedTerminal(Terminal terminal)
        {
            TerminalDictionary deconnectedTerminalsList = new TerminalDictionary();
            deconnectedTerminalsList.Add(terminal.Id, terminal);
            StartPropagationAfterDeconnexion(deconnectedTerminalsList);
        }


        private void StartPropagationAfterDeconnexion(TerminalDictionary theConnectionTerminalList)
        {
            StartVoltagePropagationAfterDeconnection(theConnectionTerminalList);
            StartSEAPropagationAfterDeconnexion(theConnectionTerminalList);
            StartPolarityPropagationAfterDeconnection(this, theConnectionTerminalList);

            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                StartPropagationAfterDeconnexion(false, theConnectionTerminalList, exploitationModeId);
            }
        }

        private void StartPropagationAfterDeconnexion(bool switchStateChange, TerminalDictionary theConnectionTerminalList, Guid theGuid)
        {
            StartPowerDemandPropagationAfterDeconnection(switchStateChange, theGuid, theConnectionTerminalList);
            StartVoltageDefinedPropagationAfterDeconnection(switchStateChange, theGuid, theConnectionTerminalList);
            StartCurrentSourcePropagationAfterDeconnection(switchStateChange, theGuid, theConnectionTerminalList);
        }

        public Connection GetConnection(Guid id)
        {
            return Connections[id];
        }

        private void UpdateSwitchboardAfterConnectionDeconnection(Terminal theTerminal)
        {
            Dictionary<Guid, ElectricalNetworkComponent> linkSwitchboardComponentList = FindLinkSwitchboardComponentList(theTerminal);
            NetBusbar mostLeftBusbar = null;
            // A coupler terminal, or a terminal facing a coupler block without an LV wiring
            // system, defers to the injected delegate to choose the busbar that owns the
            // switchboard. Otherwise a scan picks the busbar that is not downstream of the current
            // choice.
            if (getMostLeftBusbarOfCouplingDelegate != null &&
                (theTerminal.Type == TerminalType.Coupler ||
                    (theTerminal.ConnectedConnection != null &&
                        (theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal).Type == TerminalType.Coupler && theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal).OwnerFunctionalBlock is CouplerBlock && ((CouplerBlock)theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal).OwnerFunctionalBlock).FirstLVWiringSystemItem == null)))) // this line is changed for automatic LV Wiringsystem if both busbars are part of the coupling
            {
                mostLeftBusbar = getMostLeftBusbarOfCouplingDelegate.Invoke(theTerminal);
            }
            else
            {
                foreach (ElectricalNetworkComponent elementComponent in linkSwitchboardComponentList.Values)
                {
                    if (elementComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBusbar)
                    {
                        if (mostLeftBusbar != null)
                        {
                            // A candidate replaces the current choice only when the current choice
                            // has downstream distributions and the candidate is not among them, so
                            // the result drifts towards the most upstream busbar.
                            NetworkScanResult downstreamBusbars = Propagate.GetFirstDownstreamDistribution(mostLeftBusbar);
                            if (downstreamBusbars.ElectricalNetworkComponentDictionary.Count > 0 && elementComponent is NetBusbar && !downstreamBusbars.ElectricalNetworkComponentDictionary.ContainsKey(elementComponent.Id))
                            {
                                mostLeftBusbar = (NetBusbar)elementComponent;
                            }
                        }
                        else
                        {
                            mostLeftBusbar = (NetBusbar)elementComponent;
                        }
                    }
                }
            }

            BoxComponentDictionary enclosedCollection = null;

            if (mostLeftBusbar != null && mostLeftBusbar.BoxComponent != null)
            {
                enclosedCollection = mostLeftBusbar.BoxComponent.EnclosedComponentDictionary;

                foreach (IIdentifiable item in linkSwitchboardComponentList.Values)
                {
                    IEnclosedIntoBoxComponent switchboardItem = item as IEnclosedIntoBoxComponent;
                    if (switchboardItem != null)
                    {
                        // Unboxed components join the chosen switchboard. A component in a
                        // different box causes that box to be merged in, and its switchboard is
                        // kept as a stored default so it can be restored later.
                        if (switchboardItem.BoxComponent == null)
                        {
                            enclosedCollection.Add(switchboardItem);
                        }
                        else if (mostLeftBusbar.BoxComponent != switchboardItem.BoxComponent)
                        {
                            KeepDefault(switchboardItem.BoxComponent as NetLVSwitchboard);
                            mostLeftBusbar.BoxComponent.MergeWithBoxComponent(switchboardItem.BoxComponent);
                        }
                    }
                }
            }

            // Components still enclosed but no longer linked are collected first and then removed,
            // because the enclosed collection cannot change during enumeration. A busbar among
            // them returns to its default switchboard.
            List<IEnclosedIntoBoxComponent> downstreamCollection = new List<IEnclosedIntoBoxComponent>();
            if (enclosedCollection != null)
            {
                foreach (IIdentifiable networkComponent in enclosedCollection.Values)
                {
                    if (!linkSwitchboardComponentList.ContainsKey(networkComponent.Id))
                    {
                        downstreamCollection.Add(networkComponent as IEnclosedIntoBoxComponent);
                    }
                }
            }

            foreach (IEnclosedIntoBoxComponent component in downstreamCollection)
            {
                enclosedCollection.Remove(component);
                NetBusbar networkbusbar = component as NetBusbar;
                if (networkbusbar != null)
                {
                    Restore(networkbusbar.DefaultBoxComponent as NetLVSwitchboard);
                    networkbusbar.DefaultBoxComponent.EnclosedComponentDictionary.Add(networkbusbar);
                }
            }

            // A busbar sent back to its own switchboard takes the devices still linked to it, which left the other switchboard with it.
            foreach (NetBusbar networkbusbar in downstreamCollection.OfType<NetBusbar>())
            {
                foreach (IEnclosedIntoBoxComponent linked in FindLinkSwitchboardComponentList(networkbusbar.AllTerminals.Values.First()).Values.OfType<IEnclosedIntoBoxComponent>().Where(c => c.BoxComponent == null))
                {
                    networkbusbar.BoxComponent.EnclosedComponentDictionary.Add(linked);
                }
            }
        }

        private Dictionary<Guid, ElectricalNetworkComponent> FindLinkSwitchboardComponentList(Terminal theTerminal)
        {
            Dictionary<Guid, ElectricalNetworkComponent> linkSwitchboardComponentList = FindLinkComponentListNoBtsAndNoCable(theTerminal, null);
            if (theTerminal.ConnectedConnection != null)
            {
                linkSwitchboardComponentList = FindLinkComponentListNoBtsAndNoCable(theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal), linkSwitchboardComponentList);
            }
            //if linkSwitchboardComponentList has no Busbar clean it.
            bool hasNetBusbar = false;
            foreach (ElectricalNetworkComponent netComponent in linkSwitchboardComponentList.Values)
            {
                if (netComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBusbar)
                {
                    hasNetBusbar = true;
                    break;
                }
            }
            // A linked set with no busbar cannot form a switchboard, so it is emptied and no box
            // changes are made.
            if (hasNetBusbar == false)
            {
                linkSwitchboardComponentList.Clear();
            }
            return linkSwitchboardComponentList;
        }

        private Dictionary<Guid, ElectricalNetworkComponent> FindLinkComponentListNoBtsAndNoCable(Terminal theTerminal, Dictionary<Guid, ElectricalNetworkComponent> theSwitchboardComponentList)
        {
            if (theSwitchboardComponentList == null)
            {
                theSwitchboardComponentList = new Dictionary<Guid, ElectricalNetworkComponent>();
            }

            ElectricalNetworkComponent theComponentInTerminal = theTerminal.OwnerComponent;
            // Cables, busbar trunking and other components that cannot be enclosed end the walk.
            // The set therefore stops at them.
            if (theComponentInTerminal is IEnclosedIntoBoxComponent)
            {
                // Breakers and switches are added but not crossed, so the walk stops at a
                // switchboard's incoming and outgoing devices. The exception is coupler and
                // interconnection devices without an LV wiring system, which link two busbars
                // inside one board.
                if (theComponentInTerminal is NetCircuitBreaker || theComponentInTerminal is NetSwitch)
                {
                    if (theComponentInTerminal.OwnerFunctionalBlock is CouplerBlock)//PL00243296
                    {
                        if (((CouplerBlock)theComponentInTerminal.OwnerFunctionalBlock).FirstLVWiringSystemItem == null)
                        {
                            // The ContainsKey guard before recursion stops cycles through
                            // couplings from looping forever.
                            if (!theSwitchboardComponentList.ContainsKey(theComponentInTerminal.Id))
                            {
                                theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);
                                foreach (Terminal terminal in theComponentInTerminal.AllTerminals.GetAllTerminalExceptedTerminal(theTerminal))
                                {
                                    if (terminal.ConnectedConnection != null)
                                    {
                                        theSwitchboardComponentList = FindLinkComponentListNoBtsAndNoCable(terminal.ConnectedConnection.FindOppositeTerminal(terminal), theSwitchboardComponentList);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Dictionary.Add throws if the device is already present, for example
                            // when it is reached from both sides.
                            theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);//can not break here : both sides must be added.
                        }
                    }
                    else if (theComponentInTerminal.OwnerFunctionalBlock is InterconnectionBlock)//PL00243296
                    {
                        if (((InterconnectionBlock)theComponentInTerminal.OwnerFunctionalBlock).FirstLVWiringSystemItem == null)
                        {
                            if (!theSwitchboardComponentList.ContainsKey(theComponentInTerminal.Id))
                            {
                                theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);
                                foreach (Terminal terminal in theComponentInTerminal.AllTerminals.GetAllTerminalExceptedTerminal(theTerminal))
                                {
                                    if (terminal.ConnectedConnection != null)
                                    {
                                        theSwitchboardComponentList = FindLinkComponentListNoBtsAndNoCable(terminal.ConnectedConnection.FindOppositeTerminal(terminal), theSwitchboardComponentList);
                                    }
                                }
                            }
                        }
                        else
                        {
                            theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);//can not break here : both sides must be added.
                        }
                    }
                    else
                    {
                        theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);//can not break here : both sides must be added.
                    }
                }
                else
                {
                    if (!theSwitchboardComponentList.ContainsKey(theComponentInTerminal.Id))
                    {
                        theSwitchboardComponentList.Add(theComponentInTerminal.Id, theComponentInTerminal);
                        foreach (Terminal terminal in theComponentInTerminal.AllTerminals.GetAllTerminalExceptedTerminal(theTerminal))
                        {
                            if (terminal.ConnectedConnection != null)
                            {
                                theSwitchboardComponentList = FindLinkComponentListNoBtsAndNoCable(terminal.ConnectedConnection.FindOppositeTerminal(terminal), theSwitchboardComponentList);
                            }
                        }
                    }
                }
            }

            return theSwitchboardComponentList;
        }


        /// <summary>
        /// Split the busbar from the component
        /// </summary>
        /// <param name="theNetBusbar">the Busbar</param>
        /// <param name="theIEnclosedIntoBoxComponent">the component</param>
        private void splitBusbarFromComponent(NetBusbar theNetBusbar, IEnclosedIntoBoxComponent theIEnclosedIntoBoxComponent)
        {
            if (theIEnclosedIntoBoxComponent != null && theIEnclosedIntoBoxComponent.BoxComponent != null)
            {
                // Each side of the split is collected with the other side pre-marked as analysed,
                // so the walk cannot cross back over the removed link.
                List<IEnclosedIntoBoxComponent> alreadyAnalysed = new List<IEnclosedIntoBoxComponent>();
                alreadyAnalysed.Add(theIEnclosedIntoBoxComponent);

                bool isDownstreamOwner = false;
                List<IEnclosedIntoBoxComponent> downstreamEnclosedIntoBoxComponents = getConnectedComponentPartOfSameBoxComponents(theIEnclosedIntoBoxComponent.BoxComponent, alreadyAnalysed, theNetBusbar, ref isDownstreamOwner);

                bool isUpstreamOwner = false;
                List<IEnclosedIntoBoxComponent> alreadyAnalysed2 = new List<IEnclosedIntoBoxComponent>();
                alreadyAnalysed2.Add(theNetBusbar);
                List<IEnclosedIntoBoxComponent> upstreamEnclosedIntoBoxComponents = getConnectedComponentPartOfSameBoxComponents(theIEnclosedIntoBoxComponent.BoxComponent, alreadyAnalysed2, theIEnclosedIntoBoxComponent, ref isUpstreamOwner);

                // A side that contains the owner of the box keeps the box. The other side gets a
                // new box or loses its box.
                updateBoxComponentWhenSplit(isUpstreamOwner, upstreamEnclosedIntoBoxComponents);
                updateBoxComponentWhenSplit(isDownstreamOwner, downstreamEnclosedIntoBoxComponents);
            }
        }

        private void updateBoxComponentWhenSplit(bool isOwner, List<IEnclosedIntoBoxComponent> enclosedIntoBoxComponents)
        {
            // In the side that is not the owner, its top upstream busbar takes back its default
            // switchboard and encloses the rest. With no busbar, the components are simply
            // unboxed.
            if (!isOwner && enclosedIntoBoxComponents != null)
            {
                NetBusbar netBusbar = null;
                foreach (IEnclosedIntoBoxComponent component in enclosedIntoBoxComponents)
                {
                    netBusbar = component as NetBusbar;
                    if (netBusbar != null)
                    {
                        NetBusbar topUstreamNetBusbar = getTopUstreamEnclosedIntoBoxNetBusbarInList(netBusbar, enclosedIntoBoxComponents);
                        if (topUstreamNetBusbar == null)
                        {
                            break;
                        }
                        netBusbar = topUstreamNetBusbar;

                        break;
                    }
                }

                if (netBusbar != null)
                {
                    if (netBusbar.BoxComponent != null)
                    {
                        netBusbar.BoxComponent.EnclosedComponentDictionary.Remove(netBusbar);
                    }
                    netBusbar.BoxComponent = netBusbar.DefaultBoxComponent;
                    netBusbar.BoxComponent.EnclosedComponentDictionary.Add(netBusbar);

                    Restore(netBusbar.BoxComponent as NetLVSwitchboard);
                    foreach (IEnclosedIntoBoxComponent component in enclosedIntoBoxComponents)
                    {
                        if (netBusbar != component)
                        {
                            netBusbar.BoxComponent.EnclosedComponentDictionary.Add(component);
                        }
                    }
                }
                else
                {
                    foreach (IEnclosedIntoBoxComponent component in enclosedIntoBoxComponents)
                    {
                        if (component.BoxComponent != null)
                        {
                            component.BoxComponent = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The search climbs through input feeders whose upstream busbar is in the same list. It
        /// returns the first busbar whose first connected input leads outside the list, or null
        /// when no input is connected.
        /// </summary>
        private NetBusbar getTopUstreamEnclosedIntoBoxNetBusbarInList(NetBusbar netBusbar, List<IEnclosedIntoBoxComponent> enclosedIntoBoxComponents)
        {
            foreach (Terminal terminal in netBusbar.AllTerminals.Values)
            {
                if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                {
                    if (terminal.ConnectedConnection != null)
                    {
                        NetBusbar upNetBusbar = getNetBusbar(terminal.ConnectedConnection.OutputTerminal.OwnerComponent);
                        if (upNetBusbar != null && enclosedIntoBoxComponents.Contains(upNetBusbar))
                        {
                            return getTopUstreamEnclosedIntoBoxNetBusbarInList(upNetBusbar, enclosedIntoBoxComponents);
                        }

                        return netBusbar;
                    }
                }
            }
            return null;
        }

        private static NetBusbar getNetBusbar(ElectricalNetworkComponent enc)
        {
            foreach (Terminal terminal in enc.AllTerminals.Values)
            {
                if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                {
                    if (terminal.ConnectedConnection != null)
                    {
                        NetBusbar netBusbar = terminal.ConnectedConnection.OutputTerminal.OwnerComponent as NetBusbar;
                        if (netBusbar != null)
                        {
                            return netBusbar;
                        }
                    }
                }
            }
            return null;
        }

        private List<IEnclosedIntoBoxComponent> getConnectedComponentPartOfSameBoxComponents(IBoxComponent boxComponent, List<IEnclosedIntoBoxComponent> alreadyAnalysed, IEnclosedIntoBoxComponent enclosedIntoBoxComponent, ref bool isOwner)
        {
            List<IEnclosedIntoBoxComponent> enclosedIntoBoxComponents = new List<IEnclosedIntoBoxComponent>();
            // The shared alreadyAnalysed list is both the visited set and the boundary, so every
            // component is returned at most once.
            if (alreadyAnalysed.Contains(enclosedIntoBoxComponent))
            {
                return enclosedIntoBoxComponents;
            }
            alreadyAnalysed.Add(enclosedIntoBoxComponent);

            foreach (Terminal terminal in ((ElectricalNetworkComponent)enclosedIntoBoxComponent).AllTerminals.Values)
            {
                if (terminal.ConnectedConnection != null)
                {
                    Terminal otherTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                    if (otherTerminal != null)
                    {
                        IEnclosedIntoBoxComponent otherEnclosedIntoBoxComponent = otherTerminal.OwnerComponent as IEnclosedIntoBoxComponent;
                        if (otherEnclosedIntoBoxComponent != null)
                        {
                            if (boxComponent.EnclosedComponentDictionary.ContainsKey(otherEnclosedIntoBoxComponent.Id))
                            {
                                List<IEnclosedIntoBoxComponent> children = getConnectedComponentPartOfSameBoxComponents(boxComponent, alreadyAnalysed, otherEnclosedIntoBoxComponent, ref isOwner);
                                enclosedIntoBoxComponents.AddRange(children);
                            }
                        }
                    }
                }
            }

            var defaultBoxComponentOwner = enclosedIntoBoxComponent as IDefaultBoxComponentOwner;
            if (defaultBoxComponentOwner != null)
            {
                // isOwner becomes true when any visited component has this box as its default box.
                if (defaultBoxComponentOwner.DefaultBoxComponent == boxComponent)
                {
                    isOwner = true;
                }
            }
            enclosedIntoBoxComponents.Add(enclosedIntoBoxComponent);

            return enclosedIntoBoxComponents;
        }

        /// <summary>
        /// Duplicates an exploitation mode. The duplicated exploitation mode is created after the exploration mode which
        /// is being duplicated. Its order is thus <c>ExploitationMode.OrderPriority + 1</c>. 
        /// </summary>
        /// <param name="exploitationModeId">the exploitation mode.</param>
        /// <returns>the duplicated exploitationmode</returns>
        public ExploitationMode DuplicateExploitationMode(Guid exploitationModeId)
        {
            if (!exploitationModeDictionaryProperty.ContainsKey(exploitationModeId))
            {
                throw new ArgumentOutOfRangeException("exploitationModeId");
            }

            ExploitationMode duplicatedExploitationMode = exploitationModeDictionaryProperty[exploitationModeId];
            // The copy gets a new Id and the same display name. It is inserted one priority after
            // the source mode.
            ExploitationMode duplicateExploitationMode = new ExploitationMode();
            duplicateExploitationMode.Name.DisplayedValue = duplicatedExploitationMode.Name.DisplayedValue;

            exploitationModeDictionaryProperty.Insert(duplicateExploitationMode.Id, duplicateExploitationMode, duplicatedExploitationMode.OrderPriority+1);

            foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
            {
                createExploitationModeElectricalNetworkComponent(exploitationModeId, duplicateExploitationMode, component);
                // Component subscriptions are refreshed after each copy, so the new mode's
                // synchronized conditions are wired before properties are synchronized.
                component.SubscribeToElectricalComponentEvent(); // Synchroneuous condition is faulted before duplication
            }

            // Synchronized properties are updated in a second pass, after every component has its
            // copy. Updating one component may read another's new mode data.
            foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
            {
                component.UpdateSynchronizedProperties(component.ExploitationElectricalComponentDictionary[duplicateExploitationMode.Id]);
            }
            return duplicateExploitationMode;
        }

        /// <summary>
        /// createExploitationModeElectricalNetworkComponent
        /// </summary>
        /// <param name="exploitationModeId"> </param>
        /// <param name="duplicateExploitationMode"> </param>
        /// <param name="electricalNetworkComponent"> </param>
        private void createExploitationModeElectricalNetworkComponent(Guid exploitationModeId, ExploitationMode duplicateExploitationMode, ElectricalNetworkComponent electricalNetworkComponent)
        {
            ExploitationElectricalNetworkComponent newElectricalNetworkComponent = electricalNetworkComponent.DuplicateExploitationModeProperties(exploitationModeId, duplicateExploitationMode.Id);
            SubscribeToExploitationElectricalNetworkComponentEvents(newElectricalNetworkComponent);
        }

        /// <summary>
        /// RemoveExploitationMode
        /// </summary>
        /// <param name="exploitationModeId"> </param>
        /// <returns>ExploitationMode</returns>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges", Justification = "Reviewed. Suppression is OK here.")]
        public ExploitationMode RemoveExploitationMode(Guid exploitationModeId)
        {
            if (!exploitationModeDictionaryProperty.ContainsKey(exploitationModeId))
            {
                throw new ArgumentOutOfRangeException("exploitationModeId");
            }

            ExploitationMode removedExploitationMode = exploitationModeDictionaryProperty[exploitationModeId];

            // Every component must hold data for the mode, otherwise the indexer throws. The mode
            // is taken out of the dictionary only after every component has released it.
            foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
            {
                ExploitationElectricalNetworkComponent networkComponent = component.ExploitationElectricalComponentDictionary[exploitationModeId];

                UnSubscribeToExploitationElectricalNetworkComponentEvents(networkComponent);

                component.RemoveExploitationModeProperties(exploitationModeId);
                component.UpdateExploitationModeReliantProperties();
            }

            exploitationModeDictionaryProperty.Remove(exploitationModeId);

            return removedExploitationMode;
        }

        protected virtual void SubscribeToEvents()
        {
            ElectricalDistributionSolutionItem.Vr.PropertyChanged += ElectricalDistributionSolutionItem_Vr_PropertyChanged_EventHandler;

            SubscribeToConnectionEvents();
            SubscribeToElectricalComponentEvents();
            SubscribeToFunctionalBlockEvents();

        }

        private void SubscribeToFunctionalBlockEvents()
        {
            foreach (var functionalBlock in FunctionalBlocks.Values)
            {
                var coordinator = functionalBlock as ISwitchCoordinatorOwner;
                if (coordinator != null && coordinator.OwnedCoordinator != null)
                {
                    coordinator.OwnedCoordinator.SubscribesToAddRemoveExploitationModes();
                }
            }
        }

        private void SubscribeToConnectionEvents()
        {
            foreach (Connection connection in Connections.Values)
            {
                connection.SubsribeToEvent();
                // Removing before adding keeps the handler from being attached twice when events
                // are restored more than once.
                connection.PhasesConnectionChanged -= connectionItem_PhasesConnectionChanged;
                connection.PhasesConnectionChanged += connectionItem_PhasesConnectionChanged;
            }
        }

        public virtual void RestoreEventsAfterDeserialization()
        {
            SubscribeToEvents();
        }

        public void startSEAPropagationAfterConnection(Connection connectionItem)
        {
            if (connectionItem == null)
            {
                return;
            }
            Terminal terminalWithoutSEA = null;
            SystemEarthingArrangementEnumeration theSe = SystemEarthingArrangementEnumeration.Undefined;

            // If several terminals carry an arrangement, the last one wins. Only the last terminal
            // without one receives it, and propagation starts from there.
            foreach (Terminal terminal in connectionItem.TerminalList.Values)
            {
                if (terminal.SEA == SystemEarthingArrangementEnumeration.Undefined)
                {
                    terminalWithoutSEA = terminal;
                }
                else
                {
                    theSe = terminal.SEA;
                }
            }

            if (theSe != SystemEarthingArrangementEnumeration.Undefined && terminalWithoutSEA != null)
            {
                terminalWithoutSEA.SEA = theSe;
                Propagate.DoPropagateInsideTerminalOwnerComponent(this, null, PropagationTypeEnumeration.SEAPropagation, terminalWithoutSEA);
            }
        }

        private void StartSEAPropagationAfterDeconnexion(TerminalDictionary theDeconnectedTerminalList)
        {
            foreach (Terminal terminal in theDeconnectedTerminalList.Values)
            {
                terminal.SEA = Propagate.FindUpstreamSourceSEA(terminal);
                Propagate.DoPropagateInsideTerminalOwnerComponent(this, null, PropagationTypeEnumeration.SEAPropagation, terminal);
            }
        }

        private void StartVoltagePropagationAfterConnection(TerminalDictionary theConnectedTerminalList)
        {
            // The first non-zero source voltage found among the terminals is applied to all of
            // them. If none is found, every terminal gets 0.
            double voltage = 0;
            foreach (Terminal seaSourceTerminal in theConnectedTerminalList.Values)
            {
                voltage = Propagate.ReadSourceVoltage(this, seaSourceTerminal);
                if (voltage != 0)
                {
                    break;
                }
            }

            foreach (Terminal terminal in theConnectedTerminalList.Values)
            {
                terminal.Vr = voltage;
                Propagate.DoPropagateInsideTerminalOwnerComponent(this, null, PropagationTypeEnumeration.VoltagePropagation, terminal);
            }
        }

        private void StartVoltagePropagationAfterDeconnection(TerminalDictionary theDeconnectedTerminalList)
        {
            foreach (Terminal terminal in theDeconnectedTerminalList.Values)
            {
                terminal.Vr = Propagate.ReadSourceVoltage(this, terminal);
                Propagate.DoPropagateInsideTerminalOwnerComponent(this, null, PropagationTypeEnumeration.VoltagePropagation, terminal);
            }
        }

        private static void StartVoltageDefinedPropagationAfterConnection(ElectricalNetwork theElectricalNetwork, bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theConnectedTerminalList)
        {
            bool voltageIsDefined = false;
            foreach (Terminal vdSourceTerminal in theConnectedTerminalList.Values)
            {
                voltageIsDefined = Propagate.ReadSourceVoltageDefined(theElectricalNetwork, theExploitationModeId, vdSourceTerminal);
                if (voltageIsDefined == true)
                {
                    break;
                }
            }
            List<Terminal> connectedSwitchTerminalList = new List<Terminal>();
            foreach (Terminal terminal in theConnectedTerminalList.Values)
            {
                terminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = voltageIsDefined;

                // On a switch state change, propagation runs inside each component and is then
                // pushed across connections in one batch. Otherwise it stays inside the owner
                // components.
                if (switchStateChange == false)
                {
                    Propagate.DoPropagateInsideTerminalOwnerComponent(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, terminal);
                }
                else
                {
                    terminal.OwnerComponent.DoPropagate(theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, terminal);
                    connectedSwitchTerminalList.Add(terminal);
                }
            }

            if (switchStateChange == true)
            {
                Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, connectedSwitchTerminalList);
            }
        }

        private static void StartVoltageDefinedPropagationAfterUPSConnection(ElectricalNetwork theElectricalNetwork, Guid theExploitationModeId, TerminalDictionary theConnectedTerminalList)
        {
            bool voltageIsDefined = false;
            foreach (Terminal vdSourceTerminal in theConnectedTerminalList.Values)
            {
                voltageIsDefined = Propagate.ReadSourceVoltageDefined(theElectricalNetwork, theExploitationModeId, vdSourceTerminal);
                if (voltageIsDefined == true)
                {
                    break;
                }
            }

            List<Terminal> connectedSwitchTerminalList = new List<Terminal>();
            foreach (Terminal terminal in theConnectedTerminalList.Values)
            {
                terminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = voltageIsDefined;
                terminal.OwnerComponent.DoPropagate(theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, terminal);
                connectedSwitchTerminalList.Add(terminal);

            }
            Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, connectedSwitchTerminalList);

        }

        private void StartVoltageDefinedPropagationAfterDeconnection(bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theDeconnectedTerminalList)
        {
            List<Terminal> connectedSwitchTerminalList = new List<Terminal>();
            foreach (Terminal terminal in theDeconnectedTerminalList.Values)
            {
                terminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = Propagate.ReadSourceVoltageDefined(this, theExploitationModeId, terminal);
                if (switchStateChange == false)
                {
                    Propagate.DoPropagateInsideTerminalOwnerComponent(this, theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, terminal);
                }
                else
                {
                    connectedSwitchTerminalList.Add(terminal);
                }
            }

            if (switchStateChange == true)
            {
                Propagate.DoPropagateToOppositeConnectedTerminal(this, theExploitationModeId, PropagationTypeEnumeration.VoltageIsDefinedPropagation, connectedSwitchTerminalList);
            }
        }

        private static void StartCurrentSourcePropagationAfterConnection(ElectricalNetwork theElectricalNetwork, bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theConnectedTerminalList)
        {
            if (switchStateChange == true)
            {
                foreach (Terminal terminal in theConnectedTerminalList.Values)
                {
                    if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        Propagate.DoPropagateInsideTerminalOwnerComponent(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, terminal);
                    }
                }
            }
            else
            {
                // On a new connection, source current is pushed from output terminals only,
                // through their components and then to the opposite side.
                List<Terminal> networkOutputTerminals = new List<Terminal>();
                foreach (Terminal outputTerminal in theConnectedTerminalList.Values)
                {
                    if (outputTerminal.Type != TerminalType.Output) continue;

                    outputTerminal.OwnerComponent.DoPropagate(theExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, outputTerminal);
                    networkOutputTerminals.Add(outputTerminal);
                }
                Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, networkOutputTerminals);
            }
        }

        private void StartCurrentSourcePropagationAfterDeconnection(bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theDeconnectedTerminalList)
        {
            if (switchStateChange == true)
            {
                List<Terminal> connectionTerminalList = new List<Terminal>();
                foreach (Terminal terminal in theDeconnectedTerminalList.Values)
                {
                    if (terminal.Type == TerminalType.Output || terminal.Type == TerminalType.Coupler)
                    {
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].SourcePower = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].PowerDemand = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                        connectionTerminalList.Add(terminal);
                    }
                }
                Propagate.DoPropagateToOppositeConnectedTerminal(this, theExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, connectionTerminalList);
            }
            else
            {
                foreach (Terminal terminal in theDeconnectedTerminalList.Values)
                {
                    if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].SourcePower = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].PowerDemand = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                        Propagate.DoPropagateInsideTerminalOwnerComponent(this, theExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, terminal);
                    }
                }
            }
        }

        private void StartPowerDemandPropagationAfterConnection(ElectricalNetwork theElectricalNetwork, bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theConnectedTerminalList)
        {
            // The demand handler is detached during propagation so that demand changes caused by
            // the propagation do not start it again. It is attached again at the end.
            UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(theExploitationModeId);
            if (switchStateChange == true)
            {
                foreach (Terminal terminal in theConnectedTerminalList.Values)
                {
                    if (terminal.Type == TerminalType.Output)
                    {
                        ICouplable couplable = null;
                        if (terminal.ConnectedConnection != null)
                        {
                            couplable = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent as ICouplable;
                        }
                        // An output feeding a coupled busbar propagates demand through the
                        // coupling as a whole. This keeps all coupled busbars consistent.
                        if (couplable != null && couplable.ParentCoupling != null)
                        {
                            List<Terminal> networkOutputTerminals = couplable.ParentCoupling.DoPropagatePowerDemand(theExploitationModeId, terminal);
                            Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);
                        }
                        else
                        {
                            List<Terminal> networkOutputTerminals = new List<Terminal> { terminal };
                            Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);
                        }
                    }
                    else if (terminal.Type == TerminalType.Coupler)
                    {
                        ICoupler coupler = terminal.OwnerFunctionalBlock as ICoupler;
                        if (coupler != null && coupler.ParentCoupling != null)
                        {
                            List<Terminal> networkOutputTerminals = coupler.ParentCoupling.DoPropagatePowerDemand(theExploitationModeId, terminal);
                            Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);
                            // One coupler terminal is enough, because the coupling propagates for
                            // all its members, so the loop stops there.
                            break;
                        }
                    }
                    else if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        // A switch closed again carries its downstream demand upstream, which its
                        // opening took away there.
                        Propagate.DoPropagateInsideTerminalOwnerComponent(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, terminal);
                    }
                }
            }
            else
            {
                foreach (Terminal terminal in theConnectedTerminalList.Values)
                {
                    // A coupler whose connection completes its coupling starts the coupling's demand
                    // propagation, as a switch change does.
                    ICoupler coupler = terminal.Type == TerminalType.Coupler ? terminal.OwnerFunctionalBlock as ICoupler : null;
                    if (coupler != null && coupler.ParentCoupling != null)
                    {
                        Propagate.DoPropagateToOppositeConnectedTerminal(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, coupler.ParentCoupling.DoPropagatePowerDemand(theExploitationModeId, terminal));
                    }
                    else if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.Coupler || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        Propagate.DoPropagateInsideTerminalOwnerComponent(theElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, terminal);
                    }
                }
            }
            SubscribeToEventsAfterExploitationPowerDemandPropagation(theExploitationModeId);
        }

        private void StartPowerDemandPropagationAfterDeconnection(bool switchStateChange, Guid theExploitationModeId, TerminalDictionary theDeconnectedTerminalList)
        {
            UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(theExploitationModeId);
            if (switchStateChange == true)
            {
                foreach (Terminal terminal in theDeconnectedTerminalList.Values)
                {
                    if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.Coupler || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalMotorPowerDemand = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                        terminal.ExploitationTerminalDictionary[theExploitationModeId].ComponentCount = 0;
                        List<Terminal> networkOutputTerminals = new List<Terminal> { terminal };
                        Propagate.DoPropagateToOppositeConnectedTerminal(this, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);
                    }
                    else if (terminal.Type == TerminalType.Output)
                    {
                        if (terminal.ConnectedConnection != null)
                        {
                            ICouplable couplable = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent as ICouplable;
                            if (couplable != null && couplable.ParentCoupling != null)
                            {
                                List<Terminal> networkOutputTerminals = couplable.ParentCoupling.DoPropagatePowerDemand(theExploitationModeId, terminal);
                                Propagate.DoPropagateToOppositeConnectedTerminal(this, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);
                            }
                        }
                    }
                }

            }
            else
            {
                // On a plain disconnection, every terminal's demand is zeroed, but propagation
                // runs only from outputs, towards their upstream components.
                foreach (Terminal terminal in theDeconnectedTerminalList.Values)
                {
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalMotorPowerDemand = ThreePhasesElectricalPower.Zero;
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                    terminal.ExploitationTerminalDictionary[theExploitationModeId].ComponentCount = 0;
                    if (terminal.Type == TerminalType.Output)
                    {
                        Propagate.DoPropagateInsideTerminalOwnerComponent(this, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, terminal);
                    }

                }
            }
            SubscribeToEventsAfterExploitationPowerDemandPropagation(theExploitationModeId);
        }

        private static void InitComponentVoltageAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent, VoltageElectricalProperty theHightVoltageValue, double theLowVoltageValue)
        {
            bool inited = false;
            Kernel.ElectricalEquipment.ElectricalComponent electricalComponent = theElectricalNetworkComponent.ElectricalComponent;
            if (electricalComponent is HVNetworkFeeder)
            {
                // An HV feeder takes its allowed voltages and current value from the project's HV
                // setting. Transformers, LV feeders and generators take the LV value, and
                // everything else starts at 0 until propagation fills it.
                electricalComponent.Vr.UpdateAuthorizedValues(new List<double>(theHightVoltageValue.ValueList.Keys), theHightVoltageValue.Value);
                electricalComponent.Vr.Value = theHightVoltageValue.Value;
                inited = true;
            }
            if (!inited)
            {
                PowerTransformer powerTransformer = electricalComponent as PowerTransformer;
                if (powerTransformer != null)
                {
                    // A transformer's input voltage is cleared so it is taken from upstream
                    // propagation.
                    powerTransformer.VrInput.Value = 0;
                    powerTransformer.Vr.Value = theLowVoltageValue;
                    inited = true;
                }
            }
            if (!inited)
            {
                Kernel.ElectricalEquipment.LVNetworkFeeder lvNetworkFeeder = electricalComponent as Kernel.ElectricalEquipment.LVNetworkFeeder;
                if (lvNetworkFeeder != null)
                {
                    lvNetworkFeeder.Vr.Value = theLowVoltageValue;
                    inited = true;
                }
            }
            if (!inited)
            {
                Kernel.ElectricalEquipment.SynchronousGenerator synchronousGenerator = electricalComponent as Kernel.ElectricalEquipment.SynchronousGenerator;
                if (synchronousGenerator != null)
                {
                    synchronousGenerator.Vr.Value = theLowVoltageValue;
                    inited = true;
                }
            }
            if (!inited)
            {
                electricalComponent.Vr.Value = 0;
            }

            theElectricalNetworkComponent.DoPropagate(null, PropagationTypeEnumeration.VoltagePropagation, null);
        }

        private void InitAllExploitationComponentVoltageDefinedAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                InitSingleExploitationComponentVoltageDefinedAfterAdd(theElectricalNetworkComponent, exploitationModeId);
            }
        }

        private static void InitSingleExploitationComponentVoltageDefinedAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent, Guid theGuid)
        {
            bool inited = false;
            NetSource netSource = theElectricalNetworkComponent as NetSource;
            if (netSource != null)
            {
                // Sources define voltage in every mode. All other components start undefined until
                // a connection reaches a source.
                netSource.ExploitationElectricalComponentDictionary[theGuid].IsVoltageDefined.Value = true;
                inited = true;
            }
            if (!inited)
            {
                theElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theGuid].IsVoltageDefined.Value = false;
            }

            theElectricalNetworkComponent.DoPropagate(theGuid, PropagationTypeEnumeration.VoltageIsDefinedPropagation, null);
        }

        private void InitAllExploitationComponentSourceCurrentAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                InitSingleExploitationComponentSourceCurrentAfterAdd(theElectricalNetworkComponent, exploitationModeId);
            }
        }

        private static void InitSingleExploitationComponentSourceCurrentAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent, Guid theGuid)
        {
            bool inited = false;
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = theElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theGuid];

            if (exploitationElectricalNetworkComponent is INetSourceCurrentProvider)
            {
                // A source-current provider keeps its own current; the assignment reads and writes
                // the same object. Other components are reset to zero.
                exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent = theElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theGuid].ThreePhasesSourceCurrent;
                inited = true;
            }
            if (!inited)
            {
                exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
            }

            theElectricalNetworkComponent.DoPropagate(theGuid, PropagationTypeEnumeration.SourceCurrentPropagation, null);
        }





        private void StartPolarityPropagationAfterConnection(TerminalDictionary theConnectedTerminalList)
        {
            PolarityEnumeration polarity = PolarityEnumeration.Undefined;
            foreach (Terminal polaritySourceTerminal in theConnectedTerminalList.Values)
            {
                polarity = Propagate.ReadSourcePolarity(this, polaritySourceTerminal);
                if (polarity != PolarityEnumeration.Undefined)
                {
                    break;
                }
            }

            foreach (Terminal terminal in theConnectedTerminalList.Values)
            {
                terminal.Polarity = polarity;
            }

            foreach (Terminal terminal in theConnectedTerminalList.Values)
            {
                Propagate.DoPropagateInsideTerminalOwnerComponent(this, null, PropagationTypeEnumeration.PolarityPropagation, terminal);
            }
        }

        private void StartPolarityPropagationAfterDeconnection(ElectricalNetwork theElectricalNetwork, TerminalDictionary theDeconnectedTerminalList)
        {
            UnsubscribeToEventsBeforePolarityPropagation();

            foreach (Terminal terminal in theDeconnectedTerminalList.Values)
            {
                if (terminal.Type == TerminalType.Output || terminal.Type == TerminalType.Coupler)
                {
                    if (terminal.Type == TerminalType.Coupler)
                    {
                        ICoupler coupler = terminal.OwnerFunctionalBlock as ICoupler;
                        if (coupler == null)
                        {
                            coupler = terminal.OwnerComponent as ICoupler;
                        }

                        if (coupler != null)
                        {
                            coupler.FirstCouplerTerminal.Polarity = PolarityEnumeration.Undefined;
                            coupler.SecondCouplerTerminal.Polarity = PolarityEnumeration.Undefined;
                            List<Terminal> networkCouplerTerminals = new List<Terminal> { coupler.FirstCouplerTerminal, coupler.SecondCouplerTerminal };
                            Propagate.DoPropagateToOppositeConnectedTerminal(terminal.OwnerFunctionalBlock.OwnerElectricalNetwork, null, PropagationTypeEnumeration.PolarityPropagation, networkCouplerTerminals);
                        }
                    }
                    terminal.Polarity = Propagate.ReadSourcePolarity(theElectricalNetwork, terminal);
                }
                else if (terminal.Type == TerminalType.Input && terminal.OwnerFunctionalBlock is SurgeArresterBlock)
                {
                    terminal.Polarity = PolarityEnumeration.Undefined;
                    ((SurgeArresterBlock)terminal.OwnerFunctionalBlock).SurgeItem.ElectricalComponent.Polarity.Value = PolarityEnumeration.Undefined.ToString();
                }

                Propagate.DoPropagateInsideTerminalOwnerComponent(theElectricalNetwork, null, PropagationTypeEnumeration.PolarityPropagation, terminal);
            }

            SubscribeToEventsAfterPolarityPropagation();
        }

        private static void InitComponentSEAAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent, ElectricalDistribution electricalDistribution)
        {
            bool inited = false;
            Kernel.ElectricalEquipment.ElectricalComponent electricalComponent = theElectricalNetworkComponent.ElectricalComponent;
            if (electricalComponent is PowerTransformer)
            {
                // A transformer keeps an arrangement it already has, and takes the project's only
                // when it has none. LV feeders and generators always take the project's. Other
                // components are reset unless locked.
                if (electricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.Undefined.ToString())
                {
                    electricalComponent.SystemEarthingArrangement.Value = electricalDistribution.SystemEarthingArrangement.Value;
                }
                inited = true;
            }
            if (!inited && electricalComponent is Kernel.ElectricalEquipment.LVNetworkFeeder)
            {
                electricalComponent.SystemEarthingArrangement.Value = electricalDistribution.SystemEarthingArrangement.Value;
                inited = true;
            }
            if (!inited)
            {
                Kernel.ElectricalEquipment.SynchronousGenerator synchronousGenerator = electricalComponent as Kernel.ElectricalEquipment.SynchronousGenerator;
                if (synchronousGenerator != null)
                {
                    synchronousGenerator.SystemEarthingArrangement.Value = electricalDistribution.SystemEarthingArrangement.Value;
                    inited = true;
                }
            }
            if (!inited && !electricalComponent.SystemEarthingArrangement.IsLocked)
            {
                electricalComponent.SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.Undefined.ToString();
            }

            theElectricalNetworkComponent.DoPropagate(null, PropagationTypeEnumeration.SEAPropagation, null);
        }

        private static void InitComponentPolarityAfterAdd(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            Kernel.ElectricalEquipment.ElectricalComponent electricalComponent = theElectricalNetworkComponent.ElectricalComponent;
            // Loads, capacitors and surge arresters keep their own polarity. All other components
            // start Unknown and inherit polarity by propagation.
            if (!(theElectricalNetworkComponent.ElectricalComponent is AbstractLoad) && !(theElectricalNetworkComponent.ElectricalComponent is Capacitor) && !(theElectricalNetworkComponent.ElectricalComponent is SurgeArrester))
            {
                electricalComponent.Polarity.Value = PolarityEnumeration.Undefined.ToString();
            }

            theElectricalNetworkComponent.DoPropagate(null, PropagationTypeEnumeration.PolarityPropagation, null);
        }

        /// <summary>
        /// EraseSizingResultsi
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Legacy code.")]
        public void EraseSizingResults()
        {
            foreach (ElectricalNetworkComponent elementComponent in ElectricalComponents.Values)
            {
                if (elementComponent.SizingResult != null)
                {
                    // Only Manual and Fixed results are cleared. Results of other choice types are
                    // kept.
                    if (elementComponent.SizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Manual || elementComponent.SizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Fixed)
                    {
                        elementComponent.SizingResult = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the delegate that finds the most left busbar of a coupling.
        /// </summary>
        public GetMostLeftBusbarOfCoupling GetMostLeftBusbarOfCouplingDelegate
        {
            get { return getMostLeftBusbarOfCouplingDelegate; }
            set { getMostLeftBusbarOfCouplingDelegate = value; }
        }

        [NonSerialized]
        private EventHandler<SynchronisedFunctionalBlockManagerChangedEventArg> _nonSerializableSynchronisedFunctionalBlockManagerChangedHandler;

        private EventHandler<SynchronisedFunctionalBlockManagerChangedEventArg> _serializableSynchronisedFunctionalBlockManagerChangedHandler;

        /// <summary>
        ///   Raised when Synchronised manager data changed.
        /// </summary>
        public event EventHandler<SynchronisedFunctionalBlockManagerChangedEventArg>
            SynchronisedFunctionalBlockManagerChanged
        {
            add
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                // Handlers are split by whether their target can be serialized with the network.
                // Non-serializable targets, or methods marked NotSerializedHandler, stay in the
                // field excluded from serialization.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSynchronisedFunctionalBlockManagerChangedHandler += value;
                    }
                    else
                    {
                        _nonSerializableSynchronisedFunctionalBlockManagerChangedHandler += value;
                    }
                }
                else
                {
                    _nonSerializableSynchronisedFunctionalBlockManagerChangedHandler += value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                // Remove applies the same test as add, attribute included, so a handler is looked
                // for in the field it was added to.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSynchronisedFunctionalBlockManagerChangedHandler -= value;
                }
                else
                {
                    _nonSerializableSynchronisedFunctionalBlockManagerChangedHandler -= value;
                }
            }
        }

        
        /// <summary>
        ///   Raises the <see cref = "SynchronisedFunctionalBlockManagerChanged"/> event.
        /// </summary>
        /// <param name="eventArgs">The instance containing the event data.</param>
        protected virtual void SynchronisedFunctionalBlockManagerChangedOccured(
            SynchronisedFunctionalBlockManagerChangedEventArg eventArgs)
        {
            EventHandler<SynchronisedFunctionalBlockManagerChangedEventArg> handler1 =
                _nonSerializableSynchronisedFunctionalBlockManagerChangedHandler;
            if (handler1 != null)
            {
                handler1(this, eventArgs);
            }

            EventHandler<SynchronisedFunctionalBlockManagerChangedEventArg> handler2 =
                _serializableSynchronisedFunctionalBlockManagerChangedHandler;
            if (handler2 != null)
            {
                handler2(this, eventArgs);
            }

        }

        private void ElectricalDistributionSolutionItem_Vr_PropertyChanged_EventHandler(object sender,
                                                                                        System.ComponentModel.
                                                                                            PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                foreach (FunctionalBlock myFunctionalBlock in FunctionalBlocks.Values)
                {
                    SourceBlock source = myFunctionalBlock as SourceBlock;
                    if (source != null)
                    {
                        //transformer changes its low voltage automatically by itself
                        if (source.TransformerItem != null)
                        {
                            source.TransformerItem.ElectricalComponent.Vr.Value = ElectricalDistributionSolutionItem.Vr.Value;
                            Propagate.DoPropagateInsideComponent(this, null, PropagationTypeEnumeration.VoltagePropagation, source.TransformerItem);
                        }
                        else
                        {
                            source.SourceItem.ElectricalComponent.Vr.Value = ElectricalDistributionSolutionItem.Vr.Value;
                            Propagate.DoPropagateInsideComponent(this, null, PropagationTypeEnumeration.VoltagePropagation, source.SourceItem);
                        }
                    }
                }
            }
        }

        private void PersonalManager_ChildrenChanged(object sender, ChildrenChangedEventArg e)
        {
            SynchronisedFunctionalBlockManagerChangedOccured(new SynchronisedFunctionalBlockManagerChangedEventArg(e.SynchronizedFunctionalBlock,sender as ISynchronizedFunctionalBlockManager));
        }

        private void SubscribeToElectricalComponentEvents()
        {
            // Unsubscribing first keeps repeated calls, such as after deserialization, from
            // attaching handlers twice.
            UnsubscribeToElectricalComponentEvents();

            foreach (var netComponent in ElectricalComponents.Values)
            {
                SubscribeToElectricalComponentEvents(netComponent);
            }
        }

        private void UnsubscribeToElectricalComponentEvents()
        {
            foreach (var netComponent in ElectricalComponents.Values)
            {
                UnSubscribeToElectricalComponentEvents(netComponent);
            }
        }

        private void SubscribeToElectricalComponentEvents(ElectricalNetworkComponent networkComponent)
        {
            UnSubscribeToElectricalComponentEvents(networkComponent);



            networkComponent.ElectricalComponent.Vr.PropertyChanged += ElectricalComponentVrPropertyChanged;
            networkComponent.ElectricalComponent.SystemEarthingArrangement.PropertyChanged += ElectricalComponentSEAPropertyChanged;
            networkComponent.ElectricalComponent.Polarity.PropertyChanged += ElectricalComponentPolarityPropertyChanged;
            if ((networkComponent is NetUps) && (((NetUps)networkComponent).ElectricalComponent.BypassPolarity != null))
            {
                ((NetUps)networkComponent).ElectricalComponent.BypassPolarity.PropertyChanged += ElectricalComponentPolarityPropertyChanged;
            }
            networkComponent.ElectricalComponent.SolutionNeedToBeComputed.PropertyChanged += SolutionNeedToBeComputed_PropertyChanged;
            var coordinator = networkComponent as ISwitchCoordinatorOwner;
            if (coordinator != null && coordinator.OwnedCoordinator != null)
            {
                coordinator.OwnedCoordinator.SubscribesToAddRemoveExploitationModes();
            }

            NetLVPowerTransformer lvPowerTransformer = networkComponent as NetLVPowerTransformer;
            if (lvPowerTransformer != null)
            {
                lvPowerTransformer.ElectricalComponent.PrimaryPolarity.PropertyChanged += ElectricalComponentPolarityPropertyChanged;
            }

            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                SubscribeToExploitationElectricalNetworkComponentEvents(networkComponent.ExploitationElectricalComponentDictionary[exploitationModeId]);
            }
            // The component's own subscription comes last, after the network's handlers are in
            // place.
            networkComponent.SubscribeToElectricalComponentEvent(); // Synchroneuous condition is faulted after event registration
        }

        private void UnSubscribeToElectricalComponentEvents(ElectricalNetworkComponent networkComponent)
        {
            networkComponent.UnsubscribeToElectricalComponentEvent();
            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                UnSubscribeToExploitationElectricalNetworkComponentEvents(networkComponent.ExploitationElectricalComponentDictionary[exploitationModeId]);
            }

            var coordinator = networkComponent as ISwitchCoordinatorOwner;
            if (coordinator != null && coordinator.OwnedCoordinator != null)
            {
                coordinator.OwnedCoordinator.UnsubscribesToAddRemoveExploitationModes();

            }

            NetLVPowerTransformer lvPowerTransformer = networkComponent as NetLVPowerTransformer;
            if (lvPowerTransformer != null)
            {
                lvPowerTransformer.ElectricalComponent.PrimaryPolarity.PropertyChanged -= ElectricalComponentPolarityPropertyChanged;
            }

            networkComponent.ElectricalComponent.SolutionNeedToBeComputed.PropertyChanged -= SolutionNeedToBeComputed_PropertyChanged;
            networkComponent.ElectricalComponent.Polarity.PropertyChanged -= ElectricalComponentPolarityPropertyChanged;
            if ((networkComponent is NetUps) && (((NetUps)networkComponent).ElectricalComponent.BypassPolarity != null))
            {
                ((NetUps)networkComponent).ElectricalComponent.BypassPolarity.PropertyChanged -= ElectricalComponentPolarityPropertyChanged;
            }
            networkComponent.ElectricalComponent.SystemEarthingArrangement.PropertyChanged -= ElectricalComponentSEAPropertyChanged;
            networkComponent.ElectricalComponent.Vr.PropertyChanged -= ElectricalComponentVrPropertyChanged;
        }

        private void SubscribeToExploitationElectricalNetworkComponentEvents(ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent)
        {
            if (exploitationElectricalNetworkComponent.OwnerObject is IExploitationModeSwitchComponent)
            {
                var component = exploitationElectricalNetworkComponent as IExploitationModeSwitch;
                if (component != null)
                {
                    component.IsClosed.PropertyChanged += ElectricalComponentExploitationSwitchPositionChanged;
                }
            }
            else if (exploitationElectricalNetworkComponent.OwnerObject is NetUps)
            {
                IExploitationNetUps netUps = exploitationElectricalNetworkComponent as IExploitationNetUps;
                if (netUps != null)
                {
                    netUps.IsR1Closed.PropertyChanged += ElectricalComponentExploitationUpsChanged;
                }
            }

            exploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.PropertyChanged += ElectricalComponentPowerDemandChanged;
            exploitationElectricalNetworkComponent.PropertyChanged += ExploitationElectricalNetworkComponent_CurrentSourcePropertyChanged;
        }

        private void UnSubscribeToExploitationElectricalNetworkComponentEvents(ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent)
        {
            exploitationElectricalNetworkComponent.PropertyChanged -= ExploitationElectricalNetworkComponent_CurrentSourcePropertyChanged;
            exploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.PropertyChanged -= ElectricalComponentPowerDemandChanged;

            if (exploitationElectricalNetworkComponent.OwnerObject is IExploitationModeSwitchComponent)
            {
                var component = exploitationElectricalNetworkComponent as IExploitationModeSwitch;
                if (component != null)
                {
                    component.IsClosed.PropertyChanged -= ElectricalComponentExploitationSwitchPositionChanged;
                }
            }
            else if (exploitationElectricalNetworkComponent.OwnerObject is NetUps)
            {
                IExploitationNetUps netUps = exploitationElectricalNetworkComponent as IExploitationNetUps;
                if (netUps != null)
                {
                    netUps.IsR1Closed.PropertyChanged -= ElectricalComponentExploitationUpsChanged;
                }
            }
        }
         

        private void SubscribeToEventsAfterExploitationPowerDemandPropagation(Guid theGuid)
        {
            UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(theGuid);
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ExploitationElectricalComponentDictionary[theGuid].PowerDemandModifiedFlipFlop.PropertyChanged += ElectricalComponentPowerDemandChanged;
            }
        }

        private void UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(Guid theGuid)
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ExploitationElectricalComponentDictionary[theGuid].PowerDemandModifiedFlipFlop.PropertyChanged -= ElectricalComponentPowerDemandChanged;
            }
        }

        private void ExploitationElectricalNetworkComponent_CurrentSourcePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ThreePhasesSourceCurrent" || e.PropertyName == "SourcePower" || e.PropertyName == "PowerDemand" || e.PropertyName == "DistortingPowerDemand")
            {
                ExploitationElectricalNetworkComponent exploitationElectricalComponentNetwork1 = sender as ExploitationElectricalNetworkComponent;
                if (exploitationElectricalComponentNetwork1 != null)
                {
                    ElectricalNetworkComponent networkComponent = exploitationElectricalComponentNetwork1.OwnerObject;
                    // An LV/LV transformer pushes demand upstream from its inputs. Source
                    // providers and UPS units propagate source current inside themselves. Handlers
                    // are detached during each step to avoid re-entry.
                    if (exploitationElectricalComponentNetwork1 is ExploitationNetLVLVPowerTransformer)
                    {
                        UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                        Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationElectricalComponentNetwork1.ExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkComponent.AllTerminals.GetAllTerminal(TerminalType.Input));
                        SubscribeToEventsAfterExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                    }

                    if (exploitationElectricalComponentNetwork1 is INetSourceCurrentProvider)
                    {
                        UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                        Propagate.DoPropagateInsideComponent(this, exploitationElectricalComponentNetwork1.ExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, networkComponent);
                        SubscribeToEventsAfterExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                    }
                    if (exploitationElectricalComponentNetwork1 is ExploitationNetUps)
                    {
                        UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                        Propagate.DoPropagateInsideComponent(this, exploitationElectricalComponentNetwork1.ExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, networkComponent);
                        SubscribeToEventsAfterExploitationCurrentSourcePropagation(exploitationElectricalComponentNetwork1.ExploitationModeId);
                    }
                }
            }
        }

        private void SubscribeToEventsAfterExploitationCurrentSourcePropagation(Guid theGuid)
        {
            UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation(theGuid);
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ExploitationElectricalComponentDictionary[theGuid].PropertyChanged += ExploitationElectricalNetworkComponent_CurrentSourcePropertyChanged;
            }
        }

        private void UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation(Guid theGuid)
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ExploitationElectricalComponentDictionary[theGuid].PropertyChanged -= ExploitationElectricalNetworkComponent_CurrentSourcePropertyChanged;
            }
        }

        private void SubscribeToEventsAfterVoltagePropagation()
        {
            UnsubscribeToEventsBeforeVoltagePropagation();
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.Vr.PropertyChanged += ElectricalComponentVrPropertyChanged;
            }
        }

        private void UnsubscribeToEventsBeforeVoltagePropagation()
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.Vr.PropertyChanged -= ElectricalComponentVrPropertyChanged;
            }
        }

        private void ElectricalComponentVrPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ElectricalComponent electricalComponent = (ElectricalComponent)((ElectricalProperty)sender).OwnerObject;
                Propagate.DoPropagateInsideComponent(this, null, PropagationTypeEnumeration.VoltagePropagation, GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id));
            }
        }

        private void SubscribeToEventsAfterSEAPropagation()
        {
            UnsubscribeToEventsBeforeSEAPropagation();
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.SystemEarthingArrangement.PropertyChanged += ElectricalComponentSEAPropertyChanged;
            }
        }

        private void UnsubscribeToEventsBeforeSEAPropagation()
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.SystemEarthingArrangement.PropertyChanged -= ElectricalComponentSEAPropertyChanged;
            }
        }

        private void ElectricalComponentSEAPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ElectricalComponent electricalComponent = (ElectricalComponent)((ElectricalProperty)sender).OwnerObject;
                var component = GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id);
                ExecuteSEAPropagationFromComponent(component);
            }

        }

        protected virtual void ExecuteSEAPropagationFromComponent(ElectricalNetworkComponent theNetworkComponent)
        {
            Propagate.DoPropagateInsideComponent(this, null, PropagationTypeEnumeration.SEAPropagation, theNetworkComponent);
        }

        private void SubscribeToEventsAfterPolarityPropagation()
        {
            UnsubscribeToEventsBeforePolarityPropagation();

            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                SubscribeToEventsAfterExploitationPowerDemandPropagation(exploitationModeId);
            }
            // Connection handlers are attached without first being removed. Calling this while
            // they are already attached would add them twice.
            foreach (Connection connection in Connections.Values)
            {
                connection.PhasesConnectionChanged += connectionItem_PhasesConnectionChanged;
            }

            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.Polarity.PropertyChanged += ElectricalComponentPolarityPropertyChanged;
            }
        }

        private void UnsubscribeToEventsBeforePolarityPropagation()
        {
            foreach (ElectricalNetworkComponent netComponent in ElectricalComponents.Values)
            {
                netComponent.ElectricalComponent.Polarity.PropertyChanged -= ElectricalComponentPolarityPropertyChanged;
            }
            foreach (Connection connection in Connections.Values)
            {
                connection.PhasesConnectionChanged -= connectionItem_PhasesConnectionChanged;
            }

            foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
            {
                UnsubscribeToEventsBeforePowerDemandPropagation(exploitationModeId);
            }
        }

        /// <summary>
        /// Allows propagating polaritiy to the selected Component and all the component that follow it.
        /// </summary>
        /// <param name="sender">The source component.</param>
        /// <param name="parameter">The property name to set.</param>
        public void SendElectricalComponentPolarityPropertyChanged(object sender, string parameter)
        {
            ElectricalComponentPolarityPropertyChanged(sender, new PropertyChangedEventArgs(parameter));
        }


        private void ElectricalComponentPolarityPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ElectricalComponent electricalComponent = (ElectricalComponent)((ElectricalProperty)sender).OwnerObject;
                ElectricalNetworkComponent component = GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id);
                Propagate.DoPropagateInsideComponent(this, null, PropagationTypeEnumeration.PolarityPropagation, component);
                // The first connected input is captured so its demand can be zeroed in each mode
                // before demand is propagated again from the component.
                Terminal myTerminal = component.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input);
                // A distribution also re-propagates demand from its downstream neighbours, because
                // a polarity change alters the demand they send up.
                if (component is Distribution)
                {
                    List<Terminal> outputTerminals = new List<Terminal>();
                    foreach (var terminal in component.AllTerminals.Values)
                    {
                        if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                        {
                            outputTerminals.Add(terminal.ConnectedConnection.FindOppositeTerminal(terminal));
                        }
                    }

                    foreach (var exploitationModeId in exploitationModeDictionaryProperty.Keys)
                    {
                        Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, outputTerminals);
                    }
                }
                foreach (Guid exploitationModeId in exploitationModeDictionaryProperty.Keys)
                {
                    if (myTerminal != null)
                    {
                        myTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                    }

                    Propagate.DoPropagateInsideComponent(this, exploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id));
                }

            }
        }

        #region Private Methods

        #region Private Properties

        private Dictionary<Guid, ElectricalNetworkComponent> privateSolutionNeedToBeComputeds;
        private Dictionary<Guid, ElectricalNetworkComponent> solutionNeedToBeComputeds
        {
            get
            {
                if (privateSolutionNeedToBeComputeds == null)
                {
                    privateSolutionNeedToBeComputeds = new Dictionary<Guid, ElectricalNetworkComponent>();
                }
                return privateSolutionNeedToBeComputeds;
            }
        }

        private Dictionary<Guid, ElectricalNetworkComponent> privateCapacitorNeedToBeComputeds;
        private Dictionary<Guid, ElectricalNetworkComponent> capacitorNeedToBeComputeds
        {
            get
            {
                if (privateCapacitorNeedToBeComputeds == null)
                {
                    privateCapacitorNeedToBeComputeds = new Dictionary<Guid, ElectricalNetworkComponent>();
                }
                return privateCapacitorNeedToBeComputeds;
            }
        }

        private Dictionary<Guid, ElectricalNetworkComponent> privateUpsNeedToBeComputeds;
        private Dictionary<Guid, ElectricalNetworkComponent> upsNeedsToBeComputed
        {
            get
            {
                if (privateUpsNeedToBeComputeds == null)
                {
                    privateUpsNeedToBeComputeds = new Dictionary<Guid, ElectricalNetworkComponent>();
                }
                return privateUpsNeedToBeComputeds;
            }
        }
        

        public NetLVSwitchboardDictionary DefaultStoredLvSwitchboardDictionaryProperty
        {
            get { return _defaultStoredLVSwitchboardDictionaryProperty; }
        }

        #endregion Private Properties

        /// <summary>
        /// Queues the component whose solution needs to be computed.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Already validated in kernel")]
        private void SolutionNeedToBeComputed_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the Value property matter. Other notifications raised by the same
            // property object are ignored.
            if (e.PropertyName == "Value")
            {
                BooleanElectricalProperty activationProperty = sender as BooleanElectricalProperty;
                if (activationProperty != null && activationProperty.Value)
                {
                    Kernel.ElectricalEquipment.ElectricalComponent electricalComponent =
                        activationProperty.OwnerObject as Kernel.ElectricalEquipment.ElectricalComponent;
                    ElectricalNetworkComponent elementComponent =
                        GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id);

                    // Capacitors are kept in their own queue so they can be computed after every
                    // other component in ActionToExecuteAferUseCaseEnd.
                    if (electricalComponent is Capacitor)
                    {
                        // The dictionary is keyed by network component Id. A repeated true value
                        // therefore queues a component once and only logs it again.
                        if (!capacitorNeedToBeComputeds.ContainsKey(elementComponent.Id))
                        {
                            Log4NetLogger.Info(GetType(), elementComponent.Name.DisplayedValue + " ======================================> Comput TODO");
                            capacitorNeedToBeComputeds.Add(elementComponent.Id, elementComponent);
                        }
                        else
                        {
                            Log4NetLogger.Info(GetType(), elementComponent.Name.DisplayedValue + " ======================================> Comput AVOID");
                        }
                    }
                    else
                    {
                        if (!solutionNeedToBeComputeds.ContainsKey(elementComponent.Id))
                        {
                            Log4NetLogger.Info(GetType(), elementComponent.Name.DisplayedValue + " ======================================> Comput TODO");
                            solutionNeedToBeComputeds.Add(elementComponent.Id, elementComponent);
                        }
                        else
                        {
                            Log4NetLogger.Info(GetType(), elementComponent.Name.DisplayedValue + " ======================================> Comput AVOID");
                        }
                    }
                }
                else if (activationProperty != null && (!activationProperty.Value))
                {
                    Kernel.ElectricalEquipment.ElectricalComponent electricalComponent =
                        activationProperty.OwnerObject as Kernel.ElectricalEquipment.ElectricalComponent;
                    ElectricalNetworkComponent elementComponent =
                        GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id);
                    if (electricalComponent is Capacitor && capacitorNeedToBeComputeds.ContainsKey(elementComponent.Id))
                    {
                        capacitorNeedToBeComputeds.Remove(elementComponent.Id);
                    }
                }
            }
        }

        public void ActionToExecuteBeforeUseCaseStart()
        {
            // The queues are expected to be empty when a use case begins. Here this is only
            // logged; nothing is cleared or thrown.
            if (solutionNeedToBeComputeds.Count > 0)
            {
                Log4NetLogger.Info(GetType(), "Error solutionNeedToBeComputeds must be empty");
            }
            if (capacitorNeedToBeComputeds.Count > 0)
            {
                Log4NetLogger.Info(GetType(), "Error capacitorNeedToBeComputeds must be empty");

            }
        }

        public void ActionToExecuteAferUseCaseEnd()
        {
            if (solutionNeedToBeComputeds.Count > 0)
            {
                List<ElectricalNetworkComponent> needToBeComputedsBusHere =
                    new List<ElectricalNetworkComponent>(solutionNeedToBeComputeds.Values);
                // The flag stops a nested call from draining the queue while a pass is running.
                // ChooseCurrentSolution can flip SolutionNeedToBeComputed and re-enter this
                // method, and that inner call then leaves the entries for the outer loop. Entries
                // queued during a pass are picked up by the next iteration.
                while (needToBeComputedsBusHere.Count > 0 && (!calledFromActionToExecuteAfer))
                {
                    calledFromActionToExecuteAfer = true;
                    foreach (ElectricalNetworkComponent elementComponent in needToBeComputedsBusHere)
                    {
                        // Each entry is taken off the queue before its solution is chosen, so
                        // re-queuing the same component during ChooseCurrentSolution adds it for
                        // the next pass and does not hit a duplicate key.
                        solutionNeedToBeComputeds.Remove(elementComponent.Id);
                        // A component may have been removed from the network after it was queued.
                        // Only components still present and with a ChooseCurrentSolution delegate
                        // are computed.
                        if (ElectricalComponents.ContainsKey(elementComponent.Id) && elementComponent.ChooseCurrentSolution != null)
                        {
                            // For a UPS whose sizing result is Unavailable, the rest of this pass
                            // is abandoned. The following components were already taken off the
                            // queue, so they are not computed in this call.
                            if (elementComponent is NetUps && elementComponent.SizingResult != null && elementComponent.SizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Unavailable)
                            {
                                break;
                            }
                            elementComponent.ChooseCurrentSolution(elementComponent.ElectricalComponent);
                        }
                    }
                    calledFromActionToExecuteAfer = false;
                    // The loop repeats until a pass leaves the queue empty. This picks up
                    // components queued by the solutions chosen in the previous pass.
                    needToBeComputedsBusHere = new List<ElectricalNetworkComponent>(solutionNeedToBeComputeds.Values);
                }

            }

            if (capacitorNeedToBeComputeds.Count > 0)
            {
                List<ElectricalNetworkComponent> needToBeComputedsBusHere = new List<ElectricalNetworkComponent>(capacitorNeedToBeComputeds.Values);
                // Capacitors are drained only after all other solutions, so they see the results
                // of the general queue. They use the same re-entrancy flag.
                while (needToBeComputedsBusHere.Count > 0 && (!calledFromActionToExecuteAfer))
                {
                    calledFromActionToExecuteAfer = true;
                    foreach (ElectricalNetworkComponent elementComponent in needToBeComputedsBusHere)
                    {
                        capacitorNeedToBeComputeds.Remove(elementComponent.Id);

                        if (ElectricalComponents.ContainsKey(elementComponent.Id) && elementComponent.ChooseCurrentSolution != null)
                        {
                            elementComponent.ChooseCurrentSolution(elementComponent.ElectricalComponent);
                        }
                    }
                    calledFromActionToExecuteAfer = false;
                    needToBeComputedsBusHere = new List<ElectricalNetworkComponent>(capacitorNeedToBeComputeds.Values);
                }

            }
        }

        private void ElectricalComponentExploitationSwitchPositionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ExploitationElectricalNetworkComponent eexploitationElectricalNetworkComponent = ((ElectricalProperty)sender).OwnerObject as ExploitationElectricalNetworkComponent;
                if (eexploitationElectricalNetworkComponent != null)
                {
                    ElectricalNetworkComponent networkComponent = eexploitationElectricalNetworkComponent.OwnerObject;
                    TerminalDictionary otherConnectionTerminalList = new TerminalDictionary();
                    ISynchronizedFunctionalBlock myFunctionalBlockSynchronized = networkComponent.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
                    if (myFunctionalBlockSynchronized != null)
                    {
                        // All synchronized siblings' downstream neighbours are gathered, so that
                        // demand is refreshed for every branch sharing the switch position.
                        foreach (ISynchronizedFunctionalBlock functionalBlockSynchro in myFunctionalBlockSynchronized.ParentManager.SynchronizedFunctionalBlocks)
                        {
                            FunctionalBlock functionalBlock = functionalBlockSynchro as FunctionalBlock;
                            if (functionalBlock != null)
                            {
                                foreach (Terminal terminal in functionalBlock.AllTerminals.Values)
                                {
                                    if (terminal.Type == TerminalType.Output)
                                    {
                                        if (terminal.ConnectedConnection != null)
                                        {
                                            Terminal myConnectedTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                            if (myConnectedTerminal != null)
                                            {
                                                otherConnectionTerminalList.Add(myConnectedTerminal.Id, myConnectedTerminal);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (((IExploitationModeSwitch)eexploitationElectricalNetworkComponent).IsClosed.Value == true)
                    {
                        StartPropagationAfterConnexion(true, networkComponent.AllTerminals, eexploitationElectricalNetworkComponent.ExploitationModeId);
                    }
                    else
                    {
                        StartPropagationAfterDeconnexion(true, networkComponent.AllTerminals, eexploitationElectricalNetworkComponent.ExploitationModeId);
                    }

                    UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(eexploitationElectricalNetworkComponent.ExploitationModeId);
                    // The propagation uses the whole list and is repeated for each input-type
                    // entry. With no input-type entry, nothing is propagated.
                    foreach (Terminal terminal in otherConnectionTerminalList.Values)
                    {
                        if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)// in case of Ups the switch is hook to the input.
                        {
                            Propagate.DoPropagateToOppositeConnectedTerminal(this, eexploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, new List<Terminal>(otherConnectionTerminalList.Values));
                        }
                    }
                    SubscribeToEventsAfterExploitationPowerDemandPropagation(eexploitationElectricalNetworkComponent.ExploitationModeId);

                }
            }
        }

        private void ElectricalComponentExploitationUpsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ExploitationElectricalNetworkComponent eexploitationElectricalNetworkComponent = ((ElectricalProperty)sender).OwnerObject as ExploitationElectricalNetworkComponent;
                if (eexploitationElectricalNetworkComponent != null)
                {
                    ElectricalNetworkComponent networkComponent = eexploitationElectricalNetworkComponent.OwnerObject;
                    TerminalDictionary downstreamConnectionTerminalList = new TerminalDictionary();
                    ISynchronizedFunctionalBlock myFunctionalBlockSynchronized = networkComponent.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
                    if (myFunctionalBlockSynchronized != null)
                    {
                        foreach (ISynchronizedFunctionalBlock functionalBlockSynchro in myFunctionalBlockSynchronized.ParentManager.SynchronizedFunctionalBlocks)
                        {
                            FunctionalBlock functionalBlock = functionalBlockSynchro as FunctionalBlock;
                            if (functionalBlock != null)
                            {
                                foreach (Terminal terminal in functionalBlock.AllTerminals.Values)
                                {
                                    if (terminal.Type == TerminalType.Output)
                                    {
                                        if (terminal.ConnectedConnection != null)
                                        {
                                            Terminal myConnectedTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                            if (myConnectedTerminal != null)
                                            {
                                                downstreamConnectionTerminalList.Add(myConnectedTerminal.Id, myConnectedTerminal);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Gestion de R1 - Push to Source or Bypass - deconnect another branch
                    if (((IExploitationNetUps)eexploitationElectricalNetworkComponent).IsR1Closed.Value == true)
                    {
                        TerminalDictionary theTerminalDictionaryBypass = new TerminalDictionary();
                        TerminalDictionary theTerminalDictionarySource = new TerminalDictionary();
                        foreach (KeyValuePair<Guid, Terminal> terminal in networkComponent.AllTerminals)
                        {
                            if (terminal.Value.Type == TerminalType.Input)
                            {
                                theTerminalDictionaryBypass.Add(terminal.Key, terminal.Value);
                            }
                            else if (terminal.Value.Type == TerminalType.DirectUpsInput)
                            {
                                theTerminalDictionarySource.Add(terminal.Key, terminal.Value);
                            }
                            else if (terminal.Value.Type == TerminalType.Output)
                            {
                                theTerminalDictionaryBypass.Add(terminal.Key, terminal.Value);
                                theTerminalDictionarySource.Add(terminal.Key, terminal.Value);
                            }
                        }

                        StartPropagationAfterDeconnexion(true, theTerminalDictionarySource, eexploitationElectricalNetworkComponent.ExploitationModeId);
                        StartPropagationAfterUPSConnexion(false, theTerminalDictionaryBypass, eexploitationElectricalNetworkComponent.ExploitationModeId);


                    }
                    else
                    {
                        // Gestion de R2 - Push to bypass or Source - deconnect another branch 
                        TerminalDictionary theTerminalDictionarySource = new TerminalDictionary();
                        TerminalDictionary theTerminalDictionaryBypass = new TerminalDictionary();
                        foreach (KeyValuePair<Guid, Terminal> terminal in networkComponent.AllTerminals)
                        {
                            if (terminal.Value.Type == TerminalType.DirectUpsInput)
                            {
                                theTerminalDictionarySource.Add(terminal.Key, terminal.Value);
                            }
                            else if (terminal.Value.Type == TerminalType.Input)
                            {
                                theTerminalDictionaryBypass.Add(terminal.Key, terminal.Value);
                            }
                            else if (terminal.Value.Type == TerminalType.Output)
                            {
                                theTerminalDictionarySource.Add(terminal.Key, terminal.Value);
                                theTerminalDictionaryBypass.Add(terminal.Key, terminal.Value);
                            }
                        }
                        StartPropagationAfterDeconnexion(true, theTerminalDictionaryBypass, eexploitationElectricalNetworkComponent.ExploitationModeId);
                        StartPropagationAfterUPSConnexion(false, theTerminalDictionarySource, eexploitationElectricalNetworkComponent.ExploitationModeId);

                    }

                    UnsubscribeToEventsBeforeExploitationPowerDemandPropagation(eexploitationElectricalNetworkComponent.ExploitationModeId);

                    // this is propagation #2
                    foreach (Terminal terminal in downstreamConnectionTerminalList.Values)
                    {
                        if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)// in case of Ups the switch is hook to the input.
                        {
                            Propagate.DoPropagateToOppositeConnectedTerminal(this,
                                eexploitationElectricalNetworkComponent.ExploitationModeId,
                                PropagationTypeEnumeration.PowerDemandPropagation,
                                new List<Terminal>(downstreamConnectionTerminalList.Values));
                        }
                    }
                    SubscribeToEventsAfterExploitationPowerDemandPropagation(eexploitationElectricalNetworkComponent.ExploitationModeId);

                }
            }
        }

        private void SubscribeToEventsAfterPowerDemandPropagation(Guid theExploitationModeId)
        {
            UnsubscribeToEventsBeforePowerDemandPropagation(theExploitationModeId);
            foreach (ElectricalNetworkComponent network in ElectricalComponents.Values)
            {
                network.ExploitationElectricalComponentDictionary[theExploitationModeId].PowerDemandModifiedFlipFlop.PropertyChanged += ElectricalComponentPowerDemandChanged;
            }
        }

        private void UnsubscribeToEventsBeforePowerDemandPropagation(Guid theExploitationModeId)
        {
            foreach (ElectricalNetworkComponent network in ElectricalComponents.Values)
            {
                network.ExploitationElectricalComponentDictionary[theExploitationModeId].PowerDemandModifiedFlipFlop.PropertyChanged -= ElectricalComponentPowerDemandChanged;
            }
        }

        private void ElectricalComponentPowerDemandChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                ExploitationElectricalNetworkComponent exploitationComponent = ((ElectricalProperty)sender).OwnerObject as ExploitationElectricalNetworkComponent;
                if (exploitationComponent != null)
                {
                    ICouplable couplable = exploitationComponent.OwnerObject as ICouplable;
                    // A coupled component propagates demand and source current through the whole
                    // coupling. Other components propagate demand inside themselves.
                    if (couplable != null && couplable.ParentCoupling != null)
                    {
                        List<Terminal> networkOutputTerminals = couplable.ParentCoupling.DoPropagatePowerDemand(exploitationComponent.ExploitationModeId, couplable.AllTerminals.GetFirstTerminal(TerminalType.Output));
                        Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationComponent.ExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, networkOutputTerminals);

                        List<Terminal> networkCurrentSourceOutputTerminals = couplable.ParentCoupling.DoPropagateSourceCurrent(exploitationComponent.ExploitationModeId, couplable.AllTerminals.GetFirstTerminal(TerminalType.Output));
                        Propagate.DoPropagateToOppositeConnectedTerminal(this, exploitationComponent.ExploitationModeId, PropagationTypeEnumeration.SourceCurrentPropagation, networkCurrentSourceOutputTerminals);
                    }
                    else
                    {
                        Propagate.DoPropagateInsideComponent(this, exploitationComponent.ExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, exploitationComponent.OwnerObject);
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        public void UnsubscribeToEventBeforePropagation(Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationTypeEnumeration)
        {
            switch (thePropagationTypeEnumeration)
            {
                case PropagationTypeEnumeration.VoltagePropagation:
                    UnsubscribeToEventsBeforeVoltagePropagation();
                    break;
                case PropagationTypeEnumeration.SEAPropagation:
                    UnsubscribeToEventsBeforeSEAPropagation();
                    break;
                case PropagationTypeEnumeration.PolarityPropagation:
                    UnsubscribeToEventsBeforePolarityPropagation();
                    break;
                case PropagationTypeEnumeration.PowerDemandPropagation:
                    // PowerDemand and SourceCurrent need a mode Id. Casting a null value throws
                    // InvalidOperationException.
                    UnsubscribeToEventsBeforeExploitationPowerDemandPropagation((Guid)theExploitationModeId);
                    break;
                case PropagationTypeEnumeration.SourceCurrentPropagation:
                    UnsubscribeToEventsBeforeExploitationCurrentSourcePropagation((Guid)theExploitationModeId);
                    break;
            }
        }

        public void SubscribeToEventAfterPropagation(Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationTypeEnumeration)
        {
            switch (thePropagationTypeEnumeration)
            {
                case PropagationTypeEnumeration.VoltagePropagation:
                    SubscribeToEventsAfterVoltagePropagation();
                    break;
                case PropagationTypeEnumeration.SEAPropagation:
                    SubscribeToEventsAfterSEAPropagation();
                    break;
                case PropagationTypeEnumeration.PolarityPropagation:
                    SubscribeToEventsAfterPolarityPropagation();
                    break;
                case PropagationTypeEnumeration.PowerDemandPropagation:
                    SubscribeToEventsAfterPowerDemandPropagation((Guid)theExploitationModeId);
                    break;
                case PropagationTypeEnumeration.SourceCurrentPropagation:
                    SubscribeToEventsAfterExploitationCurrentSourcePropagation((Guid)theExploitationModeId);
                    break;
            }
        }


        public bool DoesTheConnexionIntroduceALoop(ElectricalNetworkComponent upstreamComponentForNewConnection, ElectricalNetworkComponent downstreamComponentForNewConnection)
        {
            bool loopFound = false;   

            Dictionary<Guid, ElectricalNetworkComponent> downstreamComponentIds = new Dictionary<Guid, ElectricalNetworkComponent>();
            downstreamComponentIds.Add(downstreamComponentForNewConnection.Id, downstreamComponentForNewConnection);
            Log4NetLogger.Info(GetType(), "====================<<<<<<<<<<<<<<<<<<<S T A R T>>>>>>>>>>>>>>>>>>=============");
            Log4NetLogger.Info(GetType(), "Looking for loop from connecting " + upstreamComponentForNewConnection.Name.DisplayedValue + " and " + downstreamComponentForNewConnection.Name.DisplayedValue);
            foreach (var terminal in upstreamComponentForNewConnection.AllTerminals.Values)
            {
                // The upstream search starts from inputs, and also from outputs that lead into a
                // coupler, so that loops closed through a coupling are found.
                if (terminal.Type == TerminalType.Input
                    || terminal.Type == TerminalType.DirectUpsInput
                    || (terminal.Type == TerminalType.Output
                        && terminal.ConnectedConnection != null
                        && terminal.ConnectedConnection.FindOppositeTerminal(terminal).Type == TerminalType.Coupler))
                {
                    loopFound = Propagate.IsComponentFoundInList(this, null, terminal,
                                                                                                             true, true,
                                                                                                             NetworkLookDirectionEnumeration.UpstreamWithCoupling,
                                                                                                             downstreamComponentIds);
                    if (loopFound)
                    {
                        break;
                    }
                }
            }
            Log4NetLogger.Info(GetType(), "====================<<<<<<<<<<<<<<<<<<<  E N D  >>>>>>>>>>>>>>>>>>=============");

            return loopFound;
        }

        public static Dictionary<Connection, ElectricalNetworkComponent> GetDownstreamElectricalOutputComponentList(ElectricalNetworkComponent myRootElectricalComponent)
        {
            Dictionary<Connection, ElectricalNetworkComponent> electricalComponentsList = new Dictionary<Connection, ElectricalNetworkComponent>();

            foreach (var terminal in myRootElectricalComponent.AllTerminals.Values)
            {
                // Outputs that lead into a coupler are skipped. The downstream walk then does not
                // cross into the coupled busbar.
                if (terminal.Type == TerminalType.Output && (terminal.ConnectedConnection != null) && terminal.ConnectedConnection.FindOppositeTerminal(terminal).Type != TerminalType.Coupler) // PL00399511
                {
                    electricalComponentsList.Add(terminal.ConnectedConnection, terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent);
                }
            }

            return electricalComponentsList;
        }

        /// <summary>
        /// OrderedElectricalNetworkComponents
        /// </summary>
        /// <value>
        /// Read-only property, accesses OrderedElectricalNetworkComponent object.
        /// </value>
        /// <returns></returns>
        public Collection<ElectricalNetworkComponent> OrderedElectricalNetworkComponents
        {
            get
            {
                Collection<ElectricalNetworkComponent> orderedElectricalNetworkComponent = new Collection<ElectricalNetworkComponent>();

                List<ElectricalNetworkComponent> incomers = new List<ElectricalNetworkComponent>();
                List<ElectricalNetworkComponent> generators = new List<ElectricalNetworkComponent>();
                foreach (var networkcomponnent in ElectricalComponents.Values)
                {
                    // Feeders and sources are listed before generators, so components reached from
                    // incomers come first.
                    if (networkcomponnent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder)
                    {
                        incomers.Add(networkcomponnent);
                    }
                    if (networkcomponnent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSource)
                    {
                        incomers.Add(networkcomponnent);
                    }
                    if (networkcomponnent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator)
                    {
                        generators.Add(networkcomponnent);
                    }
                }

                foreach (var electricalNetworkComponent in incomers)
                {
                    addDownStreamComponent(electricalNetworkComponent, orderedElectricalNetworkComponent);
                }
                foreach (var electricalNetworkComponent in generators)
                {
                    addDownStreamComponent(electricalNetworkComponent, orderedElectricalNetworkComponent);
                }

                return orderedElectricalNetworkComponent;
            }
        }

        public CouplingManager CouplingManager
        {
            get { return couplingManager; }
        }

        private void addDownStreamComponent(ElectricalNetworkComponent electricalNetworkComponent, Collection<ElectricalNetworkComponent> orderedElectricalNetworkComponent)
        {
            Dictionary<Connection, ElectricalNetworkComponent> nextComponents =
                GetDownstreamElectricalOutputComponentList(electricalNetworkComponent);
            foreach (var nextComponent in nextComponents.Values)
            {
                // Already listed components are not added again, but their downstream components
                // are still visited. The recursion has no visited set and relies on the network
                // having no loops.
                if (!orderedElectricalNetworkComponent.Contains(nextComponent))
                {
                    orderedElectricalNetworkComponent.Add(nextComponent);
                }
            }

            foreach (var nextComponent in nextComponents.Values)
            {
                addDownStreamComponent(nextComponent, orderedElectricalNetworkComponent);
            }
        }
        /// <summary>
        /// Gets the opposite component.
        /// </summary>
        /// <param name="myInputConnectionPoint">The current component and connection point from which to get the opposite component.</param>
        /// <returns>Instance to the opposite component</returns>
        public static ElectricalNetworkComponent GetOppositeComponent(Terminal myInputConnectionPoint)
        {
            ElectricalNetworkComponent outputConnectionPoint = null;
            if (myInputConnectionPoint != null && myInputConnectionPoint.ConnectedConnection != null)
            {
                outputConnectionPoint = myInputConnectionPoint.ConnectedConnection.FindOppositeTerminal(myInputConnectionPoint).OwnerComponent;
            }
            return outputConnectionPoint;
        }


        /// <summary>
        /// Runtime state excluded from serialization is rebuilt here: the component index, cable
        /// and trunking end names, the coupling manager, the default property manager and event
        /// subscriptions.
        /// </summary>
        public void InitAfterDeserialization()
        {
            if (_netComponentWithElectricalComponentIDDictionaryProperty == null)
            {
                _netComponentWithElectricalComponentIDDictionaryProperty = new Dictionary<Guid, ElectricalNetworkComponent>();
            }

            foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
            {
                if (component.ElectricalComponent != null)
                {
                    // Add throws if the index already holds entries, so this is meant to run once
                    // on a freshly deserialized network.
                    _netComponentWithElectricalComponentIDDictionaryProperty.Add(component.ElectricalComponent.Id, component);
                }

                var netCable = component as NetCable;
                if (netCable != null)
                {
                    foreach (Terminal terminal in netCable.AllTerminals.Values)
                    {
                        updateCableAndBtsIncomerOuterAfterConnexion(terminal.ConnectedConnection); 
                    }

                    continue;
                }

                var netBts = component as NetBts;
                if (netBts != null)
                {
                    foreach (Terminal terminal in netBts.AllTerminals.Values)
                    {
                        updateCableAndBtsIncomerOuterAfterConnexion(terminal.ConnectedConnection); 
                    }
                }


            }
            if (CouplingManager == null)
            {
                couplingManager = new CouplingManager();
            }

            RestoreDefaultPropertyManager();
            RestoreEventsAfterDeserialization();
        }

        public void RestoreDefaultPropertyManager()
        {
            defaultPropertyManager = new DefaultPropertyManager(ElectricalDistributionSolutionItem);

        }


        /// <summary>
        /// Indicates network solution validity changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<SolutionValidityEventArgs> SolutionValidityChanged;

        #endregion

        /// <summary>
        /// Raises the SolutionValidityChanged event.
        /// </summary>
        /// <param name="args">The SolutionValidityEventArgs  Arguments</param>
        protected virtual void PostSolutionValidityChanged(SolutionValidityEventArgs args)
        {
            if (SolutionValidityChanged != null)
                SolutionValidityChanged(this, args);
        }

        #endregion Methods

        public Collection<ElectricalNetworkComponent> GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            Collection<ElectricalNetworkComponent> sameElectricalNetworkComponents =
                                new Collection<ElectricalNetworkComponent>();
            ISynchronizedFunctionalBlock synchroFunctionalBlock = theElectricalNetworkComponent.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
            ISynchronizedElectricalComponent sameSynchroElement = theElectricalNetworkComponent.ElectricalComponent as ISynchronizedElectricalComponent;

            if (synchroFunctionalBlock != null && sameSynchroElement != null)
            {
                Collection<ISynchronizedElectricalComponent> synchroMyComponents = synchroFunctionalBlock.FindSynchronizedOtherSameElectricalComponents(sameSynchroElement);
                // The component itself is added after its synchronized peers. The result holds
                // every copy, and an entry is null for an Id not present in the index.
                synchroMyComponents.Add(sameSynchroElement);
                foreach (ISynchronizedElectricalComponent identifiableItem in synchroMyComponents)
                {
                    sameElectricalNetworkComponents.Add(GetElectricalNetworkComponentWithElectricalComponent(identifiableItem.Id));
                }
            }
            return sameElectricalNetworkComponents;
        }

        /// <summary>
        /// Finds the first functional block with name.
        /// </summary>
        /// <param name="functionalBlockName">Name of the functional block.</param>
        /// <returns></returns>
        public FunctionalBlock FindFirstFunctionalBlockWithName(String functionalBlockName)
        {
            foreach (FunctionalBlock f in this.FunctionalBlocks.Values)
            {
                if (f.Name.DisplayedValue == functionalBlockName)
                {
                    return f;
                }
            }
            return null;
        }
        
        

        public static bool DoesConnectionOverrideCouplingLimits(Terminal upstreamTerminal, Terminal downstreamTerminal)
        {
            return CouplingManager.DoesConnectionOverrideCouplingLimits(upstreamTerminal, downstreamTerminal);
        }



        /// <summary>
        /// Indicates network solution validity changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<EventArgs> LVSwitchboardsAnnotationChanged;
    };
}
