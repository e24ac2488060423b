namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
    using Switch = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Switch;

    /// <summary>
    /// Represents a coupler block
    /// </summary>
    [Serializable]
    public class CouplerBlock : FunctionalBlock, ICoupler, IIdentifiable, ISwitchCoordinatorOwner, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear, IHasSecondLVSwitchgear
    {
        /// <summary>
        /// Inner first switchgear
        /// </summary>
        private Interconnection innerFirstSwitchGear;

        /// <summary>
        /// Inner wiring system
        /// </summary>
        private Interconnection innerWiringSystem;

        /// <summary>
        /// Inner switch
        /// </summary>
        private Interconnection innerSwitch;

        /// <summary>
        /// Inner Second switchgear
        /// </summary>
        private Interconnection innerSecondSwitchGear;

        /// <summary>
        /// First Available terminals for coupling
        /// </summary>
        private Terminal _FirstCouplerTerminal;

        /// <summary>
        /// Second Available Terminals for coupling
        /// </summary>
        private Terminal _SecondCouplerTerminal;

        /// <summary>
        /// Switch coordinator
        /// </summary>
        private ISwitchCoordinator internalSwitchCoordinator;

        /// <summary>
        /// Cached components to reuse
        /// </summary>
        private static Interconnection innerSwitchToReuse = null;
        /// <summary>
        /// Static, so one cached instance is shared by every CouplerBlock in the process; a create
        /// call takes it, rebinds its owner and sets the cache back to null, so each cached
        /// instance is handed out at most once.
        /// </summary>
        private static Interconnection innerSecondSwitchGearToReuse = null;

        /// <summary>
        /// Table of ICouplable objects 
        /// </summary>
        private Dictionary<Guid, ICouplable> couplables;

        /// <summary>
        /// Parent coupling
        /// </summary>
        private ICoupling parentCoupling;

        /// <summary>
        /// Initializes a new instance of the CouplerBlock class.
        /// </summary>
        /// <param name="firstWiringSystemChoice">Initial first wiring system choice</param>
        public CouplerBlock(WiringSystemChoice firstWiringSystemChoice)
            : base(firstWiringSystemChoice)
        {
            // Each block owns its own synchronized coordinator; DisconnectAll clears it and
            // ConnectAll registers the current switchgear and switch again, so it only holds the
            // components currently in the block.
            this.internalSwitchCoordinator = new SwitchCoordinator(CoordinatorType.Synchronized);
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a circuit breaker on the busbar
        /// </summary>
        /// <param name="firstSwitchgearChoice">First switchgear choice</param>
        /// <param name="firstWiringSystemChoice">First wiring system</param>
        /// <param name="secondSwitchgearChoice">Second switchgear choice</param>
        /// <param name="functionalBlockType">Explicit functional block type</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(
            SwitchgearChoice firstSwitchgearChoice, 
            WiringSystemChoice firstWiringSystemChoice, 
            SwitchgearChoice secondSwitchgearChoice, 
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            CouplerBlock block = new CouplerBlock(firstWiringSystemChoice);

            // The first switchgear and the wiring system are set before the second switchgear, so
            // ConnectAll can chain first switchgear, wiring system and second switchgear as each
            // piece is added.
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            ChangeFirstWiringSystemType(block, null, firstWiringSystemChoice);
            block.ChangeSecondSwitchgearType(secondSwitchgearChoice);

            // BlockType must be set before UpdateChangeComponentIsapplicable and initCouplers,
            // since both only touch the wiring system when the type is a
            // circuit-breaker/cable/circuit-breaker or circuit-breaker/busbar-link/circuit-breaker
            // coupler.
            block.BlockType = functionalBlockType;
            block.UpdateChangeComponentIsapplicable();
            // Runs last because the coupler terminals are only assigned by ConnectAll during the
            // change calls; if no change call produced a component, those terminals are still null
            // here.
            block.initCouplers();

            return block;
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a circuit breaker on the busbar
        /// </summary>
        /// <param name="firstSwitchgearChoice">Switchgear choice</param>
        /// <param name="firstWiringSystemChoice">Wiring system choice</param>
        /// <param name="functionalBlockType">Explicit functional block type</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(
            SwitchgearChoice firstSwitchgearChoice, 
            WiringSystemChoice firstWiringSystemChoice, 
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // Unlike the four-argument overload, this only sets the first switchgear; the wiring
            // system choice is passed to the base constructor and no second switchgear is created.
            CouplerBlock block = new CouplerBlock(firstWiringSystemChoice);
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            block.BlockType = functionalBlockType;
            block.UpdateChangeComponentIsapplicable();
            block.initCouplers();

            return block;
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a switch choice on the busbar
        /// </summary>
        /// <param name="firstSwitchChoice">Switch choice</param>
        /// <param name="firstWiringSystemChoice">Wiring system</param>
        /// <param name="functionalBlockType">Explicit functional block type</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(
            SwitchChoice firstSwitchChoice, 
            WiringSystemChoice firstWiringSystemChoice, 
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // Builds the block around the inner switch instead of a first switchgear, so
            // FirstSwitchItem falls back to the switch.
            CouplerBlock block = new CouplerBlock(firstWiringSystemChoice);
            block.ChangeSwitchType(firstSwitchChoice);
            block.BlockType = functionalBlockType;
            block.UpdateChangeComponentIsapplicable();
            block.initCouplers();

            return block;
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a circuit breaker on the busbar
        /// </summary>
        /// <param name="firstSwitchgearChoice">First switchgear choice</param>
        /// <param name="firstWiringSystemChoice">First wiring system</param>
        /// <param name="secondSwitchgearChoice">Second switchgear choice</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchgearChoice secondSwitchgearChoice)
        {
            return CreateCouplerBlock(firstSwitchgearChoice, firstWiringSystemChoice, secondSwitchgearChoice, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a circuit breaker on the busbar
        /// </summary>
        /// <param name="firstSwitchgearChoice">First switchgear choice</param>
        /// <param name="firstWiringSystemChoice">First wiring system</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice)
        {
            return CreateCouplerBlock(firstSwitchgearChoice, firstWiringSystemChoice, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// Create a couplerblock, selecting a wiring system and a switch choice on the busbar
        /// </summary>
        /// <param name="firstSwitchChoice">Switch choice</param>
        /// <param name="firstWiringSystemChoice">Wiring system</param>
        /// <returns>The created block</returns>
        public static CouplerBlock CreateCouplerBlock(SwitchChoice firstSwitchChoice, WiringSystemChoice firstWiringSystemChoice)
        {
            return CreateCouplerBlock(firstSwitchChoice, firstWiringSystemChoice, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

         /// <summary>
         /// init couplers to type coupler
         /// </summary>
        private void initCouplers()
        {
            // Both ends are forced to Coupler so the FirstCouplerTerminal and
            // SecondCouplerTerminal getters return them instead of null.
            _FirstCouplerTerminal.Type = TerminalType.Coupler;
            _SecondCouplerTerminal.Type = TerminalType.Coupler;
            if (BlockType == FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType || BlockType == FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType)
            {
                if (FirstLVWiringSystemItem != null) 
                {
                    // For the two circuit-breaker coupler types the Thdi3 value of the wiring
                    // system is marked not applicable.
                    FirstLVWiringSystemItem.ElectricalComponent.Thdi3.IsApplicable = false;
                }
            }
        }

        /// <summary>
        /// Updates isApplicable attribute in relation to the item to switch from.
        /// </summary>
        public override void UpdateChangeComponentIsapplicable()
        {
            // Both switchgears are locked against a component change; only the wiring system of
            // the two circuit-breaker coupler types is allowed to change.
            if (FirstLVSwitchgearItem != null) 
            {
                FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = false;
            }
            if (SecondSwitchgearItem != null)
            {
                SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = false;
            }
            if (BlockType == FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType || BlockType == FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType)
            {
                if (FirstLVWiringSystemItem != null)
                {
                    FirstLVWiringSystemItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
                }
            }
        }

        /// <summary>
        /// Modifies the data that are Obsolete due to the Kernel Evolution to obtain data compatibility
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            // Reapplies the applicability rules to data loaded from older project files.
            this.UpdateChangeComponentIsapplicable();
        }

        /// <summary>
        /// Gets the switchgear item ( i.e. the first switchgear item )
        /// </summary>
        public Interconnection FirstSwitchgearItem
        {
            get
            {
                if (this.innerFirstSwitchGear != null)
                {
                    return this.innerFirstSwitchGear;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the switch item
        /// </summary>
        public Interconnection FirstSwitchItem
        {
            get
            {
                // The first switchgear takes priority; the inner switch is returned only when
                // there is no first switchgear.
                if (this.innerFirstSwitchGear != null)
                {
                    return this.innerFirstSwitchGear;
                }

                if (this.innerSwitch != null)
                {
                    return this.innerSwitch;
                }
                
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the switchgear item
        /// </summary>
        public Interconnection FirstLVSwitchgearItem
        {
            get
            {
                return this.innerFirstSwitchGear;
            }

            // Replacing the item removes the old one from the block before adding the new one;
            // assigning null only removes it. The terminals are not reconnected here.
            set
            {
                if (this.innerFirstSwitchGear != null)
                {
                    this.Remove(this.innerFirstSwitchGear);
                }

                this.innerFirstSwitchGear = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the second switchgear item
        /// </summary>
        public Interconnection SecondLVSwitchgearItem
        {
            get
            {
                return this.innerSecondSwitchGear;
            }

            set
            {
                if (this.innerSecondSwitchGear != null)
                {
                    this.Remove(this.innerSecondSwitchGear);
                }

                this.innerSecondSwitchGear = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the wiring system item
        /// </summary>
        public Interconnection FirstLVWiringSystemItem
        {
            get
            {
                return this.innerWiringSystem;
            }

            set
            {
                if (this.innerWiringSystem != null)
                {
                    this.Remove(this.innerWiringSystem);
                }

                this.innerWiringSystem = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets the switch item
        /// </summary>
        public Interconnection SwitchItem
        {
            get
            {
                if (this.innerSwitch != null)
                {
                    return this.innerSwitch;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the second switchgear item
        /// </summary>
        public Interconnection SecondSwitchgearItem
        {
            get
            {
                if (this.innerSecondSwitchGear != null)
                {
                    return this.innerSecondSwitchGear;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the list of terminals
        /// </summary>
        public override TerminalDictionary AllTerminals
        {
            get
            {
                // Builds a new dictionary on each call; it throws if either coupler terminal is
                // still null, and a duplicate Id is rejected by Dictionary.Add.
                return new TerminalDictionary() { 
                { this._FirstCouplerTerminal.Id, this._FirstCouplerTerminal },
                { this._SecondCouplerTerminal.Id, this._SecondCouplerTerminal } 
                };
            }
        }

        /// <summary>
        /// Gets the table of ICouplable inside the coupling
        /// </summary>
        public Dictionary<Guid, ICouplable> Couplables
        {
            get
            {
                // Created lazily, so the property never returns null, including after
                // deserialization.
                if (this.couplables == null)
                {
                    this.couplables = new Dictionary<Guid, ICouplable>(); 
                }

                return this.couplables;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Coupling
        /// </summary>
        public bool IsCoupling
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the parent coupling
        /// </summary>
        public ICoupling ParentCoupling
        {
            get
            {
                return this.parentCoupling;
            }

            set
            {
                this.parentCoupling = value;

                // Passes the new parent coupling to every component in the block that implements
                // IIsInCoupling.
                foreach (IIsInCoupling coupling in this.AttachedIsInCouplingObjects)
                {
                    coupling.ParentCoupling = this.parentCoupling;
                }
            }
        }

        /// <summary>
        /// Gets for compatibility, null if the type is not coupler
        /// </summary>
        public Terminal FirstCouplerTerminal
        {
            get
            {
                // Returns null for a terminal of any other type, so callers can tell whether the
                // block has been set up as a coupler.
                if (this._FirstCouplerTerminal.Type != TerminalType.Coupler)
                {
                    return null;
                }
                else
                {
                    return this._FirstCouplerTerminal;
                }
            }
        }

        /// <summary>
        /// Gets for compatibility null if the type is not coupler
        /// </summary>
        public Terminal SecondCouplerTerminal
        {
            get
            {
                if (this._SecondCouplerTerminal.Type != TerminalType.Coupler)
                {
                    return null;
                }
                else
                {
                    return this._SecondCouplerTerminal;
                }
            }
        }

        /// <summary>
        /// Gets attached in coupling objects
        /// </summary>
        public Collection<IIsInCoupling> AttachedIsInCouplingObjects
        {
            get
            {
                Collection<IIsInCoupling> result = new Collection<IIsInCoupling>();
                // Follows the sorted component order, so results run from the input end to the
                // output end.
                foreach (ElectricalNetworkComponent component in this.SortedElectricalComponents())
                {
                    IIsInCoupling coupling = component as IIsInCoupling;
                    if (coupling != null)
                    {
                        result.Add(coupling);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns true if the block is close for the exploitation mode
        /// </summary>
        /// <param name="exploitationModeId">Exploitation mode id</param>
        /// <returns>Closed or not</returns>
        public bool IsClose(Guid exploitationModeId)
        {
            // When there is no coordinator the block counts as closed in every exploitation mode.
            if (this.OwnedCoordinator != null)
            {
                return this.OwnedCoordinator.IsClosed(exploitationModeId);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether mutualizer
        /// </summary>
        public bool IsMutualizer
        {
            get
            {
                // Only a block holding exactly one component, and that component a
                // NetCircuitBreaker, counts as a mutualizer; the loop returns on its first item.
                if (this.ElectricalComponents.Count == 1)
                {
                    foreach (ElectricalNetworkComponent elec in this.ElectricalComponents.Values)
                    {
                        return (elec is NetCircuitBreaker);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// UpdateTo Change internal switch to given entry
        /// </summary>
        /// <param name="choice">Couplable choice</param>
        public void ChangeSwitchType(SwitchChoice choice)
        {
            // Everything is disconnected first, which also clears the coordinator, so the old
            // switch is not left linked or registered.
            this.DisconnectAll();

            if (this.innerSwitch != null)
            {
                this.Remove(innerSwitch);
            }

            switch (choice)
            {
                case SwitchChoice.SWITCH:
                case SwitchChoice.Disconnector:
                    this.createOrReuseSwitchForSwitch();
                    break;
                case SwitchChoice.CIRCUITBREAKER:
                    this.createOrReuseCircuitBreakerForSwitch();
                    break;
                // A choice with no matching case keeps the switch that was just removed from the
                // block, and the Add below adds it back.
                case SwitchChoice.NONE:
                    this.innerSwitch = null;
                    break;
            }

            if (innerSwitch != null)
            {
                this.Add(innerSwitch);
            }

            ConnectAll();
        }
        
        /// <summary>
        /// Create a new switch or retreive it from cache for parameter settings
        /// </summary>
        private void createOrReuseSwitchForSwitch()
        {
            if (innerSwitchToReuse == null)
            {
                Switch electComponent = ElectricalComponentFactory.Instance.CreateSwitch();
                this.innerSwitch = new NetSwitch(electComponent, this);
            }
            else
            {
                // The cached switch is reused whatever its type, so a cached circuit breaker can
                // also be handed out when a plain switch is chosen.
                this.innerSwitch = innerSwitchToReuse;
                this.innerSwitch.OwnerFunctionalBlock = this;
                innerSwitchToReuse = null;
            }

        }

        /// <summary>
        /// Create a new circuit breaker or retreive it from cache for parameter settings
        /// </summary>
        private void createOrReuseCircuitBreakerForSwitch()
        {
            if (innerSwitchToReuse == null)
            {
                CircuitBreaker electComponent = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
                this.innerSwitch = new NetCircuitBreaker(electComponent, this);
            }
            else
            {
                this.innerSwitch = innerSwitchToReuse;
                this.innerSwitch.OwnerFunctionalBlock = this;
                innerSwitchToReuse = null;
            }
        }

        /// <summary>
        /// UpdateTo Change Second switchgear to give entry
        /// </summary>
        /// <param name="choice">Switchgear choice</param>
        public void ChangeSecondSwitchgearType(SwitchgearChoice choice)
        {
            this.DisconnectAll();

            if (this.innerSecondSwitchGear != null)
            {
                this.Remove(this.innerSecondSwitchGear);
            }

            switch (choice)
            {
                case SwitchgearChoice.CIRCUITBREAKER:
                    this.createOrReuseCircuitBreakerForSecondSwitchGear();
                    break;
                // Any other choice, such as FUSE, has no case here and leaves the previous second
                // switchgear in place, so the Add below adds it back.
                case SwitchgearChoice.NONE:
                    this.innerSecondSwitchGear = null;
                    break;
            }

            if (innerSecondSwitchGear != null)
            {
                this.Add(this.innerSecondSwitchGear);
            }

            this.ConnectAll();
        }

        /// <summary>
        /// Create a new circuit breaker or retreive it from cache for parameter settings
        /// </summary>
        private void createOrReuseCircuitBreakerForSecondSwitchGear()
        {
            if (innerSecondSwitchGearToReuse == null)
            {
                CircuitBreaker electComponent = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
                this.innerSecondSwitchGear = new NetCircuitBreaker(electComponent, this);
            }
            else
            {
                this.innerSecondSwitchGear = innerSecondSwitchGearToReuse;
                this.innerSecondSwitchGear.OwnerFunctionalBlock = this;
                innerSecondSwitchGearToReuse = null;
            }
        }

        /// <summary>
        /// UpdateTo Change wiring system to give entry
        /// </summary>
        /// <param name="choice">Wiring system choice</param>
        public void ChangeFirstWiringSystemType(WiringSystemChoice choice)
        {
            this.DisconnectAll();

            if (this.innerWiringSystem != null)
            {
                this.Remove(this.innerWiringSystem);
            }

            switch (choice)
            {
                case WiringSystemChoice.CABLE:
                    // A new cable or busbar link is always created; the wiring system has no reuse
                    // cache.
                    Cable electComponent = ElectricalComponentFactory.Instance.CreateCable();
                    this.innerWiringSystem = new NetCable(electComponent, this);
                    break;
                case WiringSystemChoice.BTS_LINK:
                    Bts btsElectComponent = ElectricalComponentFactory.Instance.CreateBtsLink();
                    this.innerWiringSystem = new NetBts(btsElectComponent, this);
                    break;
                case WiringSystemChoice.NONE:
                    this.innerWiringSystem = null;
                    break;
            }

            if (innerWiringSystem != null)
            {
                this.Add(this.innerWiringSystem);
            }

            ConnectAll();
        }

        /// <summary>
        /// Change block to none block, ie remove inner blocks
        /// </summary>
        public void CreateNone()
        {
            // Removes the components but does not disconnect them or clear the coordinator, and
            // the coupler terminals keep their old values.
            this.RemoveBlocks();
        }

        /// <summary>
        /// Removes all objects
        /// </summary>
        private void RemoveBlocks()
        {
            this.DeleteFirstSwitchgear();
            this.DeleteFirstWiring();
            this.DeleteSwitch();
            this.DeleteSecondSwitchgear();
        }

        /// <summary>
        /// Delete the first witchgear
        /// </summary>
        private void DeleteFirstSwitchgear()
        {
            if (this.FirstSwitchgearItem != null)
            {
                this.Remove(this.innerFirstSwitchGear);
                this.innerFirstSwitchGear = null;
            }
        }

        /// <summary>
        /// Delete Second switchgear
        /// </summary>
        private void DeleteSecondSwitchgear()
        {
            if (this.SecondSwitchgearItem != null)
            {
                this.Remove(this.innerSecondSwitchGear);
                this.innerSecondSwitchGear = null;
            }
        }

        /// <summary>
        /// Delete the wiring system
        /// </summary>
        private void DeleteFirstWiring()
        {
            if (this.innerWiringSystem != null)
            {
                this.Remove(this.innerWiringSystem);
                this.innerWiringSystem = null;
            }
        }

        /// <summary>
        /// Delete the switch
        /// </summary>
        private void DeleteSwitch()
        {
            if (this.SwitchItem != null)
            {
                this.Remove(this.innerSwitch);
                this.innerSwitch = null;
            }
        }

        #region ISwitchCoordinatorOwner Membres

        /// <summary>
        /// Gets or sets the coordinator
        /// </summary>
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
        #endregion

        /// <summary>
        /// UpdateTo Connect all element of the branch
        /// </summary>
        protected override void ConnectAll()
        {
            // FirstSwitchgear
            if (this.FirstSwitchgearItem != null)
            {
                // Chain order is first switchgear, wiring system, switch or second switchgear; a
                // missing element is bridged to the next one present.
                if (this.FirstLVWiringSystemItem != null)
                {
                    this.Connect(this.FirstLVWiringSystemItem.FirstTerminal, this.FirstSwitchgearItem.SecondTerminal);
                }
                else if (this.SwitchItem != null)
                {
                    this.Connect(this.SwitchItem.FirstTerminal, this.FirstSwitchgearItem.SecondTerminal);
                }
            }

            // WiringSystem
            if (this.FirstLVWiringSystemItem != null)
            {
                if (this.SwitchItem != null)
                {
                    this.Connect(this.SwitchItem.FirstTerminal, this.FirstLVWiringSystemItem.SecondTerminal);
                }
                else if (this.SecondSwitchgearItem != null)
                {
                   this.Connect(this.SecondSwitchgearItem.FirstTerminal, this.FirstLVWiringSystemItem.SecondTerminal);
                }
            }

            // Register Second Switchgear to the coordinator
            if (this.SecondSwitchgearItem != null && this.SecondSwitchgearItem is ISwitchCoordinated)
            {
                // Registration happens on every ConnectAll and relies on DisconnectAll having
                // cleared the coordinator first, otherwise the same item would be added twice.
                this.internalSwitchCoordinator.AddSwitchCoordinated(this.SecondSwitchgearItem as ISwitchCoordinated);
            }

            // Register first switchgear to the coordinator
            if (this.FirstSwitchgearItem != null && this.FirstSwitchgearItem is ISwitchCoordinated)
            {
                this.internalSwitchCoordinator.AddSwitchCoordinated(this.FirstSwitchgearItem as ISwitchCoordinated);
            }

            // Register switch to the coordinator
            if (this.innerSwitch != null)
            {
                // Unlike the switchgear checks, the switch is not tested for ISwitchCoordinated
                // before the cast, so a switch that does not implement it is registered as null.
                this.internalSwitchCoordinator.AddSwitchCoordinated(this.innerSwitch as ISwitchCoordinated);
            }
                       
            // The sorted list is invalidated before the terminals are recomputed, so they are
            // taken from the current chain and not a cached order.
            this.InvalidateSortedElectricalComponentsList();
            this.ChangeInputTerminal();
            this.ChangeOutputTerminal();
        }

        /// <summary>
        /// UpdateTo Disconnect all terminals
        /// </summary>
        protected override void DisconnectAll()
        {
            base.DisconnectAll();

            this.internalSwitchCoordinator.Clear();
        }

        /// <summary>
        /// Change the available input terminal
        /// </summary>
        private void ChangeInputTerminal()
        {
            List<ElectricalNetworkComponent> sortedBlocks = this.SortedElectricalComponents();

            // With no components the previous terminal is kept, so it can point to a component
            // that has been removed.
            if (sortedBlocks.Count > 0)
            {
                // The first sorted component gives the block input; for example, in a circuit
                // breaker, cable, circuit breaker chain it is the input of the first circuit
                // breaker.
                this._FirstCouplerTerminal = sortedBlocks[0].AllTerminals.GetFirstTerminal(TerminalType.Input);

                // if the block has no input use its coupler terminal
                if (this._FirstCouplerTerminal == null)
                {
                    this._FirstCouplerTerminal = sortedBlocks[0].AllTerminals.GetFirstTerminal(TerminalType.Coupler);
                }
            }
        }

        /// <summary>
        /// Change the available output terminals
        /// </summary>
        private void ChangeOutputTerminal()
        {
            List<ElectricalNetworkComponent> sortedBlocks = this.SortedElectricalComponents();

            if (sortedBlocks.Count > 0)
            {
                // The last sorted component gives the block output, with its coupler terminal used
                // when it has no output.
                this._SecondCouplerTerminal = sortedBlocks[sortedBlocks.Count - 1].AllTerminals.GetFirstTerminal(TerminalType.Output);

                // if the block has no output use its coupler terminal
                if (this._SecondCouplerTerminal == null)
                {
                    this._SecondCouplerTerminal = sortedBlocks[sortedBlocks.Count - 1].AllTerminals.GetFirstTerminal(TerminalType.Coupler);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the block is a coupler block
        /// </summary>
        /// <returns>Is coupler block or not</returns>
        public override bool IsCouplerBlock()
        {
            return true;
        }

        /// <summary>
        /// Return the same block with the component switching
        /// </summary>
        /// <param name="oldElectricalNetworkComponent">old authorizedElectricalNetworkComponent</param>
        /// <param name="newComponentType">new choice of NetworkComponentType</param>
        /// <returns>FunctionalBlock with new switching</returns>
        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }            

            ElectricalNetworkComponentTypeEnumeration oldElectricalNetworkComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;

            // The increment is 1 for the wiring system and the first switchgear and 2 for the
            // second switchgear; it is passed to GetConvertedBlockTypeComponent to pick the new
            // block type.
            int nbIcrementor = 1;
                
            // When the block does not allow switching, the same block is returned unchanged and no
            // exception is thrown.
            if (this.CanComponentBeSwitched())
            {
                bool isSwitched = false;
            
                // Modify the electrical equipment - the wiring system
                if (this.innerWiringSystem != null && oldElectricalNetworkComponent.Id == this.innerWiringSystem.Id)
                {
                    if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
                        isSwitched = true;
                    }
                    else if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
                        isSwitched = true;
                    }
                }

                // Modify the electrical equipment - the switchgear part
                if (!isSwitched && this.innerFirstSwitchGear != null && oldElectricalNetworkComponent.Id == this.innerFirstSwitchGear.Id)
                {
                    if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.FUSE);
                        isSwitched = true;
                    }
                    else if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CIRCUITBREAKER);
                        isSwitched = true;
                    }
                }

                // Modify the electrical equipment - the second switchgear part
                if (!isSwitched && this.innerSecondSwitchGear != null && oldElectricalNetworkComponent.Id == this.innerSecondSwitchGear.Id)
                {
                    nbIcrementor = 2;
                    if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeSecondSwitchgearType(this, this, SwitchgearChoice.FUSE);
                        isSwitched = true;
                    }
                    else if (oldElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeSecondSwitchgearType(this, this, SwitchgearChoice.CIRCUITBREAKER);
                        isSwitched = true;
                    }
                }

                if (!isSwitched)
                {
                    // Only cable and busbar-link swaps, or circuit-breaker and fuse swaps on a
                    // switchgear of this block, are supported; anything else throws.
                    throw new NotSupportedException();
                }
             
                // The old and new types are both needed here because the block type is worked out
                // from the change that was made.
                this.BlockType = this.GetConvertedBlockTypeComponent(oldElectricalNetworkComponentType, newComponentType, nbIcrementor);                 
            }    
                    
            return this;
        }

        protected override void UpdateAfterComponentAddOrRemove()
        {
            base.UpdateAfterComponentAddOrRemove();
        }

        public override void SetNoprotectionForSecondarySwitchgear()
        {
            if (this.SecondLVSwitchgearItem != null)
            {
                if (this.SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                {
                    NetCircuitBreaker circuitBreakerBranch = this.SecondLVSwitchgearItem as NetCircuitBreaker;
                    if (circuitBreakerBranch != null)
                    {
                        // The no-protection choice (None, as 071's parameter files offer it) is taken out of the allowed values while the
                        // current value is kept; circuit breaker and fuse stay allowed only if
                        // they were already listed.
                        if (circuitBreakerBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            string value = circuitBreakerBranch.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueList = new List<string>();

                            if (circuitBreakerBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                valueList.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }

                            if (circuitBreakerBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                            {
                                valueList.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            circuitBreakerBranch.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueList, value);
                        }
                    }
                }

                if (this.SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                {
                    NetFuseCombinationUnit fuseBranch = this.SecondLVSwitchgearItem as NetFuseCombinationUnit;
                    if (fuseBranch != null)
                    {
                        if (fuseBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            string value = fuseBranch.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueList = new List<string>();

                            if (fuseBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                valueList.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }

                            if (fuseBranch.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                            {
                                valueList.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            fuseBranch.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueList, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all interconnections components terminal of the block
        /// </summary>
        public Collection<Terminal> AllInternalTerminal
        {
            get
            {
                Collection<Terminal> result = new Collection<Terminal>();

                // Uses ElectricalComponentList, not the sorted order, so terminals come out in
                // dictionary order.
                foreach (ElectricalNetworkComponent component in this.ElectricalComponentList.Values)
                {
                    // Add component terminals
                    foreach (Terminal terminal in component.AllTerminals.Values)
                    {
                        result.Add(terminal);
                    }
                }

                return result;
            }
        }
    }
}
