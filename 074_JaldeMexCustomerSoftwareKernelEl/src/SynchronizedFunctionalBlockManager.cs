using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// SynchronizedFunctionalBlockManager.
    /// </summary>
    [Serializable()]
    public class SynchronizedFunctionalBlockManager : ISynchronizedFunctionalBlockManager, IIdentifiable, ISwitchCoordinatorOwner, IHasElectricalProperty
    {
        #region Data Members

        /// <summary>
        /// Created as a mutual-source coordinator; added blocks register their coordinated switches
        /// here.
        /// </summary>
        private ISwitchCoordinator internalSwitchCoordinator;
        private ISynchronizedFunctionalBlock mainSynchronizedFunctionalBlock;
        /// <summary>
        /// Tracks the same switches registered in the coordinator so both stay in step on add and
        /// remove.
        /// </summary>
        private Collection<ISwitchCoordinated> switchInMutualisation;
        /// <summary>
        /// Older per-type store, kept only so instances serialized with it can still be read; the
        /// enhanced store replaces it on first access.
        /// </summary>
        private Dictionary<Type, ISynchronizedElectricalComponentManager> synchronizedElectricalComponentManager;
        /// <summary>
        /// OptionalField lets instances serialized before this field existed still deserialize,
        /// leaving it null; the enhanced accessor then rebuilds it.
        /// </summary>
        [OptionalField]
        private Dictionary<Type, Dictionary<Int32, ISynchronizedElectricalComponentManager>> synchronizedElectricalComponentManagerEnhancedProperty;
        private Collection<ISynchronizedFunctionalBlock> synchronizedFunctionalBlocks;
        private Guid componentId;

        /// <summary>
        /// Handlers whose target cannot be serialized are kept out of the serialized state, so
        /// subscribing them never breaks serialization of this manager.
        /// </summary>
        [NonSerialized()]
        private EventHandler<ChildrenChangedEventArg> _nonSerializableChildrenChangedHandler;

        /// <summary>
        /// Handlers on serializable or static methods are serialized along with the manager and
        /// survive a save and reload.
        /// </summary>
        private EventHandler<ChildrenChangedEventArg> _serializableChildrenChangedHandler;

        #endregion

        #region Events

        public event EventHandler<ChildrenChangedEventArg> ChildrenChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A handler goes to the serialized list only if its declaring type is serializable
                // or it is static, and it lacks NotSerializedHandlerAttribute; any other handler
                // goes to the non-serialized list.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        this._serializableChildrenChangedHandler += value;
                        return;
                    }
                }
                this._nonSerializableChildrenChangedHandler += value;
            }
            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // We allow to do -= even the delegate is serializable, it allow to retrieve event
                // function (delegate) serialized doesn't know instance or class that is serializable (no target issue)
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    this._serializableChildrenChangedHandler -= value;
                    return;
                }

                this._nonSerializableChildrenChangedHandler -= value;
            }
        }

        /// <summary>
        /// Non-serialized handlers always run before serialized ones; each list is copied to a
        /// local first, so a handler that unsubscribes during the call does not affect this raise.
        /// </summary>
        protected virtual void ChildrenChangedOccured(ChildrenChangedEventArg eventArgs)
        {
            EventHandler<ChildrenChangedEventArg> handler1 = this._nonSerializableChildrenChangedHandler;
            if (handler1 != null)
            {
                handler1(this, eventArgs);
            }
            EventHandler<ChildrenChangedEventArg> handler2 = this._serializableChildrenChangedHandler;
            if (handler2 != null)
            {
                handler2(this, eventArgs);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// TheSynchronizedFunctionalBlockManager
        /// </summary>
        public SynchronizedFunctionalBlockManager()
        {
            // new Guid() gives Guid.Empty, not a fresh value, so every manager starts with the
            // same Id until one is assigned through the setter.
            this.componentId = new Guid();
            this.synchronizedFunctionalBlocks = new Collection<ISynchronizedFunctionalBlock>();
            this.synchronizedElectricalComponentManagerEnhancedProperty = new Dictionary<Type, Dictionary<int, ISynchronizedElectricalComponentManager>>();
            this.internalSwitchCoordinator = new SwitchCoordinator(CoordinatorType.MutualSource);
            this.switchInMutualisation = new Collection<ISwitchCoordinated>();
        }

        /// <summary>
        /// OnDeserialized
        /// </summary>
        /// <param name="streamingContext">the streamingContext</param>
        [OnDeserialized]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "streamingContext", Justification = "classical protoype of OnDeserialized")]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Only logs when the enhanced store is missing; the enhanced accessor rebuilds it on
            // demand.
            if (this.synchronizedElectricalComponentManagerEnhancedProperty == null)
            {
                Log4NetLogger.Info(GetType(), "synchronizedElectricalComponentManagerEnhancedProperty == null");
            }
        }

        /// <summary>
        /// OnDeserializing
        /// </summary>
        /// <param name="streamingContext">the streamingContext</param>
        [OnDeserializing]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "streamingContext", Justification = "classical protoype of OnDeserialized")]
        private void OnDeserializing(StreamingContext streamingContext)
        {
            if (this.synchronizedElectricalComponentManagerEnhancedProperty == null)
            {
                Log4NetLogger.Info(GetType(), "synchronizedElectricalComponentManagerEnhancedProperty == null");
            }
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Gets ownerElectricalNetwork based on main SynchronizedFunctionalBlock
        /// </summary>
        private ElectricalNetwork ownerElectricalNetwork
        {
            get
            {
                // Null when there is no main block yet or it is not a FunctionalBlock; callers
                // test for null before touching the network.
                if (this.mainSynchronizedFunctionalBlock is FunctionalBlock)
                {
                    return (this.mainSynchronizedFunctionalBlock as FunctionalBlock).OwnerElectricalNetwork;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.componentId;
            }

            set
            {
                this.componentId = value;
            }
        }

        public ISwitchCoordinator OwnedCoordinator
        {
            get
            {
                return this.internalSwitchCoordinator;
            }
            set
            {
                this.internalSwitchCoordinator = value;
            }
        }

        /// <summary>
        /// Gets MainSynchronizedFunctionalBlock
        /// </summary>
        public ISynchronizedFunctionalBlock MainSynchronizedFunctionalBlock
        {
            get
            {
                return this.mainSynchronizedFunctionalBlock;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Returns the electrical properties added for the block's components, or null if the block
        /// is already managed. The first block added becomes the main block, and switches are
        /// registered for coordination. For a SubstationBlock only its SecondLVSwitchgearItem is
        /// registered.
        /// </summary>
        public Collection<ElectricalProperty> AddSynchronizedFunctionalBlock(ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            Collection<ElectricalProperty> collection = new Collection<ElectricalProperty>();

            //check if manager already contains the functionnal block
            if (this.synchronizedFunctionalBlocks.Contains(synchronizedFunctionalBlock))
            {
                return null;
            }

            //Check if main source is alimented by other Block and if not create connection to main source
            if (ownerElectricalNetwork != null && (this.MainSynchronizedFunctionalBlock.MainSource.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSource))
            {
                Terminal terminal = this.MainSynchronizedFunctionalBlock.MainSource.CreateFreeTerminal();
                Terminal feedTerminalOfNewBlock = synchronizedFunctionalBlock.FirstAlimentedComponentInFunctionalBlock.FirstTerminal;

                // Without this removal the feed terminal would stay on its old connection as well
                // as the new one.
                if (feedTerminalOfNewBlock.ConnectedConnection != null)
                {
                    ownerElectricalNetwork.Remove(feedTerminalOfNewBlock.ConnectedConnection);
                }

                Connection connection = new Connection(terminal, feedTerminalOfNewBlock);
                ownerElectricalNetwork.Add(connection);
            }

            //Move parent manager to this one
            if (synchronizedFunctionalBlock.ParentManager != this)
            {
                // The old manager's remove adds the block back to its personal manager, so the
                // block is then removed from that manager too before being set to this one.
                var previousManager = synchronizedFunctionalBlock.ParentManager;
                previousManager.RemoveSynchronizedFunctionalBlock(synchronizedFunctionalBlock);
                if (synchronizedFunctionalBlock.ParentManager != previousManager && synchronizedFunctionalBlock.ParentManager != this)
                {
                    synchronizedFunctionalBlock.ParentManager.RemoveSynchronizedFunctionalBlock(synchronizedFunctionalBlock);
                }
            }
            synchronizedFunctionalBlock.ParentManager = this;

            //If functional block is the first one, register it as main
            if (this.synchronizedFunctionalBlocks.Count == 0)
            {
                this.mainSynchronizedFunctionalBlock = synchronizedFunctionalBlock;
            }
            this.synchronizedFunctionalBlocks.Add(synchronizedFunctionalBlock);

            // Counts components by position (1-based) within the block. The Nth component of one
            // type across all synchronized blocks shares one component manager, keyed by type,
            // then position. Example: the 2nd component of each block, of type T, goes to the
            // entry at [T][2].
            Int32 componenNumberInSynchronezedFunctionalBlocks = 0;
            foreach (ISynchronizedElectricalComponent synchronizedElectricalComponent in synchronizedFunctionalBlock.SynchronizedElectricalComponents)
            {
                componenNumberInSynchronezedFunctionalBlocks++;

                if (this.SynchronizedElectricalComponentManagerEnhanced.ContainsKey(synchronizedElectricalComponent.GetType()) == false)
                {
                    Dictionary<Int32, ISynchronizedElectricalComponentManager> item = new Dictionary<Int32, ISynchronizedElectricalComponentManager>();

                    item.Add(componenNumberInSynchronezedFunctionalBlocks, new SynchronizedElectricalComponentManager());
                    this.SynchronizedElectricalComponentManagerEnhanced.Add(synchronizedElectricalComponent.GetType(), item);
                }
                else if (this.SynchronizedElectricalComponentManagerEnhanced[synchronizedElectricalComponent.GetType()].ContainsKey(componenNumberInSynchronezedFunctionalBlocks) == false)
                {
                    this.SynchronizedElectricalComponentManagerEnhanced[synchronizedElectricalComponent.GetType()].Add(componenNumberInSynchronezedFunctionalBlocks, new SynchronizedElectricalComponentManager());
                }

                //We need to access the ElectricalComponent even the mode is not defined on component (just to add it to Manager properly)
                Guid exploitationMode = Guid.Empty;
                if (synchronizedElectricalComponent is ExploitationElectricalNetworkComponent)
                {
                    exploitationMode = ((ExploitationElectricalNetworkComponent)synchronizedElectricalComponent).ExploitationModeId;
                }

                foreach (ElectricalProperty property in this.SynchronizedElectricalComponentManagerEnhanced[synchronizedElectricalComponent.GetType()][componenNumberInSynchronezedFunctionalBlocks].AddSynchronizedElectricalComponent(synchronizedElectricalComponent, exploitationMode))
                {
                    collection.Add(property);
                }
            }

            //Register all couplables in internal switchCoordinator
            if (synchronizedFunctionalBlock is FunctionalBlock)
            {
                foreach (ElectricalNetworkComponent elecNetCom in (synchronizedFunctionalBlock as FunctionalBlock).ElectricalComponents.Values)
                {
                    if (elecNetCom is ISwitchCoordinated)
                    {
                        if (synchronizedFunctionalBlock is SubstationBlock)
                        {
                            SubstationBlock substationBlock = synchronizedFunctionalBlock as SubstationBlock;
                            if (elecNetCom == substationBlock.SecondLVSwitchgearItem)
                            {
                                this.internalSwitchCoordinator.AddSwitchCoordinated(elecNetCom as ISwitchCoordinated);
                                this.switchInMutualisation.Add(elecNetCom as ISwitchCoordinated);
                            }
                        }
                        else
                        {
                            this.internalSwitchCoordinator.AddSwitchCoordinated(elecNetCom as ISwitchCoordinated);
                            this.switchInMutualisation.Add(elecNetCom as ISwitchCoordinated);
                        }
                    }
                }
            }

            this.ChildrenChangedOccured(new ChildrenChangedEventArg(synchronizedFunctionalBlock));

            return collection;
        }

        /// <summary> 
        /// Count couplings for an ICouplable regarding switch position
        /// Number of feeder on a couplable is usually a property
        /// However medium voltage component are synchronixed and all lowvoltageblock is synchronized above.
        /// One medium voltage switchgear is coupled with all lowvoltageblock with differents type of load and we need to know easily
        /// the number of feeder on medium voltage switchgear.
        /// 2 case were switch type is used at ISynchronizedFunctionalBlock level :
        ///     - for balancing the number of feeders used by each LVblock in the HV puis
        ///     - to detect the type of load of the synchronized LVblock
        /// then we need to look at the couplable just at this moment
        /// </summary>
        /// <param name="exploitationMode">Exploitation mode identifier</param>
        /// <param name="couplable">Couplable contained in ISynchronizedFunctionalBlock</param>
        /// <returns>Number of feeder on a couplable regarding switch position</returns>
        public Int32 GetCurrentUsedFeederNumberForExploitationModeAndCouplable(Guid exploitationMode, ICouplable couplable)
        {
            // The count depends on switch positions in the given exploitation mode, so it is read
            // at the time of the call rather than kept in a stored property.
            return CouplingManager.GetFeederNumberOnCouplable(couplable, exploitationMode);
        }

        /// <summary>
        /// RemoveSynchronizedFunctionalBlock
        /// </summary>
        /// <param name="synchronizedFunctionalBlock">the synchronized functional block to remove</param>
        public void RemoveSynchronizedFunctionalBlock(ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            //remove switch coordinated from synchro manager
            if (synchronizedFunctionalBlock is FunctionalBlock)
            {
                // Every coordinated switch is removed here, even though for a substation block
                // only one was added; removing a switch that was never added is harmless for the
                // collection.
                foreach (ElectricalNetworkComponent elecNetCom in (synchronizedFunctionalBlock as FunctionalBlock).ElectricalComponents.Values)
                {
                    if (elecNetCom is ISwitchCoordinated)
                    {
                        this.internalSwitchCoordinator.RemoveSwitchCoordinated(elecNetCom as ISwitchCoordinated);
                        this.switchInMutualisation.Remove(elecNetCom as ISwitchCoordinated);
                    }
                }
            }

            Int32 componenNumberInSynchronezedFunctionalBlocks = 0;
            foreach (ISynchronizedElectricalComponent synchronizedElectricalComponent in synchronizedFunctionalBlock.SynchronizedElectricalComponents)
            {
                componenNumberInSynchronezedFunctionalBlocks++;

                if (this.SynchronizedElectricalComponentManagerEnhanced.ContainsKey(synchronizedElectricalComponent.GetType()))
                {
                    // Indexing by position throws KeyNotFoundException if the component list
                    // changed since the block was added and no manager exists at that position.
                    this.SynchronizedElectricalComponentManagerEnhanced[synchronizedElectricalComponent.GetType()][componenNumberInSynchronezedFunctionalBlocks].RemoveSynchronizedElectricalComponent(synchronizedElectricalComponent);

                    // Drops the type entry only once its inner position dictionary is empty.
                    if (this.SynchronizedElectricalComponentManagerEnhanced[synchronizedElectricalComponent.GetType()].Count == 0)
                    {
                        this.SynchronizedElectricalComponentManagerEnhanced.Remove(synchronizedElectricalComponent.GetType());
                    }
                }
            }

            //change parent if it belong to current manager
            if (synchronizedFunctionalBlock.ParentManager == this)
            {
                this.synchronizedFunctionalBlocks.Remove(synchronizedFunctionalBlock);

                // A block removed from a shared manager goes back to its own personal manager. The
                // add call then fires that manager's event before this one fires.
                if (synchronizedFunctionalBlock.ParentManager != synchronizedFunctionalBlock.PersonalManager)
                {
                    synchronizedFunctionalBlock.ParentManager = synchronizedFunctionalBlock.PersonalManager;
                    synchronizedFunctionalBlock.ParentManager.AddSynchronizedFunctionalBlock(synchronizedFunctionalBlock);
                }
            }

            this.ChildrenChangedOccured(new ChildrenChangedEventArg(synchronizedFunctionalBlock));
        }

        #endregion //Methods

        #region ISynchronizedFunctionalBlockManager

        public Collection<ISynchronizedFunctionalBlock> SynchronizedFunctionalBlocks
        {
            get
            {
                return this.synchronizedFunctionalBlocks;
            }
        }

        /// <summary>
        /// Upgrades data read from the older per-type store on first access. Later calls return the
        /// same dictionary and never return null.
        /// </summary>
        private Dictionary<Type, Dictionary<Int32, ISynchronizedElectricalComponentManager>> SynchronizedElectricalComponentManagerEnhanced
        {
            get
            {
                #region fix issue with transition
                if (this.synchronizedElectricalComponentManager != null && this.synchronizedElectricalComponentManagerEnhancedProperty == null)
                {
                    this.synchronizedElectricalComponentManagerEnhancedProperty = new Dictionary<Type, Dictionary<Int32, ISynchronizedElectricalComponentManager>>();
                    // Moves the old entries into the new dictionary and clears the old store, so
                    // the upgrade runs only once.
                    UpdateSynchronizedElectricalComponent();
                    return synchronizedElectricalComponentManagerEnhancedProperty;
                }
                if (synchronizedElectricalComponentManagerEnhancedProperty == null)
                {
                    this.synchronizedElectricalComponentManagerEnhancedProperty = new Dictionary<Type, Dictionary<Int32, ISynchronizedElectricalComponentManager>>();
                }
                #endregion

                return this.synchronizedElectricalComponentManagerEnhancedProperty;
            }
        }

        #endregion //ISynchronizedFunctionalBlockManager

        #region IHasElectricalProperty

        /// <summary>
        /// Check if manager can compute Electric values
        /// </summary>
        /// <returns>true</returns>
        public Boolean HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck.
        /// </summary>
        public Boolean IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            // Always false, and the setter ignores the value given.
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// CleanAllEvents.
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #endregion //IHasElectricalProperty
        
        ///<summary>
        /// Method that update synchronizedElectricalComponentManagerEnhanced with the new version of internal dictionnary
        ///</summary>
        private void UpdateSynchronizedElectricalComponent()
        {
            if (this.synchronizedElectricalComponentManager != null)
            {
                int itemInTheDic = 0;
                foreach (KeyValuePair<Type, ISynchronizedElectricalComponentManager> pair in this.synchronizedElectricalComponentManager)
                {
                    // Each old type gets a position equal to its order in the old dictionary; the
                    // 1st type maps to [type][1], the 2nd to [type][2], and so on.
                    itemInTheDic++;
                    this.synchronizedElectricalComponentManagerEnhancedProperty.Add(pair.Key, new Dictionary<int, ISynchronizedElectricalComponentManager>());
                    this.synchronizedElectricalComponentManagerEnhancedProperty[pair.Key].Add(itemInTheDic, pair.Value);
                }
                this.synchronizedElectricalComponentManager = null;
            }
        }
    }
}
