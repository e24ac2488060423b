namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    
    public class CalculationCable : CalculationComponent, ICalculateMaxLengthInTn {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationCable"/> class.
        /// </summary>
        /// <param name="myElectricalComponent">My electrical component.</param>
        /// <param name="exploitationModeCollection">The exploitation mode collection.</param>
        /// <param name="exploitationModeNames">The exploitation mode names.</param>
        public CalculationCable(NetCable myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames) : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames) {
        }

        #region attribut
        /// <summary>
        /// Gets or sets the PE correction factor.
        /// </summary>
        /// <value>
        /// The PE correction factor.
        /// </value>
        public double PECorrectionFactor { get; set; }

        /// <summary>
        /// Gets or sets the sizing wishes.
        /// </summary>
        /// <value>
        /// The sizing wishes.
        /// </value>
        public new CableSizingWishes SizingWishes {
            get {
                return base.SizingWishes as CableSizingWishes;
            }
            set {
                base.SizingWishes = value;
            }
        }

        /// <summary>
        /// Gets or sets the sizing controller.
        /// </summary>
        /// <value>
        /// The sizing controller.
        /// </value>
        public new CableSizingController SizingController {
            get {
                return base.SizingController as CableSizingController;
            }

            protected set {
                base.SizingController = value;
            }
        }

        protected ComplexImpedance PhaseImpedance {
            get {
                CableSolution res = this.CableSolutionOrSimulatedSolution;
                double resistancePart = 0;
                double reactancePart = 0;
                if (res != null) {
                    resistancePart = res.PhaseConductorResult.Resistance;
                    reactancePart = res.PhaseConductorResult.Reactance;
                }
                return new ComplexImpedance(resistancePart, reactancePart);
            }
        }
        
        /// <summary>
        /// Prefers this component's own current solution. Otherwise it falls back to the sizing
        /// controller's result, which is what simulated sizing fills. It returns null when neither
        /// exists, and callers then use zero impedance.
        /// </summary>
        private CableSolution CableSolutionOrSimulatedSolution {
            get {
                if (this.ComponentSizingResult != null && this.ComponentSizingResult.CurrentSolution != null) {
                    return (CableSolution)this.ComponentSizingResult.CurrentSolution;
                }
                if (this.SizingController != null && this.SizingController.ComponentSizingResult != null && this.SizingController.ComponentSizingResult.CurrentSolution != null) {
                    return this.SizingController.ComponentSizingResult.CurrentSolution;
                }
                return null;
            }
        }

        protected ComplexImpedance NeutralImpedance {
            get {
                // A cable without a neutral reports zero neutral impedance, even when a solution
                // holds a neutral resistance.
                if (((Cable)this.DesignElectricalNetworkComponent.ElectricalComponent).HasNeutral) {
                    CableSolution res = this.CableSolutionOrSimulatedSolution;
                    double resistancePart = 0;
                    double reactancePart = 0;
                    if (res != null) {
                        resistancePart = res.NeutralOrPENResistance;
                        reactancePart = res.NeutralOrPENReactance;
                    }
                    return new ComplexImpedance(resistancePart, reactancePart);
                }
                return new ComplexImpedance(0, 0);
            }
        }

        #endregion
        
        #region ICalculationMaxLengthInTn Members

        /// <summary>
        /// Gets or sets the maximum length in TNS or TNC.
        /// </summary>
        /// <value>The maximum length in TNS or TNC.</value>
        public double MaximumLengthTNSorTNC { get; set; }

        #endregion

        /// <summary>
        /// Finds the solution list.
        /// </summary>
        protected override void FindSolutionList() {
            // The thermal-protection flag on the cable is set before sizing because the sizing
            // controller reads it from the cable.
            if (!this.SolutionRequired) {
                return;
            }
            var myNetCable = (NetCable)this.DesignElectricalNetworkComponent;
            var cable = (Cable)this.DesignElectricalNetworkComponent.ElectricalComponent;
            
            //Thermal protection: use the appropriate property only for cables on a motor block
            //For a motor block, we consider that thermal protection means that the cable is protected against overheating.
            //This is the case if the cable is downstream a switchgear, which has an integrated noverload, even if this overload is not used in sizing.
            //For other blocks, we consider that thermal protection means that the cable is protected against overheating not only by a circuit breaker, but also by an overload.
            if (myNetCable != null && cable != null && myNetCable.OwnerFunctionalBlock.IsMotorBlock()) {
                var loadBlock = myNetCable.OwnerFunctionalBlock as MotorLoadBlock; 
                if (loadBlock != null && loadBlock.SwitchgearItem != null) {
                    //Search the upstream switchgear and modify the thermal protection of the cable according to the upstream switchgear protection type
                    var upstreamComponent = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
                    if (upstreamComponent != null)  {
                            //The cable downstream a switchgear is protected against overheating if the switchgear has an integrated overload
                            if (upstreamComponent.HasUpstreamProtection.Value) {
                                cable.IsNoThermalProtection = false;
                            } else {
                                cable.IsNoThermalProtection = true;
                            }
                    }
                }
            } else if (myNetCable != null && cable != null && !myNetCable.OwnerFunctionalBlock.IsMotorBlock()) {
                var loadBlock = myNetCable.OwnerFunctionalBlock as LoadBlock;
                if (loadBlock != null && loadBlock.SwitchgearItem != null) {
                    //Search the upstream switchgear and modify the thermal protection of the cable according to the upstream switchgear protection type
                    var upstreamComponent = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
                    if (upstreamComponent != null) {
                        var upstreamSwitchgear = upstreamComponent as ElectricalEquipment.InternationalIec.IWantOverloadProtectionChoiceAvaillable;
                        // On other blocks the flag is changed only when the switchgear offers the
                        // overload-protection choice. Otherwise the cable keeps its current
                        // setting.
                        if (upstreamSwitchgear != null && upstreamSwitchgear.CanHaveProtectionAgainstFire) {
                            if (!upstreamSwitchgear.GlobalWantOverloadProtection.Value) {
                                //No thermal protection
                                cable.IsNoThermalProtection = true;
                            } else {
                                cable.IsNoThermalProtection = false;
                            }
                        }
                    }
                }
            }

            try {
                if (this.IsSimulatedSizing) {
                    this.SimulateFindSolutionList();
                } else {
                    CableSizingController sizingController = ElectricalEquipmentSizingFactory.Instance.CreateCableSizingController();
                    // The PE correction factor is copied before sizing so the new controller uses
                    // the same factor as this component's fixed-solution check.
                    sizingController.PECorrectionFactor = this.PECorrectionFactor;
                    this.SizingController = sizingController;
                    this.SizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, this.IsFixedSizing);
                    
                    foreach (SizingMessage message in this.SizingController.ComponentSizingResult.SizingMessageCollection) {
                        this.AddSizingMessage(message);
                    }
                }
                
                // A fixed solution keeps the user's sections, so its resistances and reactances
                // are recomputed here for the project frequency. Its Iz values are then refreshed
                // from the controller.
                if (this.IsFixedSizing && !this.IsSimulatedSizing) {
                    var aCable = (Cable)this.DesignElectricalNetworkComponent.ElectricalComponent;
                    var aSol = (CableSolution)this.ComponentSizingResult.CurrentSolution;
                    if (aSol.PhaseConductorResult != null) {
                        aSol.PhaseConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, aCable.PhaseConductorCore.Value, aCable);
                    }

                    aSol.PhaseConductorResult.UpdateResistanceAndReactance();

                    if (aSol.NeutralConductorResult != null) {
                        aSol.NeutralConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, aCable.NeutralConductorCore.Value, aCable);
                        aSol.NeutralConductorResult.UpdateResistanceAndReactance();
                    }

                    if (aSol.PEConductorResult != null) {
                        aSol.PEConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, aCable.PEConductorCore.Value, aCable);
                        aSol.PEConductorResult.UpdateResistanceAndReactance();
                    }

                    if (aSol.PENConductorResult != null) {
                        aSol.PENConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, aCable.PEConductorCore.Value, aCable);
                        aSol.PENConductorResult.UpdateResistanceAndReactance();
                    }
                 
                    this.SizingController.UpdateAllIzForFixedSolution(aSol);
                }
            } catch (JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions.NormativeElementNotFoundException exception) {
                string resourceKey;

                if (this.IsFixedSizing) {
                    resourceKey = "CRTL.CheckCableSolution.Error.CableNormativeError";
                } else {
                    resourceKey = "CRTL.SizingCable.Error.CableNormativeError";
                }

                this.AddSizingMessage(resourceKey, ElectricalPropertyBuilder.Build(this.DesignElectricalNetworkComponent.Name), ElectricalPropertyBuilder.Build(exception.Message));
            }
        }

        
        /// <summary>
        /// Updates the impedance data of the current solution during a simulated sizing.
        /// </summary>
        private void SimulateFindSolutionList() {
            var aSubsitutionCable = (Cable)this.DesignElectricalNetworkComponent.ElectricalComponent;
            if (this.ComponentSizingResult != null && this.ComponentSizingResult.CurrentSolution != null) {
                var result = (CableSolution)this.ComponentSizingResult.CurrentSolution;

                // Simulated sizing recomputes impedances with a frequency ratio of 1, meaning a 50
                // Hz base, not the project ratio. Phase, neutral and PE results are dereferenced
                // without null checks; only the PEN result is optional.
                result.PhaseConductorResult.UpdateDataForImpedanceAndReactance(1, aSubsitutionCable.PhaseConductorCore.Value, aSubsitutionCable);
                result.PhaseConductorResult.UpdateResistanceAndReactance();

                result.NeutralConductorResult.UpdateDataForImpedanceAndReactance(1, aSubsitutionCable.NeutralConductorCore.Value, aSubsitutionCable);
                result.NeutralConductorResult.UpdateResistanceAndReactance();

                result.PEConductorResult.UpdateDataForImpedanceAndReactance(1, aSubsitutionCable.PEConductorCore.Value, aSubsitutionCable);
                result.PEConductorResult.UpdateResistanceAndReactance();

                if (result.PENConductorResult != null) {
                    result.PENConductorResult.UpdateDataForImpedanceAndReactance(1, aSubsitutionCable.PEConductorCore.Value, aSubsitutionCable);
                    result.PENConductorResult.UpdateResistanceAndReactance();
                }
            }
        }

        /// <summary>
        /// Calculates the short circuit impedance.
        /// </summary>
        protected override void CalculateShortCircuitImpedance() {
            var myImpedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex localimpedance;
            CableSolution result = this.CableSolutionOrSimulatedSolution;

            // No impedances are computed without an offer. The set keeps its previous values.
            if (!this.OfferFound) {
                return;
            }
            IBreakProtectionTypeOf upstreamBreakProtecType = this.GetUpstreamBreakProtectionTypeOf(this.UpstreamShortCircuitProtectionComponent);
            ElectricalNetworkComponent myElectricalNetworkComponent = this.DesignElectricalNetworkComponent;
            var cable = (Cable)this.DesignElectricalNetworkComponent.ElectricalComponent;
            var elecDistrib = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;
            //Phase 2kVAmax
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, false);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Phase 1kVAmax
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, false);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Neutral1kVAmax
            if (cable.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || cable.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral) {
                localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, true);
                this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            }
            //Phase2kVAMin
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, false);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Phase2short
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, false, false);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Phase1kVAmin
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, false);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Phase1short
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, false, false);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            //Neutral1kVAmin : 
            if (cable.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || cable.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral) {
                localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, true);
                this.ShortCircuitImpedanceSetValue.ZNeutralIk1Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);

                //Neutral1short : 
                localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, false, true);
                this.ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            }

            //If
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, false);
            this.ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(localimpedance.Re, localimpedance.Im);

            //Phase
            localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, false, false);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            
            //Protective Earth If
            if (cable.ShouldSizePE || cable.ShouldSizePEN) {
                localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, true, true);
                this.ShortCircuitImpedanceSetValue.ZProtectiveEarthIf = new ComplexImpedance(localimpedance.Re, localimpedance.Im);

                //Protective Earth
                localimpedance = myImpedanceSelector.CableImpedance(cable, result, elecDistrib, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtecType, false, this.IsTerminalCircuit, 10d, false, true);
                this.ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf = new ComplexImpedance(localimpedance.Re, localimpedance.Im);
            }

            var mySourceBlock = myElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            // A mutual source manager is recorded only when it synchronises more than one block.
            // CalculateDownstreamPropagatedImpedance tests this reference to decide whether
            // mutualisation can apply.
            if (mySourceBlock != null && mySourceBlock.ParentManager != null && mySourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1) {
                this.ShortCircuitImpedanceSetValue.MutualSourceManager = mySourceBlock.ParentManager;
            }

            // This must come after all the impedances above are set, because the mutualisation set
            // is derived from them.
            this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet = CreateMutualisationImpedancesFromImpedances(this.ShortCircuitImpedanceSetValue);
        }

        private IBreakProtectionTypeOf GetUpstreamBreakProtectionTypeOf(IBreakProtection upstreamShortCircuitProtectionComponent) {
            // With no upstream short-circuit protection, the impedance selection assumes a fuse.
            if (this.UpstreamShortCircuitProtectionComponent == null) {
                return IBreakProtectionTypeOf.Fuse;
            }

            return upstreamShortCircuitProtectionComponent.BreakProtectionTypeOf;
        }

        /// <summary>
        /// Calculates the propagated impedance.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId) {
            ExploitationComponentCalculation myExploitationCalculator = this.ExploitationComponentCalculationDictionary[exploitationModeId];

            PropagatedImpedanceSet theDownstreamSet = myExploitationCalculator.DownstreamPropagatedImpedanceSet;
            //the downstream set is now equivalent to the upstream
            myExploitationCalculator.UpstreamPropagatedImpedanceSet.CopyTo(theDownstreamSet);

            //update the mutual source part of the downstream set by adding the cable mutual source part: 
            //same thing than in calculation Propagated impedance
            myExploitationCalculator.UpstreamPropagatedImpedanceSet.MergeMutualSourcePartOnly(this.ShortCircuitImpedanceSetValue);

            //In calculation source propagated impedance, the part of the mutual source impedance of the generator is added to the upstream impedance (here it is part of the upstream propagated impedance set)
            var mySourceBlock = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            ICouplable feededCouplable;
            int currentFeedNumber = 0;
            if (mySourceBlock != null) {
                feededCouplable = GetFeededCouplableBySourceBlock(mySourceBlock);
                //Get the number of feeders on the bus. In a multiple bypass mode, this number can be 1. 
                //If it is the case, the mutualisation should not be applied.
                if (this.ShortCircuitImpedanceSetValue.MutualSourceManager != null) {
                    currentFeedNumber = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
                }
                else {
                    currentFeedNumber = 1;
                }
            }

            // Mutualisation only applies when the source manager synchronises more than one block
            // and more than one feeder is actually in use in this exploitation mode. With a single
            // feeder, for example in a bypass mode, the plain additive path below is used instead.
            if (mySourceBlock != null && this.ShortCircuitImpedanceSetValue.MutualSourceManager != null && this.ShortCircuitImpedanceSetValue.MutualSourceManager.SynchronizedFunctionalBlocks.Count > 1 && currentFeedNumber > 1) {
                feededCouplable = GetFeededCouplableBySourceBlock(mySourceBlock);

                //[IMPACT] ZmutualTransfo term added
                if (mySourceBlock.TransformerItem != null) {
                    this.ComputImpedanceAboveCicuitBreakerInTransformerMutualisation(theDownstreamSet, exploitationModeId, feededCouplable);
                }

                //[IMPACT] ZmutualGeneratorimp term added
                if (mySourceBlock.SourceItem != null && mySourceBlock.SourceItem is NetSynchronousGenerator) {
                    this.ComputImpedanceAboveCicuitBreakerInGeneratorMutualisation(theDownstreamSet, exploitationModeId, feededCouplable);
                }
            } else {
                // On a source block the maximum-mode impedances go into the separate "Source"
                // fields and not the ordinary ones. Minimum-mode and fault-loop values are added
                // to the ordinary fields in both cases.
                if (this.IsSourceBlockComponent) {
                    theDownstreamSet.ZPhaseSourceIk23Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                    theDownstreamSet.ZPhaseSourceIk1Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                    theDownstreamSet.ZNeutralSourceIk1Max += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
                } else {
                    // This must run before the maximum-mode impedances are added below, because it
                    // divides this cable's stored values in place by the number of bypass paths.
                    // The stored values are restored afterwards so that each mode starts from them.
                    ComplexImpedance storedZPhaseIk23Max = this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                    ComplexImpedance storedZPhaseIk1Max = this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                    ComplexImpedance storedZNeutralIk1Max = this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
                    this.ComputeImpedenceForBypassMode(exploitationModeId);
                    theDownstreamSet.ZPhaseIk23Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                    theDownstreamSet.ZPhaseIk1Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                    theDownstreamSet.ZNeutralIk1Max += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
                    this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max = storedZPhaseIk23Max;
                    this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max = storedZPhaseIk1Max;
                    this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max = storedZNeutralIk1Max;
                }

                theDownstreamSet.ZPhaseIk2Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                theDownstreamSet.ZOnConductorPhaseIk2Min += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min;
                theDownstreamSet.ZPhaseIk1Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZOnConductorPhaseIk1Min += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min;
                theDownstreamSet.ZNeutralIk1Min += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Min;
                theDownstreamSet.ZOnConductorNeutralIk1Min += this.ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min;
                theDownstreamSet.ZPhaseIf += this.ShortCircuitImpedanceSetValue.ZPhaseIf;
                theDownstreamSet.ZOnConductorPhaseIf += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf;

                // The protective-earth impedance is propagated for every cable outside a source
                // block. On a source block it is propagated only in TN-C or for an LV network
                // feeder source.
                if (!this.IsSourceBlockComponent || this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()
                    || this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsLVNetworkFeederSourceBlock()) {
                   theDownstreamSet.ZProtectiveEarthIf += this.ShortCircuitImpedanceSetValue.ZProtectiveEarthIf;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf += this.ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf;
                }
            }

            this.ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(theDownstreamSet);
        }

        private void ComputeImpedenceForBypassMode(Guid expIdGuid) {
            int nbOfBypass = this.GetNumberOfBypass(expIdGuid);
            if (nbOfBypass >= 1) {
                // With parallel bypass paths the cable impedance is divided by their count. For
                // example, with 2 bypasses a 10 mΩ phase impedance becomes 5 mΩ. A count of -1
                // means no UPS bypass was found, and the values are left unchanged.
                this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max.Resistance / nbOfBypass, this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max.Reactance / nbOfBypass);
                this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max.Resistance / nbOfBypass, this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max.Reactance / nbOfBypass);
                this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max = new ComplexImpedance(this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max.Resistance / nbOfBypass, this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max.Reactance / nbOfBypass);
            }
        }

        private int GetNumberOfBypass(Guid expIdGuid) {
            // -1 means no bypass applies. It stays -1 unless the output terminal feeds a UPS input
            // whose R1 is open and whose solution reports at least one R2 path.
            int nbOfBypass = -1;
            Terminal terminal = null;
            // If several output terminals match, the last one enumerated is kept.
            foreach (var kp in this.DesignElectricalNetworkComponent.AllTerminals.Where(entry => entry.Value != null && entry.Value.Type == TerminalType.Output)) {
                terminal = kp.Value;
            }
            if (terminal != null && terminal.ConnectedConnection != null && terminal.ConnectedConnection.InputTerminal.Type == TerminalType.UPS) {
                var upsTerminal = terminal.ConnectedConnection.InputTerminal;
                var exploitationMode = upsTerminal.OwnerComponent.ExploitationElectricalComponentDictionary[expIdGuid] as ExploitationNetUps;
                if (exploitationMode != null && !exploitationMode.IsR1Closed.Value) {
                    var upsDistribSolution = (UpsSolution)upsTerminal.OwnerComponent.CurrentSolution;

                    double nbOfByPass = upsDistribSolution.NbR2;

                    if (nbOfByPass >= 1) {
                        // The R2 count arrives as a double. Convert.ToInt32 rounds it to the
                        // nearest integer; it does not truncate.
                        nbOfBypass = Convert.ToInt32(nbOfByPass);
                    }
                }
            }
            return nbOfBypass;
        }

        private void ComputImpedanceAboveCicuitBreakerInTransformerMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable) {
            PropagatedImpedanceSet mutualSourceSourceImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet;
            PropagatedImpedanceSet mutualSourceTransformerImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet;
            PropagatedImpedanceSet mutualSourceCableImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet ?? new PropagatedImpedanceSet();

            int transformerNumber = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
            if (this.IsSourceBlockComponent) {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk23Max, mutualSourceTransformerImpedanceSet.ZPhaseIk23Max, mutualSourceCableImpedanceSet.ZPhaseIk23Max, transformerNumber);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk1Max, mutualSourceTransformerImpedanceSet.ZPhaseIk1Max, mutualSourceCableImpedanceSet.ZPhaseIk1Max, transformerNumber);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZNeutralIk1Max, mutualSourceTransformerImpedanceSet.ZNeutralIk1Max, mutualSourceCableImpedanceSet.ZNeutralIk1Max, transformerNumber);
            } else {
                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk23Max, mutualSourceTransformerImpedanceSet.ZPhaseIk23Max, mutualSourceCableImpedanceSet.ZPhaseIk23Max, transformerNumber);
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk1Max, mutualSourceTransformerImpedanceSet.ZPhaseIk1Max, mutualSourceCableImpedanceSet.ZPhaseIk1Max, transformerNumber);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZNeutralIk1Max, mutualSourceTransformerImpedanceSet.ZNeutralIk1Max, mutualSourceCableImpedanceSet.ZNeutralIk1Max, transformerNumber);
            }

            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk2Min, mutualSourceTransformerImpedanceSet.ZPhaseIk2Min, mutualSourceCableImpedanceSet.ZPhaseIk2Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIk2Min, mutualSourceTransformerImpedanceSet.ZOnConductorPhaseIk2Min, mutualSourceCableImpedanceSet.ZOnConductorPhaseIk2Min, transformerNumber);
            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk1Min, mutualSourceTransformerImpedanceSet.ZPhaseIk1Min, mutualSourceCableImpedanceSet.ZPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIk1Min, mutualSourceTransformerImpedanceSet.ZOnConductorPhaseIk1Min, mutualSourceCableImpedanceSet.ZOnConductorPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZNeutralIk1Min, mutualSourceTransformerImpedanceSet.ZNeutralIk1Min, mutualSourceCableImpedanceSet.ZNeutralIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorNeutralIk1Min, mutualSourceTransformerImpedanceSet.ZOnConductorNeutralIk1Min, mutualSourceCableImpedanceSet.ZOnConductorNeutralIk1Min, transformerNumber);
            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIf, mutualSourceTransformerImpedanceSet.ZPhaseIf, mutualSourceCableImpedanceSet.ZPhaseIf, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIf, mutualSourceTransformerImpedanceSet.ZOnConductorPhaseIf, mutualSourceCableImpedanceSet.ZOnConductorPhaseIf, transformerNumber);
            if (!this.IsSourceBlockComponent) {
                theDownstreamSet.ZProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZProtectiveEarthIf, mutualSourceTransformerImpedanceSet.ZProtectiveEarthIf, mutualSourceCableImpedanceSet.ZProtectiveEarthIf, transformerNumber);
                theDownstreamSet.ZOnConductorProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorProtectiveEarthIf, mutualSourceTransformerImpedanceSet.ZOnConductorProtectiveEarthIf, mutualSourceCableImpedanceSet.ZOnConductorProtectiveEarthIf, transformerNumber);
            }
        }

        private static ComplexImpedance impedanceAboveCicuitBreakerInTransformerMutualisation(ComplexImpedance Zmt, ComplexImpedance Zt, ComplexImpedance Zc, int transformerNumber) {
            // Impedance seen above one breaker when several transformers feed the bus in parallel:
            // the mutual part, plus this feeder's transformer and cable impedance divided by the
            // other feeders still connected. For example, with 3 feeders, Zmt + (Zt + Zc) / 2. The
            // caller only reaches this when the feeder count is above 1, so the divisor is never
            // zero.
            return Zmt + (Zt + Zc) * (1d / (transformerNumber - 1));
        }

        private void ComputImpedanceAboveCicuitBreakerInGeneratorMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable) {
            PropagatedImpedanceSet mutualSourceSourceImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceGeneratorImpedanceSet;
            PropagatedImpedanceSet mutualSourceCableImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet ?? new PropagatedImpedanceSet();

            int generatorNumber = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
            if (this.IsSourceBlockComponent) {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk23Max, mutualSourceCableImpedanceSet.ZPhaseIk23Max, generatorNumber);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk1Max, mutualSourceCableImpedanceSet.ZPhaseIk1Max, generatorNumber);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZNeutralIk1Max, mutualSourceCableImpedanceSet.ZNeutralIk1Max, generatorNumber);
            } else {
                // Outside a source block the generator case clears the "Source" fields. It then
                // puts the mutualised maximum values into the ordinary fields, taking the
                // generator's own Source values as Zg.
                theDownstreamSet.ZPhaseSourceIk23Max = default(ComplexImpedance);
                theDownstreamSet.ZPhaseSourceIk1Max = default(ComplexImpedance);
                theDownstreamSet.ZNeutralSourceIk1Max = default(ComplexImpedance);
                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseSourceIk23Max, mutualSourceCableImpedanceSet.ZPhaseIk23Max, generatorNumber); //Zg = Zsr
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseSourceIk1Max, mutualSourceCableImpedanceSet.ZPhaseIk1Max, generatorNumber);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZNeutralSourceIk1Max, mutualSourceCableImpedanceSet.ZNeutralIk1Max, generatorNumber);
            }

            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk2Min, mutualSourceCableImpedanceSet.ZPhaseIk2Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIk2Min, mutualSourceCableImpedanceSet.ZOnConductorPhaseIk2Min, generatorNumber);
            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIk1Min, mutualSourceCableImpedanceSet.ZPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIk1Min, mutualSourceCableImpedanceSet.ZOnConductorPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZNeutralIk1Min, mutualSourceCableImpedanceSet.ZNeutralIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorNeutralIk1Min, mutualSourceCableImpedanceSet.ZOnConductorNeutralIk1Min, generatorNumber);
            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZPhaseIf, mutualSourceCableImpedanceSet.ZPhaseIf, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(mutualSourceSourceImpedanceSet.ZOnConductorPhaseIf, mutualSourceCableImpedanceSet.ZOnConductorPhaseIf, generatorNumber);

            // The protective-earth fault impedances are zeroed in every earthing arrangement
            // except TT. Enum.Parse throws if the stored arrangement text is not a member name.
            if ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value) != SystemEarthingArrangementEnumeration.TT_Earth_Distributed) {
                theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
            }
        }

        private static ComplexImpedance impedanceAboveCicuitBreakerInGeneratorMutualisation(ComplexImpedance Zg, ComplexImpedance Zc, int generatorNumber) {
            // Generator version of the parallel-feeder formula: generator plus cable impedance
            // divided by the other feeders in use. For example, with 4 generators, (Zg + Zc) / 3.
            // There is no separate mutual term here. The caller guarantees a count above 1.
            return (Zg + Zc) * (1d / (generatorNumber - 1));
        }

        /// <summary>
        /// Creates the sizing wishes.
        /// </summary>
        public bool CreateSizingWishes(CalculationProtection protection, int projectFrequency, Method3PESizingStruct method3PESizingStruct) {
            // The wishes object is replaced before the protection check, so after a false return
            // SizingWishes holds an empty object and not the previous one.
            this.SizingWishes = new CableSizingWishes();
            //in The IEC case, if the cable is not protected, throw an error message: 
            if (protection == null || protection.ComponentSizingResult == null || protection.ComponentSizingResult.CurrentSolution == null) {
                this.AddSizingMessageWithComponentName("CRTL.CheckcomponentProtection.Error.NotProtected");
                return false;
            }

            // Datas must be filled in any case.
            bool isMotorStart = false;
            if (protection is CalculationCircuitBreaker && protection.SizingWishes != null && (protection.SizingWishes as CircuitBreakerSizingWishes).ApplicationType == IProtectApplication.Motor) {
                isMotorStart = true;
            }

            //Choose the right solution: if the cable is Fixed (in fixed mode or not).
            SwitchgearSolution aSwitchgearSolution;
            // For fixed protection the design component's stored solution is preferred, and the
            // calculation result is used only when none is stored.
            if (!protection.IsFixedSizing) {
                aSwitchgearSolution = (SwitchgearSolution)protection.ComponentSizingResult.CurrentSolution;
            } else {
                aSwitchgearSolution = (SwitchgearSolution)protection.DesignElectricalNetworkComponent.SizingResult.CurrentSolution;
                if (aSwitchgearSolution == null) {
                    aSwitchgearSolution = (SwitchgearSolution)protection.ComponentSizingResult.CurrentSolution;
                }
            }

            // The NeutralPhaseRatio value Mono selects the branch where the neutral sizing current
            // is raised by 1.6. The other branch sizes the neutral at the same current as the
            // phase.
            // The choice offers Ir and In (071); IOverload is another version's name for In.
            string sizingCurrentChoice = ((DistributedConstant)this.DesignElectricalNetworkComponent.ElectricalComponent).SizingCurrentChoice.Value;
            bool sizeOnRating = sizingCurrentChoice == SizingCurrent.In.ToString() || sizingCurrentChoice == SizingCurrent.IOverload.ToString();
            if (aSwitchgearSolution.NeutralPhaseRatio != NeutralPhaseRatioEnum.Mono) {
                if (isMotorStart) {
                    // A motor-start breaker does not give the cable thermal protection. The sizing
                    // current is then the breaker rating, or the protection's own sizing currents,
                    // depending on the cable's sizing-current choice.
                    this.SizingWishes.IsThermallyProtected = false;
                    this.SizingWishes.IsProtectedByOsn = false;
                    if (sizeOnRating) {
                        this.SizingWishes.ISizePhase = aSwitchgearSolution.BreakerRating.Value;
                        this.SizingWishes.ISizeNeutral = this.SizingWishes.ISizePhase;
                    } else {
                        this.SizingWishes.ISizePhase = protection.SizingWishes.ISizePhase;
                        this.SizingWishes.ISizeNeutral = protection.SizingWishes.ISizeNeutral;
                    }   
                } else {
                    //not a start motor
                    this.SizingWishes.IsThermallyProtected = true;
                    this.SizingWishes.IsProtectedByOsn = false;
                    if (aSwitchgearSolution is CircuitBreakerSolution) {
                        if (sizeOnRating) {
                            this.SizingWishes.ISizePhase = aSwitchgearSolution.BreakerRating.Value;
                            this.SizingWishes.ISizeNeutral = this.SizingWishes.ISizePhase;
                        } else {
                            // When not sizing on overload current, the breaker's set Ir, or Ilr if
                            // settable, is the sizing current. For example, a 160 A frame set to
                            // 125 A sizes at 125 A.
                            this.SizingWishes.ISizePhase = CalculationCircuitBreaker.ReadIrOrIlrAccordingToCBSettability(aSwitchgearSolution);
                            this.SizingWishes.ISizeNeutral = this.SizingWishes.ISizePhase;
                        }
                        
                        this.SizingWishes.ProtectionType = IBreakProtectionTypeOf.Breaker;
                    } else {
                        var fuseSolution = aSwitchgearSolution as FuseCombinationUnitSolution;
                        if (fuseSolution != null) {
                            this.SizingWishes.ISizePhase = fuseSolution.PhaseRating;
                            this.SizingWishes.ISizeNeutral = fuseSolution.HasNeutralFuse ? fuseSolution.NeutralRating : Math.Max(this.SizingWishes.ISizePhase, protection.SizingWishes.ISizeNeutral);
                            // 067 gives a fuse the K3 of 071's gG table; an aM fuse guards its cable against short circuits only.
                            if (fuseSolution.FuseType != FuseTypeOf.aM) {
                                this.SizingWishes.ProtectionType = IBreakProtectionTypeOf.Fuse;
                            }
                        }
                    }
                }
            } else {
                if (isMotorStart) {
                    this.SizingWishes.IsThermallyProtected = false;
                    this.SizingWishes.IsProtectedByOsn = true;
                    if (sizeOnRating) {
                        //For a cable which doesn't has thermal protection, set isize phase and neutral to 1.6*Ioverload
                        this.SizingWishes.ISizeNeutral = 1.6 * aSwitchgearSolution.BreakerRating.Value;
                        this.SizingWishes.ISizePhase = aSwitchgearSolution.BreakerRating.Value;
                    } else {
                        this.SizingWishes.ISizeNeutral = 1.6 * protection.SizingWishes.ISizeNeutral;
                        this.SizingWishes.ISizePhase = protection.SizingWishes.ISizePhase;
                    }
                } else {
                    //isize neutral is the cable isz mult by the neutralphaseration. it's a Idis
                    //calculate the thermally protected mode
                    this.SizingWishes.IsThermallyProtected = true;
                    this.SizingWishes.IsProtectedByOsn = true;
                    if (aSwitchgearSolution is CircuitBreakerSolution) {
                        if (sizeOnRating) {
                            //For a cable which doesn't has thermal protection, set isize phase and neutral to 1.6*Ioverload
                            this.SizingWishes.ISizeNeutral = 1.6 * aSwitchgearSolution.BreakerRating.Value;
                            this.SizingWishes.ISizePhase = aSwitchgearSolution.BreakerRating.Value;
                        } else {
                            this.SizingWishes.ISizeNeutral = 1.6 * CalculationCircuitBreaker.ReadIrOrIlrAccordingToCBSettability(aSwitchgearSolution);
                            this.SizingWishes.ISizePhase = CalculationCircuitBreaker.ReadIrOrIlrAccordingToCBSettability(aSwitchgearSolution);
                        }
                        
                    } else {
                        //FuseCombinationUnitSolution
                        var fuseSolution = aSwitchgearSolution as FuseCombinationUnitSolution;
                        if (fuseSolution != null) {
                            this.SizingWishes.ISizePhase = fuseSolution.PhaseRating;
                            this.SizingWishes.ISizeNeutral = 1.6 * fuseSolution.NeutralRating;
                        }
                    }
                }
            }

            // Source-block cables take the maximum phase current as their cable sizing value.
            // Cables under a breaker or fuse unit take the user sizing current of that switchgear
            // instead.
            this.SizingWishes.MaxCurrentDemand = this.DesignElectricalNetworkComponent.MaximumPhaseCurrent;
            //Set ISizePhaseValue for cable.
            if (this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock) {
                this.DesignElectricalNetworkComponent.ISizePhaseValueForCable = this.DesignElectricalNetworkComponent.MaximumPhaseCurrent;
            } else if (protection.DesignElectricalNetworkComponent is NetCircuitBreaker || protection.DesignElectricalNetworkComponent is NetFuseCombinationUnit) {
                this.DesignElectricalNetworkComponent.ISizePhaseValueForCable = ((Switchgear)protection.DesignElectricalNetworkComponent.ElectricalComponent).ISizePhaseUser.Value;
            }


            this.SizingWishes.SizingConductor = protection.SizingWishes.SizingConductor;
            this.SizingWishes.CosPhi = this.DesignElectricalNetworkComponent.PowerDemand.CosPhi;
            this.SizingWishes.CableToSize = this.DesignElectricalNetworkComponent.ElectricalComponent as Cable;
            if (this.SizingWishes.CableToSize != null) {
                this.SizingWishes.Polarity = this.SizingWishes.CableToSize.PolarityAsEnum;
            }
            // Unknown polarity on the cable falls back to the component's default polarity.
            if (this.SizingWishes.Polarity == PolarityEnumeration.Undefined) {
                this.SizingWishes.Polarity = this.DefaultSizingPolarity;
            }

            this.SizingWishes.SizingConductor = protection.SizingWishes.SizingConductor;
            // Ratio to a 50 Hz base. For example, a 60 Hz project gives 1.2 and a 50 Hz project
            // gives 1.0. The integer frequency is divided by 50d, so the result is not truncated.
            this.SizingWishes.FrequencyRatio = projectFrequency/50d;
            this.SizingWishes.ErrorIfMoreThanMaxNumberOfCable = true;
            var mySourceBlock = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            if (mySourceBlock != null){
                this.SizingWishes.BetweenMsb = true;
                // Source-block cables are flagged as links between switchboards. Under a
                // transformer they may exceed the maximum number of parallel cables without an
                // error.
                if (mySourceBlock.TransformerItem != null) {
                    this.SizingWishes.ErrorIfMoreThanMaxNumberOfCable = false;
                }
            }

            this.SizingWishes.DesignElectricalNetworkComponentId = this.DesignElectricalNetworkComponent.Id;
            //For method 3 for Neutral conductor, verify if the sizing wish are properly filled. 
            if (mySourceBlock != null && mySourceBlock.TransformerItem != null) {
                this.SizingWishes.IsMethod3Callable = true;
                this.SizingWishes.ProtectionHTTypeOf = method3PESizingStruct.ProtectionHTTypeOf;
                this.SizingWishes.ProtectionHTTime = method3PESizingStruct.ProtectionHTTime;
                this.SizingWishes.PowerTransformerPower = method3PESizingStruct.PowerTransformerPower;
                this.SizingWishes.PowerTransformerInsulation = method3PESizingStruct.PowerTransformerInsulation;
            } else {
                this.SizingWishes.IsMethod3Callable = false;
            }

            this.SizingWishes.PhaseNeutralRatio = aSwitchgearSolution.NeutralPhaseRatio;
            /*Change the NeutralPhase ratio dynamically, for example: In a multipolar transformer172 tr / 400√3V – Ith = 250A + Protection CB NS 250A I2t 1T p 4 / load : 80kW / H10 / MV dist. line 1Km 95 AU1VFO 34.5kV / 1MVA, Isc = 20kA A transformer with THDI = 2% Neutral phase ratio is set for 200%. 
             * Hardcoding rule: if THDI of the cable > 15% -> set the neutral ratio to 100%
             * If the THDI of the cable is not computed => that means the cable is not sized, so no change
             */

            if (this.SizingWishes.Polarity == PolarityEnumeration.ThreePhasesNeutral && this.SizingWishes.PhaseNeutralRatio == NeutralPhaseRatioEnum.Normal ) {
                // A normal neutral on a three-phase cable with neutral is reduced when the network
                // is not IT and the neutral current is at most 10% of the phase current. For
                // example, 5 A against 100 A gives 0.05. The protection must also be 3P3d or 4P3d.
                if (protection.SizingWishes.Sea != SystemEarthingArrangementEnumeration.IT_Earth_Distributed
                    && protection.SizingWishes.ISizeNeutral / protection.SizingWishes.ISizePhase <= 0.1 &&
                    (aSwitchgearSolution.Poles == "3P3d" || aSwitchgearSolution.Poles == "4P3d")) {
                    this.SizingWishes.PhaseNeutralRatio = NeutralPhaseRatioEnum.Reduce;
                }
            } else if (this.SizingWishes.Polarity == PolarityEnumeration.ThreePhasesNeutral && this.SizingWishes.PhaseNeutralRatio == NeutralPhaseRatioEnum.Reduce) {
                //this.SizingWishes.CableToSize.Thdi3 can be null
                if (this.SizingWishes.CableToSize.Thdi3.Value > 15) {
                    this.SizingWishes.PhaseNeutralRatio = NeutralPhaseRatioEnum.Normal;
                }
            }
            
            this.SizingWishes.CanUsePeSizingMethod1 = false;

            //Used in VTH calculation
            this.SizingWishes.MaxIk = protection.SizingWishes.Ikmax;

            if (this.IsFixedSizing) {
                // In fixed sizing the user's solution is handed to the controller so it is checked
                // and not replaced.
                this.SizingWishes.FixedSolution = (CableSolution)this.ComponentSizingResult.CurrentSolution;
            }

            return true;
        }

        public override void CalculateVoltageDrop() {
            base.CalculateVoltageDrop();

            CableSolution result = null;

            // The voltage-drop maxima are written into the controller's solution when sizing
            // freely. Otherwise they go into the stored design solution, and nothing is written
            // when that is null.
            if (!this.IsFixedSizing && this.SizingController != null) {
                result = this.SizingController.ComponentSizingResult.CurrentSolution;
            } else {
                result = (CableSolution)this.DesignElectricalNetworkComponent.SizingResult.CurrentSolution;
            }

            if (result != null) {
                result.MaxThreePhasesVoltageDrop = this.MaximumThreePhasesVoltageDrop;
                result.MaxTwoPhasesVoltageDrop = this.MaximumTwoPhasesVoltageDrop;
                result.MaxOnePhaseVoltageDrop = this.MaximumOnePhaseVoltageDrop;
            }
        }

        protected override ImpedanceSet BuildImpedanceSet() {
            var impedanceSet = new CableImpedanceSet();
            // Fixed voltage-drop impedances override the ones derived from the cable solution.
            if (!this.IsFixedVoltageDropImpedance) {
                impedanceSet.PhaseImpedance = this.PhaseImpedance;
                impedanceSet.NeutralImpedance = this.NeutralImpedance;
            } else {
                impedanceSet.PhaseImpedance = this.VoltageDropImpedanceSetValue.ZPhase;
                impedanceSet.NeutralImpedance = this.VoltageDropImpedanceSetValue.ZNeutral;
            }
            return impedanceSet;
        }

        /// <summary>
        /// Checks the fixed solution.
        /// </summary>
        /// <returns></returns>
        public override bool CheckFixedSolution() {
            bool solutionIsOk = true;
            var fixedSolution = (this.ComponentSizingResult.CurrentSolution as CableSolution);
            var theCable = (Cable)this.DesignElectricalNetworkComponent.ElectricalComponent;

            if (fixedSolution != null && theCable != null) {
                if (fixedSolution.PhaseConductorResult != null) {
                    fixedSolution.PhaseConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, theCable.PhaseConductorCore.Value, theCable);
                }

                if (fixedSolution.NeutralConductorResult != null) {
                    fixedSolution.NeutralConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, theCable.NeutralConductorCore.Value, theCable);
                }

                if (fixedSolution.PEConductorResult != null) {
                    fixedSolution.PEConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, theCable.PEConductorCore.Value, theCable);
                }

                if (fixedSolution.PENConductorResult != null) {
                    fixedSolution.PENConductorResult.UpdateDataForImpedanceAndReactance(this.SizingWishes.FrequencyRatio, theCable.PEConductorCore.Value, theCable);
                }
                
                // In TN-C and TN-S, motor-load cables must carry a PE with a positive count and
                // section. Each missing conductor adds an error and fails the check, but checking
                // continues so that every message is collected.
                if (theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString() && this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is MotorLoadBlock) {
                    //PE/PEN is mandatory for TN-C and TN-C-S in motor load
                    if (fixedSolution.PEConductorNumber <= 0 || fixedSolution.PECsa <= 0) {
                        this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingPEWithTNC");
                        solutionIsOk = false;
                    }
                }

                if (theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString() && this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is MotorLoadBlock) {
                    //PE is mandatory for TN-S in motor load case.
                    if (fixedSolution.PEConductorNumber <= 0 || fixedSolution.PECsa <= 0) {
                        this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingPEWithTNS");
                        solutionIsOk = false;
                    }
                }

                // On TN-C feeders a PEN is required only when the solution sizes one.
                if (theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString() && !(this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is MotorLoadBlock) && fixedSolution.IsPENSized) {
                    //PEN is mandatory for TN-C and TN-C-S on feeders
                    if (fixedSolution.PENConductorNumber <= 0 || fixedSolution.PENCsa <= 0) {
                        this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingPENWithTNC");
                        solutionIsOk = false;
                    }
                }

                if (theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString() && !(this.DesignElectricalNetworkComponent.OwnerFunctionalBlock is MotorLoadBlock)) {
                    //PE is mandatory for TN-S on feeders
                    if (fixedSolution.PEConductorNumber <= 0 || fixedSolution.PECsa <= 0) {
                        this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingPEWithTNS");
                        solutionIsOk = false;
                    }
                }

                // IT, TT , it check that there is a pe
                if (theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString() || theCable.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString()) {
                    // it doesn't make a sense  in MSB case
                    if (!this.SizingWishes.BetweenMsb) {
                        if (fixedSolution.PEConductorNumber <= 0 || fixedSolution.PECsa <= 0) {
                            this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingPEWithITorTT");
                            solutionIsOk = false;
                        }
                    }
                }

                // Check Neutral for mono and dri
                if (theCable.SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TNC.ToString()) {
                    if (theCable.Polarity.Value == PolarityEnumeration.OnePhaseNeutral.ToString() || theCable.Polarity.Value == PolarityEnumeration.ThreePhasesNeutral.ToString()) {
                        if (fixedSolution.NeutralConductorNumber <= 0 || fixedSolution.NeutralCsa <= 0) {
                            this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Error.MissingNeutralForPolarity");
                            solutionIsOk = false;
                        }
                    }
                }

                // Waring for Neutral with Mono or Tri wihthout neutral
                // The polarities are also read under the names the components carry (OnePhase, ThreePhases).
                if (theCable.Polarity.Value == PolarityEnumeration.Mono_Without_Neutral.ToString() || theCable.Polarity.Value == PolarityEnumeration.Triphase_Without_Neutral.ToString() || theCable.Polarity.Value == PolarityEnumeration.OnePhase.ToString() || theCable.Polarity.Value == PolarityEnumeration.ThreePhases.ToString()) {
                    if ((fixedSolution.NeutralConductorNumber > 0) && (fixedSolution.NeutralCsa > 0)) {
                        this.AddSizingMessageWithComponentName("CRTL.CheckCableSolution.Warning.InvalidNeutralForPolarity");
                    }
                }

                if (this.SizingController != null && this.IsFixedSizing) {
                    CableSolution theoriticalSolution = this.SizingController.ComponentSizingResult.CurrentSolution;

                    // With no theoretical solution the fixed cable always fails. When the failure
                    // is not due to the installation method, the message tells a section above the
                    // requested maximum apart from one whose capacity is too low.
                    if (theoriticalSolution == null) {
                        if (!this.SizingController.ComponentSizingResult.FixedCableSolutionNotValidForCurrentInstallationMethod) {
                            // CsaMaxRequested is in m² and is converted to mm². For example,
                            // 0.00024 m² becomes 240 mm².
                            double sectionMax = theCable.CsaMaxRequested.Value/0.000001;
                            if (fixedSolution.PhaseConductorResult.ConductorCrossSection != 0 && fixedSolution.PhaseConductorResult.ConductorCrossSection > sectionMax) {
                                this.AddSizingMessage("CRTL.CheckCableSolution.Error.CurrentCarryingCapacityOfTheSelectedCableIsNotDefinedInTableStandards", this.DesignElectricalNetworkComponent.Name);
                            } else {
                                this.AddSizingMessage("CRTL.CheckCableSolution.Error.CurrentCarryingCapacityOfTheSelectedCableIsMinimumThanTheRequired", this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(fixedSolution.PhaseConductorResult.NormativeIz, Power10Ratio.Power_0, MksaUnit.I));
                            }
                        }

                        solutionIsOk = false;
                    } else {
                        // Fewer parallel phases than the sizing found is an error, while more is
                        // only a warning.
                        if (fixedSolution.PhaseCount < theoriticalSolution.PhaseCount) {
                            this.AddSizingMessage("CRTL.CheckCableSolution.Error.TooLowCablePhaseCount", this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(fixedSolution.PhaseCount), ElectricalPropertyBuilder.Build(theoriticalSolution.PhaseCount));
                            solutionIsOk = false;
                        }

                        if (fixedSolution.PhaseCount > theoriticalSolution.PhaseCount) {
                            this.AddSizingMessage("CRTL.CheckCableSolution.Warning.TooHightCablePhaseCount", this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(fixedSolution.PhaseCount), ElectricalPropertyBuilder.Build(theoriticalSolution.PhaseCount));
                        }
                        
                        // The &= keeps running every remaining check after a failure, so all the
                        // messages are produced.
                        solutionIsOk &= this.CheckPhaseTotalSection(fixedSolution, theoriticalSolution, theCable);

                        if (theCable.ShouldSizeNeutral) {
                            solutionIsOk &= this.CheckNeutralTotalSection(fixedSolution, theoriticalSolution, theCable);
                        }

                        if (theCable.ShouldSizePE) {
                            solutionIsOk &= this.CheckPeTotalSection(fixedSolution, theoriticalSolution, theCable);
                        }

                        if (theCable.ShouldSizePEN) {
                            solutionIsOk &= this.CheckPenTotalSection(fixedSolution, theoriticalSolution, theCable);
                        }
                        
                        //check also voltage drop is consistent: 
                        var voltageDropChecker = new VoltageDropCheckerForSizing(this.SizingWishes, fixedSolution.PhaseConductorResult);
                        if (!voltageDropChecker.CheckVoltageDrop(this.DesignElectricalNetworkComponent.MaximumPhaseCurrent)) {
                            this.AddSizingMessage("CRTL.CheckCableSolution.Error.VoltageDropIsToHigh", this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(((Cable)this.DesignElectricalNetworkComponent.ElectricalComponent).VoltageDrop, Power10Ratio.Unit, MksaUnit.Percent));
                            solutionIsOk = false;
                        }
                    }
                }
            }

            return solutionIsOk;
        }

        private bool CheckPenTotalSection(CableSolution fixedSolution, CableSolution sizedSolution, Cable theCable) {
            return this.CheckConductorResult(fixedSolution.PENConductorResult, sizedSolution == null ? null : sizedSolution.PENConductorResult, "PEN", theCable);
        }

        private bool CheckPeTotalSection(CableSolution fixedSolution, CableSolution sizedSolution, Cable theCable) {
            return this.CheckConductorResult(fixedSolution.PEConductorResult, sizedSolution == null ? null : sizedSolution.PEConductorResult, "PE", theCable);
        }

        private bool CheckNeutralTotalSection(CableSolution fixedSolution, CableSolution sizedSolution, Cable theCable) {
            return this.CheckConductorResult(fixedSolution.NeutralConductorResult, sizedSolution == null ? null : sizedSolution.NeutralConductorResult, "Neutral", theCable);
        }

        private bool CheckPhaseTotalSection(CableSolution fixedSolution, CableSolution sizedSolution, Cable theCable) {
            return this.CheckConductorResult(fixedSolution.PhaseConductorResult, sizedSolution == null ? null : sizedSolution.PhaseConductorResult, "Phase", theCable);
        }
        
        private bool CheckConductorResult(ConductorResult toCheckedConductorResult, ConductorResult sizedConductorResult, string conductorName, Cable theCable) {
             if ((sizedConductorResult == null) || (toCheckedConductorResult == null)) {
                this.AddSizingMessage("CRTL.CheckCableSolution.Error.InvalidTotalSection.NoSectionFound." + conductorName, this.DesignElectricalNetworkComponent.Name);
                return false;
            }
            
            double fixedSolutionCsa = toCheckedConductorResult.TotalOfferSection;
            double sizedSolutionCsa = sizedConductorResult.TotalNormativeSection;

            // A zero normative section means the sizing found no section, so it is reported as not
            // found and not compared.
            if (sizedSolutionCsa == 0) {
                this.AddSizingMessage("CRTL.CheckCableSolution.Error.InvalidTotalSection.NoSectionFound." + conductorName, this.DesignElectricalNetworkComponent.Name);
                return false;
            }

            // PE sections are compared after scaling by the PE correction factor. Under the
            // NetherlandsNen setting, a PE not buried in ground uses 0.5 instead. For example, a
            // sized 50 mm² then accepts a fixed 25 mm².
            double pecoef = conductorName == "PE" ? this.PECorrectionFactor : 1;
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "NetherlandsNen" && ((ElectricalEquipment.InternationalIec.Cable)theCable).MethodOfInstallation.Situation.Value != "Buried_in_ground" && conductorName == "PE") {
                pecoef = 0.5;
            }
            // On source-block cables a neutral or PEN smaller than the sized section still passes
            // down to half of it. For example, with a sized 120 mm², 60 mm² passes and 59 mm²
            // fails. Phase and PE get no such allowance.
            if (fixedSolutionCsa < sizedSolutionCsa * pecoef && this.IsSourceBlockComponent) {
                if (conductorName == "Neutral" || conductorName == "PEN") {
                    if (fixedSolutionCsa < sizedSolutionCsa * 0.5) {
                        // The offer section is divided by 1000 and shown with a power-of-ten of -3
                        // in L² units.
                        this.AddSizingMessage("CRTL.CheckCableSolution.Error.InvalidTotalSection." + conductorName, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(toCheckedConductorResult.NumberOfConductor), ElectricalPropertyBuilder.Build(toCheckedConductorResult.OfferConductorSection / 1000d, Power10Ratio.Power_minus3, MksaUnit.L2));
                        return false;
                    }
                } else {
                    this.AddSizingMessage("CRTL.CheckCableSolution.Error.InvalidTotalSection." + conductorName, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(toCheckedConductorResult.NumberOfConductor), ElectricalPropertyBuilder.Build(toCheckedConductorResult.OfferConductorSection / 1000d, Power10Ratio.Power_minus3, MksaUnit.L2));
                    return false;
                }
            } else if (fixedSolutionCsa < sizedSolutionCsa * pecoef && !this.IsSourceBlockComponent) {
                this.AddSizingMessage("CRTL.CheckCableSolution.Error.InvalidTotalSection." + conductorName, this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(toCheckedConductorResult.NumberOfConductor), ElectricalPropertyBuilder.Build(toCheckedConductorResult.OfferConductorSection / 1000d, Power10Ratio.Power_minus3, MksaUnit.L2));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculates the maximum length in TN-S or TN-C.
        /// </summary>
        /// <param name="minimumAdmissibleShortCircuitLimit">The minimum admissible short circuit limit.</param>
        /// <param name="downstreamCalculationConnexion">The downstream calculation connexion.</param>
        /// <param name="voltage">The voltage.</param>
        /// <param name="isIfAdmissibleShortCircuitLimitMustBeTested">if set to <c>true</c> [is if admissible short circuit limit must be tested].</param>
        /// <param name="isIkminAdmissibleShortCircuitLimitMustBeTested">if set to <c>true</c> [is ikmin admissible short circuit limit must be tested].</param>
        public void  CalculateMaximumLengthInTNSorTNC(double minimumAdmissibleShortCircuitLimit, CalculationConnexion downstreamCalculationConnexion, double voltage, bool isIfAdmissibleShortCircuitLimitMustBeTested, bool isIkminAdmissibleShortCircuitLimitMustBeTested) {
            //it is possible that a call is made on a network that hasn't been sized (for example, during impact simulation)
            if (this.SizingWishes != null) {
                // Length and polarity come from the sizing wishes, so without wishes the maximum
                // length is reported as 0.
                double wiringLength = this.SizingWishes.CableToSize.Length.Value;
                PolarityEnumeration wiringPolarity = this.SizingWishes.Polarity;
                ExploitationModeComponentDictionary<ExploitationComponentCalculation> exploitationCalculationDictionary = this.ExploitationComponentCalculationDictionary;
                PropagatedImpedanceSet wiringPropagatedImpedanceSet = this.ShortCircuitImpedanceSetValue;
                double tmaxMaxiLongeurCanalisation = WiringCalculateMaximumLengthInTNSorTNC(minimumAdmissibleShortCircuitLimit, voltage, isIfAdmissibleShortCircuitLimitMustBeTested, isIkminAdmissibleShortCircuitLimitMustBeTested, wiringLength, wiringPolarity, exploitationCalculationDictionary, wiringPropagatedImpedanceSet);
                this.MaximumLengthTNSorTNC = tmaxMaxiLongeurCanalisation;
            } else {
                this.MaximumLengthTNSorTNC = 0;
            }
        }

        /// <summary>
        /// This static method has been extracted to improve impact simulations performance.
        /// Its role is to calculate the maximum length in TN-S or TNC for a wiring.
        /// The instance method encapsulates this static method but in fact, it doesn't need any calculation component instances 
        /// since all the needed data are passed by parameters.
        /// </summary>
        internal static double WiringCalculateMaximumLengthInTNSorTNC(double minimumAdmissibleShortCircuitLimit, double voltage, bool isIfAdmissibleShortCircuitLimitMustBeTested, bool isIkminAdmissibleShortCircuitLimitMustBeTested, double wiringLength, PolarityEnumeration wiringPolarity, ExploitationModeComponentDictionary<ExploitationComponentCalculation> exploitationCalculationDictionary, PropagatedImpedanceSet wiringPropagatedImpedanceSet) {
            // The minimum over all exploitation modes and enabled checks is kept. If no check
            // produces a value, the result stays infinite and is returned as 0.
            double tmaxMaxiLongeurCanalisation = double.PositiveInfinity;
            bool isTriphaseOrMonoWithNeutral = false;

            double U = voltage;

            switch (wiringPolarity) {
                case PolarityEnumeration.OnePhaseNeutral:
                    isTriphaseOrMonoWithNeutral = true;
                    break;

                case PolarityEnumeration.ThreePhasesNeutral:
                    isTriphaseOrMonoWithNeutral = true;
                    break;
            }

            if (isIfAdmissibleShortCircuitLimitMustBeTested) {
                foreach (ExploitationComponentCalculation calc in exploitationCalculationDictionary.Values) {
                    // Earth fault loop: phase plus protective-earth conductor impedances, upstream
                    // and for this wiring, at the minimum voltage factor.
                    if (calc.UpstreamPropagatedImpedanceSet != null && wiringPropagatedImpedanceSet != null) {
                        double tmaxCalcul_local = CableLengthInTnsCalculator.CalculateCableLength(calc.UpstreamPropagatedImpedanceSet.ZOnConductorPhaseIf + calc.UpstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf, wiringPropagatedImpedanceSet.ZOnConductorPhaseIf + wiringPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf, CalculationResources.Instance.TensionFactorCMin, U, minimumAdmissibleShortCircuitLimit, wiringLength, false);

                        // Once a mode yields zero or a negative length, later modes no longer
                        // replace it.
                        if (tmaxCalcul_local < tmaxMaxiLongeurCanalisation && tmaxMaxiLongeurCanalisation > 0) {
                            tmaxMaxiLongeurCanalisation = tmaxCalcul_local;
                        }
                    }
                }
            }

            // With a neutral the limiting fault is phase to neutral. Without one it is the
            // two-phase fault, and the last argument tells the calculator so.
            if (isTriphaseOrMonoWithNeutral) {
                if (isIkminAdmissibleShortCircuitLimitMustBeTested) {
                    foreach (ExploitationComponentCalculation calc in exploitationCalculationDictionary.Values) {
                        if (calc.UpstreamPropagatedImpedanceSet != null && wiringPropagatedImpedanceSet != null) {
                            double tmaxCalcul_local = CableLengthInTnsCalculator.CalculateCableLength(calc.UpstreamPropagatedImpedanceSet.ZOnConductorPhaseIk1Min + calc.UpstreamPropagatedImpedanceSet.ZOnConductorNeutralIk1Min, wiringPropagatedImpedanceSet.ZOnConductorPhaseIk1Min + wiringPropagatedImpedanceSet.ZOnConductorNeutralIk1Min, CalculationResources.Instance.TensionFactorCMin, U, minimumAdmissibleShortCircuitLimit, wiringLength, false);

                            if (tmaxCalcul_local < tmaxMaxiLongeurCanalisation && tmaxMaxiLongeurCanalisation > 0) {
                                tmaxMaxiLongeurCanalisation = tmaxCalcul_local;
                            }
                        }
                    }
                }
            } else {
                if (isIkminAdmissibleShortCircuitLimitMustBeTested) {
                    foreach (ExploitationComponentCalculation calc in exploitationCalculationDictionary.Values) {
                        if (calc.UpstreamPropagatedImpedanceSet != null && wiringPropagatedImpedanceSet != null) {
                            double tmaxCalcul_local = CableLengthInTnsCalculator.CalculateCableLength(calc.UpstreamPropagatedImpedanceSet.ZOnConductorPhaseIk2Min + calc.UpstreamPropagatedImpedanceSet.ZOnConductorPhaseIk2Min, wiringPropagatedImpedanceSet.ZOnConductorPhaseIk2Min + wiringPropagatedImpedanceSet.ZOnConductorPhaseIk2Min, CalculationResources.Instance.TensionFactorCMin, U, minimumAdmissibleShortCircuitLimit, wiringLength, true);

                            if (tmaxCalcul_local < tmaxMaxiLongeurCanalisation && tmaxMaxiLongeurCanalisation > 0) {
                                tmaxMaxiLongeurCanalisation = tmaxCalcul_local;
                            }
                        }
                    }
                }
            }

            // A negative or infinite length is reported as 0.
            if (tmaxMaxiLongeurCanalisation < 0 || double.IsPositiveInfinity(tmaxMaxiLongeurCanalisation)) {
                tmaxMaxiLongeurCanalisation = 0;
            }
            return tmaxMaxiLongeurCanalisation;
        }
    }
}
