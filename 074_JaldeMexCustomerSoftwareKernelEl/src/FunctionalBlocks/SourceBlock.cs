namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

    /// <summary>
    /// The source block.
    /// </summary>
    [Serializable]
    public class SourceBlock : FunctionalBlock, INetSource, ISynchronizedFunctionalBlock, IIdentifiable, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear
    {
        // Fields 
        private bool canMutualize;
        private Interconnection innerFirstSwitchgear;
        private NetMVCable innerMVCable;
        private Interconnection innerSecondSwitchgear;
        private NetSource innerSource;
        private Interconnection innerTransformer;
        private Interconnection innerWiringSystem;
        private Terminal output;

        /// <summary>
        /// The internal manager of the synchronized functional blocks.
        /// </summary>
        private ISynchronizedFunctionalBlockManager internalFunctionalBlockManager = null;

        /// <summary>
        /// This field stores a pointer to a ParentManager. The ParentManager must be null by default, because we don't know yet our parent.
        /// </summary>
        private ISynchronizedFunctionalBlockManager parentManager;

        /// <summary>
        /// Synchronization: manage list of electricalComponents to be synchronized.
        /// </summary>
        private Collection<ISynchronizedElectricalComponent> synchronizedElectricalComponents;

        // Constructor 
        internal SourceBlock(WiringSystemChoice wiringSystem) : base(wiringSystem) { }

        /// <summary>
        /// Create the source IBlock for mutualisation.
        /// </summary>
        public void InitializeMutualisation()
        {
            // Any previous registration is cleared first, so repeated calls never register the
            // block or its components twice.
            this.ClearMutualisation();
            this.internalFunctionalBlockManager = new SynchronizedFunctionalBlockManager();
            // The block starts as its own parent, so it always has a manager even before being
            // attached to another one.
            this.parentManager = this.internalFunctionalBlockManager;

            // Synchronize every ElectricalComponent.
            foreach (var component in this.SortedElectricalComponents())
            {
                AddSynchronizedElectricalComponent(component, this);
            }

            // Add us to the parent manager.
            ParentManager.AddSynchronizedFunctionalBlock(this);
            // A call to CreateOrReuseLVNetworkFeeder after this point resets the flag to false.
            this.canMutualize = true;
        }

        /// <summary>
        /// Remove all electric components that are synchronized by a functional block
        /// in the parent manager.
        /// </summary>
        public void ClearMutualisation()
        {
            // If already initialized.
            if (ParentManager != null)
            {
                // Remove ourSelves from the recipient functional block Manager if it exists.
                ParentManager.RemoveSynchronizedFunctionalBlock(this);
            }

            // Remove synchronized elements
            foreach (var component in this.SortedElectricalComponents())
            {
                // This removal matches by Id against the current components. Entries whose
                // components are no longer in the block are dropped by the Clear below.
                RemoveSynchronizedElectricalComponent(component, this);
            }

            // Clean SynchronizedElectricalComponents list.
            if (SynchronizedElectricalComponents != null)
            {
                SynchronizedElectricalComponents.Clear();
                return;
            }

            // On first use the list is created empty. Once it exists it is only cleared, so
            // references held elsewhere stay valid.
            this.synchronizedElectricalComponents = new Collection<ISynchronizedElectricalComponent>();
        }

        /// <summary>
        /// Create the SourceBlock with the specified parameters.
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="mvProtection">mvProtection</param>
        /// <param name="mvCable">mvCable</param>
        /// <param name="wiringSystem">wiringSystem</param>
        /// <param name="switchgear">switchgear</param>
        /// <param name="functionalBlockType">functionalBlockType</param>
        /// <returns>source bloc</returns>
        public static SourceBlock CreateSourceBlock(
            SourceChoice source,
            MVProtectionChoice mvProtection,
            MVCableChoice mvCable,
            WiringSystemChoice wiringSystem,
            SwitchgearChoice switchgear,
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // A null sourceBlockToKeep means every component is created new.
            return CreateSourceBlock(null, source, mvProtection, mvCable, wiringSystem, switchgear, functionalBlockType);
        }

        /// <summary>
        /// Create the SourceBlock with the specified parameters.
        /// </summary>
        /// <param name="sourceBlockToKeep">sourceBlock To Keep.</param>
        /// <param name="source">source</param>
        /// <param name="mvProtection">mvProtection</param>
        /// <param name="mvCable">mvCable</param>
        /// <param name="wiringSystem">wiringSystem</param>
        /// <param name="switchgear">switchgear</param>
        /// <param name="functionalBlockType">functionalBlockType</param>
        /// <returns>source bloc</returns>
        private static SourceBlock CreateSourceBlock(
            SourceBlock sourceBlockToKeep,
            SourceChoice source,
            MVProtectionChoice mvProtection,
            MVCableChoice mvCable,
            WiringSystemChoice wiringSystem,
            SwitchgearChoice switchgear,
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // The wiring choice goes to the base constructor and is also applied below through
            // ChangeFirstWiringSystemType.
            var sourceBloc = new SourceBlock(wiringSystem); // we also use the choice  for create source
            // The order is source, MV protection, MV cable, wiring system, switchgear. Each step
            // removes and reconnects, and the final ConnectAll happens once every part exists.
            sourceBloc.ChangeSourceType(sourceBlockToKeep, source);
            sourceBloc.ChangeMVProtectionType(sourceBlockToKeep, mvProtection);
            sourceBloc.ChangeMVCableType(sourceBlockToKeep, mvCable);
            FunctionalBlock.ChangeFirstWiringSystemType(sourceBloc, sourceBlockToKeep, wiringSystem);
            FunctionalBlock.ChangeFirstSwitchgearType(sourceBloc, sourceBlockToKeep, switchgear);
            sourceBloc.BlockType = functionalBlockType;
            // This must run after BlockType is set, because the second switchgear's applicability
            // depends on it.
            sourceBloc.UpdateChangeComponentIsapplicable();
            return sourceBloc;
        }

        /// <summary>
        /// Method to update change component isapplicable
        /// </summary>
        public override void UpdateChangeComponentIsapplicable()
        {
            // First Switchgear is never changable (CB to Fuse).
            if (InnerFirstSwitchgear != null)
            {
                InnerFirstSwitchgear.ElectricalComponent.ComponentChangeChoice.IsApplicable = false;
            }

            // Source wiring system is always changable.
            if (InnerWiringSystem != null)
            {
                InnerWiringSystem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
            }

            // LV SWG circuit breaker can be changed if there are no network feeders nor cables downstream.
            if (InnerSecondSwitchgear != null)
            {
                // Whether the LV breaker can be changed to a fuse depends on the block type.
                InnerSecondSwitchgear.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(BlockType);
            }
        }

        /// <summary>
        /// Method compatibility with kernel Project 0.2.
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            UpdateChangeComponentIsapplicable();
        }

        /// <summary>
        /// Create the SourceBlock with the specified parameters.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="mvProtectionChoice">The mv protection choice.</param>
        /// <param name="cableChoice">The cable choice.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="switchgear">The switchgear.</param>
        /// <returns>source bloc</returns>
        public static SourceBlock CreateSourceBlock(
            SourceChoice source,
            MVProtectionChoice mvProtectionChoice,
            MVCableChoice cableChoice,
            WiringSystemChoice wiringSystem,
            SwitchgearChoice switchgear)
        {
            return CreateSourceBlock(source, mvProtectionChoice, cableChoice, wiringSystem, switchgear, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// Add the electric component to the list of SynchronizedElectricalComponent and add the current to the parentManager.
        /// </summary>
        /// <param name="electricalNetworkComponent">the electric component to add to the list of SynchronizedElectricalComponents.</param>
        /// <param name="synchronizedFunctionalBlock">The synchronized functional block.</param>
        private static void AddSynchronizedElectricalComponent(ElectricalNetworkComponent electricalNetworkComponent, ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            // If the electricalComponent is not null
            if (electricalNetworkComponent != null)
            {
                // If the electricalComponent can be synchronized: add it the list.
                var netSynchronousIBlockComponent = electricalNetworkComponent.ElectricalComponent as ISynchronizedElectricalComponent;
                if (netSynchronousIBlockComponent != null)
                {
                    // Only components that implement ISynchronizedElectricalComponent are tracked.
                    // Others are silently skipped.
                    synchronizedFunctionalBlock.SynchronizedElectricalComponents.Add(netSynchronousIBlockComponent);
                }
            }
        }

        /// <summary>
        /// Remove same electric component found in the synchronizedFunctionalBlock.
        /// </summary>
        /// <param name="electricalNetworkComponent">the electric component to remove from the list of SynchronizedElectricalComponents.</param>
        /// <param name="synchronizedFunctionalBlock">The synchronized functional block.</param>
        private static void RemoveSynchronizedElectricalComponent(ElectricalNetworkComponent electricalNetworkComponent, ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            if (electricalNetworkComponent != null
                && synchronizedFunctionalBlock.SynchronizedElectricalComponents != null)
            {
                var same = electricalNetworkComponent.ElectricalComponent as ISynchronizedElectricalComponent;
                if (same != null)
                {
                    // Remove electricalNetworkComponent from SynchronizedElectricalComponents
                    // Use a copy in Remove.
                    foreach (var component in synchronizedFunctionalBlock.SynchronizedElectricalComponents.ToList())
                    {
                        // The match is made by Id, but the instance removed is 'same'. If the
                        // stored entry is a different object with the same Id, nothing is removed.
                        if (component.Id == same.Id)
                        {
                            synchronizedFunctionalBlock.SynchronizedElectricalComponents.Remove(same); // Remove the synchronized element.
                        }
                    }
                }
            }
        }

        // Accessors 
        #region Accessors

        /// <summary>
        /// Gets the source.
        /// </summary>		
        public NetSource SourceItem
        {
            get { return this.InnerSource; }
        }

        /// <summary>
        /// Gets First transformer encountered. If this transformer is not null, it means that there are
        /// two transformations occurring on this SourceBlock
        /// </summary>		
        public Interconnection TransformerItem
        {
            get { return this.InnerTransformer; }
        }

        /// <summary>
        /// Gets the first NetComponent after Source: Switchgear, LV circuit breaker.
        /// </summary>		
        public Interconnection FirstLVSwitchgearItem
        {
            get
            {
                return this.InnerSecondSwitchgear;
            }

            set
            {
                if (this.InnerSecondSwitchgear != null)
                {
                    // The previous breaker is removed from the hierarchy before it is replaced, so
                    // the block never holds two at once. The new one is not connected here.
                    this.Remove(this.InnerSecondSwitchgear);
                }

                // Set.
                this.InnerSecondSwitchgear = value;

                // Add to the hierarchie
                if (value != null)
                {
                    Add(value);
                }
            }
        }

        /// <summary>
        /// Gets the first NetComponent after the transformer: distribution, Busbar, cable ...
        /// </summary>		
        public Interconnection FirstLVWiringSystemItem
        {
            get
            {
                return this.InnerWiringSystem;
            }

            set
            {
                if (this.InnerWiringSystem != null)
                {
                    // The old wiring system is detached from the hierarchy first. Connections are
                    // not rebuilt here.
                    this.Remove(this.InnerWiringSystem);
                }

                // Set.
                this.InnerWiringSystem = value;

                // Add to the hierarchie
                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets the first NetComponent after Source: Switchgear, LV circuit breaker.
        /// </summary>		
        public Interconnection FirstSwitchgearItem
        {
            get { return this.InnerFirstSwitchgear; }
        }

        /// <summary>
        /// Gets the second switchgear.
        /// </summary>		
        public Interconnection SecondSwitchgearItem
        {
            get { return this.InnerSecondSwitchgear; }
        }

        /// <summary>
        /// Gets all Terminals in the block
        /// </summary>		
        public override TerminalDictionary AllTerminals
        {
            get
            {
                // The dictionary is rebuilt on each get, and it holds only the output terminal.
                return new TerminalDictionary { { this.Output.Id, this.Output } }; ////The only terminal of this block is the out terminal of the source
            }
        }

        /// <summary>
        /// Gets a reference to the output terminal
        /// </summary>
        /// <remarks>The out terminal is null for new instances.</remarks> 		
        public Terminal Output
        {
            get { return this.output; }
        }

        /// <summary>
        /// Gets or sets the first Switchgear
        /// </summary>
        /// <remarks>Setter does not update block type.</remarks>
        public Interconnection InnerFirstSwitchgear
        {
            get
            {
                return this.innerFirstSwitchgear;
            }

            set
            {
                this.innerFirstSwitchgear = value;
            }
        }

        /// <summary>
        /// Gets or sets the second Switchgear
        /// </summary>	
        /// <remarks>Setter does not update block type.</remarks>
        public Interconnection InnerSecondSwitchgear
        {
            get
            {
                return this.innerSecondSwitchgear;
            }

            set
            {
                this.innerSecondSwitchgear = value;
            }
        }

        /// <summary>
        /// Gets or sets the source
        /// </summary>	
        /// <remarks>Setter does not update block type.</remarks>
        public NetSource InnerSource
        {
            get
            {
                return this.innerSource;
            }

            set
            {
                this.innerSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the Medium voltage cable
        /// </summary>	
        /// <remarks>Setter does not update block type.</remarks>
        public NetMVCable InnerMVCable
        {
            get
            {
                return this.innerMVCable;
            }

            set
            {
                this.innerMVCable = value;
            }
        }

        /// <summary>
        /// Gets or sets the transformer
        /// </summary>		
        /// <remarks>Setter does not update block type.</remarks>
        public Interconnection InnerTransformer
        {
            get
            {
                return this.innerTransformer;
            }

            set
            {
                this.innerTransformer = value;
            }
        }

        /// <summary>
        /// Gets or sets the Low voltage wiring system
        /// </summary>		
        /// <remarks>Setter does not update block type.</remarks>
        public Interconnection InnerWiringSystem
        {
            get
            {
                return this.innerWiringSystem;
            }

            set
            {
                this.innerWiringSystem = value;
            }
        }

        #endregion 

        /// <summary>
        /// Change the source type
        /// </summary>
        /// <param name="choice">type of choice to select</param>		
        public void ChangeSourceType(SourceChoice choice)
        {
            this.ChangeSourceType(null, choice);
        }

        /// <summary>
        /// Change the source type
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>
        /// <param name="choice">type of choice to select</param>		
        public void ChangeSourceType(SourceBlock sourceBlockToKeep, SourceChoice choice)
        {
            // Connections are dropped before any component is removed, so no terminal is left
            // linked to a component leaving the block. ConnectAll rebuilds them at the end.
            this.DisconnectAll();

            if (this.InnerTransformer != null)
            {
                this.InnerTransformer.ElectricalComponent.Vr.ValueChanged -= this.UpdateFeederVrFromTransformer;
            }

            var oldHvNetworkFeeder = this.InnerSource != null ? this.InnerSource.ElectricalComponent as HVNetworkFeeder : null;
            if (oldHvNetworkFeeder != null)
            {
                oldHvNetworkFeeder.Sk3max.ValueChanged -= this.UpdateFeederVrFromTransformer;
                oldHvNetworkFeeder.Sk3min.ValueChanged -= this.UpdateFeederVrFromTransformer;
            }

            if (this.InnerSource != null)
            {
                this.Remove(this.InnerSource);
            }

            if (this.InnerFirstSwitchgear != null)
            {
                this.Remove(this.InnerFirstSwitchgear);
            }

            if (this.InnerTransformer != null)
            {
                this.Remove(this.InnerTransformer);
            }

            // These are cleared after removal so the CreateOrReuse calls below start from empty.
            // Components that a case does not create stay null.
            this.InnerSource = null;
            this.InnerFirstSwitchgear = null;
            this.InnerTransformer = null;

            switch (choice)
            {
                case SourceChoice.Generator:
                    this.CreateOrReuseGenerator(sourceBlockToKeep);
                    // A generator source has no MV switchgear or transformer. It only ensures the
                    // LV circuit breaker that follows the wiring system.
                    this.CreateOrReuseSecondCircuitBreaker(sourceBlockToKeep);
                    break;
                case SourceChoice.HVFeederMVTransfo:
                    this.CreateOrReuseHVNetworkFeeder(sourceBlockToKeep);
                    this.CreateOrReuseFirstSwitchgearMVSwitchGear(sourceBlockToKeep);
                    this.CreateOrReuseTransformer(sourceBlockToKeep);
                    break;
                // This case builds the same components as HVFeederMVTransfo.
                case SourceChoice.HVFeederMVFeeder:
                    this.CreateOrReuseHVNetworkFeeder(sourceBlockToKeep);
                    this.CreateOrReuseFirstSwitchgearMVSwitchGear(sourceBlockToKeep);
                    this.CreateOrReuseTransformer(sourceBlockToKeep);
                    break;
                case SourceChoice.LvFeeder:
                    this.CreateOrReuseLVNetworkFeeder(sourceBlockToKeep);
                    // The requested neutral/phase cross-section is copied only when the block
                    // already belongs to a network. A block that is not yet attached keeps the
                    // feeder's own value.
                    if (this.OwnerElectricalNetwork != null)
                    {
                        if (this.InnerSource != null && this.InnerSource != null && this.InnerSource != null)
                        {
                            ((LVNetworkFeeder)this.InnerSource.ElectricalComponent).CablesNeutralPhaseCsaRequested.Value = this.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested.Value;
                        }
                    }

                    break;
            }

            if (this.InnerSource != null)
            {
                if (this.InnerSource.ElectricalComponent is HVNetworkFeeder)
                {
                    var hvNetworkFeederSource = (HVNetworkFeeder)this.InnerSource.ElectricalComponent;
                    if (this.InnerTransformer != null)
                    {
                        // The feeder's VrFromTransformer is seeded once here. The handlers below
                        // keep it in step afterwards when Vr, Sk3max or Sk3min change.
                        hvNetworkFeederSource.VrFromTransformer.Value = this.InnerTransformer.ElectricalComponent.Vr.Value;
                        // Each handler is removed before it is added, so repeated source changes
                        // never stack duplicate subscriptions on the same transformer or feeder.
                        this.InnerTransformer.ElectricalComponent.Vr.ValueChanged -= this.UpdateFeederVrFromTransformer;

                        hvNetworkFeederSource.Sk3max.ValueChanged -= this.UpdateFeederVrFromTransformer;
                        hvNetworkFeederSource.Sk3min.ValueChanged -= this.UpdateFeederVrFromTransformer;

                        this.InnerTransformer.ElectricalComponent.Vr.ValueChanged += this.UpdateFeederVrFromTransformer;

                        hvNetworkFeederSource.Sk3max.ValueChanged += this.UpdateFeederVrFromTransformer;
                        hvNetworkFeederSource.Sk3min.ValueChanged += this.UpdateFeederVrFromTransformer;
                    }
                    else
                    {
                        // Without a transformer the feeder gets 0, so no stale transformer voltage
                        // is left on it.
                        hvNetworkFeederSource.VrFromTransformer.Value = 0;
                    }
                }
            }

            // Components are added back only after the switch and the Vr wiring, in source,
            // switchgear, transformer order.
            if (this.InnerSource != null)
            {
                this.Add(this.InnerSource);
            }

            if (this.InnerFirstSwitchgear != null)
            {
                this.Add(this.InnerFirstSwitchgear);
            }

            if (this.InnerTransformer != null)
            {
                this.Add(this.InnerTransformer);
            }

            this.ConnectAll();
        }

        /// <summary>
        /// Change the mv protection on the SourceBlock
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>
        /// <param name="choice">type of choice to select</param>		
        public void ChangeMVProtectionType(SourceBlock sourceBlockToKeep, MVProtectionChoice choice)
        {
            this.DisconnectAll();

            if (this.InnerFirstSwitchgear != null)
            {
                this.Remove(this.InnerFirstSwitchgear);
            }

            // The previous MV protection is always discarded, even when the same choice is made
            // again. CreateOrReuse may bring back the one from sourceBlockToKeep.
            this.InnerFirstSwitchgear = null;

            switch (choice)
            {
                case MVProtectionChoice.MVSwitchgear:
                    this.CreateOrReuseFirstSwitchgearMVSwitchGear(sourceBlockToKeep);
                    break;
                case MVProtectionChoice.MVProtection:
                    this.CreateOrReuseFirstSwitchgearMVProtection(sourceBlockToKeep);
                    break;
            }

            if (this.InnerFirstSwitchgear != null)
            {
                this.Add(this.InnerFirstSwitchgear);
            }

            this.ConnectAll();
        }

        /// <summary>
        /// Change the MV cable type
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>
        /// <param name="choice">Specify if we have some cables or not, and if modifiable or not</param>		
        public void ChangeMVCableType(SourceBlock sourceBlockToKeep, MVCableChoice choice)
        {
            this.DisconnectAll();

            if (this.InnerMVCable != null)
            {
                this.Remove(this.InnerMVCable);
            }

            // With NoMVCable the cable stays null, and ConnectAll then links the switchgear
            // straight to the transformer.
            this.InnerMVCable = null;

            switch (choice)
            {
                case MVCableChoice.NoMVCable:
                    break;
                case MVCableChoice.MVCable:
                    this.CreateOrReuseMVCable(sourceBlockToKeep);
                    break;
            }

            if (this.InnerMVCable != null)
            {
                this.Add(this.InnerMVCable);
            }

            this.ConnectAll();
        }

        /// <summary>
        /// Update the block after a component was added or removed.
        /// </summary>
        protected override void UpdateAfterComponentAddOrRemove()
        {
            base.UpdateAfterComponentAddOrRemove();
        }

        /// <summary>
        /// Connect each NetComponent in the block
        /// </summary>
        protected override void ConnectAll()
        {
            // The chain runs source, first switchgear, optional MV cable, transformer, LV wiring
            // system, second switchgear. Each link is made only when both ends exist.
            if (this.InnerSource != null)
            {
                if (this.InnerTransformer != null)
                {
                    if (this.InnerMVCable != null)
                    {
                        // When a transformer exists, InnerFirstSwitchgear is assumed to be set.
                        // The HV source choices create one alongside the transformer, so it is not
                        // null-checked here.
                        this.Connect(this.InnerSource.Output, this.InnerFirstSwitchgear.FirstTerminal);
                        this.Connect(this.InnerFirstSwitchgear.SecondTerminal, this.InnerMVCable.FirstTerminal);
                        this.Connect(this.InnerMVCable.SecondTerminal, this.InnerTransformer.FirstTerminal);
                    }
                    else
                    {
                        this.Connect(this.InnerSource.Output, this.InnerFirstSwitchgear.FirstTerminal);
                        this.Connect(this.InnerFirstSwitchgear.SecondTerminal, this.InnerTransformer.FirstTerminal);
                    }
                }
                else if (this.FirstLVWiringSystemItem != null)
                {
                    // Without a transformer, an LV feeder or generator feeds the wiring system
                    // directly.
                    this.Connect(this.InnerSource.Output, this.FirstLVWiringSystemItem.FirstTerminal);
                }
            }

            if (this.InnerTransformer != null && this.FirstLVWiringSystemItem != null)
            {
                this.Connect(this.InnerTransformer.SecondTerminal, this.FirstLVWiringSystemItem.FirstTerminal);
            }

            if (this.FirstLVWiringSystemItem != null && this.InnerSecondSwitchgear != null)
            {
                this.Connect(this.FirstLVWiringSystemItem.SecondTerminal, this.InnerSecondSwitchgear.FirstTerminal);
            }

            // This runs last so the output terminal reflects the components just connected.
            this.UpdateOutputTerminal();
        }

        /// <summary>
        /// Update the output terminal from the last sorted component.
        /// </summary>
        protected void UpdateOutputTerminal()
        {
            var elec = this.SortedElectricalComponents();
            if (elec.Count > 0)
            {
                // The output is the first Output terminal of the last sorted component. With no
                // components the previous output is kept, so it stays null on a new instance.
                this.output = elec[elec.Count - 1].AllTerminals.GetFirstTerminal(TerminalType.Output);
            }
        }

        /// <summary>
        /// Create or reuse LV network feeder source
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseLVNetworkFeeder(SourceBlock sourceBlockToKeep)
        {
            // A block holding an LV network feeder is marked as not mutualizable. Only
            // InitializeMutualisation sets the flag back to true.
            this.canMutualize = false;

            // An existing LV feeder is reused only if it has the right type, so a generator or HV
            // feeder from the old block is never carried over as an LV feeder.
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerSource != null && sourceBlockToKeep.InnerSource is NetLvNetworkFeeder)
            {
                // The reused component is shared by reference with sourceBlockToKeep, not copied.
                this.InnerSource = sourceBlockToKeep.InnerSource;
                return;
            }

            var lvNetworkFeeder = ElectricalComponentFactory.Instance.CreateLVNetworkFeeder();
            this.InnerSource = new NetLvNetworkFeeder(lvNetworkFeeder, this);
        }

        /// <summary>
        /// Create or reuse MV cable
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseMVCable(SourceBlock sourceBlockToKeep)
        {
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerMVCable != null)
            {
                this.InnerMVCable = sourceBlockToKeep.InnerMVCable;
                return;
            }

            var mvCable = ElectricalComponentFactory.Instance.CreateMVCable();
            this.InnerMVCable = new NetMVCable(mvCable, this);
        }

        /// <summary>
        /// Create or reuse Second circuit breaker 
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseSecondCircuitBreaker(IHasFirstLVSwitchgear sourceBlockToKeep)
        {
            // The shared base helper installs the LV circuit breaker, and this block then holds it
            // as its second switchgear.
            FunctionalBlock.CreateOrReuseFirstLVCircuitBreaker(this, sourceBlockToKeep);
        }

        /// <summary>
        /// Create or reuse synchronous generator source
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseGenerator(SourceBlock sourceBlockToKeep)
        {
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerSource != null && sourceBlockToKeep.InnerSource is NetSynchronousGenerator)
            {
                this.InnerSource = sourceBlockToKeep.InnerSource;
                return;
            }

            var synchronousGenerator = ElectricalComponentFactory.Instance.CreateSynchronousGenerator();       
            this.InnerSource = new NetSynchronousGenerator(synchronousGenerator, this);
        }

        /// <summary>
        /// Create or reuse Transformer
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseTransformer(SourceBlock sourceBlockToKeep)
        {
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerTransformer != null && sourceBlockToKeep.InnerTransformer is NetPowerTransformer)
            {
                this.InnerTransformer = sourceBlockToKeep.InnerTransformer;
                return;
            }

            var powerTransformer = ElectricalComponentFactory.Instance.CreateHVLVPowerTransformer();
            this.InnerTransformer = new NetPowerTransformer(powerTransformer, this);
        }

        /// <summary>
        /// Create or reuse MV switchgear
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseFirstSwitchgearMVSwitchGear(SourceBlock sourceBlockToKeep)
        {
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerFirstSwitchgear != null && sourceBlockToKeep.InnerFirstSwitchgear is NetMVSwitchgear)
            {
                this.InnerFirstSwitchgear = sourceBlockToKeep.InnerFirstSwitchgear;
                return;
            }

            var mvSwitchgear = ElectricalComponentFactory.Instance.CreateMVSwitchgear();
            this.InnerFirstSwitchgear = new NetMVSwitchgear(mvSwitchgear, this);
        }

        /// <summary>
        /// Create or reuse MV Protection
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseFirstSwitchgearMVProtection(SourceBlock sourceBlockToKeep)
        {
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerFirstSwitchgear != null && sourceBlockToKeep.InnerFirstSwitchgear is NetMVProtection)
            {
                this.InnerFirstSwitchgear = sourceBlockToKeep.InnerFirstSwitchgear;
                return;
            }

            var mvProtection = ElectricalComponentFactory.Instance.CreateMVProtection();
            this.InnerFirstSwitchgear = new NetMVProtection(mvProtection, this);
        }

        /// <summary>
        /// Create or reuse HV Network feeder
        /// </summary>
        /// <param name="sourceBlockToKeep">
        /// sourceBlock whose features may be used in the new sourceblock.
        /// Set to null to create a default sourceblock.
        /// </param>		
        protected void CreateOrReuseHVNetworkFeeder(SourceBlock sourceBlockToKeep)
        {
            // Unlike the other CreateOrReuse methods, the source is reused here whatever its type.
            if (sourceBlockToKeep != null && sourceBlockToKeep.InnerSource != null)
            {
                this.InnerSource = sourceBlockToKeep.InnerSource;
                return;
            }

            var hvNetworkFeeder = ElectricalComponentFactory.Instance.CreateHVNetworkFeeder();
            this.InnerSource = new NetSource(hvNetworkFeeder, this, ElectricalNetworkComponentTypeEnumeration.NetSource);
        }

        /// <summary>
        /// Gets a value indicating whether IsSynchronized function Block
        /// </summary>		
        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the manager of the list of ISynchronizedFunctionalBlocks
        /// </summary>		
        public ISynchronizedFunctionalBlockManager ParentManager
        {
            get
            {
                return this.parentManager;
            }

            set
            {
                // A null value falls back to the internal manager.
                if (value != null)
                {
                    this.parentManager = value;
                    return;
                }

                // A null value falls back to the internal manager. That manager is itself null
                // until InitializeMutualisation runs.
                this.parentManager = this.internalFunctionalBlockManager;
            }
        }

        /// <summary>
        /// Gets the internal manager.
        /// </summary>		
        public ISynchronizedFunctionalBlockManager PersonalManager
        {
            get { return this.internalFunctionalBlockManager; }
        }

        /// <summary>
        /// Gets list of ISynchronizedElectricalComponent managed in the SourceBlock.
        /// </summary>		
        public Collection<ISynchronizedElectricalComponent> SynchronizedElectricalComponents
        {
            get { return this.synchronizedElectricalComponents; }
        }

        /// <summary>
        /// Gets the main source for mutualization.
        /// </summary>		
        public NetSource MainSource
        {
            get { return this.SourceItem; }
        }

        /// <summary>
        /// Gets the main link part for mutualization.
        /// </summary>		
        public Interconnection FirstAlimentedComponentInFunctionalBlock
        {
            get
            {
                // MV switchgear or protection comes first. A generator or LV source block, which
                // has none, falls back to the wiring system.
                if (this.FirstSwitchgearItem != null)
                {
                    return this.FirstSwitchgearItem;
                }

                if (this.FirstLVWiringSystemItem != null)
                {
                    return this.FirstLVWiringSystemItem;
                }

                return null;
            }
        }

        /// <summary>
        /// This method find the same type ElectricalComponent into the ParentManager.
        /// with the same type and Id as the given parameter.
        /// </summary>
        /// <param name="theISynchronizedElectricalComponent">the ISynchronizedElectricalComponent of the same type to find in the ParentManager. The id must not be the same.</param>
        /// <returns>a list of ISynchronizedElectricalComponent found. When nothing found it return an empty list.</returns>
        public Collection<ISynchronizedElectricalComponent> FindSynchronizedOtherSameElectricalComponents(ISynchronizedElectricalComponent theISynchronizedElectricalComponent)
        {
            var index = new Collection<ISynchronizedElectricalComponent>();
            foreach (var synchronizedFunctionalBlock in this.ParentManager.SynchronizedFunctionalBlocks)
            {
                foreach (var electricalComponent in synchronizedFunctionalBlock.SynchronizedElectricalComponents)
                {
                    // Other components of the exact same runtime type across every block of the
                    // parent manager are returned, excluding the given Id. This requires
                    // ParentManager to be set.
                    if (theISynchronizedElectricalComponent.Id != electricalComponent.Id && electricalComponent.GetType() == theISynchronizedElectricalComponent.GetType())
                    {
                        index.Add(electricalComponent);
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Update Vr of the source
        /// </summary>
        /// <param name="sender">the object source of the event</param>
        /// <param name="e">the event arguments</param>
        private void UpdateFeederVrFromTransformer(object sender, EventArgs e)
        {
            // This handler assumes InnerSource and TransformerItem are still set when an event
            // fires. It is subscribed only while both exist.
            if (this.InnerSource.ElectricalSourceItem is HVNetworkFeeder)
            {
                ((HVNetworkFeeder)this.InnerSource.ElectricalSourceItem).VrFromTransformer.Value = this.TransformerItem.ElectricalComponent.Vr.Value;
            }
        }

        /// <summary>
        /// Method that calculates the S.T.S or A.T.E factor between lv and mv sides
        /// </summary>
        /// <returns>returns a factor, between 1 and +infinity</returns>
        public double CalculateLVToMVScaleFactor()
        {
            var transfo = this.InnerTransformer as NetPowerTransformer;
            if (transfo != null)
            {
                if (transfo.ElectricalComponent.VrOutputNoLoad.Value <= 0)
                {
                    return 1;
                }

                // Ratio of rated input voltage to no-load output voltage. For example, 20000 / 400
                // gives 50. A non-positive output voltage returns 1 instead of dividing, so the
                // result is never a division by zero.
                return (double)transfo.ElectricalComponent.VrInput.Value / transfo.ElectricalComponent.VrOutputNoLoad.Value;
            }

            // Calling this on a block without a power transformer, such as a generator or LV
            // feeder source, throws. Callers must check TransformerItem first.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Get current at ik
        /// </summary>
        /// <param name="isIk2Min">True if Ik at ik2 min</param>
        /// <returns>Lu in Kva (Usnr) according to Extended jointed rule</returns>
        public double CalculateLVToMVShortCircuit(bool isIk2Min)
        {
            // Applying the ik2 minimum doubles the denominator, so the Y and Z cases return half
            // the ratio. For example, sqrt(3) * 20000 / (400 * 2) gives about 43.3 instead of
            // about 86.6.
            int ik2Factor = isIk2Min ? 2 : 1;
            var transfo = this.InnerTransformer as NetPowerTransformer;
            // With no power transformer, or a non-positive no-load output voltage, the method
            // falls through and returns 1.
            if (transfo != null && transfo.ElectricalComponent.VrOutputNoLoad.Value > 0)
            {
                // Connections are stored as strings, so they are compared against the enum names
                // produced by ToString().
                if (transfo.ElectricalComponent.ConnectionInput.Value == PowerTransformerConnectionInput.Y.ToString())
                {
                    if (transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.y.ToString() || transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.yn.ToString())
                    {
                        // Y primary with a Y output carries the sqrt(3) factor and the ik2
                        // divisor. For example, sqrt(3) * 20000 / 400 gives about 86.6.
                        return Math.Sqrt(3.0) * transfo.ElectricalComponent.VrInput.Value / (transfo.ElectricalComponent.VrOutputNoLoad.Value * ik2Factor);
                    }
                }

                if (transfo.ElectricalComponent.ConnectionInput.Value == PowerTransformerConnectionInput.D.ToString())
                {
                    if (transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.y.ToString() || transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.yn.ToString())
                    {
                        // D primary with a Y output returns the plain voltage ratio, and ik2Factor
                        // is not applied here.
                        return (double)transfo.ElectricalComponent.VrInput.Value / transfo.ElectricalComponent.VrOutputNoLoad.Value;
                    }
                }

                if (transfo.ElectricalComponent.ConnectionInput.Value == PowerTransformerConnectionInput.Z.ToString())
                {
                    if (transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.z.ToString() || transfo.ElectricalComponent.ConnectionOutput.Value == PowerTransformerConnectionOutput.zn.ToString())
                    {
                        return Math.Sqrt(3.0) * transfo.ElectricalComponent.VrInput.Value / (transfo.ElectricalComponent.VrOutputNoLoad.Value * ik2Factor);
                    }
                }
            }

            // Any connection pair not matched above, including a D or Z output on a Y primary,
            // yields 1.
            return 1;
        }

        /// <summary>
        /// Gets a value indicating whether the Kernel SourceBlock the corresponding method.
        /// </summary>
        /// <returns>True if the IBlock is source block, otherwise, false</returns>
        public override bool IsSourceBlock()
        {
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the source is an LV network feeder.
        /// </summary>
        /// <returns>return true if lvsource</returns>
        public override bool IsLVNetworkFeederSourceBlock()
        {
            return this.InnerSource is NetLvNetworkFeeder;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can mutualize.
        /// </summary>
        /// <returns>true if no network feeder for example. No block that must not be duplicated</returns>
        public override bool CanMutualize()
        {
            return this.canMutualize;
        }

        /// <summary>
        /// Gets a valid functional block with the requested component switching.
        /// </summary>
        /// <param name="oldElectricalNetworkComponent">The electrical network component that is being changed.</param>
        /// <param name="newComponentType">The new switched component type.</param>
        /// <returns>
        /// The functional block with the electrical network component replaced by a switched component.
        /// </returns>
        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }

            // The position and old type are captured before any swap, because the swap replaces
            // the component.
            var linkPositionInBlock = getLinkPositionInBlock(
                                                            this,
                                                            oldElectricalNetworkComponent.ElectricalComponent);
            var oldType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;

            // When switching is not allowed, the block is returned unchanged without an exception.
            if (this.CanComponentBeSwitched())
            {
                var isSwitchingDone = false;

                // Swap Cable <> Busbar
                if (this.InnerWiringSystem != null
                    && oldElectricalNetworkComponent.Id == this.InnerWiringSystem.Id)
                {
                    if (oldType == ElectricalNetworkComponentTypeEnumeration.NetCable
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        // Passing this block as the block to keep lets the base helper reuse
                        // matching parts of the current block.
                        FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
                        isSwitchingDone = true;
                    }
                    else if (oldType == ElectricalNetworkComponentTypeEnumeration.NetBts
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
                        isSwitchingDone = true;
                    }
                }

                // Swap CB <> NetFuse
                if (!isSwitchingDone
                    && this.InnerSecondSwitchgear != null
                    && oldElectricalNetworkComponent.Id == this.InnerSecondSwitchgear.Id)
                {
                    if (oldType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.FuseType);
                        isSwitchingDone = true;
                    }
                    else if (oldType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
                        isSwitchingDone = true;
                    }
                }

                if (isSwitchingDone == false)
                {
                    // A component or type pair that matches neither swap is rejected, and
                    // BlockType stays unchanged.
                    throw new NotSupportedException();
                }

                // The block type is updated only after a successful swap.
                this.BlockType = GetConvertedBlockTypeComponent(oldType, newComponentType, linkPositionInBlock);
            }

            return this;
        }
    }
}
