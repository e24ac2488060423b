namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

    /// <summary>
    /// Defines a block containing LV transformer
    /// </summary>
    [Serializable]
    public class LVTransformerBlock : FunctionalBlock, IInterconnection, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear, IHasSecondLVSwitchgear
    {
        // Mandatory
        private Terminal firstTerminal;

        /// <summary>
        /// First switchgear in the block
        /// </summary>
        private Interconnection innerSwitchgear;

        /// <summary>
        /// Inner wiring system
        /// </summary>
        private Interconnection innerWiringSystem;

        /// <summary>
        /// Inner transformer
        /// </summary>
        private NetLVPowerTransformer innerTransformer;

        // PRIVATE PROPERTIES
        private Interconnection innerSecondSwitchgear;

        // Mandatory
        private Terminal secondTerminal;

        /// <summary>
        /// Static, so shared by every block. When set, the next ChangeSwitchType on any block takes
        /// this instance instead of building one, and the passed choice is ignored. It is consumed
        /// once and then cleared. Being static, it is not part of an instance's serialized state.
        /// </summary>
        private static Interconnection innerSwitchToReuse;

        /// <summary>
        /// Static and shared like innerSwitchToReuse. ChangeTransformerType takes it once, clears
        /// it, and only builds a new transformer when it is null.
        /// </summary>
        private static NetLVPowerTransformer innerTransformerToReuse;

        /// <summary>
        /// Constructor of the Low Voltage transformer BLock
        /// </summary>
        /// <param name="firstWiringSystemChoice">wiring system choice (cable or busbar)</param>
        internal LVTransformerBlock(WiringSystemChoice firstWiringSystemChoice)
            : base(firstWiringSystemChoice)
        {
        }

        /// <summary>
        /// Constructor of the Low Voltage transformer Block. this constructor maintees the children
        /// </summary>
        /// <param name="firstSwitchgearChoice">switchgear choice (Circuit breaker or Fuse)</param>
        /// <param name="firstWiringSystemChoice">wiring system (cable or busbar)</param>
        /// <param name="secondSwitchgearChoice">switchgear choice (circuit breaker or switch)</param>
        /// <param name="functionalBlockType">type of block</param>
        public static LVTransformerBlock CreateLVTransformerBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchChoice secondSwitchgearChoice, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // Each Change* step disconnects, swaps one component and calls ConnectAll again. So
            // BlockType must be set first, or ConnectAll picks the wrong wiring path.
            LVTransformerBlock block = new LVTransformerBlock(firstWiringSystemChoice);
            block.BlockType = functionalBlockType;
            // Passing null as the second argument marks this as initial construction rather than a
            // swap inside an existing block.
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            ChangeFirstWiringSystemType(block, null, firstWiringSystemChoice);
            block.ChangeSwitchType(secondSwitchgearChoice);
            // Placed after the switchgears and wiring system so the final ConnectAll sees every
            // component and computes both block terminals from the full set.
            block.ChangeTransformerType();
            // Runs after all components exist, because it only touches the ones that are not null.
            block.UpdateChangeComponentIsapplicable();
            block.UpdateISizePhaseUserIsapplicable();
            return block;
        }

        /// <summary>
        /// Constructor of the Low Voltage transformer Block. this constructor maintees the children
        /// </summary>
        /// <param name="firstSwitchgearChoice">switchgear choice (Circuit breaker or Fuse)</param>
        /// <param name="firstWiringSystemChoice">wiring system (cable or busbar)</param>
        /// <param name="secondSwitchgearChoice">switchgear choice (circuit breaker or switch)</param>
        /// <param name="functionalBlockType">type of block</param>
        public static LVTransformerBlock CreateLVTransformerBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchgearChoice secondSwitchgearChoice, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            LVTransformerBlock block = new LVTransformerBlock(firstWiringSystemChoice);
            block.BlockType = functionalBlockType;
            // Same sequence as the SwitchChoice overload, except the second switchgear comes from
            // SwitchgearChoice and can be a fuse or a circuit breaker.
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            ChangeFirstWiringSystemType(block, null, firstWiringSystemChoice);
            ChangeSecondSwitchgearType(block, null, secondSwitchgearChoice);
            block.ChangeTransformerType();
            block.UpdateChangeComponentIsapplicable();
            block.UpdateISizePhaseUserIsapplicable();
            return block;
        }

        /// <summary>
        /// Constructor of the Low Voltage transformer Block. this constructor maintees the children
        /// </summary>
        /// <param name="firstSwitchgearChoice">switchgear choice (Circuit breaker or Fuse)</param>
        /// <param name="firstWiringSystemChoice">wiring system (cable or busbar)</param>
        /// <param name="secondSwitchgearChoice">switchgear choice (circuit breaker or switch)</param>
        public static LVTransformerBlock CreateLVTransformerBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchChoice secondSwitchgearChoice)
        {
            // BlockType is left at its default here, so ConnectAll takes its default branch. That
            // branch runs switchgear, then wiring system, then second switchgear, then
            // transformer.
            LVTransformerBlock block = new LVTransformerBlock(firstWiringSystemChoice);
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            ChangeFirstWiringSystemType(block, null, firstWiringSystemChoice);
            block.ChangeSwitchType(secondSwitchgearChoice);
            block.ChangeTransformerType();
            block.UpdateChangeComponentIsapplicable();
            block.UpdateISizePhaseUserIsapplicable();
            return block;
        }

        /// <summary>
        /// Constructor of the Low Voltage transformer Block. this constructor maintees the children
        /// </summary>
        /// <param name="firstSwitchgearChoice">switchgear choice (Circuit breaker or Fuse)</param>
        /// <param name="firstWiringSystemChoice">wiring system (cable or busbar)</param>
        /// <param name="secondSwitchgearChoice">switchgear choice (circuit breaker or switch)</param>
        /// <param name="functionalBlockType">type of block</param>
        public static LVTransformerBlock CreateLVTransformerBlockForUps(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchgearChoice secondSwitchgearChoice, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // Unlike the other factories, the transformer is created before the second switchgear
            // and the wiring system. The result still depends only on BlockType, because every
            // step rewires the whole block.
            LVTransformerBlock block = new LVTransformerBlock(firstWiringSystemChoice);
            block.BlockType = functionalBlockType;
            ChangeFirstSwitchgearType(block, null, firstSwitchgearChoice);
            block.ChangeTransformerType();
            ChangeSecondSwitchgearType(block, null, secondSwitchgearChoice);
            ChangeFirstWiringSystemType(block, null, firstWiringSystemChoice);
            block.UpdateChangeComponentIsapplicable();
            block.UpdateISizePhaseUserIsapplicable();
            return block;
        }

        /// <summary>
        /// Instructions after deserialization
        /// </summary>
        /// <param name="sender">Object sender incoming for deserialization</param>
        override public void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // The flags set on ISizePhaseUser are forced again here so that loaded projects match
            // newly created blocks.
            UpdateISizePhaseUserIsapplicable();
        }

        /// <summary>
        /// Marks the user phase size of both switchgears as not applicable
        /// </summary>
        public void UpdateISizePhaseUserIsapplicable()
        {
            // Both switchgears get the same treatment. A missing item, a non-Switchgear component
            // or a null ISizePhaseUser is skipped without error.
            if (FirstLVSwitchgearItem != null)
            {
                Switchgear switchgear = FirstLVSwitchgearItem.ElectricalComponent as Switchgear;
                if (switchgear != null)
                {
                    if (switchgear.ISizePhaseUser != null)
                    {
                        switchgear.ISizePhaseUser.IsApplicable = false;
                    }
                }
            }

            if (SecondLVSwitchgearItem != null)
            {
                Switchgear switchgear = SecondLVSwitchgearItem.ElectricalComponent as Switchgear;
                if (switchgear != null)
                {
                    if (switchgear.ISizePhaseUser != null)
                    {
                        switchgear.ISizePhaseUser.IsApplicable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether or not the electrical component can be changed, switched
        /// </summary>
        public override void UpdateChangeComponentIsapplicable()
        {
            // primary switchgear
            if (FirstLVSwitchgearItem != null)
            {
                // Both switchgears follow the same block-type rule, while the wiring system below
                // can always be swapped between cable and busbar. ElectricalComponent is
                // dereferenced without a check, so every present item must have a component.
                FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(this.BlockType);
            }

            // secondary switchgear
            if (SecondLVSwitchgearItem != null)
            {
                SecondLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(this.BlockType);
            }

            // primary wiring system
            if (FirstLVWiringSystemItem != null)
            {
                FirstLVWiringSystemItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
            }
        }

        /// <summary>
        /// Special modification for kernel project store 0x2 development version
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            // Re-derives the change flags, since blocks stored in that format may carry outdated
            // values.
            UpdateChangeComponentIsapplicable();
        }

        /// <summary>
        /// Gets the first switchgear
        /// </summary>
        public Interconnection SwitchgearItem
        {
            get
            {
                return this.innerSwitchgear;
            }
        }

        /// <summary>
        /// Gets or sets the first switchgear
        /// </summary>
        public Interconnection FirstLVSwitchgearItem
        {
            get
            {
                return this.innerSwitchgear;
            }

            set
            {
                // The old switchgear is removed from the block before the field is replaced, so
                // the block never holds two first switchgears. Setting null only removes it.
                if (this.innerSwitchgear != null)
                {
                    this.Remove(this.innerSwitchgear);
                }

                this.innerSwitchgear = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the second switchgear
        /// </summary>
        public Interconnection SecondLVSwitchgearItem
        {
            get
            {
                return this.innerSecondSwitchgear;
            }

            // Same replace rule as FirstLVSwitchgearItem. The field is shared with
            // SecondSwitchgearItem and with ChangeSwitchType.
            set
            {
                if (this.innerSecondSwitchgear != null)
                {
                    this.Remove(this.innerSecondSwitchgear);
                }

                this.innerSecondSwitchgear = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the wiring system
        /// </summary>
        public Interconnection FirstLVWiringSystemItem
        {
            get
            {
                return this.innerWiringSystem;
            }

            // Same replace rule: remove the old one, then add the new one if it is not null.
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
        /// Gets the second switchgear item
        /// </summary>
        public Interconnection SecondSwitchgearItem
        {
            get
            {
                return this.innerSecondSwitchgear;
            }
        }

        /// <summary>
        /// Give the transformer
        /// </summary>
        public NetLVPowerTransformer TransformerItem
        {
            get
            {
                return this.innerTransformer;
            }
        }

        /// <summary>
        /// Method to give all Terminal
        /// </summary>
        /// <returns> the terminal dictionary</returns>
        override public TerminalDictionary AllTerminals
        {
            get
            {
                // Needs both terminals to be set. Before the first ConnectAll they are null, and
                // this getter would throw.
                return new TerminalDictionary()
                {
                    { FirstTerminal.Id, FirstTerminal }, 
                    { SecondTerminal.Id, SecondTerminal }
                };
            }
        }

        /// <summary>
        /// Gets the first terminal of the block
        /// </summary>
        public Terminal FirstTerminal
        {
            get
            {
                return this.firstTerminal;
            }
        }

        /// <summary>
        /// Gets the second terminal of the block
        /// </summary>
        public Terminal SecondTerminal
        {
            get
            {
                return this.secondTerminal;
            }
        }

        /// <summary>
        /// Gets the downstream NetCircuitBreaker (second circuit breaker)
        /// </summary>
        public NetCircuitBreaker DownstreamNetCircuitBreaker
        {
            get
            {
                // Null unless the transformer output leads straight to a circuit breaker inside
                // this block. A switch, a fuse or an outside component yields null.
                return this.FindBlockDownstreamComponent(this.innerTransformer.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output)) as NetCircuitBreaker;
            }
        }

        #region protected methods
        /// <summary>
        /// Method to find first link found in downstream direction of the block
        /// </summary>
        /// <param name="outputTerminal">The outputTerminal of the block</param>
        /// <returns>the link found</returns>
        private ElectricalNetworkComponent FindBlockDownstreamComponent(Terminal outputTerminal)
        {
            ElectricalNetworkComponent link = null;
            // Returns null for a missing, non-output or unconnected terminal.
            if ((outputTerminal != null) && (outputTerminal.Type == TerminalType.Output) && (outputTerminal.ConnectedConnection != null))
            {
                link = outputTerminal.ConnectedConnection.FindOppositeTerminal(outputTerminal).OwnerComponent;
                // A component on the other end that belongs to another block is treated as not
                // found, so the search never leaves this block.
                if (!this.ElectricalComponentList.ContainsKey(link.Id))
                {
                    link = null;
                }
            }

            return link;
        }

        /// <summary>
        /// Indicate if the block is a LV LV Transformer block
        /// </summary>
        /// <returns>yes or no</returns>
        public override bool isLVTransformerBlock()
        {
            return true;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Change the switch
        /// </summary>
        /// <param name="choice">the switch choice</param>
        public void ChangeSwitchType(SwitchChoice choice)
        {
            // disconnect all First
            DisconnectAll();

            // Removing the old switchgear before choosing its replacement keeps the component list
            // free of the outgoing item.
            if (this.innerSecondSwitchgear != null)
            {
                this.Remove(this.innerSecondSwitchgear);
            }

            if (innerSwitchToReuse != null)
            {
                this.innerSecondSwitchgear = innerSwitchToReuse;
                this.innerSecondSwitchgear.OwnerFunctionalBlock = this;
                innerSwitchToReuse = null;
            }
            else
            {
                switch (choice)
                {
                    case SwitchChoice.Switch:
                    case SwitchChoice.Disconnector:
                    case SwitchChoice.LoadBreakSwitch:
                        this.innerSecondSwitchgear = new NetSwitch(ElectricalComponentFactory.Instance.CreateSwitch(), this);
                        break;

                    case SwitchChoice.CircuitBreaker:
                        this.innerSecondSwitchgear = new NetCircuitBreaker(ElectricalComponentFactory.Instance.CreateCircuitBreaker(), this);
                        break;

                    // No second switchgear at all. ConnectAll then bridges directly around the
                    // empty slot.
                    case SwitchChoice.none:
                        this.innerSecondSwitchgear = null;
                        break;
                }
            }

            // link the new switch
            if (this.innerSecondSwitchgear != null)
            {
                this.Add(this.innerSecondSwitchgear);
            }

            // reconnect
            this.ConnectAll();
        }

        /// <summary>
        /// change type of transformer
        /// </summary>
        public void ChangeTransformerType()
        {
            // disconnect all First
            this.DisconnectAll();

            // The transformer is always recreated or reused, never left null, so the later null
            // check only guards the reuse path.
            if (this.innerTransformer != null)
            {
                this.Remove(this.innerTransformer);
            }

            if (innerTransformerToReuse != null)
            {
                this.innerTransformer = innerTransformerToReuse;
                this.innerTransformer.OwnerFunctionalBlock = this;
                innerTransformerToReuse = null;
            }
            else
            {
                this.innerTransformer = new NetLVPowerTransformer(ElectricalComponentFactory.Instance.CreateLVLVPowerTransformer(), this);
            }

            // link the new switch
            if (this.innerTransformer != null)
            {
                this.Add(this.innerTransformer);
            }

            // reconnect
            this.ConnectAll();
        }

        /// <summary>
        /// Method to link all objects in block
        /// </summary>
        protected override void ConnectAll()
        {
            // Three layouts. The types listed first run first switchgear, transformer, second
            // switchgear, wiring system. The inner list runs first switchgear, wiring system,
            // transformer, second switchgear. Every other type runs first switchgear, wiring
            // system, second switchgear, transformer.
            switch (this.BlockType)
            {
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseBtsInterconnexionBlockType:
                    // transformers links
                    if (this.SwitchgearItem != null && this.innerTransformer != null)
                    {
                        // In this layout each link needs the one before it. Without a second
                        // switchgear, the wiring system is left unconnected.
                        this.Connect(this.SwitchgearItem.SecondTerminal, this.innerTransformer.FirstTerminal);
                        if (this.innerSecondSwitchgear != null)
                        {
                            this.Connect(this.innerTransformer.SecondTerminal, this.innerSecondSwitchgear.FirstTerminal);

                            if (this.FirstLVWiringSystemItem != null)
                            {
                                this.Connect(this.innerSecondSwitchgear.SecondTerminal, this.FirstLVWiringSystemItem.FirstTerminal);
                            }
                        }
                    }

                    break;
                default:
                    // switchgear to wiring system links
                    if (this.SwitchgearItem != null)
                    {
                        // The first switchgear links to the next component that exists, so a
                        // missing wiring system or second switchgear is bridged over.
                        if (this.FirstLVWiringSystemItem != null)
                        {
                            this.Connect(this.SwitchgearItem.SecondTerminal, this.FirstLVWiringSystemItem.FirstTerminal);
                        }
                        else if (this.innerSecondSwitchgear != null)
                        {
                            this.Connect(this.SwitchgearItem.SecondTerminal, this.innerSecondSwitchgear.FirstTerminal);
                        }
                        else if (this.innerTransformer != null)
                        {
                            this.Connect(this.SwitchgearItem.SecondTerminal, this.innerTransformer.FirstTerminal);
                        }
                    }

                    switch (this.BlockType)
                    {
                        case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerSwitchInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerCBInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerSwitchInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerSwitchInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerCBInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerCBInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerSwitchInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerFuseInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerFuseInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerFuseInterconnexionBlockType:
                            // pour le schéma LFC001ED expert8, partie physique, le primaire du transformateur est connecté au WiringSystem
                            // pour le schéma LFC001ED expert8, partie physique, le secondaire est connecté au switchgear 2
                            // second wiring system to transformer links
                            if (this.FirstLVWiringSystemItem != null)
                            {
                                // The wiring system feeds the transformer primary. The second
                                // switchgear is used only when there is no transformer.
                                if (this.innerTransformer != null)
                                {
                                    this.Connect(this.FirstLVWiringSystemItem.SecondTerminal, this.innerTransformer.FirstTerminal);
                                }
                                else if (this.innerSecondSwitchgear != null)
                                {
                                    this.Connect(this.FirstLVWiringSystemItem.SecondTerminal, this.innerSecondSwitchgear.FirstTerminal);
                                }
                            }

                            // primary transformers link
                            if (this.innerTransformer != null && this.innerSecondSwitchgear != null)
                            {
                                this.Connect(this.innerTransformer.SecondTerminal, this.innerSecondSwitchgear.FirstTerminal);
                            }

                            break;
                        default:
                            // pour le schéma LFC001ED expert8, partie physique, le primaire du transformateur est connecté à switchgear 2 
                            if (this.FirstLVWiringSystemItem != null)
                            {
                                // Here the second switchgear sits upstream of the transformer,
                                // which is the reverse of the case above.
                                if (this.innerSecondSwitchgear != null)
                                {
                                    this.Connect(this.FirstLVWiringSystemItem.SecondTerminal, this.innerSecondSwitchgear.FirstTerminal);
                                }
                                else if (this.innerTransformer != null)
                                {
                                    this.Connect(this.FirstLVWiringSystemItem.SecondTerminal, this.innerTransformer.FirstTerminal);
                                }
                            }

                            // primary transformers link
                            if (this.innerSecondSwitchgear != null && this.innerTransformer != null)
                            {
                                this.Connect(this.innerSecondSwitchgear.SecondTerminal, this.innerTransformer.FirstTerminal);
                            }

                            break;
                    }

                    break;
            }

            // The sorted list must be rebuilt before the terminals are recomputed, since they are
            // read from its first and last entries.
            this.InvalidateSortedElectricalComponentsList();
            this.ChangeInputTerminal();
            this.ChangeOutputTerminal();
        }

        /// <summary>
        /// Change the first terminal
        /// </summary>
        private void ChangeInputTerminal()
        {
            List<ElectricalNetworkComponent> links = SortedElectricalComponents();

            // With no components the previous terminal is kept rather than cleared.
            if (links.Count > 0)
            {
                this.firstTerminal = links[0].AllTerminals.GetFirstTerminal(TerminalType.Input);
            }
        }

        /// <summary>
        /// Change the second terminal
        /// </summary>
        private void ChangeOutputTerminal()
        {
            List<ElectricalNetworkComponent> links = SortedElectricalComponents();
            if (links.Count > 0)
            {
                // Takes the output of the last component in sorted order. For example, with four
                // components in order, this is index 3.
                this.secondTerminal = links[links.Count - 1].AllTerminals.GetFirstTerminal(TerminalType.Output);
            }
        }

        /// <summary>
        /// Returns a block of this type, updating a link inside. Works if at least one component is changeable.
        /// </summary>
        /// <param name="oldElectricalNetworkComponent">The old component.</param>
        /// <param name="newComponentType">New type for the component.</param>
        /// <returns>
        /// A new block instance of the same type, or null if there is not any.
        /// </returns>
        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }

            // The position and type are read before any swap, because the swap replaces the
            // component being inspected.
            int pos = FunctionalBlock.getLinkPositionInBlock(this, oldElectricalNetworkComponent.ElectricalComponent);
            ElectricalNetworkComponentTypeEnumeration oldNetLinkType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;

            // When switching is not allowed, the block comes back unchanged and no exception is
            // thrown.
            if (CanComponentBeSwitched())
            {
                bool found = false;

                // Wiring-system swaps are tried first. Only cable to busbar and busbar to cable
                // count as matches.
                if (FirstLVWiringSystemItem != null && oldElectricalNetworkComponent.Id == FirstLVWiringSystemItem.Id)
                {
                    if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetCable && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
                        found = true;
                    }
                    else if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetBts && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
                        found = true;
                    }
                }

                if (!found)
                {
                    // Only circuit breaker and fuse combination unit swap with each other. Any
                    // other pair, such as a switch, falls through to NotSupportedException.
                    if (FirstLVSwitchgearItem != null && oldElectricalNetworkComponent.Id == FirstLVSwitchgearItem.Id)
                    {
                        if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                        {
                            FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.Fuse);
                            found = true;
                        }
                        else if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                        {
                            FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
                            found = true;
                        }
                    }
                    else if (SecondLVSwitchgearItem != null && oldElectricalNetworkComponent.Id == SecondLVSwitchgearItem.Id)
                    {
                        if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                        {
                            FunctionalBlock.ChangeSecondSwitchgearType(this, this, SwitchgearChoice.Fuse);
                            found = true;
                        }
                        else if (oldNetLinkType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                        {
                            FunctionalBlock.ChangeSecondSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
                            found = true;
                        }
                    }
                }

                if (!found)
                {
                    // Thrown when the component is not part of this block or the type pair is
                    // unsupported.
                    throw new NotSupportedException();
                }

                // BlockType is derived from the old type, the new type and the slot position, so
                // the next ConnectAll follows the layout of the new combination.
                this.BlockType = GetConvertedBlockTypeComponent(oldNetLinkType, newComponentType, pos);
                UpdateISizePhaseUserIsapplicable();
            }

            // The same instance is returned, already modified, not a copy.
            return this;
        }


        /// <summary>
        /// Update the first And Second Terminal after ever Add or Remove
        /// </summary>
        protected override void UpdateAfterComponentAddOrRemove()
        {
            // Terminals are recomputed before the base update, so the base logic sees the new
            // ends.
            ChangeInputTerminal();
            ChangeOutputTerminal();

            base.UpdateAfterComponentAddOrRemove();
        }

        /// <summary>
        /// Set No protection for secondary switchgear
        /// </summary>
        public override void SetNoprotectionForSecondarySwitchgear()
        {
            // Removes NoProtection (None, as the parameter files offer it) from the second
            // switchgear's change list and keeps only CircuitBreaker and Fuse where they were
            // already offered. Nothing happens if neither was listed.
            if ((this as IHasSecondLVSwitchgear).SecondLVSwitchgearItem != null)
            {
                //CB
                if ((this as IHasSecondLVSwitchgear).SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                {
                    NetCircuitBreaker netCircuitBreaker = (this as IHasSecondLVSwitchgear).SecondLVSwitchgearItem as NetCircuitBreaker;
                    if (netCircuitBreaker != null)
                    {
                        if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()) || netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            // The current value is passed on so UpdateAuthorizedValues can keep or
                            // reconcile the user's selection with the reduced list.
                            string oldValue = netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> listAuthorizedValues = new List<string>();
                            if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                listAuthorizedValues.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }

                            if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                            {
                                listAuthorizedValues.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(listAuthorizedValues, oldValue);
                        }
                    }
                }

                //Fuse
                if ((this as IHasSecondLVSwitchgear).SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                {
                    // Same reduction as the circuit breaker branch, applied to a fuse combination
                    // unit.
                    NetFuseCombinationUnit netFuse = (this as IHasSecondLVSwitchgear).SecondLVSwitchgearItem as NetFuseCombinationUnit;
                    if (netFuse != null)
                    {
                        if (netFuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()) || netFuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            string oldValue = netFuse.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> listAuthorizedValues = new List<string>();
                            if (netFuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                listAuthorizedValues.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }

                            if (netFuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                            {
                                listAuthorizedValues.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            netFuse.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(listAuthorizedValues, oldValue);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
