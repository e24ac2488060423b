/*
 * Computes a power transformer's part in a network short-circuit calculation and checks its chosen
 * rating against the load. CalculateShortCircuitImpedance asks an impedance selector for the
 * transformer's own impedance in each fault case and stores the earthing resistances. When the
 * transformer sits in a source block whose manager synchronizes more than one block, it also
 * records that manager and builds a mutualisation transformer set.
 * CalculateDownstreamPropagatedImpedance reads these stored values for one exploitation mode. It
 * refers the upstream impedances to the secondary side through the squared voltage ratio and adds
 * the transformer's own, or, with several feeders in use, builds the values through the
 * mutualisation helpers. CheckCalculation compares the current solution's Sr with the rounded
 * apparent-power demand and records sizing messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation {
    /// <summary>
    /// This class represents the object to calculate a Transformer.
    /// </summary>
    public class CalculationPowerTransformer : CalculationComponent {
        #region Constructor

        /// <summary>
        /// Only forwards the network transformer, the exploitation modes and their names to
        /// CalculationComponent; this class declares no fields of its own.
        /// </summary>
        public CalculationPowerTransformer(NetPowerTransformer myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames) {
        }

        #endregion



        #region public Member

        /// <summary>
        /// The transformer is chosen outside the calculation (UseCaseChoicePowerTransformer, when its
        /// demand changes); the calculation builds it with no solution required, so, as for the LV/LV
        /// transformer, this is not called.
        /// </summary>
        protected override void FindSolutionList()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning true lets sizing go ahead with no transformer-specific precondition; the
        /// chosen rating is judged afterwards in CheckCalculation.
        /// </summary>
        public override bool CheckBeforeSizing() {
            return true;
        }

        /// <summary>
        /// Returns false and adds one message when the solution is missing or too small. The demand
        /// is rounded to a whole number before each comparison. A current solution that is not a
        /// TransformerSolution counts as missing, because the as cast gives null.
        /// </summary>
        public override bool CheckCalculation() {
            bool result = true;

            var solution = DesignElectricalNetworkComponent.CurrentSolution as TransformerSolution;
            // Hard limit: the rating is below the demand. Example: Sr 630 against a demand of
            // 650.2, rounded to 650, adds this message, and the else skips the 70% test below.
            if (solution != null && solution.Sr < Math.Round(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower)) {
                // Both values are built with the component Sr's power-of-ten ratio and MKSA unit,
                // so the message shows the rating and the demand in the same unit.
                var message = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckPowerTransformerSolution.Warning.PowerToLow", MessagesLocalizer, ElectricalPropertyBuilder.Build(solution.Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit), ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit));
                ComponentSizingResult.SizingMessageCollection.Add(message);
                result = false;
            }

            else if (solution != null && (solution.Sr * 0.7) < Math.Round(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower)) {
                // Reached only when Sr covers the demand; warns when the demand exceeds 70% of Sr.
                // Example: Sr 1000 and a demand of 1000.4, rounded to 1000, passes the test above,
                // but 700 < 1000, so this warning is added and the method returns false.
                var message = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckPowerTransformerSolution.Warning.PowerToLow70Percent", MessagesLocalizer, ElectricalPropertyBuilder.Build(solution.Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit), ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit));
                ComponentSizingResult.SizingMessageCollection.Add(message);
                result = false;
            }
            
            // A null solution skips both rating tests, since each requires solution != null, and
            // gets its own message naming the component.
            if (solution == null) {
                SizingMessage message = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.PowerTransformer.Warning.NoSolutionFound", MessagesLocalizer, DesignElectricalNetworkComponent.Name);
                ComponentSizingResult.SizingMessageCollection.Add(message);
           
            result = false;}

            return result;
        }


        

        #endregion

        #region Protected Member

        /// <summary>
        /// Fills ShortCircuitImpedanceSetValue with the transformer's own impedance for each fault
        /// case, each from a separate selector call with no break protection type. Bolted faults
        /// give the maximum values and impedant faults give the minimum values.
        /// CalculateDownstreamPropagatedImpedance relies on everything stored here, including the
        /// mutualisation manager, so this runs before it.
        /// </summary>
        protected override void CalculateShortCircuitImpedance() {
            ImpedanceSelector iSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex c;

            ElectricalNetworkComponent n = DesignElectricalNetworkComponent;
            IBreakProtectionTypeOf BreakType = IBreakProtectionTypeOf.NotApplicable;
            // The phase-to-phase bolted fault gives the maximum Ik23 impedance; the complex result
            // is copied into a ComplexImpedance with the same real and imaginary parts.
            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(c.Re, c.Im);

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(c.Re, c.Im);

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, true, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(c.Re, c.Im);
            // The on-conductor Ik2 minimum takes the same value as the phase Ik2 minimum, not a
            // separate selector result.
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(c.Re, c.Im);

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, false, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, true, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(c.Re, c.Im);

            c = iSelector.ComponentImpedance(n, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, false, false, BreakType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;

            // CPMS-13636
            ShortCircuitImpedanceSetValue.ZRb = new ComplexImpedance(((PowerTransformer)n.ElectricalComponent).Rb.Value, 0);
            // Ra, like Rb above it, is stored as a pure resistance with a zero imaginary part. The
            // downstream step copies both into the propagated set and uses ZRb as the
            // protective-earth impedance for a TN earth-separate arrangement. The cast throws
            // InvalidCastException if the component is not a PowerTransformer.
            ShortCircuitImpedanceSetValue.ZRa = new ComplexImpedance(((PowerTransformer)n.ElectricalComponent).Ra.Value, 0);

            var simpleSource = n.OwnerFunctionalBlock as SourceBlock;
            // Mutualisation is recorded only when the owner block is a SourceBlock with a parent
            // manager that synchronizes at least two blocks. Otherwise MutualSourceManager is not
            // assigned here, and the downstream step takes its plain path.
            if(null != simpleSource && null != simpleSource.ParentManager && 1 < simpleSource.ParentManager.SynchronizedFunctionalBlocks.Count){
                ShortCircuitImpedanceSetValue.MutualSourceManager = simpleSource.ParentManager;
            }

            // Built from the impedances just stored, so it must come after them.
            // ComputImpedanceAboveGhostCicuitBreakerInTransformerMutualisation later reads it as
            // the transformer part.
            ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet = CreateMutualisationImpedancesFromImpedances(ShortCircuitImpedanceSetValue);
        }

        /// <summary>
        /// Produces, for one exploitation mode, the impedances seen downstream of the transformer.
        /// Without mutualisation, each value is the upstream value times the squared voltage ratio
        /// plus the transformer's own. With several feeders in use, the values come from the
        /// mutualisation helper instead. Both paths copy ZRa and ZRb and derive the
        /// protective-earth impedance from the earthing arrangement.
        /// </summary>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId) {
            // The dictionary indexer throws KeyNotFoundException for a mode id that has no entry.
            var eMCalculation = ExploitationComponentCalculationDictionary[exploitationModeId];
            // get the related equipment component
            PowerTransformer t = (PowerTransformer)DesignElectricalNetworkComponent.ElectricalComponent;

            // Ratio = (Secondary Voltage / Primary Voltage)²
            double ratio = 0;
            // A zero primary voltage leaves ratio at 0, which avoids a division by zero and drops
            // every upstream contribution. Example: 20000 V in and 400 V out gives 0.02, squared
            // 0.0004.
            if (t.VrInput.Value != 0) {
                ratio = t.VrOutputNoLoad.Value / (double)t.VrInput.Value;
                ratio = ratio * ratio;
            }

            // Get Upstream and Downstream Couple(Zd,Zi)
            PropagatedImpedanceSet theUpstreamSet = eMCalculation.UpstreamPropagatedImpedanceSet; // Impedance Propagated from source
            PropagatedImpedanceSet theDownstreamSet = eMCalculation.DownstreamPropagatedImpedanceSet; // Impedance For the component + Propagated Impedance
            
            // retain mutual source results as upstream propagated impedance
            theUpstreamSet.MergeMutualSourcePartOnly(ShortCircuitImpedanceSetValue);

            // compute mutured transformer impedances
            SourceBlock simpleSource = DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            // feederNumber stays 0 when the owner is not a SourceBlock. It is 1 for a source block
            // without a mutualisation manager. Otherwise it is the manager's count of feeders in
            // use for this mode and the fed couplable.
            int feederNumber = 0;
            ICouplable couplable = null;
            if (null != simpleSource) { 
                couplable = GetFeededCouplableBySourceBlock(simpleSource);
                if (null != ShortCircuitImpedanceSetValue.MutualSourceManager) {
                    feederNumber = ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, couplable);
                } else {
                    feederNumber = 1;
                }
            }
            // The mutualisation branch needs a source block, a manager, more than one synchronized
            // block and more than one feeder in use. A single feeder, even under a manager, takes
            // the plain ratio-and-add path below.
            if ( null != simpleSource && 
                 null != ShortCircuitImpedanceSetValue.MutualSourceManager &&
                 1 < ShortCircuitImpedanceSetValue.MutualSourceManager.SynchronizedFunctionalBlocks.Count &&
                 1 < feederNumber) {
                couplable = GetFeededCouplableBySourceBlock(simpleSource);
                if (ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet != null) {
                    // Multiply scales the source set in place on this component's impedance set.
                    // The merge from the upstream set above gives it a fresh copy on each call and
                    // mode, so the ratio is applied once to each copy.
                    ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet.Multiply(ratio);
                }
                    
                // Without a transformer item, the phase and neutral fields of theDownstreamSet are
                // not assigned in this branch.
                if (simpleSource.TransformerItem != null) {
                    ComputImpedanceAboveGhostCicuitBreakerInTransformerMutualisation(theDownstreamSet, exploitationModeId, couplable);
                }


                // CPMS-13636
                theDownstreamSet.ZRb = ShortCircuitImpedanceSetValue.ZRb;
                theDownstreamSet.ZRa = ShortCircuitImpedanceSetValue.ZRa;
                // Enum.Parse throws ArgumentException if the stored earthing arrangement text
                // matches no enum name; this overload compares names case-sensitively.
                SystemEarthingArrangementEnumeration systemEarthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), t.SystemEarthingArrangement.Value);
                // In a TN earth-separate arrangement the protective-earth path gets the earthing
                // resistance Rb; every other arrangement gets zero. This follows the ghost-breaker
                // computation, so it replaces any protective-earth values written there.
                if (systemEarthingArrangement == SystemEarthingArrangementEnumeration.TnEarthSeparate) {
                    theDownstreamSet.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                } else {
                    theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }

                // Only the mutual-source part is merged, and only after the downstream fields
                // above are final; the plain branch below does the same.
                ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(theDownstreamSet);
            }else{ // not in mutualisation
                // Example: an upstream 0.5+j2 ohm on the primary with ratio 0.0004 becomes
                // 0.0002+j0.0008, and adding the transformer's 0.003+j0.012 gives 0.0032+j0.0128.
                // The whole sum goes into the Source field, and the component-only field is
                // cleared.
                theDownstreamSet.ZPhaseSourceIk23Max = theUpstreamSet.ZPhaseSourceIk23Max * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                theDownstreamSet.ZPhaseIk23Max = ComplexImpedance.Zero;
                theDownstreamSet.ZPhaseSourceIk1Max = theUpstreamSet.ZPhaseSourceIk1Max * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                theDownstreamSet.ZPhaseIk1Max = ComplexImpedance.Zero;
                // The neutral impedances, both maximum and the minimum ones further down, are set
                // to zero rather than carried through the transformer.
                theDownstreamSet.ZNeutralSourceIk1Max = ComplexImpedance.Zero;
                theDownstreamSet.ZNeutralIk1Max= ComplexImpedance.Zero;
                theDownstreamSet.ZPhaseIk2Min = theUpstreamSet.ZPhaseIk2Min * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                // The on-conductor sums add the component's phase value, which
                // CalculateShortCircuitImpedance made equal to its on-conductor value.
                theDownstreamSet.ZOnConductorPhaseIk2Min = theUpstreamSet.ZOnConductorPhaseIk2Min * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                theDownstreamSet.ZPhaseIk1Min = theUpstreamSet.ZPhaseIk1Min * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZOnConductorPhaseIk1Min = theUpstreamSet.ZOnConductorPhaseIk1Min * ratio + ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.ZOnConductorNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.ZPhaseIf = theUpstreamSet.ZPhaseIf * ratio +ShortCircuitImpedanceSetValue.ZPhaseIf;
                theDownstreamSet.ZOnConductorPhaseIf = theUpstreamSet.ZOnConductorPhaseIf  * ratio + ShortCircuitImpedanceSetValue.ZPhaseIf;
                // CPMS-13636
                theDownstreamSet.ZRb = ShortCircuitImpedanceSetValue.ZRb;
                theDownstreamSet.ZRa = ShortCircuitImpedanceSetValue.ZRa;
                SystemEarthingArrangementEnumeration systemEarthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), t.SystemEarthingArrangement.Value);
                if (systemEarthingArrangement == SystemEarthingArrangementEnumeration.TnEarthSeparate) {
                    theDownstreamSet.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                } else {
                    theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }

                ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(theDownstreamSet);
                // Scales the downstream set's mutual-source source set by the same squared ratio,
                // only when one exists, so that source impedances carried further down are on the
                // secondary side.
                if (theDownstreamSet.MutualSourceSourceImpedanceSet != null) {
                    theDownstreamSet.MutualSourceSourceImpedanceSet.Multiply(ratio);
                }
            }


            // in a transformer the upstream impedance is "transformed". Then is added with the component impedance
            PropagatedImpedanceSet propagatedImpedanceSet = theUpstreamSet.Clone();
            propagatedImpedanceSet.Multiply(ratio); // Upstream impedance is multiplied by the transformation ratio
            propagatedImpedanceSet.Add(ShortCircuitImpedanceSetValue); // the component impedance is added

        }
        
        #endregion

        #region Private Member
        // CPMS-13077 method rewritten
        private void ComputImpedanceAboveGhostCicuitBreakerInTransformerMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable) {
            // Sets theDownstreamSet from three parts: the mutual source set, the transformer set
            // stored by CalculateShortCircuitImpedance, and the cable set. Each field is combined
            // by impedanceAboveCicuitBreakerInTransformerMutualisation using the number of feeders
            // in use.
            PropagatedImpedanceSet theSourceImpedanceSet = ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet;
            PropagatedImpedanceSet theThreeTransformersSet = ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet;
            PropagatedImpedanceSet theOneCableSet;
            // A missing cable set is replaced by a new PropagatedImpedanceSet, so the field reads
            // below need no null checks.
            if (ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet == null) {
                theOneCableSet = new PropagatedImpedanceSet();
            }
            else { 
                theOneCableSet = ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            }  

            // Uses the same query and arguments as the caller's branch test, which only lets
            // through counts above 1.
            int numberOfUsedFeeder = ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
            // For a source block component the maximum values go into the Source fields; otherwise
            // they go into the component-only fields.
            if (IsSourceBlockComponent) {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk23Max, theThreeTransformersSet.ZPhaseIk23Max, theOneCableSet.ZPhaseIk23Max, numberOfUsedFeeder);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk1Max, theThreeTransformersSet.ZPhaseIk1Max, theOneCableSet.ZPhaseIk1Max, numberOfUsedFeeder);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZNeutralIk1Max, theThreeTransformersSet.ZNeutralIk1Max, theOneCableSet.ZNeutralIk1Max, numberOfUsedFeeder);

            } else {
                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk23Max, theThreeTransformersSet.ZPhaseIk23Max, theOneCableSet.ZPhaseIk23Max, numberOfUsedFeeder);
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk1Max, theThreeTransformersSet.ZPhaseIk1Max, theOneCableSet.ZPhaseIk1Max, numberOfUsedFeeder);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZNeutralIk1Max, theThreeTransformersSet.ZNeutralIk1Max, theOneCableSet.ZNeutralIk1Max, numberOfUsedFeeder);
            }

            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk2Min, theThreeTransformersSet.ZPhaseIk2Min, theOneCableSet.ZPhaseIk2Min, numberOfUsedFeeder);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZOnConductorPhaseIk2Min, theThreeTransformersSet.ZOnConductorPhaseIk2Min, theOneCableSet.ZOnConductorPhaseIk2Min, numberOfUsedFeeder);
            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIk1Min, theThreeTransformersSet.ZPhaseIk1Min, theOneCableSet.ZPhaseIk1Min, numberOfUsedFeeder);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZOnConductorPhaseIk1Min, theThreeTransformersSet.ZOnConductorPhaseIk1Min, theOneCableSet.ZOnConductorPhaseIk1Min, numberOfUsedFeeder);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZNeutralIk1Min, theThreeTransformersSet.ZNeutralIk1Min, theOneCableSet.ZNeutralIk1Min, numberOfUsedFeeder);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZOnConductorNeutralIk1Min, theThreeTransformersSet.ZOnConductorNeutralIk1Min, theOneCableSet.ZOnConductorNeutralIk1Min, numberOfUsedFeeder);
            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZPhaseIf, theThreeTransformersSet.ZPhaseIf, theOneCableSet.ZPhaseIf, numberOfUsedFeeder);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZOnConductorPhaseIf, theThreeTransformersSet.ZOnConductorPhaseIf, theOneCableSet.ZOnConductorPhaseIf, numberOfUsedFeeder);
            
            // Protective-earth values are computed only for components outside the source block.
            if (!IsSourceBlockComponent) {
                theDownstreamSet.ZProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZProtectiveEarthIf, theThreeTransformersSet.ZProtectiveEarthIf, theOneCableSet.ZProtectiveEarthIf, numberOfUsedFeeder);
                theDownstreamSet.ZOnConductorProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(theSourceImpedanceSet.ZOnConductorProtectiveEarthIf, theThreeTransformersSet.ZOnConductorProtectiveEarthIf, theOneCableSet.ZOnConductorProtectiveEarthIf, numberOfUsedFeeder);
            }
        }

        /// <summary>
        /// Zmt is added whole; only the transformer and cable sum is shared among the other
        /// feeders. With two feeders the divisor is 1, so Zmt 0.01, Zt 0.02 and Zc 0.005 give
        /// 0.035.
        /// </summary>
        private static ComplexImpedance impedanceAboveCicuitBreakerInTransformerMutualisation(ComplexImpedance Zmt, ComplexImpedance Zt, ComplexImpedance Zc, int transformerNumber) {
            // The other feeders run in parallel, so the transformer and cable impedance is divided
            // by the number of feeders minus one: with 3 feeders Zt + Zc counts as (Zt + Zc) * 0.5,
            // as for the cable and the busway. Using 1.0 keeps the division in floating point,
            // since integer division would give 0 for three or more feeders. The caller only gets
            // here when more than one feeder is in use, so the divisor is at least 1.
            return Zmt + (Zt + Zc) * (1.0 / (transformerNumber - 1));
        }

        #endregion
        
    }
}
