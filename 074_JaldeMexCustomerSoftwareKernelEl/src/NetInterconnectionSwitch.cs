using System;
using System.Collections.Generic;
using System.ComponentModel;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Represents the electrical component item for net interconnection switch.
	/// </summary>
	[Serializable]
	public abstract class NetInterconnectionSwitch : Interconnection, IEnclosedIntoBoxComponent, IIdentifiable, ISwitchCoordinated, IExploitationModeSwitchComponent, IHasRcdResult, IHasModularContactorResult, IHasMotorStarterResult, IHasContactorResult, IHasSoftStarterResult, IHasThermalRelayResult, ICauseVoltageDrop
	{


		public abstract RcdSolutionWishes RcdWishes { get; set; }

		public abstract void UpdateRcdWishes();

		#region Properties
		
		#region IEnclosedIntoBox implementation
		private IBoxComponent boxComponentProperty;
		#endregion

        #region ISwitchCoordinated implementation
        private ISwitchCoordinator parentSwitchCoordinator;
		private ISwitchCoordinator rootSwitchCoordinator;
		#endregion

		[NonSerialized]
		private RcdDisplayResult _rcdDisplayedResult;
		[NonSerialized]
		private RcdSizingResult  _rcdSizingResult;

		[NonSerialized]
		private ContactorDisplayResult _contactorDisplayedResult;
		[NonSerialized]
		private ContactorSizingResult _contactorSizingResult;
		
		[NonSerialized]
		private ThermalRelayDisplayResult _thermalRelayDisplayedResult;
		[NonSerialized]
		private ThermalRelaySizingResult _thermalRelaySizingResult;
		
		[NonSerialized]
		private SoftStarterDisplayResult _softStarterDisplayedResult;
		[NonSerialized]
		private SoftStarterSizingResult _softStarterSizingResult;

		[NonSerialized]
		private ModularContactorDisplayResult _modularContactorDisplayResult;
		[NonSerialized]
		private ModularContactorSizingResult _modularContactorSizingResult;
		
		private ISwitchCoordinator prioritaryCoordinator;

		/// <summary>
		/// Defines if the interconnection switch is closed or not for all existing
		/// exploitation mode.
		/// </summary>
		private ExploitationModeComponentDictionary<bool> isClosedProperty = new ExploitationModeComponentDictionary<bool>();
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="NetInterconnectionSwitch"/> class.
		/// </summary>
		/// <param name="electricalComponentItem">The electrical component item.</param>
		/// <param name="block">The block.</param>
		/// <param name="theElectricalNetworkComponentType">Electrical network component type</param>
		/// <remarks>
		/// The electrical component item can be null. 
		/// </remarks>
		protected NetInterconnectionSwitch(ElectricalComponent electricalComponentItem, FunctionalBlock block
			, ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
			: base(electricalComponentItem, block, theElectricalNetworkComponentType)
        {
        }
        #endregion

        #region Override Base Class functions
        #region Compatibility with Kernel project version 0.1
        /// <summary>
        /// Restores the fields of an older project layout; the closed-state dictionary passed in
        /// replaces the current one, with no copy made.
        /// </summary>
        protected void ModifyForKernelProjectDevVersion0X1Compatibity
            (IBoxComponent theIBoxComponent
            , ExploitationModeComponentDictionary<bool> theIsClosedProperty
            , ISwitchCoordinator theParentSwitchCoordinator
            , ISwitchCoordinator theRootSwitchCoordinator)
        {
            boxComponentProperty = theIBoxComponent;
            isClosedProperty = theIsClosedProperty;
            this.parentSwitchCoordinator = theParentSwitchCoordinator;
            this.rootSwitchCoordinator = theRootSwitchCoordinator;

			// After restoring old state, the voltage flag of every mode is rebuilt from the
			// terminals, because it is not among the restored fields.
			foreach (Guid exploitationModeId in this.ExploitationElectricalComponentDictionary.Keys)
			{
				this.setVoltageDefinedState(exploitationModeId);
			}
		}
        #endregion Compatibility with Kernel project version 0.1

        #region Compatibility with Kernel project version 0.30
		/// <summary>
		/// Puts the maximum phase current into the rating; this throws if the component is not a
		/// Switchgear.
		/// </summary>
		public void ModifyForKernelProjectDevVersion0X30Compatibity()
		{ 
            ((Switchgear)this.ElectricalComponent).ISizePhaseUser.Value = this.MaximumPhaseCurrent;
		}
		/// <summary>
		/// Gets or sets the closed state for all exploitation modes.
		/// </summary>
		public ExploitationModeComponentDictionary<bool> IsClosedProperty
		{
			get { return this.isClosedProperty; }
			set { this.isClosedProperty = value; }
		}
		#endregion Compatibility with Kernel project version 0.30

        #region IEnclosedIntoBoxComponent implementation

        /// <summary>
        /// Gets the box in which the component is enclosed.
        /// </summary>
        public IBoxComponent BoxComponent
        {
            get { return boxComponentProperty;}
            set
            {
                // The old box drops this component from its enclosed list; adding it to the new
                // box is not done here.
                if (boxComponentProperty != value)
                {
                    IBoxComponent oldBoxComponent = boxComponentProperty;
                    boxComponentProperty = value;
                    if (oldBoxComponent != null)
                    {
                        oldBoxComponent.EnclosedComponentDictionary.Remove(this);
                    }
                }
            }
        }
        #endregion

        #region ISwitchCoordinated implementation
        /// <summary>
        /// Set or get the method / interface used for the synchronous update of the connection.
        /// </summary>
        public ISwitchCoordinator ParentSwitchCoordinator
        {
            get { return parentSwitchCoordinator; }
            set { parentSwitchCoordinator = value; }
        }

        /// <summary>
        /// Set or get the root switch coordinator.
        /// </summary>
        public ISwitchCoordinator RootSwitchCoordinator
        {
            get { return rootSwitchCoordinator; }
            set { rootSwitchCoordinator = value; }
        }

        /// <summary>
        /// True if the switch is closed, false otherwise.
        /// </summary>
        /// <param name="exploitationModeId">Exploitation mode ID</param>
        public bool IsClosed(Guid exploitationModeId)
        {
            // An unknown mode, or a component that does not coordinate switching, reads as open.
            if (this.ExploitationElectricalComponentDictionary.ContainsKey(exploitationModeId))
            {
                IExploitationSwitchCoordinated theExploitationSwitchCoordinated = this.ExploitationElectricalComponentDictionary[exploitationModeId] as IExploitationSwitchCoordinated;
                if (theExploitationSwitchCoordinated != null)
                {
                    return theExploitationSwitchCoordinated.IsClosed.Value;
                }
            }
            return false;
        }

        /// <summary>
        /// Set close state close
        /// </summary>
        public void SetCloseStateClose(Guid exploitationModeId, bool closeState)
        {
            // Unlike IsClosed, an unknown mode throws here instead of being ignored.
            IExploitationSwitchCoordinated theExploitationSwitchCoordinated = this.ExploitationElectricalComponentDictionary[exploitationModeId] as IExploitationSwitchCoordinated;
            if (theExploitationSwitchCoordinated != null)
            {
                theExploitationSwitchCoordinated.IsClosed.Value = closeState;
            }
        }
        #endregion ISwitchCoordinated implementation
        #endregion

        #region IHasContactorResult Members

        /// <summary>
        /// Gets or sets the displayed result.
        /// </summary>
        /// <value>The displayed result.</value>
        public ContactorDisplayResult ContactorDisplayedResult
        {
            get
            {
                if (_contactorDisplayedResult == null)
                {
                    _contactorDisplayedResult = CreateContactorDisplayResult();
                }
                // The display is refreshed on each read while a solution exists but is not yet
                // marked correct, so reading the property can write to it.
                if (ContactorSizingResult != null && ContactorSizingResult.CurrentSolution != null && !_contactorDisplayedResult.IsCurrentSolutionOk)
                {
                    ContactorSizingResult.UpdateDisplayedValue(_contactorDisplayedResult, ElectricalComponent);
                }
                return _contactorDisplayedResult;
            }
            set
            {
                _contactorDisplayedResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the contactor sizing result.
        /// </summary>
        /// <value>The contactor sizing result.</value>
        public ContactorSizingResult ContactorSizingResult
        {
            get
            {
                if (_contactorSizingResult == null)
                {
                    _contactorSizingResult = new ContactorSizingResult();
                    // The sizing results are not serialized, so after loading they are created
                    // empty on first read and wired to the display.
                    _contactorSizingResult.PropertyChanged += new PropertyChangedEventHandler(ContactorSizingResultPropertyPropertyChanged);
                }
                return _contactorSizingResult;
            }
            set
            {
                if (_contactorSizingResult != null)
                {
                    // A new delegate over the same method unsubscribes the same handler, since
                    // delegates of one target and method compare equal.
                    _contactorSizingResult.PropertyChanged -= new PropertyChangedEventHandler(ContactorSizingResultPropertyPropertyChanged);
                }

                _contactorSizingResult = value;
                if (_contactorSizingResult != null)
                {
                    _contactorSizingResult.PropertyChanged += new PropertyChangedEventHandler(ContactorSizingResultPropertyPropertyChanged);

                    // A new result is pushed into the component and the display straight away,
                    // instead of waiting for a change event.
                    UpdateContactorDisplayedValue();
                }
                else if (ContactorDisplayedResult != null)
                {
                    ContactorDisplayedResult.SetNoResults();
                }
            }
        }
        static private ContactorDisplayResult CreateContactorDisplayResult()
        {
            ContactorDisplayResult aContactorDisplayResult = DisplayResultFactory.Instance.CreateContactorDisplayResult();
            aContactorDisplayResult.IsManualChoiceEnabled = true;
            aContactorDisplayResult.IsAlternateChoiceEnabled = true;
            aContactorDisplayResult.IsManualOrAlternateChoiceManaged = true;
            return aContactorDisplayResult;
        }
        /// <summary>
        /// Updates the displayed value.
        /// </summary>
        public void UpdateContactorDisplayedValue()
        {
            // The getter never returns null, so this branch runs only if that getter is changed.
            if (ContactorSizingResult == null)
            {
                ContactorDisplayedResult.SetAllPropertertiesIsApplicable(false);
                ContactorDisplayedResult.SetNoResults();
            }
            else
            {
                if (ContactorSizingResult.CurrentSolution != null)
                {
                    // The chosen solution is written to the component before the display is
                    // refreshed, so the display reflects the updated component.
                    ContactorSizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
                }
                if (ContactorDisplayedResult != null)
                {
                    ContactorSizingResult.UpdateDisplayedValue(ContactorDisplayedResult, ElectricalComponent);
                }
            }
        }

        void ContactorSizingResultPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a new solution or a change of choice type alters what is shown; other property
            // changes are ignored.
            if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
            {
                UpdateContactorDisplayedValue();
            }
        }
        #endregion IHasContactorResult Members
        #region IHasThermalRelayResult Members

        /// <summary>
        /// Gets or sets the displayed result.
        /// </summary>
        /// <value>The displayed result.</value>
        public ThermalRelayDisplayResult ThermalRelayDisplayedResult
        {
            get
            {
                if (_thermalRelayDisplayedResult == null)
                {
                    _thermalRelayDisplayedResult = CreateThermalRelayDisplayResult();
                }
                if (ThermalRelaySizingResult != null && ThermalRelaySizingResult.CurrentSolution != null && !_thermalRelayDisplayedResult.IsCurrentSolutionOk)
                {
                    ThermalRelaySizingResult.UpdateDisplayedValue(_thermalRelayDisplayedResult);
                }
                return _thermalRelayDisplayedResult;
            }
            set
            {
                _thermalRelayDisplayedResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the thermal relay sizing result.
        /// </summary>
        /// <value>The thermal relay sizing result.</value>
        public ThermalRelaySizingResult ThermalRelaySizingResult
        {
            get
            {
                if (_thermalRelaySizingResult == null)
                {
                    _thermalRelaySizingResult = new ThermalRelaySizingResult();
                    _thermalRelaySizingResult.PropertyChanged += new PropertyChangedEventHandler(ThermalRelaySizingResultPropertyPropertyChanged);
                }
                return _thermalRelaySizingResult;
            }
            set
            {
                if (_thermalRelaySizingResult != null)
                {
                    _thermalRelaySizingResult.PropertyChanged -= new PropertyChangedEventHandler(ThermalRelaySizingResultPropertyPropertyChanged);
                }

                _thermalRelaySizingResult = value;
                if (_thermalRelaySizingResult != null)
                {
                    _thermalRelaySizingResult.PropertyChanged += new PropertyChangedEventHandler(ThermalRelaySizingResultPropertyPropertyChanged);

                    UpdateThermalRelayDisplayedValue();
                }
                else if (ThermalRelayDisplayedResult != null)
                {
                    ThermalRelayDisplayedResult.SetNoResults();
                }
            }
        }
        static private ThermalRelayDisplayResult CreateThermalRelayDisplayResult()
        {
            ThermalRelayDisplayResult aThermalRelayDisplayResult = DisplayResultFactory.Instance.CreateThermalRelayDisplayResult();
            aThermalRelayDisplayResult.IsManualChoiceEnabled = true;
            aThermalRelayDisplayResult.IsAlternateChoiceEnabled = true;
            aThermalRelayDisplayResult.IsManualOrAlternateChoiceManaged = true;
            return aThermalRelayDisplayResult;
        }
        /// <summary>
        /// Updates the displayed value.
        /// </summary>
        public void UpdateThermalRelayDisplayedValue()
        {
            if (ThermalRelaySizingResult == null)
            {
                ThermalRelayDisplayedResult.SetAllPropertertiesIsApplicable(false);
                ThermalRelayDisplayedResult.SetNoResults();
            }
            else
            {
                if (ThermalRelaySizingResult.CurrentSolution != null)
                {
                    ThermalRelaySizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
                }
                if (ThermalRelayDisplayedResult != null)
                {
                    ThermalRelaySizingResult.UpdateDisplayedValue(ThermalRelayDisplayedResult);
                }
            }
        }
        void ThermalRelaySizingResultPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
            {
                UpdateThermalRelayDisplayedValue();
            }
        }
        #endregion IHasThermalRelayResult Members
        #region IHasRcdResult Members

        /// <summary>
        /// Gets or sets the displayed result.
        /// </summary>
        /// <value>The displayed result.</value>
        public RcdDisplayResult RcdDisplayedResult
        {
            get
            {
                if (_rcdDisplayedResult == null)
                {
                    _rcdDisplayedResult = CreateRcdDisplayResult();
                }
                if (RcdSizingResult != null && RcdSizingResult.CurrentSolution != null && !_rcdDisplayedResult.IsCurrentSolutionOk)
                {
                    RcdSizingResult.UpdateDisplayedValue(_rcdDisplayedResult, ElectricalComponent);
                }
                return _rcdDisplayedResult;
            }
            set
            {
                _rcdDisplayedResult = value;
            }
        }

		/// <summary>
		/// Gets or sets the rcd sizing result.
		/// </summary>
		/// <value>The rcd sizing result.</value>
		public RcdSizingResult RcdSizingResult
        {
            get
            {
                if (_rcdSizingResult == null)
                {
                    _rcdSizingResult = new RcdSizingResult();
					_rcdSizingResult.PropertyChanged += new PropertyChangedEventHandler(rcdSizingResultProperty_PropertyChanged);
                }
                return _rcdSizingResult;
            }
            set 
            {
				if (_rcdSizingResult != null)
				{
					_rcdSizingResult.PropertyChanged -= new PropertyChangedEventHandler(rcdSizingResultProperty_PropertyChanged);
				}

				_rcdSizingResult = value;
				if (_rcdSizingResult != null)
				{
					_rcdSizingResult.PropertyChanged += new PropertyChangedEventHandler(rcdSizingResultProperty_PropertyChanged);

					UpdateRcdDisplayedValue();
				}
				else if (RcdDisplayedResult != null)
				{
					RcdDisplayedResult.SetNoResults();
				}
			}
        }
		/// <summary>
		/// Is RCD required for component
		/// </summary>
		/// <value><c>true</c> if [RCD is required]; otherwise, <c>false</c>.</value>
		public bool RcdIsRequired
		{
			get
			{
				// Throws if the component is not an IRcdOwner.
				return ((IRcdOwner)ElectricalComponent).HasRcd.Value;
			}

		}

        private RcdDisplayResult CreateRcdDisplayResult()
        {

            RcdDisplayResult aRcdDisplayResult = DisplayResultFactory.Instance.CreateRcdDisplayResult();
			aRcdDisplayResult.IsManualChoiceEnabled = true;
			aRcdDisplayResult.IsAlternateChoiceEnabled = true;
			aRcdDisplayResult.IsManualOrAlternateChoiceManaged = true;

			// Surge arrester blocks allow no manual RCD choice, only the alternate one.
			if (this.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType
				|| this.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType)
			{
				aRcdDisplayResult.IsManualChoiceEnabled = false;
				aRcdDisplayResult.IsManualOrAlternateChoiceManaged = true;
			}
            return aRcdDisplayResult;
        }
        /// <summary>
        /// Updates the displayed value.
        /// </summary>
        public void UpdateRcdDisplayedValue()
        {
            if (RcdSizingResult == null)
            {
                RcdDisplayedResult.SetAllPropertertiesIsApplicable(false);
                RcdDisplayedResult.SetNoResults();
            }
            else
            {
                if (RcdSizingResult.CurrentSolution != null)
                {
                    RcdSizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
                }
                if (RcdDisplayedResult != null)
                {
                    RcdSizingResult.UpdateDisplayedValue(RcdDisplayedResult, ElectricalComponent);
                }
            }
        }

		public override void CleanAllEvents()
		{
			base.CleanAllEvents();

			// Reading these properties creates the display results when they are missing, so the
			// checks never skip a call. Thermal relay and soft starter results are not cleaned
			// here.
			if (this.RcdDisplayedResult != null)
			{
				this.RcdDisplayedResult.CleanAllEvents();
			}
			if (this.ContactorDisplayedResult != null)
			{
				this.ContactorDisplayedResult.CleanAllEvents();
			}
			if (this.ModularContactorDisplayedResult != null)
			{
				this.ModularContactorDisplayedResult.CleanAllEvents();
			}
		}

        private void rcdSizingResultProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
            {
                UpdateRcdDisplayedValue();
            }
        }
        #endregion IHasRcdResult Members

		#region IHasModularContactorResult Members

		public ModularContactorSizingResult ModularContactorSizingResult
		{
			get
			{
				if (_modularContactorSizingResult == null)
				{
					_modularContactorSizingResult = new ModularContactorSizingResult();
					_modularContactorSizingResult.PropertyChanged += new PropertyChangedEventHandler(ModularContactorSizingResultPropertyPropertyChanged);
				}
				return _modularContactorSizingResult;
			}
			set
			{
				if (_modularContactorSizingResult != null)
				{
					_modularContactorSizingResult.PropertyChanged -= new PropertyChangedEventHandler(ModularContactorSizingResultPropertyPropertyChanged);
				}

				_modularContactorSizingResult = value;
				if (_modularContactorSizingResult != null)
				{
					_modularContactorSizingResult.PropertyChanged += new PropertyChangedEventHandler(ModularContactorSizingResultPropertyPropertyChanged);

					UpdateModularContactorDisplayedValue();
				}
				else if (ModularContactorDisplayedResult != null)
				{
					ModularContactorDisplayedResult.SetNoResults();
				}
			}
		}

		public ModularContactorDisplayResult ModularContactorDisplayedResult
		{
			get
			{
				if (_modularContactorDisplayResult == null)
				{
					_modularContactorDisplayResult = CreateModularContactorDisplayResult();
				}
				if (ModularContactorSizingResult != null && ModularContactorSizingResult.CurrentSolution != null && !_modularContactorDisplayResult.IsCurrentSolutionOk)
				{
					ModularContactorSizingResult.UpdateDisplayedValue(_modularContactorDisplayResult, ElectricalComponent);
				}
				return _modularContactorDisplayResult;
			}
			set
			{
				_modularContactorDisplayResult = value;
			}
		}

		/// <summary>
		/// Updates the displayed value.
		/// </summary>
		public void UpdateModularContactorDisplayedValue()
		{
			if (ModularContactorSizingResult == null)
			{
				ModularContactorDisplayedResult.SetAllPropertertiesIsApplicable(false);
				ModularContactorDisplayedResult.SetNoResults();
			}
			else
			{
				if (ModularContactorSizingResult.CurrentSolution != null)
				{
                    ModularContactorSizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
				}
				if (ModularContactorDisplayedResult != null)
				{
					ModularContactorSizingResult.UpdateDisplayedValue(ModularContactorDisplayedResult, ElectricalComponent);
				}
			}
		}

		private ModularContactorDisplayResult CreateModularContactorDisplayResult()
		{
			ModularContactorDisplayResult aModularContactorDisplayResult = DisplayResultFactory.Instance.CreateModularContactorDisplayResult();
            // Unlike the other devices, the modular contactor display offers neither manual nor
            // alternate choice.
            aModularContactorDisplayResult.IsManualChoiceEnabled = false;
            aModularContactorDisplayResult.IsAlternateChoiceEnabled = false;
			aModularContactorDisplayResult.IsManualOrAlternateChoiceManaged = false;
			return aModularContactorDisplayResult;
		}
		private void ModularContactorSizingResultPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
			{
				UpdateModularContactorDisplayedValue();
			}
		}

		#endregion

		#region IHasSoftStarterResult Members

		public SoftStarterDisplayResult SoftStarterDisplayedResult
		{
			get
			{
				if (_softStarterDisplayedResult == null)
				{
					_softStarterDisplayedResult = CreateSoftStarterDisplayResult();
				}
				if (SoftStarterSizingResult != null && SoftStarterSizingResult.CurrentSolution != null && !_softStarterDisplayedResult.IsCurrentSolutionOk)
				{
					SoftStarterSizingResult.UpdateDisplayedValue(_softStarterDisplayedResult, ElectricalComponent);
				}
				return _softStarterDisplayedResult;
			}
			set
			{
				_softStarterDisplayedResult = value;
			}
		}

		public SoftStarterSizingResult SoftStarterSizingResult
		{
			get
			{
				if (_softStarterSizingResult == null)
				{
					_softStarterSizingResult = new SoftStarterSizingResult();
					_softStarterSizingResult.PropertyChanged += new PropertyChangedEventHandler(softStarterSizingResultProperty_PropertyChanged);
				}
				return _softStarterSizingResult;
			}
			set
			{
				if (_softStarterSizingResult != null)
				{
					_softStarterSizingResult.PropertyChanged -= new PropertyChangedEventHandler(softStarterSizingResultProperty_PropertyChanged);
				}

				_softStarterSizingResult = value;
				if (_softStarterSizingResult != null)
				{
					_softStarterSizingResult.PropertyChanged += new PropertyChangedEventHandler(softStarterSizingResultProperty_PropertyChanged);

					UpdateSoftStarterDisplayedValue();
				}
				else if (SoftStarterDisplayedResult != null)
				{
					SoftStarterDisplayedResult.SetNoResults();
				}
			}
		}

		public void UpdateSoftStarterDisplayedValue()
		{
			if (SoftStarterSizingResult == null)
			{
				SoftStarterDisplayedResult.SetAllPropertertiesIsApplicable(false);
				SoftStarterDisplayedResult.SetNoResults();
			}
			else
			{
				if (SoftStarterSizingResult.CurrentSolution != null)
				{
					SoftStarterSizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
				}
				if (SoftStarterDisplayedResult != null)
				{
					SoftStarterSizingResult.UpdateDisplayedValue(SoftStarterDisplayedResult, ElectricalComponent);
				}
			}
		}

		static private SoftStarterDisplayResult CreateSoftStarterDisplayResult()
		{
			SoftStarterDisplayResult aSoftStarterDisplayResult = DisplayResultFactory.Instance.CreateSoftStarterDisplayResult();
			aSoftStarterDisplayResult.IsManualChoiceEnabled = true;
			aSoftStarterDisplayResult.IsAlternateChoiceEnabled = true;
			aSoftStarterDisplayResult.IsManualOrAlternateChoiceManaged = true;
			return aSoftStarterDisplayResult;
		}

		void softStarterSizingResultProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
			{
				UpdateSoftStarterDisplayedValue();
			}
		}

		#endregion IHasSoftStarterResult Members

		#region Electrical Calculation

		protected override List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
		{
			if (this != null)
			{
				// The indexer throws if the mode is unknown, so the mode must already be
				// registered for this component.
				ExploitationElectricalNetworkComponent ExploitationElectricalComponentItem = this.ExploitationElectricalComponentDictionary[theExploitationModeId];
                ExploitationElectricalComponentItem.CalculateSourceCurrent();
				// Determine the list of modified terminals.
				List<Terminal> listTerminalModified = null;
				// Only a closed switch passes values on; when open, null is returned rather than
				// an empty list.
				if (((IExploitationSwitchCoordinated)ExploitationElectricalComponentItem).IsClosed.Value)
				{
					listTerminalModified = new List<Terminal>();
					foreach (Terminal theT in this.AllTerminals.Values)
					{
						// Only output terminals receive values, and only in modes they take part
						// in.
						if (theT.Type == TerminalType.Output && theT.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
						{
							bool modif = false;
							ExploitationTerminal theTerminalInExploitationMode = theT.ExploitationTerminalDictionary[theExploitationModeId];
							// A connected output carries the component's current and powers; an
							// unconnected one is reset to zero so stale values do not remain.
							if (theT.ConnectedConnection != null)
							{
								if (theTerminalInExploitationMode.ThreePhasesSourceCurrent != ExploitationElectricalComponentItem.ThreePhasesSourceCurrent)
								{
									theTerminalInExploitationMode.ThreePhasesSourceCurrent = ExploitationElectricalComponentItem.ThreePhasesSourceCurrent;
									modif = true;
								}
								if (theTerminalInExploitationMode.SourcePower != ExploitationElectricalComponentItem.SourcePower)
								{
									theTerminalInExploitationMode.SourcePower = ExploitationElectricalComponentItem.SourcePower;
									modif = true;
								}
								if (theTerminalInExploitationMode.PowerDemand != ExploitationElectricalComponentItem.PowerDemand)
								{
									theTerminalInExploitationMode.PowerDemand = ExploitationElectricalComponentItem.PowerDemand;
									modif = true;
								}
								if (theTerminalInExploitationMode.DistortingPowerDemand != ExploitationElectricalComponentItem.DistortingPowerDemand)
								{
									theTerminalInExploitationMode.DistortingPowerDemand = ExploitationElectricalComponentItem.DistortingPowerDemand;
									modif = true;
								}
							}
							else
							{
								if (theTerminalInExploitationMode.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
								{
									theTerminalInExploitationMode.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
									modif = true;
								}
								if (theTerminalInExploitationMode.SourcePower != ThreePhasesElectricalPower.Zero)
								{
									theTerminalInExploitationMode.SourcePower = ThreePhasesElectricalPower.Zero;
									modif = true;
								}
								if (theTerminalInExploitationMode.PowerDemand != ThreePhasesElectricalPower.Zero)
								{
									theTerminalInExploitationMode.PowerDemand = ThreePhasesElectricalPower.Zero;
									modif = true;
								}
								if (theTerminalInExploitationMode.DistortingPowerDemand != ThreePhasesElectricalPower.Zero)
								{
									theTerminalInExploitationMode.DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
									modif = true;
								}
							}
							// Only terminals whose values actually changed are returned, so
							// propagation stops where nothing moved.
							if (modif)
							{
								listTerminalModified.Add(theT);
							}
						}
					}
				}

                Switchgear aSwitchgearBlock = this.ElectricalComponent as Switchgear;
                if (aSwitchgearBlock != null && this.ElectricalComponent != null)
                {
                    //for not locked switchgear : size on feeder current on source feeder or transformer : CurrentMaxSource
                    //for source feeders of low voltage network : size on LV secondary feeders : CurrentMaxDemand
                    if (!aSwitchgearBlock.ISizePhaseUser.IsLocked)
                    {
                        SourceBlock aSourceBlock = this.OwnerFunctionalBlock as SourceBlock;

                        // The plain rule first; an LV network feeder source block then replaces it
                        // below with the demand current.
                        aSwitchgearBlock.ISizePhaseUser.Value = aSourceBlock != null ? CurrentMaxSource : MaximumPhaseCurrent;
                       
                         if (aSourceBlock != null && aSourceBlock.IsLVNetworkFeederSourceBlock())
                        {
                            aSwitchgearBlock.ISizePhaseUser.Value = CurrentMaxDemand;
                            // Synchronized feeders of the same source block receive the same
                            // rating so the copies stay equal.
                            var LvFeederSourceList = aSourceBlock.FindSynchronizedOtherSameElectricalComponents(aSwitchgearBlock as ISynchronizedElectricalComponent);
                            foreach (ISynchronizedElectricalComponent aSynchronizedFeederSwitchgear in LvFeederSourceList)
                            {
                                Switchgear aFeederSwitchgear = aSynchronizedFeederSwitchgear as Switchgear;
                                if (aFeederSwitchgear != null)
                                {
                                    // set LvFeederSourceList current to get same as source
                                    aFeederSwitchgear.ISizePhaseUser.Value = aSwitchgearBlock.ISizePhaseUser.Value;
                                }
                            }
                        }     
                    }
                }
                return listTerminalModified;
			}
			else
			{
				return base.DoPropagateSourceCurrent(theExploitationModeId, theTerminal);
			}
		}

		protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
		{
			List<Terminal> listModifiedTerminals = base.DoPropagatePowerDemand(theExploitationModeId, theTerminal);

            Switchgear aSwitchgearBlock = this.ElectricalComponent as Switchgear;
            if (aSwitchgearBlock != null && !aSwitchgearBlock.ISizePhaseUser.IsLocked)
            {
                bool isFeederSwitchGear = true;
                var theOwnerSwitchBlockList = this.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();
                // In a block that is not an LV transformer and holds several switches, a locked
                // sibling wins: this switch copies its rating and becomes locked too, so later
                // passes skip it.
                if (!this.OwnerFunctionalBlock.isLVTransformerBlock() && theOwnerSwitchBlockList.Count > 1)
                {
                    for (int i = 0; i < theOwnerSwitchBlockList.Count; i++)
                    {
                        NetInterconnectionSwitch SwitchNetSwitchGear = theOwnerSwitchBlockList[i];
                        // A switch whose ElectricalComponent is not a Switchgear makes this cast
                        // throw, so every switch in the owner block is expected to carry one.
                        if (SwitchNetSwitchGear.ElectricalComponent.Id != aSwitchgearBlock.Id
                            && ((Switchgear)SwitchNetSwitchGear.ElectricalComponent).ISizePhaseUser.IsLocked)
                        {
                            aSwitchgearBlock.ISizePhaseUser.Value = ((Switchgear)SwitchNetSwitchGear.ElectricalComponent).ISizePhaseUser.Value;
                            aSwitchgearBlock.ISizePhaseUser.IsLocked = true;
                            isFeederSwitchGear = false;
                            break;
                        }
                    }
                }
                // Rating by block kind: load and interconnection blocks use the maximum phase
                // current, source blocks use the demand for LV feeders and the source current
                // otherwise, and any other block uses the current with Ku applied.
                if (isFeederSwitchGear)
                {
                    if (this.OwnerFunctionalBlock is LoadBlock || this.OwnerFunctionalBlock is InterconnectionBlock)
                    {
                        aSwitchgearBlock.ISizePhaseUser.Value = this.MaximumPhaseCurrent;
                    }
                    else if (this.OwnerFunctionalBlock is SourceBlock
                        && !aSwitchgearBlock.ISizePhaseUser.IsLocked)
                    {
                        if (this.OwnerFunctionalBlock.IsLVNetworkFeederSourceBlock())
                        {
                            aSwitchgearBlock.ISizePhaseUser.Value = CurrentMaxDemand;
                        }
                        else
                        {
                            aSwitchgearBlock.ISizePhaseUser.Value = CurrentMaxSource;
                        }

                    }
                    
                    else
                    {
                        aSwitchgearBlock.ISizePhaseUser.Value = this.MaximumPhaseCurrentWithKu;
                    }
                }
            }
            return listModifiedTerminals;
		}

		protected override List<Terminal> DoPropagateVoltageDefined(Guid theExploitationModeId, Terminal theTerminal)
		{
			if (this != null)
			{
				// To determine if the voltage becomes defined or not
				List<Terminal> listOfAllTerminal = new List<Terminal>();
				// An open switch does not pass voltage on, but 928 still recomputes its own state
				// from whatever terminals hold.
				if (((IExploitationSwitchCoordinated)this.ExploitationElectricalComponentDictionary[theExploitationModeId]).IsClosed.Value)
				{
					ExploitationElectricalNetworkComponent ExploitationElectricalComponentItem = this.ExploitationElectricalComponents[theExploitationModeId];
					foreach (Terminal theT in this.AllTerminals.Values)
					{
						if (theT.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
						{
							// Without a source terminal the component's own state is pushed out;
							// otherwise the source terminal's state is copied to every terminal,
							// the source included, where it is already equal.
							if (theTerminal == null)
							{
								if (theT.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != ExploitationElectricalComponentItem.IsVoltageDefined.Value)
								{
									theT.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = ExploitationElectricalComponentItem.IsVoltageDefined.Value;
									listOfAllTerminal.Add(theT);
								}
							}
							else
							{
								if (theT.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
								{
									theT.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined;
									listOfAllTerminal.Add(theT);
								}
							}
						}
					}
				}
				setVoltageDefinedState(theExploitationModeId);
				return listOfAllTerminal;
			}
			else
			{
				return base.DoPropagateVoltageDefined(theExploitationModeId, theTerminal);
			}
		}

		/// <summary>
		/// Set VoltageDefinedState
		/// </summary>
		/// <param name="theExploitationModeId"></param>
		private void setVoltageDefinedState(Guid theExploitationModeId)
		{
			bool ourIsVoltageDefined = false;
			foreach (Terminal theT in this.AllTerminals.Values)
			{
				if (theT.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId)
					&& theT.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
				{
					ourIsVoltageDefined = true;
					break;
				}
			}
			// Written only on change so that listeners of IsVoltageDefined are not raised for
			// nothing.
			if (this.ExploitationElectricalComponentDictionary[theExploitationModeId].IsVoltageDefined.Value != ourIsVoltageDefined)
			{
				this.ExploitationElectricalComponentDictionary[theExploitationModeId].IsVoltageDefined.Value = ourIsVoltageDefined;
			}
		}

		protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
		{
			if (this != null)
			{
				List<Terminal> listOfAllTerminal = new List<Terminal>();
				if (this.ElectricalComponent != null && theTerminal != null)
				{
					if (this.ElectricalComponent.SystemEarthingArrangement.Value != theTerminal.SEA.ToString())
					{
						// The source arrangement is taken unless the change arrives on an output
						// terminal of a locked component; even then it is taken when the terminal
						// is not IT or the component is not TT, provided the terminal is not
						// Undefined. Because && binds tighter than ||, the Undefined check applies
						// only to that last pair, so a non-output terminal or an unlocked
						// component always copies the terminal value.
						if (theTerminal.Type != TerminalType.Output
							|| !this.ElectricalComponent.SystemEarthingArrangement.IsLocked
							|| (theTerminal.SEA != SystemEarthingArrangementEnumeration.IT
								|| this.ElectricalComponent.SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TT.ToString())
							&& theTerminal.SEA != SystemEarthingArrangementEnumeration.Undefined)
						{
							if (this.ElectricalComponent.SystemEarthingArrangement.IsLocked)
							{
								// The lock is released first so that the Value assignment below is
								// accepted and the component follows the incoming arrangement.
								this.ElectricalComponent.SystemEarthingArrangement.WriteIsLockedValue(false);
							}
							this.ElectricalComponent.SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
						}
					}
				}

				foreach (Terminal theT in this.AllTerminals.Values)
				{
					// With no source terminal (a push from the component itself) only output and
					// coupler terminals are rewritten; with a source terminal every other terminal
					// is.
					if (theTerminal != null || theT.Type == TerminalType.Output || theT.Type == TerminalType.Coupler)
					{
						if (theTerminal != null
							|| string.Compare(this.ElectricalComponent.SystemEarthingArrangement.Value, theT.SEA.ToString(), StringComparison.Ordinal) == 0)
						{
							// The source terminal is skipped so the change is not echoed back to
							// where it came from; with no source terminal, terminals that already
							// match are skipped.
							if (theTerminal == null || theT.Id == theTerminal.Id)
							{
								continue;
							}
							else if (string.Compare(this.ElectricalComponent.SystemEarthingArrangement.Value, theT.SEA.ToString(), StringComparison.Ordinal) == 0)
							{
								continue;
							}
						}
						// Enum.Parse throws if the stored arrangement string is not an enumeration
						// name, so the value must always be written from an enumeration ToString,
						// as at 977.
						theT.SEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration)
							, this.ElectricalComponent.SystemEarthingArrangement.Value);
						listOfAllTerminal.Add(theT);
					}
				}
				return listOfAllTerminal;
			}
			else
			{
				return base.DoPropagateSEA(theTerminal);
			}
		}

        /// <summary>
        /// Gets or sets the prioritary Coordinator to use for working on the switch.
        /// </summary>
        public ISwitchCoordinator PrioritaryCoordinator
        {
            get { return prioritaryCoordinator; }
            set { prioritaryCoordinator = value; }
        }
        /// <summary>
        /// Calculate Voltage Drop
        /// </summary>
        /// <param name="exploitationModeId">Exploitation identifier</param>
        /// <param name="impedanceSet">Impedance Set</param>
        /// <param name="voltageDropParameter">List of additional arguments.</param>
        /// <returns>Voltage drop values</returns>
        public VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, ImpedanceSet impedanceSet, params object[] voltageDropParameter)
        {

            // A voltage drop is only computed for a circuit breaker or fuse combination unit fed
            // from a busbar trunking distribution whose feeders are distributed inside it; in all
            // other cases null is returned.
            if (this is NetCircuitBreaker || this is NetFuseCombinationUnit)
            {

                // Throws if the first terminal is not connected.
                if (this.FirstTerminal.ConnectedConnection.NetworkComponentOutput is NetBtsDistribution)
                {

                    if (((NetBtsDistribution)this.FirstTerminal.ConnectedConnection.NetworkComponentOutput).ElectricalComponent.FeedersDistribution.Value == FeedersDistributionType.Inside.ToString())
                    {
                        ImpedanceSet impedanceSetBtsDistribution = impedanceSet;
                        // The impedance set must be a BtsImpedance on this path or the cast
                        // throws.
                        BtsImpedance btsImpedance = (BtsImpedance)impedanceSetBtsDistribution;
                        NetBtsNonUniformDistributionVoltageDropCalculator nonUniformVoltageDropCalculator = new NetBtsNonUniformDistributionVoltageDropCalculator();
                        // The supply point is taken as the middle of the trunking.
                        nonUniformVoltageDropCalculator.Initialize(this, exploitationModeId, btsImpedance, BtsPowerSupplyLocation.Middle);

                        return nonUniformVoltageDropCalculator.CalculateAllVoltageDrop();
                    }
                }
            }
            return null;
        }
        #endregion Electrical Calculation
    }
}
