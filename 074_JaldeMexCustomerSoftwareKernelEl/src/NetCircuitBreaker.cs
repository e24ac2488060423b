using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using CircuitBreaker = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.CircuitBreaker;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Class for Circuit breaker
    /// Manage all aspect of a CircuitBreaker
    /// </summary>
    [Serializable]
    public class NetCircuitBreaker : NetInterconnectionSwitch, IExploitationModeSwitchComponent, ISizingResultManagedByController, IIsInCoupling, IHasSelectivity
    {
        #region ModifyForKernelProjectDevVersion0X33Compatibity

        [Obsolete]
        private IBoxComponent boxComponentProperty;
        [Obsolete]
        private ISwitchCoordinator parentSwitchCoordinator;
        [Obsolete]
        private ISwitchCoordinator rootSwitchCoordinator;

        /// <summary>
        /// Should be called in FunctionalBlock::ModifyFor0X3Compatibility to refresh new elements
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            // Hands the obsolete fields read from older project data to the base class so it can
            // rebuild the current structures from them.
            ModifyForKernelProjectDevVersion0X1Compatibity(boxComponentProperty, isClosedProperty, parentSwitchCoordinator, rootSwitchCoordinator);
        }

        #endregion

        #region ModifyForKernelProjectDevVersion0X34Compatibity

        /// <summary>
        /// Should be called in FunctionalBlock::ModifyFor0X2Compatibility to refresh new elements
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X32Compatibity()
        {
            // This mirrors the constructor. Instances restored from older projects do not run the
            // constructor, so the polarity mode and the Ir handler are set up here. Calling it on
            // an object that already has the handler attaches a second one, and each rating change
            // is then handled twice.
            UpdateCoherenceMode();
            ElectricalComponent.Ir.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Ir_PropertyChanged);
        }

        #endregion

        [Obsolete]
        private JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections.ExploitationModeComponentDictionary<bool>
            isClosedProperty = new CustomerSoftware.Kernel.ElectricalTopology.Collections.ExploitationModeComponentDictionary<bool>();

        /// <summary>
        /// The RCD wishes are not serialized, so after loading they come back as null and are only
        /// refilled by UpdateRcdWishes.
        /// </summary>
        [NonSerialized]
        private RcdSolutionWishes _rcdWishes = new RcdSolutionWishes();

        #region Constructors

        /// <summary>
        /// Circuit breaker Constructor of NwCanalis element
        /// </summary>
        /// <param name="electricalComponentItem"><see cref="CircuitBreaker"/> corresponding circuit breaker</param>
        /// <param name="block">Functional block owner of this circuit breaker</param>
        public NetCircuitBreaker(CircuitBreaker electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
        {
            // The coherence mode is set before the Ir handler is attached, so the polarity state
            // is already correct when the first rating change arrives.
            UpdateCoherenceMode();
            ElectricalComponent.Ir.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Ir_PropertyChanged);
        }

        #endregion

        /// <summary>
        /// Polarity is shown only when the breaker belongs to an interconnection block; there it is
        /// applicable, has no input mode and is locked when a value is displayed. In every other
        /// block it is not applicable.
        /// </summary>
        void UpdateCoherenceMode()
        {
            if (OwnerFunctionalBlock is FunctionalBlocks.InterconnectionBlock)
            {
                ElectricalComponent.Polarity.IsApplicable = true;
                ElectricalComponent.Polarity.InputMode = CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.None;
                ElectricalComponent.Polarity.IsAutomaticallyLockedBySetDisplayValue = true;
                return;
            }
            ElectricalComponent.Polarity.IsApplicable = false;
        }

        /// <summary>
        /// Only a change of the Value property counts; changes to other properties of Ir, such as
        /// lock or applicability, do not start a recomputation.
        /// </summary>
        void Ir_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Every exploitation mode is refreshed, because the power demand and the terminal
                // power are kept separately for each mode.
                foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary)
                {
                    // The power demand is updated before it is propagated, so the terminals
                    // receive the value computed from the new rating.
                    exploitationElectricalNetworkComponent.Value.UpdatePowerDemand(true);
                    PropagateComponentPowerToInputAndOutputTerminals(exploitationElectricalNetworkComponent.Value.ExploitationModeId, exploitationElectricalNetworkComponent.Value);
                }
            }
        }

        #region Public

        #region ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker

        /// <summary>
        /// Return true if the circuit breaker has no protection. False otherwise
        /// </summary>
        /// <returns> Boolean    /// </returns>
        public bool IsNoProtection
        {
            get { return ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.NoProtection.ToString() || ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.None.ToString(); }
        }

        #endregion

        #region Property

        /// <summary>
        /// Get corresponding CircuitBreaker of this CircuitBreaker
        /// </summary>
        /// <value> CircuitBreaker    /// </value>
        public new CircuitBreaker ElectricalComponent
        {
            get
            {
                return (base.ElectricalComponent as CircuitBreaker);
            }
            set
            {
                base.ElectricalComponent = value;
            }
        }

        #endregion

        #endregion

        #region Protected

        #region Methods

        /// <summary>
        /// Create ElectricalNetworkComponent for the specified exploitationMode and connect it the ExploitationElectricalComponentDictionary
        /// </summary>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetCircuitBreaker(this, exploitationModeId);
        }

        #endregion

        #endregion

        #region Sizing result management

        #region Property

        /// <summary>
        /// Gets or sets IComponentSizingResult as ISizingResult
        /// </summary>
        /// <value>CircuitBreakerSizingResult.</value>
        public new CircuitBreakerSizingResult SizingResult
        {
            get { return base.SizingResult as CircuitBreakerSizingResult; }
            set { base.SizingResult = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a CircuitBreakerSizingResult
        /// </summary>
        /// <returns>Returns a CircuitBreakerSizingResult</returns>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new CircuitBreakerSizingResult();
        }


        #endregion

        #endregion

        #region ISizingResultManagedByController Members

        public bool ISizingResultManagedByController
        {
            get { return true; }
        }

        /// <summary>
        /// The argument must be a CircuitBreakerSizingResult with a current solution; any other
        /// type throws on the cast, and a null solution throws when the component is updated.
        /// </summary>
        public void UpdateNetComponentSizingResult(ComponentSizingResult theSizingResult)
        {
            SizingResult = (CircuitBreakerSizingResult)theSizingResult;
            // The stored result is set first so the component is updated from the solution that
            // has just been kept.
            SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
        }

        #endregion

        #region Display result management

        protected override DisplayResult CreateDisplayResult()
        {
            DisplayResult dr = DisplayResultFactory.Instance.CreateCircuitBreakerDisplayResult();
            
            dr.IsManualChoiceEnabled = true;
            dr.IsManualOrAlternateChoiceManaged = true;  

            // A breaker in a surge arrester block cannot be chosen by hand, but the manual or
            // alternate choice state is still tracked.
            if (OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType)
            {
                dr.IsManualChoiceEnabled = false;
                dr.IsManualOrAlternateChoiceManaged = true;
            }
            return dr;
        }

        /// <summary>
        /// Update Ir, Il, TCr, TLf, Ii and Ti from solution
        /// </summary>
        public void UpdateIcrIlrFromCurve()
        {
            CircuitBreakerDisplayResult dr = DisplayedResult as CircuitBreakerDisplayResult;
           
            CircuitBreakerSolution sol = CurrentSolution as CircuitBreakerSolution;
            // Only the first tripping curve is read; a null solution or a null first curve leaves
            // the displayed settings untouched.
            if (sol != null && (sol).ANSI5051TrippingCurves[0] != null)
            {
                if (dr != null)
                {
                    dr.ICr.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value;
                    dr.ILr.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value;
                    dr.TCr.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value;
                    dr.TLr.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value;
                    dr.Ii.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value;
                    dr.Ti.Value = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value;
                    // The factor strings only mean something for curves read from a file; for any
                    // other storage they are blanked so no factors from a previous curve stay on
                    // screen.
                    if (sol.StorageCurve == CurveStorage.File)
                    {
                        dr.IsdFactor = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.IsdFactor;
                        dr.IrFactor = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.IrFactor;
                        dr.IiFactor = (sol.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.IiFactor;  
                    }
                    else
                    {
                        dr.IrFactor = string.Empty;
                        dr.IsdFactor = string.Empty;
                        dr.IiFactor = string.Empty;
                    }
                }
            }
        }
        #endregion

        #region Upstream Downstream

        /// <summary>
        /// A locked user rating is kept; otherwise it follows the highest phase current across the
        /// exploitation modes.
        /// </summary>
        public override void UpdateExploitationModeReliantProperties()
        {
            if (!ElectricalComponent.ISizePhaseUser.IsLocked)
                ElectricalComponent.ISizePhaseUser.Value = (MaximumPhaseCurrent);
        }

        #endregion

        #region IIsInCoupling Members

        public bool IsInCoupling
        {
            get
            {
                return ParentCoupling != null;
            }
            set
            {
                // Coupling state comes only from ParentCoupling, so setting this property always
                // throws.
                throw new NotSupportedException();
            }
        }

        private ICoupling parentCoupling = null;
        public ICoupling ParentCoupling
        {
            get
            {
                return parentCoupling;
            }
            set
            {
                parentCoupling = value;
            }
        }

        #endregion


        #region ModifyForKernelProjectDevVersion0X50Compatibity

        /// <summary>
        /// Should be called in FunctionalBlock::ModifyFor0X49Compatibility to refresh new elements
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X24Compatibity()
        {
            Switchgear electricalComponent = ElectricalComponent;
            // Motor protection is allowed only for breakers in a motor load block; every other
            // block turns it off, including one that had it turned on.
            if (OwnerFunctionalBlock is FunctionalBlocks.MotorLoadBlock)
                electricalComponent.CanHaveMotorProtection = true;
            else
                electricalComponent.CanHaveMotorProtection = false;
        }
        #endregion

        #region Rcd holder implementation

        /// <summary>
        /// Not serialize for 1.3
        /// </summary>
        public override RcdSolutionWishes RcdWishes
        {
            get { return _rcdWishes; }
            set { _rcdWishes = value; }
        }

        public override void UpdateRcdWishes()
        {
            // The RCD wishes are left as they are when there is no RCD sizing result or no current
            // RCD solution.
            if (RcdSizingResult != null && RcdSizingResult.CurrentSolution != null)
            {
                RcdSolution rcdSolution = RcdSizingResult.CurrentSolution;
                RcdWishes = new RcdSolutionWishes
                    {
                        Implementation = rcdSolution.Implementation.ToString(),
                        Class = rcdSolution.Class.ToString(),
                        Designation = rcdSolution.Designation,
                        Rating = rcdSolution.Rating.ToString(System.Globalization.CultureInfo.CurrentUICulture),
                        PolesCount = rcdSolution.PolesCount.ToString(System.Globalization.CultureInfo.CurrentUICulture),
                        SensivityMode = rcdSolution.SensitivityMode.ToString(),
                        Sensivities = rcdSolution.SensitivitiesAsString,
                        TempoMode = rcdSolution.TempoMode.ToString(),
                        Tempos = rcdSolution.Tempos,
                        CurveLocked = RcdSizingResult.CurveLocked,
                        RcdFunctionSetting = rcdSolution.RcdCurve.RcdFunctionSetting
                    };
            }
        }

        #endregion

        #region Solution wishes

        /// <summary>
        /// Updates Circuit Breaker solution wishes
        /// </summary>
        /// <see cref="FunctionalBlock"/>
        public override void UpdateSolutionWishes()
        {
            // Wishes are rebuilt only when the current solution is a switchgear solution; in every
            // other case the previous wishes stay.
            SwitchgearSolution foundSolution = CurrentSolution as SwitchgearSolution;
            if (foundSolution != null)
            {
                // A new wishes object replaces the old one, so values from an earlier solution
                // never stay behind in it.
                SolutionWishes = new CircuitBreakerSolutionWishes();
                
                ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution cbsol = foundSolution as ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution;

                // Only neutral circuit breaker solutions have a standard type, so the field is
                // left unset for other solutions.
                if (cbsol != null)
                {
                    (SolutionWishes as CircuitBreakerSolutionWishes).StandardTypeOf = cbsol.StandardTypeOf.ToString();
                }

                (SolutionWishes as CircuitBreakerSolutionWishes).Range = foundSolution.IBreakDevice.Range.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).BreakDeviceDesignation = foundSolution.IBreakDesignation.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).RatingItem = foundSolution.IBreakDevice.CircuitBreakerComponent.InPhase.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).PolesCount = foundSolution.Poles;
                (SolutionWishes as CircuitBreakerSolutionWishes).ProtectDeviceDesignation = foundSolution.IProtectDevice.Designation.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).ProtectionRating = foundSolution.IProtectDevice.TripUnitComponent.InPhase.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).TripClass = foundSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value;
                (SolutionWishes as CircuitBreakerSolutionWishes).CurveLocked = SizingResult.CurveLocked;

                // Initialize the protection function wish
                if (foundSolution.ANSI5051TrippingCurves[0] != null &&
                    (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting != null &&
                    (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings != null
                        && (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings != null
                        && (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings != null)
                {
                    (SolutionWishes as CircuitBreakerSolutionWishes).ProtectionSettings =
                        new ProtectionFunctionWishes
                            {
                                IsInhibitedPropertyThermal = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.IsInhibited.Value,
                                SelectedModuleIndexPropertyThermal = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.SelectedModuleIndex.Value,
                                ILongThresholdProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value,
                                ILongThresholdPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.ILongThresholdInitialValue,
                                TLongDelayProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value,
                                TLongDelayPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.ThermalSettings.TLongDelayInitialValue,

                                IsInhibitedPropertyMagnetic = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.IsInhibited.Value,
                                SelectedModuleIndexPropertyMagnetic = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.SelectedModuleIndex.Value,
                                I2TProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.I2T.Value,
                                I2TPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.I2TInitialValue,
                                IShortThresholdProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value,
                                IShortThresholdPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.IShortThresholdInitialValue,
                                TShortDelayProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value,
                                TShortDelayPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.MagneticSettings.TShortDelayInitialValue,

                                IsInhibitedPropertyInstant = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.IsInhibited.Value,
                                SelectedModuleIndexPropertyInstant = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex.Value,
                                IInstantaneousThresholdPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdInitialValue,
                                IInstantaneousThresholdProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value,
                                TInstantaneousDelayProperty = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value,
                                TInstantaneousDelayPropertyInitialValue = (foundSolution.ANSI5051TrippingCurves[0]).ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayInitialValue
                            };
                }
            }
        }
        #endregion

        #region NoProtectionMode

        /// <summary>
        /// Perform actions on the component if the property has been set to noProtection
        /// </summary>
        public override void NoProtectionComponentPropertySet()
        {
            // In no protection mode the sizing results, wishes and current solution are cleared,
            // so no device from before stays on this component.
            DisplayedResult.IsManualChoiceEnabled = false;
            if (SizingResult != null)
                SizingResult.Clear();
            SolutionWishes = null;
            if (RcdSizingResult != null)
                RcdSizingResult.Clear();
            RcdWishes = null;
            CircuitBreakerDisplayResult dr = (DisplayedResult as CircuitBreakerDisplayResult);
            if (dr != null)
            {
                
                dr.Polarity.IsApplicable = false;
                dr.ProtectionRating.IsApplicable = false;
                dr.BreakerDesignation.IsApplicable = false;
                dr.ProtectionDesignation.IsApplicable = false;
                dr.EnhancedBreakingCapacity.IsApplicable = false;
            }
            // The display and component fields that only make sense for a real protection device
            // are made not applicable; the RCD is also switched off.
            ElectricalComponent.Polarity.IsApplicable = false;
            CurrentSolution = null;
            ElectricalComponent.HasRcd.Value = false;
            ElectricalComponent.HasRcd.IsApplicable = false;
            ElectricalComponent.IsFiliationAsked.IsApplicable = false;
            ElectricalComponent.StandardTypeOf.IsApplicable = false;
            ElectricalComponent.MotorMechanismRequired.IsApplicable = false;
            ElectricalComponent.IsWithdrawable.IsApplicable = false;
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.CircuitBreaker cb = (ElectricalComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.CircuitBreaker);
            if (cb != null)
                cb.GlobalWantOverloadProtection.IsApplicable = false;
                 
            // Every exploitation mode entry is cast to ExploitationNetCircuitBreaker; this holds
            // as long as entries come only from CreateExploitationElectricalNetworkComponent.
            foreach (ExploitationNetCircuitBreaker enCircuitBreaker in ExploitationElectricalComponentDictionary.Values)
            {
                enCircuitBreaker.Discrimination.IsApplicable = false;
                enCircuitBreaker.RcdDiscrimination.IsApplicable = false;
           }

        }

        /// <summary>
        /// Leaving no protection mode makes the fields applicable again but restores no device; a
        /// new sizing has to supply the solution. The RCD stays off, and overload protection stays
        /// not applicable.
        /// </summary>
        public override void NoProtectionComponentPropertyReSet()
        {
            DisplayedResult.IsManualChoiceEnabled = true;

            CircuitBreakerDisplayResult dr = (DisplayedResult as CircuitBreakerDisplayResult);
            if (dr != null)
            {

                dr.Polarity.IsApplicable = true;
                dr.BreakerDesignation.IsApplicable = true;
                dr.ProtectionDesignation.IsApplicable = true;
                dr.ProtectionRating.IsApplicable = true;
                dr.EnhancedBreakingCapacity.IsApplicable = true;
            }
            UpdateCoherenceMode();
            ElectricalComponent.HasRcd.Value = false;
            ElectricalComponent.HasRcd.IsApplicable = true;
            ElectricalComponent.IsFiliationAsked.IsApplicable = true;
            ElectricalComponent.StandardTypeOf.IsApplicable = true;
            ElectricalComponent.MotorMechanismRequired.IsApplicable = true;
            ElectricalComponent.IsWithdrawable.IsApplicable = true;
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.CircuitBreaker cb = (ElectricalComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.CircuitBreaker);
            if (cb != null)
                cb.GlobalWantOverloadProtection.IsApplicable = false;
        }

        #endregion

        #region ModifyForKernelProjectDevVersion0X494Compatibility

        /// <summary>
        /// The component to upgrade is passed in and cast to NetCircuitBreaker, so passing any
        /// other component type throws InvalidCastException.
        /// </summary>
        public void ModifyForKernaelProjectDevVersion0X494Compatibility(ElectricalNetworkComponent netComponent)
        {
            NetCircuitBreaker nCB = (NetCircuitBreaker)netComponent;
            // The user rating is raised only when it is below the maximum source current; an equal
            // or higher value is kept as it is.
            if (nCB.ElectricalComponent.ISizePhaseUser.Value < netComponent.CurrentMaxSource)
            {
                double oldValue = nCB.ElectricalComponent.ISizePhaseUser.Value;
                // The lock is cleared before writing so the raised value is taken even if the user
                // had locked it, and the rating stays unlocked afterwards.
                nCB.ElectricalComponent.ISizePhaseUser.IsLocked = false;
                nCB.ElectricalComponent.ISizePhaseUser.Value = netComponent.CurrentMaxSource;
                // The message carries the old value, the new value rounded to two decimals and the
                // component name; for example 63 raised to a source current of 71.456 is reported
                // as 71.46.
                MessagesNotifier.Instance.Notify(MessageBehavior.None, new LocalizedMessage("Message.CircuitBreaker.CouplerCircuitBreakerChanged",
                        ElectricalEquipmentResources.Instance.Dictionary,
                        ElectricalPropertyBuilder.Build(oldValue),
                        ElectricalPropertyBuilder.Build(Math.Round(netComponent.CurrentMaxSource, 2).ToString()),
                        ElectricalPropertyBuilder.Build(netComponent.Name.ToString())));
            }
        }

        #endregion
    }
}
