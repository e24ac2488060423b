using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// A protection can be a device as a :
    /// Circuit Breaker,switch ,Fuse,Fuse switch, isolator,RCD...
    /// </summary>
    public class CalculationProtection : CalculationComponent, IHasMotorStarterSizingResultGroup, ICloneGhost, IHasModularContactorSizingResult
    {
        public CalculationProtection(ElectricalNetworkComponent myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }


        #region -----------ISizable interface---------------

        /// <summary>
        /// Input for the sizing component
        /// </summary>
        public new ProtectionSizingWishes SizingWishes
        {
            get
            {
                return base.SizingWishes as ProtectionSizingWishes;
            }
            set
            {
                base.SizingWishes = value;
            }
        }


        /// <summary>
        /// Output for the sizing component
        /// </summary>
        public MotorStarterSizingResultGroup MotorStarterSizingResultGroup { get; set; }
        public ModularContactorSizingResult ModularContactorSizingResult { get; set; }
        #endregion


        #region -----------ISimulable interface---------------

        /// <exception cref="NotImplementedException">Function must be overrided by childs</exception>
        protected override void FindSolutionList()
        {
            throw new NotImplementedException("Function must be overrided by childs");
        }


        /// <summary>
        /// Function used to calculate propagated impedance of the downstream connection
        /// </summary>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {

            ExploitationComponentCalculation exploitationComponentCalculation = ExploitationComponentCalculationDictionary[exploitationModeId];

            // The downstream set starts as a copy of the upstream set, so every field not
            // overwritten below keeps the upstream value.
            exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.CopyTo(exploitationComponentCalculation.DownstreamPropagatedImpedanceSet);
            // Only the mutual-source part of this component's short-circuit set is merged into the
            // upstream set, so the rest of the upstream values are not disturbed here.
            exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.MergeMutualSourcePartOnly(this.ShortCircuitImpedanceSetValue);
            SourceBlock ownerSrcBlock = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            if (ownerSrcBlock != null)
            {
                // Paralleled sources are handled only when more than one functional block is
                // synchronized and a cable impedance set exists; otherwise the plain on-conductor
                // copy below is used.
                if (this.ShortCircuitImpedanceSetValue.MutualSourceManager != null && this.ShortCircuitImpedanceSetValue.MutualSourceManager.SynchronizedFunctionalBlocks.Count > 1 && this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet != null)
                {
                    // The number of paralleled feeders is read from the couplable fed by this
                    // source block, so without one neither paralleled formula can be applied.
                    ICouplable feededCouplable = GetFeededCouplableBySourceBlock(ownerSrcBlock);
                    if (ownerSrcBlock.TransformerItem!=null && feededCouplable != null)
                    {
                        ComputImpedanceUnderCircuitBreakerInTransformerMutualisation(exploitationComponentCalculation.DownstreamPropagatedImpedanceSet, exploitationModeId, feededCouplable);
                    }
                    // A source block may carry both a transformer and a generator item; in that
                    // case the generator computation runs second and its values replace those of
                    // the transformer computation.
                    if (ownerSrcBlock.SourceItem!=null && feededCouplable != null && ownerSrcBlock.SourceItem is NetSynchronousGenerator)
                    {
                        ComputImpedanceUnderCicuitBreakerInGeneratorMutualisation(exploitationComponentCalculation.DownstreamPropagatedImpedanceSet, exploitationModeId, feededCouplable);
                    }
                }
                else
                {
                    // Without paralleling, the on-conductor impedances are simply the upstream
                    // impedances of the same fault kind.
                    exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorNeutralIk1Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZNeutralIk1Min;
                    exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIf = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIf;
                    exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIk1Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIk1Min;
                    exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIk2Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIk2Min;
                    exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZProtectiveEarthIf;
                }
            }
            else
            {
                exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorNeutralIk1Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZNeutralIk1Min;
                exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIf = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIf;
                exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIk1Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIk1Min;
                exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorPhaseIk2Min = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZPhaseIk2Min;
                exploitationComponentCalculation.DownstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet.ZProtectiveEarthIf;
            }
        }

        private void ComputImpedanceUnderCircuitBreakerInTransformerMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable)
        {
            PropagatedImpedanceSet sourceImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet;
            PropagatedImpedanceSet transformerImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet;
            PropagatedImpedanceSet cableImpedanceSet;
            // The caller already requires a non-null cable set, but an empty set is still
            // substituted here so the method can be called on its own.
            if (this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet == null)
                cableImpedanceSet = new PropagatedImpedanceSet();
            else
                cableImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            // This count is the divisor in every formula below and must be at least 1.
            int transformerNumber = CouplingManager.GetFeederNumberOnCouplable(feededCouplable, exploitationModeId);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZNeutralIk1Min, transformerImpedanceSet.ZNeutralIk1Min, cableImpedanceSet.ZNeutralIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIf, transformerImpedanceSet.ZPhaseIf, cableImpedanceSet.ZPhaseIf, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk1Min, transformerImpedanceSet.ZPhaseIk1Min, cableImpedanceSet.ZPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk2Min, transformerImpedanceSet.ZPhaseIk2Min, cableImpedanceSet.ZPhaseIk2Min, transformerNumber);
            theDownstreamSet.ZOnConductorProtectiveEarthIf = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZProtectiveEarthIf, transformerImpedanceSet.ZProtectiveEarthIf, cableImpedanceSet.ZProtectiveEarthIf, transformerNumber);


            // The maximum-current impedances seen through this device are reset to zero; the
            // maximum values contributed by the paralleled sources are carried in the Source
            // fields set just after.
            theDownstreamSet.ZPhaseIk23Max = ComplexImpedance.Zero;
            theDownstreamSet.ZPhaseIk1Max = ComplexImpedance.Zero;
            theDownstreamSet.ZNeutralIk1Max = ComplexImpedance.Zero;

            theDownstreamSet.ZPhaseSourceIk23Max = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk23Max, transformerImpedanceSet.ZPhaseIk23Max, cableImpedanceSet.ZPhaseIk23Max, transformerNumber);
            theDownstreamSet.ZPhaseSourceIk1Max = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk1Max, transformerImpedanceSet.ZPhaseIk1Max, cableImpedanceSet.ZPhaseIk1Max, transformerNumber);
            theDownstreamSet.ZNeutralSourceIk1Max = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZNeutralIk1Max, transformerImpedanceSet.ZNeutralIk1Max, cableImpedanceSet.ZNeutralIk1Max, transformerNumber);

            // The minimum-current and fault impedances are recomputed with the same formula, so
            // they match the on-conductor values set above.
            theDownstreamSet.ZPhaseIk2Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk2Min, transformerImpedanceSet.ZPhaseIk2Min, cableImpedanceSet.ZPhaseIk2Min, transformerNumber);
            theDownstreamSet.ZPhaseIk1Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIk1Min, transformerImpedanceSet.ZPhaseIk1Min, cableImpedanceSet.ZPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZNeutralIk1Min, transformerImpedanceSet.ZNeutralIk1Min, cableImpedanceSet.ZNeutralIk1Min, transformerNumber);
            theDownstreamSet.ZPhaseIf = impedanceUnderCircuitBreakerInTransformerMutualisation(sourceImpedanceSet.ZPhaseIf, transformerImpedanceSet.ZPhaseIf, cableImpedanceSet.ZPhaseIf, transformerNumber);

        }

        private void ComputImpedanceUnderCicuitBreakerInGeneratorMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable)
        {
            PropagatedImpedanceSet generatorImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceGeneratorImpedanceSet;
            PropagatedImpedanceSet cableImpedanceSet;
            if (this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet == null)
                cableImpedanceSet = new PropagatedImpedanceSet();
            else
                cableImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            // This count is the divisor in every formula below and must be at least 1.
            int generatorNumber = CouplingManager.GetFeederNumberOnCouplable(feededCouplable, exploitationModeId);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZNeutralIk1Min, cableImpedanceSet.ZNeutralIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIf, cableImpedanceSet.ZPhaseIf, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk1Min, cableImpedanceSet.ZPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk2Min, cableImpedanceSet.ZPhaseIk2Min, generatorNumber);
            theDownstreamSet.ZOnConductorProtectiveEarthIf = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZProtectiveEarthIf, cableImpedanceSet.ZProtectiveEarthIf, generatorNumber);


            // As for transformers, the maximum-current impedances are zeroed and the
            // paralleled-source maxima go into the Source fields.
            theDownstreamSet.ZPhaseIk23Max = ComplexImpedance.Zero;
            theDownstreamSet.ZPhaseIk1Max = ComplexImpedance.Zero;
            theDownstreamSet.ZNeutralIk1Max = ComplexImpedance.Zero;

            theDownstreamSet.ZPhaseSourceIk23Max = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk23Max, cableImpedanceSet.ZPhaseIk23Max, generatorNumber);
            theDownstreamSet.ZPhaseSourceIk1Max = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk1Max, cableImpedanceSet.ZPhaseIk1Max, generatorNumber);
            theDownstreamSet.ZNeutralSourceIk1Max = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZNeutralIk1Max, cableImpedanceSet.ZNeutralIk1Max, generatorNumber);


            theDownstreamSet.ZPhaseIk2Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk2Min, cableImpedanceSet.ZPhaseIk2Min, generatorNumber);
            theDownstreamSet.ZPhaseIk1Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIk1Min, cableImpedanceSet.ZPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZNeutralIk1Min, cableImpedanceSet.ZNeutralIk1Min, generatorNumber);
            theDownstreamSet.ZPhaseIf = impedanceUnderCicuitBreakerInGeneratorMutualisation(generatorImpedanceSet.ZPhaseIf, cableImpedanceSet.ZPhaseIf, generatorNumber);

        }

        /// <summary>
        /// computes the impedance of the downstream connection when the circuit breaker is placed downstream to synchronous generators
        /// </summary>
        /// <param name="Zg"> Impedances of the group of sources downstream to the circuit breaker</param>
        /// <param name="Zc">Impedance of the cable downstream to the circuit breaker</param>
        /// <param name="generatorNumber">Source number downstream to the circuit breaker</param>
        /// <returns>impedance downstream to the circuit breaker when mutualised with other sources downstream to other breakers</returns>
        private static ComplexImpedance impedanceUnderCicuitBreakerInGeneratorMutualisation(ComplexImpedance Zg, ComplexImpedance Zc, int generatorNumber)
        {
            // Parallel identical branches divide the per-branch impedance by their count: with Zg
            // + Zc = 0.04 Ω and 2 generators the result is 0.02 Ω. A count of zero gives a
            // division by zero on the double 1.0 / 0, so callers must pass at least 1.
            return (Zg + Zc) * (1.0 / generatorNumber);
        }
        /// <summary>
        /// computes the impedance of the downstream connection when the circuit breaker is placed downstream to transformers
        /// </summary>
        /// <param name="Zmt">Impedance of the source downstream to the circuit breaker</param>
        /// <param name="Zt"> Impedances of the group of transformers downstream to the circuit breaker</param>
        /// <param name="Zc">Impedance of the cable downstream to the circuit breaker</param>
        /// <param name="transformerNumber">Transformer number downstream to the circuit breaker</param>
        /// <returns>impedance downstream to the circuit breaker when mutualised with other transformers downstream to other breakers</returns>
        private static ComplexImpedance impedanceUnderCircuitBreakerInTransformerMutualisation(ComplexImpedance Zmt,ComplexImpedance Zt, ComplexImpedance Zc, int transformerNumber)
        {
            // The common upstream source impedance Zmt is seen once, while only the transformer
            // and cable impedances are shared among the parallel branches: Zmt = 0.01, Zt + Zc =
            // 0.06 and 3 transformers give 0.01 + 0.02 = 0.03 Ω. A transformer count of zero gives
            // a division by zero on the double 1.0 / 0.
            return Zmt + ((Zt + Zc) * (1.0 / transformerNumber));
        }
    

        #endregion

        #region -----------ICloneGhost interface---------------

        /// <summary>
        /// Create a copy of this as a ghost
        /// </summary>
        /// <returns>
        /// A copy of this
        /// </returns>
        public CalculationComponent CloneGhost()
        {
            // The ghost gets the same exploitation modes as this component, taken from the keys of
            // its calculation dictionary.
            Collection<Guid> exploitationModeCollection = new Collection<Guid>();

            foreach (Guid id in this.ExploitationComponentCalculationDictionary.Keys)
            {
                exploitationModeCollection.Add(id);
            }

            // The concrete type comes from the override in a derived class; calling this on the
            // base class throws NotImplementedException.
            CalculationComponent calculationComponent = this.CreateNewCalculationComponent(exploitationModeCollection);
            calculationComponent.IsGhost = true;
            // The ghost keeps a reference back to this component, and it shares the sizing result
            // object rather than a copy.
            calculationComponent.GhostOfComponent = this;
            calculationComponent.IsFixedPropagatedImpedance = this.IsFixedPropagatedImpedance;
            calculationComponent.IsFixedSizing = this.IsFixedSizing;
            calculationComponent.IsSimulatedSizing = this.IsSimulatedSizing;
            calculationComponent.IsFixedVoltageDropImpedance = this.IsFixedVoltageDropImpedance;
            calculationComponent.IsRootComponent = this.IsRootComponent;
            calculationComponent.IsFixedSizing = this.IsFixedSizing;
            calculationComponent.IsSourceBlockComponent = this.IsSourceBlockComponent;
            calculationComponent.IsTerminalCircuit = this.IsTerminalCircuit;
            // The ghost name is this name prefixed with "Ghost", for example "Q1" becomes
            // "GhostQ1".
            calculationComponent.Name = "Ghost" + this.Name;
            calculationComponent.SolutionRequired = this.SolutionRequired;
            calculationComponent.ComponentSizingResult = this.ComponentSizingResult;

            return calculationComponent;
        }

        /// <summary>
        /// Create an instance of the right type of Computation Component
        /// </summary>
        /// <returns>CalculationComponent.</returns>
        /// <exception cref="NotImplementedException">Function must be overrided by childs</exception>
        protected virtual CalculationComponent CreateNewCalculationComponent(Collection<Guid> theExploitationModeCollection)
        {
            // Derived classes must override this so that CloneGhost produces a component of their
            // own type.
            throw new NotImplementedException("Function must be overrided by childs");
        }


        #endregion

        #region other


        

        /// <summary>
        /// Returns true when this device or any upstream protection, in any exploitation mode, has
        /// a residual-current device.
        /// </summary>
        public bool IsComponentProtectedByUpstreamRcds()
        {
            Switchgear networkSwitchgear = this.DesignElectricalNetworkComponent.ElectricalComponent as Switchgear;
            //Test for current component
            if (networkSwitchgear!=null && networkSwitchgear.HasRcd.Value)
            {
                return true;
            }

            // Every exploitation mode is scanned; the first upstream protection with an RCD in any
            // mode ends the search.
            foreach (ExploitationComponentCalculation component in this.ExploitationComponentCalculationDictionary.Values)
            {
                foreach (CalculationProtection protection in component.UpstreamCalculationProtectionList)
                {
                    if ((protection.DesignElectricalNetworkComponent.ElectricalComponent as Switchgear).HasRcd.Value)
                    {
                        return true;
                    }
                }  
            }
            return false;
           
        }

        /// <summary>
        /// Get the breaking time of the circuit breaker for the short circuit current
        /// and compare it to the normative maximum breaking time
        /// </summary>
        public static DirectProtectionRegardingBreakingTime GetDirectProtectionStateRegardingBreakingTime(ElectricalNetworkComponent netCircuitBreaker, SwitchgearSolution switchgearSolution, ShortCircuitImLimit shortCircuitLimit)
        {
            // The fault current used by the breaking-time check comes from the short-circuit
            // limit, so that argument must not be null at this point.
            double breakingTimeShortCircuit = shortCircuitLimit.ShortCircuitIfToUseForSEA;
            // The state defaults to compliant with a breaking time of zero; BreakTimeMax is set
            // only when the limit is exceeded.
            DirectProtectionRegardingBreakingTime protectionState = default(DirectProtectionRegardingBreakingTime);
            protectionState.BreakingTimeOkWithNormativeTime = true;
            protectionState.BreakingTime = 0;
            CircuitBreakerSensitivityAndBreaktimeNormativeInfo info = new CircuitBreakerSensitivityAndBreaktimeNormativeInfo(netCircuitBreaker);

            // The normative maximum breaking time is read from the resources for this breaker's
            // sensitivity and network data.
            RcdNormativeBounds normativeBreakingTimeBounds = ElectricalResourcesFactory.Instance.RCDNormativeElements.ReadNormativesBounds(info);

            // The high time delay of the curve at the fault current is the breaking time compared
            // with the normative maximum.
            protectionState.BreakingTime = switchgearSolution.CurveUsedForDirectProtectionBreakingTime.GetHighTimeDelay(breakingTimeShortCircuit);
            if (protectionState.BreakingTime > normativeBreakingTimeBounds.BreakTime.Max)
            {
                protectionState.BreakTimeMax = normativeBreakingTimeBounds.BreakTime.Max;
                protectionState.BreakingTimeOkWithNormativeTime = false;
            }
            // The minimum admissible short-circuit limit is the current at which the curve reaches
            // the normative maximum breaking time, so a smaller fault current would trip too
            // slowly.
            if (shortCircuitLimit != null)
                shortCircuitLimit.MinimumAdmissibleShortCircuitLimitForBreakingTime = switchgearSolution.CurveUsedForDirectProtectionBreakingTime.MaximumIccAtBreakingTime(normativeBreakingTimeBounds.BreakTime.Max);
            return protectionState;
        }

        #endregion

        /// <summary>
        /// Method for TNS and TNC calculations
        /// </summary>
        /// <param name="shortCircuitConnexions">connexions used for the short circuit calculation</param>
        /// <param name="shortCircuitLimit">short circuit limits of the protection</param>
        /// <param name="isIkminAdmissibleShortCircuitLimitMustBeTested">true if the Ikmin admissible limit must be tested</param>
        public void CalculateProtectedwiringMaximumLengthInTnsOrTnc(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions, ShortCircuitImLimit shortCircuitLimit, bool isIkminAdmissibleShortCircuitLimitMustBeTested)
        {
            ICalculateMaxLengthInTn computableTerminalCircuit = null;
            CalculationConnexion upstreamConnexion = null;
            // Only the first connexion whose upstream component is a terminal circuit able to
            // compute a TN maximum length is used; the rest are ignored.
            foreach (CalculationConnexion upstreamCalculationConnexion  in shortCircuitConnexions.Values)
            {
                if (upstreamCalculationConnexion.UpstreamConnectedComponent.IsTerminalCircuit && upstreamCalculationConnexion.UpstreamConnectedComponent is ICalculateMaxLengthInTn)
                {
                     upstreamConnexion = upstreamCalculationConnexion;
                    computableTerminalCircuit = upstreamCalculationConnexion.UpstreamConnectedComponent as ICalculateMaxLengthInTn;
                    break;
                }
            }
            // When no such terminal circuit is found, nothing is computed and no length is
            // produced.
            if (computableTerminalCircuit != null)
            {
                // The admissible short-circuit threshold of this protection bounds the cable
                // length: the terminal circuit computes the longest wiring whose fault current
                // still reaches it.
                double threshold = shortCircuitLimit.CalculateAdmissibleShortCircuitLimit();
                // The voltage comes from this protection's sizing wishes, so those wishes must be
                // a ProtectionSizingWishes; otherwise the property returns null.
                computableTerminalCircuit.CalculateMaximumLengthInTNSorTNC(threshold, upstreamConnexion, this.SizingWishes.Voltage, shortCircuitLimit.IsIfAdmissibleShortCircuitLimitMustBeTested(), isIkminAdmissibleShortCircuitLimitMustBeTested);
            }
        }
    }
}
