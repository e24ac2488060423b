namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationTools;

    using CustomerSoftware.Kernel.ElectricalCalculation;
    using CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using CustomerSoftware.Kernel.Mathematics;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using CustomerSoftware.Kernel.ElectricalTopology;
    using CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using CustomerSoftware.Kernel.Notifying;
    using CustomerSoftware.Kernel.ElectricalEquipment;
    using CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using CustomerSoftware.Kernel.ElectricalSolution;
    using CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

    using ElectricalComponent = ElectricalEquipment.ElectricalComponent;
    using NetSwitch = ElectricalTopology.NetSwitch;
    using CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    #endregion

    /// <summary>
    /// CalculationSwitch.
    /// </summary>
    /// <misc />
    public class CalculationSwitch : CalculationProtection
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationSwitch"/> class.
        /// </summary>
        /// <param name="myElectricalComponent">My electrical component.</param>
        /// <param name="exploitationModeCollection">The exploitation mode collection.</param>
        /// <param name="exploitationModeNames">The exploitation mode names.</param>
        public CalculationSwitch(
            NetSwitch myElectricalComponent,
            Collection<Guid> exploitationModeCollection,
            Dictionary<Guid, String> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets SizingWishes.
        /// </summary>
        /// <value>The sizing wishes.</value>
        /// <misc />
        public new SwitchSizingWishes SizingWishes
        {
            get
            {
                // The cast returns null if the base holds wishes of another type.
                return base.SizingWishes as SwitchSizingWishes;
            }

            set
            {
                base.SizingWishes = value;
            }
        }

        /// <summary>
        /// Gets or sets the SizingController.
        /// </summary>
        /// <value>The sizing controller.</value>
        public new SwitchSizingController SizingController
        {
            get
            {
                return base.SizingController as SwitchSizingController;
            }

            protected set
            {
                base.SizingController = value;
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Read the circuit breaker connected upstream.
        /// </summary>
        /// <returns>the connected circuit breakers</returns>
        public List<ProtectionSolutionForFiliation> ReadUpstreamConnectedCircuitBreakers()
        {
            List<ProtectionSolutionForFiliation> result = new List<ProtectionSolutionForFiliation>();

            // One entry is produced for each upstream protection in each exploitation mode, so the
            // same breaker can appear once per mode.
            foreach (ExploitationComponentCalculation exploitationComponent in this.ExploitationComponentCalculationDictionary.Values)
            {
                foreach (CalculationProtection calculationProtection in exploitationComponent.UpstreamCalculationProtectionList)
                {
                    ProtectionSolutionForFiliation protection = new ProtectionSolutionForFiliation();

                    SourceBlock upstreamSourceBlock = calculationProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
                    // A source block is treated as mutualized only when more than one synchronized
                    // functional block shares its manager.
                    if (upstreamSourceBlock != null && upstreamSourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                    {
                        protection.IsFromMutualizedSourceBlock = true;
                    }

                    protection.IsProtectionAboveLvTransformer = exploitationComponent.HasAnLvTransformerBetweenUpstreamProtectionAndMe;

                    // This uses the connection of the first upstream connection for the current
                    // exploitation mode. The indexer throws if that mode has no entry.
                    ExploitationCalculationConnexion exploitationConnexion = calculationProtection.UpstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary[exploitationComponent.ExploitationModeId];

                    // The cast assumes that every upstream calculation protection holds a circuit
                    // breaker solution, and it throws otherwise.
                    protection.SolutionSwitchgear = (CircuitBreakerSolution)calculationProtection.ComponentSizingResult.CurrentSolution;

                    // Ikmax is computed at this switch's polarity, not the upstream device's.
                    exploitationConnexion.ShortCircuitSetValue.IkMax(this.SizingWishes.Polarity, out double ikMax);
                    protection.IkMax = ikMax;

                    result.Add(protection);
                }
            }

            return result;
        }
        #endregion

        #region Protected method
        /// <summary>
        /// Find solutions for a switch.
        /// </summary>
        protected override void FindSolutionList()
        {
            // Sizing runs only when a solution is required and the sizing is not fixed. Fixed
            // solutions go through CheckFixedSolution instead.
            if (this.SolutionRequired && !IsFixedSizing)
            {
                SwitchSizingController sizingController = ElectricalEquipmentSizingFactory.Instance.CreateSwitchSizingController();
                sizingController.FunctionalBlockName = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                sizingController.ComponentName = this.DesignElectricalNetworkComponent.Name.Value;

                // The controller is stored before Size is called, because the result is then read
                // back through this.SizingController.
                this.SizingController = sizingController;
                // The value returned by Size marks whether the displayed result came from a cached
                // solution.
                this.DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value =
                    sizingController.Size(
                        this.SizingWishes,
                        this.DesignElectricalNetworkComponent.Id,
                        this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                        this.DesignElectricalNetworkComponent.Name.Value,
                        IsFixedSizing);

                SwitchSolution cbSolution = this.SizingController.ComponentSizingResult.CurrentSolution;
                if (cbSolution != null)
                {
                    this.SetRCDPreference(cbSolution);                   
                }
            }
        }

        /// <summary>
        /// Set RCD Preference depending on CB.
        /// </summary>
        /// <param name="cbSolution">The cb solution.</param>
        private void SetRCDPreference(SwitchSolution cbSolution)
        {
            // Any earlier preference for this switch id is removed first, so the Add below cannot
            // throw on a duplicate key. When the switch has no RCD, the entry simply stays
            // removed.
            if (RcdSolutionRepository.Instance.CurrentRcdPreferenceList.ContainsKey(cbSolution.SwitchDatabaseId))
            {
                RcdSolutionRepository.Instance.CurrentRcdPreferenceList.Remove(cbSolution.SwitchDatabaseId);
            }

            if ((this.DesignElectricalNetworkComponent as NetSwitch).ElectricalComponent.HasRcd.Value)
            {
                // Find returns null when no preference matches range, designation and the SWITCH
                // type. A null value is then stored under the switch id.
                RcdSolutionPreference rcdPreference = RcdSolutionRepository.Instance.RcdPreferenceList.Find(x => x.DeviceRange == cbSolution.Range && x.DeviceName == cbSolution.Designation && x.DeviceType == ElectricalEquipmentSizing.Neutral.DeviceType.SW);
                RcdSolutionRepository.Instance.CurrentRcdPreferenceList.Add(cbSolution.SwitchDatabaseId, rcdPreference);
            }
        }

        /// <summary>
        /// Create the wishes from the electrical components.
        /// </summary>
        /// <param name="isMlvs">if set to <c>true</c> [is MLVS].</param>
        /// <param name="isDSIncomerProtection">if set to <c>true</c> [is DS incomer protection].</param>
        /// <param name="isDSFeederProtection">if set to <c>true</c> [is DS feeder protection].</param>
        /// <param name="isFiliationRequired">if set to <c>true</c> [is filiation required].</param>
        /// <param name="upstreamCircuitBreakerDesignation">The upstream circuit breaker designation.</param>
        /// <param name="upstreamProtectionRating">The upstream protection rating.</param>
        /// <param name="upstreamProtectionPolesCount">The upstream protection poles count.</param>
        /// <param name="upstreamProtectionMaximumIcc05S">The upstream protection maximum icc0.5s.</param>
        /// <param name="upstreamProtectionMaximumIcc1S">The upstream protection maximum icc1s.</param>
        /// <param name="upstreamProtectionMaximumIcc3S">The upstream protection maximum icc3s.</param>
        /// <param name="onlyCanalizationBetweenSwitchAndProtection">if set to <c>true</c> [only canalization between switch and protection].</param>
        /// <param name="theApplicationType">Type of the the application.</param>
        /// <param name="isIntegratedInSwitchboard">if set to <c>true</c> [is integrated in switchboard].</param>
        /// <param name="theNetLVSwitchBoardRange">The net LV switch board range.</param>
        /// <param name="isWithdrawable">Type of the is withdrawable.</param>
        /// <param name="isBreakingVisible">Type of the is breaking visible.</param>
        /// <param name="hasRemoteOpening">Type of the has remote opening.</param>
        /// <param name="motorMechanismRequired">if set to <c>true</c> [motor mechanism required].</param>
        /// <param name="ikMax">The IKMax Current (A).</param>
        /// <param name="upstreamCircuitBreakerBreakingCapacity">The Breaking Capacity for the Upstream Circuit Breaker.</param>
        /// <returns>
        /// Status of creation
        /// </returns>
        public bool CreateSizingWishes(bool isMlvs, bool isDSIncomerProtection, bool isDSFeederProtection, bool isFiliationRequired, string upstreamCircuitBreakerDesignation, double upstreamProtectionRating, int upstreamProtectionPolesCount, double upstreamProtectionMaximumIcc05S, double upstreamProtectionMaximumIcc1S, double upstreamProtectionMaximumIcc3S, bool onlyCanalizationBetweenSwitchAndProtection, IProtectApplication theApplicationType, bool isIntegratedInSwitchboard, string theNetLVSwitchBoardRange, WithDrawability isWithdrawable, BreakingVisibilityTypeEnumeration isBreakingVisible, HasRemoteOpeningTypeEnumeration hasRemoteOpening, bool motorMechanismRequired, double ikMax, double upstreamCircuitBreakerBreakingCapacity)
        {
            bool result = true;

            this.SizingWishes = new SwitchSizingWishes();
            this.SizingWishes.SizingConductor = WishesHelper.GetSizingConductor(this.DesignElectricalNetworkComponent);
            this.SizingWishes.ISizePhase = WishesHelper.GetSizingPhaseCurrent(this.DesignElectricalNetworkComponent);
            this.SizingWishes.ISizeNeutral = WishesHelper.GetSizingNeutralCurrent(this.SizingWishes.SizingConductor, this.DesignElectricalNetworkComponent, this.SizingWishes.ISizePhase);
            this.SizingWishes.IsDSFeederProtection = isDSFeederProtection;
            this.SizingWishes.IsDSIncomerProtection = isDSIncomerProtection;
            this.SizingWishes.IsMlvsProtection = isMlvs;
            this.SizingWishes.IsFiliationRequired = isFiliationRequired;
            this.SizingWishes.UpstreamCircuitBreakerDesignation = upstreamCircuitBreakerDesignation;
            this.SizingWishes.UpstreamProtectionRating = upstreamProtectionRating;
            this.SizingWishes.UpstreamProtectionPolesCount = upstreamProtectionPolesCount;
            this.SizingWishes.UpstreamProtectionMaximumIcc05Second = upstreamProtectionMaximumIcc05S;
            this.SizingWishes.UpstreamProtectionMaximumIcc1Second = upstreamProtectionMaximumIcc1S;
            this.SizingWishes.UpstreamProtectionMaximumIcc3Second = upstreamProtectionMaximumIcc3S;
            this.SizingWishes.OnlyCanalizationBetweenSwitchAndProtection = onlyCanalizationBetweenSwitchAndProtection;
            // Enum.Parse throws if the stored earthing, polarity or RCD implementation text does
            // not name a member of the enum.
            this.SizingWishes.Sea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
            this.SizingWishes.IsDDRAssociation = ((Switch)this.DesignElectricalNetworkComponent.ElectricalComponent).HasRcd.Value;
            this.SizingWishes.Polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value);
            this.SizingWishes.EarthLeakageImplementation = (ElectricalResources.Neutral.Enumerations.RcdImplementation)Enum.Parse(typeof(ElectricalResources.Neutral.Enumerations.RcdImplementation), ((Switch)this.DesignElectricalNetworkComponent.ElectricalComponent).EarthLeakageImplementation.Value);
            this.SizingWishes.IsWithdrawable = isWithdrawable;
            this.SizingWishes.IsBreakingVisible = isBreakingVisible;
            this.SizingWishes.HasRemoteOpening = hasRemoteOpening;
            this.SizingWishes.MotorMechanismRequired = motorMechanismRequired;
            this.SizingWishes.ApplicationType = theApplicationType;
            this.SizingWishes.SwitchgearItem = ((Switch)this.DesignElectricalNetworkComponent.ElectricalComponent);
            // For PHASE polarity, the rated voltage is treated as phase-to-phase and converted to
            // phase-to-neutral. Every other polarity uses Vr directly.
            if (this.SizingWishes.SwitchgearItem.Polarity.Value.ToString() != PolarityEnumeration.PHASE.ToString())
            {
                this.SizingWishes.Voltage = this.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value;
            }
            else
            {
                this.SizingWishes.Voltage = SwitchSizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage((int)this.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value);
            }

            this.SizingWishes.Ikmax = ikMax;
            this.SizingWishes.SwitchBoardRange = theNetLVSwitchBoardRange;
            this.SizingWishes.IsInSwitchboard = isIntegratedInSwitchboard;
            this.SizingWishes.UpstreamCircuitBreakerBreakingCapacity = upstreamCircuitBreakerBreakingCapacity;
            // This must run after UpstreamProtectionRating is set, because it may replace
            // ISizePhase with that rating.
            this.UpdateISizePhaseBasedOnRating();

            // The pole configurations depend on NeutralPhaseRatio, which the wishes derive from
            // the currents set above.
            PolarityForSizingCollection polarityCollection = WishesHelper.GetActiveConductorsPolesConfigurationsForSizing(this.DesignElectricalNetworkComponent, this.SizingWishes.NeutralPhaseRatio, this.DefaultSizingPolarity);
            this.SizingWishes.PolarityList = polarityCollection.MainListPolarities;
            
            // The Icc max should not be lower than 0
            if (ikMax < 0)
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Update the SizingWish.ISizePhase for INC connections.
        /// </summary>
        private void UpdateISizePhaseBasedOnRating()
        {
            FunctionalBlock theFB = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock;
            // The exact type is compared, so types derived from InterconnectionBlock are not
            // handled here.
            if (theFB.GetType() == typeof(InterconnectionBlock))
            {
                ElectricalNetworkComponent upstreamSource = theFB.RetrieveNetworkComponent(ElectricalNetworkComponentTypeEnumeration.SOURCE);

                // When a source exists it is looked up a second time. Otherwise the busbar is
                // used, and a null busbar leaves ISizePhase unchanged.
                ElectricalNetworkComponent upstreamElec = upstreamSource != null ? theFB.RetrieveNetworkComponent(ElectricalNetworkComponentTypeEnumeration.SOURCE) : theFB.RetrieveNetworkComponent(ElectricalNetworkComponentTypeEnumeration.BUSBAR);

                if (upstreamElec != null)
                {
                    // The cast assumes that the upstream component is a DistributedConstant. For
                    // the Nb sizing choice, the upstream protection rating becomes the sizing
                    // current.
                    if (((ElectricalEquipment.DistributedConstant)upstreamElec.ElectricalComponent).SizingCurrentChoice.Value == SizingCurrent.Nb.ToString())
                    {
                        this.SizingWishes.ISizePhase = this.SizingWishes.UpstreamProtectionRating;
                    }
                }
            }
        }

        /// <summary>
        /// Performs here the operation CheckFixedSolution of the calculation process.
        /// </summary>
        /// <returns>
        /// Boolean true if no error found
        /// </returns>
        public override bool CheckFixedSolution()
        {
            bool result = true;

            SwitchSolution theSolution = this.ComponentSizingResult.CurrentSolution as SwitchSolution;

            // A current solution that is not a SwitchSolution is not checked and returns true.
            if (theSolution != null)
            {
                // Valeurs de base pour Sizing Wish
                theSolution.ChoosenInCoordinationWithUpstreamProtection = false;
                theSolution.ISizePhase = this.SizingWishes.ISizePhase;
                theSolution.ChoosenInUpstreamProtectionCalculatedIcm = false;

                AbstractDictionaryAccessor keyManager = ElectricalNetworkCalculationResources.Instance.Dictionary;
                // Size against the larger of phase and neutral current, so an oversized neutral
                // can force a higher rating. Example: phase 100 A and neutral 173 A needs a rating
                // of at least 173 A.
                double theSizeCurrent = Math.Max(this.SizingWishes.ISizePhase, this.SizingWishes.ISizeNeutral);
                if (theSolution.Rating < theSizeCurrent)
                {
                    // Solution rating is too low
                    SizingMessage sizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidSolutionRating", keyManager, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(theSizeCurrent, Power10Ratio.NONE, MksaUnit.CURRENT));
                    this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                    result = false;
                }

                if (this.SizingWishes.Voltage < theSolution.VoltageMin || this.SizingWishes.Voltage > theSolution.VoltageMax)
                {
                    // Solution voltage is outside the solution voltage range
                    SizingMessage sizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidSolutionVoltageRange", this.MessagesLocalizer, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(this.SizingWishes.Voltage, Power10Ratio.NONE, MksaUnit.VOLTAGE));
                    this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                    result = false;
                }

                // The allowed pole counts come from the earthing arrangement together with the
                // polarity.
                List<int> authorizedPolesCountList = SwitchSizingController.BuildAuthorizedPolesCountList(this.SizingWishes.Sea, this.SizingWishes.Polarity);
                if (!authorizedPolesCountList.Contains(theSolution.InterruptedPoles))
                {
                    var solutionPolesString = SwitchSizingController.GetPolesString(authorizedPolesCountList);

                    SizingMessage sizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidSolutionPoles", this.MessagesLocalizer, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(theSolution.InterruptedPoles), ElectricalPropertyBuilder.Build(solutionPolesString));
                    this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                    result = false;
                }
                // The coordination, short-circuit, switchboard and RCD checks run only after the
                // basic rating, voltage and pole checks pass. This keeps the result from stacking
                // messages for a solution that is already rejected.
                if (result)
                {
                    SizingMessageCollection coordinationCrtlMessageCollection = new SizingMessageCollection();
                    SizingMessageCollection generalCrtlMessageCollection = new SizingMessageCollection();
                    // The peak current is derived from Ikmax once. It is reused both as the Icm
                    // threshold and as the value shown in the coordination messages.
                    double ipCurrent = ElectricalEquipmentSizing.SizingController.CalculateIpCurrent(this.SizingWishes.Ikmax);
                    bool switchIsCoordinatedWithUpstreamProtection = false;
                    // The coordination table is keyed by voltage, upstream designation, upstream
                    // rating and upstream pole count, and then filtered by this switch's database
                    // id.
                    List<CircuitBreakerSwitchData> switchCircuitBreakerDataList = SwitchRuntimeDatabase.ReadSwitchCoordinationOfferData(this.SizingWishes.Voltage, this.SizingWishes.UpstreamCircuitBreakerDesignation, this.SizingWishes.UpstreamProtectionRating, this.SizingWishes.UpstreamProtectionPolesCount);
                    // A null list means no coordination data for this upstream breaker, so no
                    // coordination message is produced either. The general checks below decide the
                    // result.
                    if (switchCircuitBreakerDataList != null)
                    {
                        CircuitBreakerSwitchData switchCircuitBreakerData = switchCircuitBreakerDataList.Where(switchCircuitBreakerData1 => theSolution.SwitchDatabaseId == switchCircuitBreakerData1.SwitchId).FirstOrDefault();
                        if (switchCircuitBreakerData != null)
                        {
                            switchIsCoordinatedWithUpstreamProtection = true;
                            // If the coordinated Icc max is below the prospective Ikmax, the pair
                            // stops counting as coordinated. The solution then falls through to
                            // the general Icm and Icw checks, and CoordinatedIcm is set to -1.
                            if (switchCircuitBreakerData.CoordinatedIccMax < this.SizingWishes.Ikmax)
                            {
                                SizingMessage coordinationSizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidCoordinatedIcm", keyManager, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(ipCurrent, Power10Ratio.NONE, MksaUnit.CURRENT));
                                coordinationCrtlMessageCollection.Add(coordinationSizeMessage);
                                switchIsCoordinatedWithUpstreamProtection = false;
                                theSolution.CoordinatedIcm = -1;
                            }
                            else
                            {
                                theSolution.CoordinatedIcm = switchCircuitBreakerData.CoordinatedIccMax;
                            }
                        }
                        else
                        {
                            // The switch cannot be coordinated with the upstream protection:
                            SizingMessage coordinationSizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.CannotBeCoordinated", keyManager, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(ipCurrent, Power10Ratio.NONE, MksaUnit.CURRENT));
                            coordinationCrtlMessageCollection.Add(coordinationSizeMessage);
                            switchIsCoordinatedWithUpstreamProtection = false;
                        }
                    }

                    if (switchIsCoordinatedWithUpstreamProtection)
                    {
                        theSolution.ChoosenInCoordinationWithUpstreamProtection = true;
                        // Coordination succeeded, so any coordination message gathered earlier is
                        // dropped and never reaches the result.
                        coordinationCrtlMessageCollection.Clear();
                    }

                    bool generalControlIsOk = true;

                    if (!switchIsCoordinatedWithUpstreamProtection)
                    {
                        double maximumIccFromCB;
                        // The upstream-derived Icm is tried only when an upstream breaker
                        // designation is known.
                        if (this.SizingWishes.UpstreamCircuitBreakerDesignation != null)
                        {
                            float mcbcRatio = SwitchRuntimeDatabase.ReadSwitch_MCBC_Ratio(this.SizingWishes.UpstreamCircuitBreakerBreakingCapacity);
                            double icmCurrent = ElectricalEquipmentSizing.SizingController.CalculateIcmCurrent(this.SizingWishes.UpstreamCircuitBreakerBreakingCapacity, mcbcRatio);
                            List<CircuitBreakerSwitchData> switchCircuitBreakerDataList2 = SwitchRuntimeDatabase.ReadCB2SwitchIcmMaxData(this.SizingWishes.UpstreamCircuitBreakerDesignation);
                            if (switchCircuitBreakerDataList2 != null)
                            {
                                CircuitBreakerSwitchData switchCircuitBreakerData = switchCircuitBreakerDataList2.FirstOrDefault(switchCircuitBreakerData1 => theSolution.SwitchDatabaseId == switchCircuitBreakerData1.SwitchId);
                                if (switchCircuitBreakerData != null)
                                {
                                    // Both conditions must hold: the switch Icm must exceed the
                                    // Icm derived from the upstream breaker, and that Icm must
                                    // exceed the peak current. Only then does the calculated Icm
                                    // replace the catalogue Icm check.
                                    if (switchCircuitBreakerData.IcmMax > icmCurrent && icmCurrent > ipCurrent)
                                    {
                                        theSolution.ChoosenInUpstreamProtectionCalculatedIcm = true;
                                        theSolution.CalculatedIcm = icmCurrent;
                                    }
                                    else
                                    {
                                        // A calculated Icm of zero marks the upstream-derived Icm
                                        // as rejected for this switch.
                                        theSolution.CalculatedIcm = 0;
                                    }
                                }
                            }
                        }

                        // The catalogue Icm check runs only when the upstream-derived Icm was not
                        // accepted. A negative Icm is treated as "no value" and fails the general
                        // control without adding a message.
                        if (!theSolution.ChoosenInUpstreamProtectionCalculatedIcm)
                        {
                            if (theSolution.Icm >= 0)
                            {
                                if (theSolution.Icm < ipCurrent)
                                {
                                    SizingMessage generalCrtlSizingMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidIcm", keyManager, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(ipCurrent, Power10Ratio.NONE, MksaUnit.CURRENT));
                                    generalCrtlMessageCollection.Add(generalCrtlSizingMessage);
                                    generalControlIsOk = false;
                                }
                            }
                            else
                            {
                                generalControlIsOk = false;
                            }
                        }

                        // The Icw check always runs when the switch is not coordinated, even if
                        // the Icm check already failed. The upstream let-through current is read
                        // at the switch's own Icw breaking time.
                        maximumIccFromCB = this.SizingWishes.ReadUpstreamCircuitBreakerMaximumIccAtBreakingTime(theSolution.IcwBreakingTime);

                        // A negative Icw also fails the general control silently, with no sizing
                        // message.
                        if (theSolution.Icw >= 0)
                        {
                            if (theSolution.Icw < maximumIccFromCB)
                            {
                                SizingMessage generalCrtlSizingMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidIcw", keyManager, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(theSolution.Icw, Power10Ratio.NONE, MksaUnit.CURRENT), ElectricalPropertyBuilder.Build(theSolution.IcwBreakingTime, Power10Ratio.NONE, MksaUnit.TIME));
                                generalCrtlMessageCollection.Add(generalCrtlSizingMessage);
                                generalControlIsOk = false;
                            }
                        }
                        else
                        {
                            generalControlIsOk = false;
                        }
                    }

                    // A valid coordination overrides every general Icm and Icw failure. The
                    // collected messages are published only when both paths fail, and the general
                    // messages are added before the coordination ones.
                    if (!generalControlIsOk && !switchIsCoordinatedWithUpstreamProtection)
                    {
                        result = false;

                        foreach (SizingMessage sizingMessage in generalCrtlMessageCollection)
                        {
                            this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                        }

                        foreach (SizingMessage sizingMessage in coordinationCrtlMessageCollection)
                        {
                            this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                        }
                    }

                    // This is a warning only and does not change the result. It is raised when a
                    // motor application uses a switch that is not AC-23.
                    if (result && this.SizingWishes.ApplicationType == IProtectApplication.MOTOR && !theSolution.IsAC23)
                    {
                        SizingMessage sizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Warning.InvalidAC23Category", keyManager, this.DesignElectricalNetworkComponent.Name);
                        this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                    }

                    if (result)
                    {
                        // The value "Any" means no particular switchboard range was asked for, so
                        // the integration check is skipped.
                        if (this.SizingWishes.IsInSwitchboard && this.SizingWishes.SwitchBoardRange != null && this.SizingWishes.SwitchBoardRange != "Any")
                        {
                            List<SwitchToSwitchboardData> switchSwitchboardDataList = SwitchRuntimeDatabase.ReadSwitchSwitchboardData(theSolution.Range, true);
                            bool switchboardIntegrationIsInvalid = false;
                            // An empty switchboard table for the range counts as invalid
                            // integration. So does a table with no entry for the requested range
                            // whose MaxSwitch is non-zero. Both cases only produce a warning.
                            if (switchSwitchboardDataList.Count > 0)
                            {
                                if (!switchSwitchboardDataList.Where(switchSwitchboardData => switchSwitchboardData.MaxSwitch != 0 && switchSwitchboardData.SwitchboardRange == this.SizingWishes.SwitchBoardRange).Any())
                                {
                                    switchboardIntegrationIsInvalid = true;
                                }
                            }
                            else
                            {
                                switchboardIntegrationIsInvalid = true;
                            }

                            if (switchboardIntegrationIsInvalid)
                            {
                                SizingMessage sizeMessage = new SizingMessage(
                                    this.DesignElectricalNetworkComponent.Id,
                                    theSolution.Id,
                                    "CRTL.CheckSwitchSolution.Warning.InvalidSwitchboardIntegration",
                                    keyManager,
                                    this.DesignElectricalNetworkComponent.Name,
                                    ElectricalPropertyBuilder.Build(this.SizingWishes.SwitchBoardRange));
                                this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                            }
                        }
                    }

                    // Without an RCD association, the solution fails when every offer entry for
                    // its range and id is a stand-alone RCD one. A Where query is never null, so
                    // the null test always passes, and an empty match also fails.
                    if (!this.SizingWishes.IsDDRAssociation)
                    {
                        string lowRange = theSolution.Range;
                        var switchOffer = SwitchRuntimeDatabase.ReadSwitchOfferData(false).Where(switchSwitchboardData => switchSwitchboardData.Range == lowRange && switchSwitchboardData.SwitchId == theSolution.SwitchDatabaseId);
                        if (switchOffer != null)
                        {
                            if (switchOffer.Where(sw => !sw.StandAloneRCD).ToList().Count == 0)
                            {
                                SizingMessage sizeMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, theSolution.Id, "CRTL.CheckSwitchSolution.Error.InvalidSolutionVoltageRange", this.MessagesLocalizer, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(theSolution.Range));
                                this.ComponentSizingResult.SizingMessageCollection.Add(sizeMessage);
                                result = false;
                            }
                        }
                    }
                }
            }

            // The RCD preference is refreshed only for an accepted solution, so a rejected fixed
            // solution leaves any earlier preference in place.
            if (result && theSolution != null)
            {
                this.SetRCDPreference(theSolution);
            }

            return result;
        }

        /// <summary>
        /// Creates the new calculation component.
        /// </summary>
        /// <param name="theExploitationModeCollection">The new exploitation mode collection.</param>
        /// <returns>A new instance of CalculationSwitch</returns>
        protected override CalculationComponent CreateNewCalculationComponent(Collection<Guid> theExploitationModeCollection)
        {
            // The clone keeps the same network switch and mode names, and takes only the new
            // exploitation mode set.
            return new CalculationSwitch((NetSwitch)this.DesignElectricalNetworkComponent, theExploitationModeCollection, this.ExploitationModeNames);
        }

        #endregion
    }
}
