using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public class CalculationSource : CalculationComponent
    {
        private double circuitLowVoltageProperty;

        public CalculationSource(NetSource myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames) : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        public double CircuitLowVoltage
        {
            get { return circuitLowVoltageProperty; }
            set { circuitLowVoltageProperty = value; }
        }

        /// <summary>
        /// A source has no catalogue solutions to choose from, so the list stays empty.
        /// </summary>
        protected override void FindSolutionList()
        {
        }

        /// <summary>
        /// A source has no sizing preconditions, so this check always passes.
        /// </summary>
        public override bool CheckBeforeSizing()
        {
            return true;
        }

        /// <summary>
        /// The Max call feeds the maximum-current fields and the Min call feeds the minimum and
        /// fault fields; both ask for impedance at the low-voltage output.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
            ImpedanceSelector impedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();

            //Ik23 max
            Complex zs = impedanceSelector.ComponentImpedance(DesignElectricalNetworkComponent,
                    ShortCircuitFaultType.IkPhPh,
                    ShortCircuitFaultMode.Bolted,
                    true,
                    false,
                    IBreakProtectionTypeOf.SortieBT,
                    IsTerminalCircuit);

            ComplexImpedance zsC = new ComplexImpedance(zs.Re, zs.Im);
            ShortCircuitImpedanceSetValue.ZPhaseIk23Max = zsC;
            // The single-phase maximum is taken equal to the three-phase maximum, since only one
            // Ik23 Max impedance is computed for the source.
            ShortCircuitImpedanceSetValue.ZPhaseIk1Max = zsC;

            //Ik2min
            zs = impedanceSelector.ComponentImpedance(DesignElectricalNetworkComponent,
                    ShortCircuitFaultType.IkPhPh,
                    ShortCircuitFaultMode.Impedant,
                    true,
                    false,
                    IBreakProtectionTypeOf.SortieBT,
                    IsTerminalCircuit);

            zsC = new ComplexImpedance(zs.Re, zs.Im);
            ShortCircuitImpedanceSetValue.ZPhaseIk2Min = zsC;
            // Phase-earth minimum reuses the Ik2 minimum value, because a source block has no
            // separate earth-loop impedance of its own.
            ShortCircuitImpedanceSetValue.ZPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;

            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = zsC;
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = zsC;

            // Defaut aux bornes aval
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = zsC;
            // Valeur par defaut impedance sur phase ancienne maniere
            ShortCircuitImpedanceSetValue.ZPhaseIf = zsC;

            SourceBlock source = DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            // A mutual manager is recorded only when at least two blocks are synchronized under
            // it; with one or none, the source is treated as standing alone.
            if (source != null && source.ParentManager != null && source.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
            {
                ShortCircuitImpedanceSetValue.MutualSourceManager = source.ParentManager;
            }

            // Runs after MutualSourceManager may have been set, so the mutualisation set is built
            // from the complete impedance set.
            ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet = CreateMutualisationImpedancesFromImpedances(ShortCircuitImpedanceSetValue);
        }

        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            PropagatedImpedanceSet propagatedImpedanceSet = ExploitationComponentCalculationDictionary[exploitationModeId].DownstreamPropagatedImpedanceSet;

            // The source's own impedance travels in the ZPhaseSource* slots while the line parts
            // start at zero, so each downstream circuit adds only its own conductor impedance to
            // them.
            propagatedImpedanceSet.ZPhaseSourceIk23Max = ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
            propagatedImpedanceSet.ZPhaseIk23Max = ComplexImpedance.Zero;
            propagatedImpedanceSet.ZPhaseSourceIk1Max = ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
            propagatedImpedanceSet.ZPhaseIk1Max = ComplexImpedance.Zero;
            // Neutral and protective-earth terms are zero at the source; any such impedance is
            // contributed only by conductors further downstream.
            propagatedImpedanceSet.ZNeutralSourceIk1Max = ComplexImpedance.Zero;
            propagatedImpedanceSet.ZNeutralIk1Max = ComplexImpedance.Zero;

            propagatedImpedanceSet.ZPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
            propagatedImpedanceSet.ZOnConductorPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;

            propagatedImpedanceSet.ZPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
            propagatedImpedanceSet.ZOnConductorPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
            propagatedImpedanceSet.ZNeutralIk1Min = ComplexImpedance.Zero;
            propagatedImpedanceSet.ZOnConductorNeutralIk1Min = ComplexImpedance.Zero;

            propagatedImpedanceSet.ZPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;
            propagatedImpedanceSet.ZOnConductorPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;
            propagatedImpedanceSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
            propagatedImpedanceSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;

            // Called last so that the mutual-source part is merged into a set whose fields have
            // already been filled.
            ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(propagatedImpedanceSet);
        }
    }
}
