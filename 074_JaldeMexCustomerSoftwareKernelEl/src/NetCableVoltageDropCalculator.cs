namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using System;

    public class NetCableVoltageDropCalculator : NetVoltageDropCalculator
    {
        #region Member

        private Cable cable;
        private CableSolution cableSolution;
        private bool cableHasNeutral;

        private double neutralReactance;
        private double neutralResistance;
        private double phaseReactance;
        private double phaseResistance;
        private double ur;

        #endregion Member

        #region Initialize

        public void Initialize(NetCable netCable, CableSolution cableSolution, Guid exploitationModeId)
        {
            // The mode id must already be a key of the dictionary, or the indexer throws
            // KeyNotFoundException; nothing here adds a missing mode.
            this.ExploitationComponent = netCable.ExploitationElectricalComponentDictionary[exploitationModeId];

            this.cableSolution = cableSolution;
            this.cable = netCable.ElectricalComponent;
            this.ur = this.cable.Vr.Value;
            this.cableHasNeutral = this.cable.HasNeutral;

            // Impedances are read before the cos phi values, though neither step uses the other;
            // both must be done before CalculateAllVoltageDrop is called.
            this.CalculateImpedances();
            this.CalculateCosPhies();
        }

        private void CalculateImpedances()
        {
            this.phaseResistance = this.cableSolution.PhaseConductorResult.Resistance;
            this.phaseReactance = this.cableSolution.PhaseConductorResult.Reactance;
            this.neutralResistance = this.cableSolution.NeutralConductorResult.Resistance;
            this.neutralReactance = this.cableSolution.NeutralConductorResult.Reactance;
        }

        #endregion Initialize

        #region Voltage drop calculation

        /// <summary>
        /// Calculate the voltage drop
        /// </summary>
        /// <returns>
        /// Returns the voltage drop values.
        /// </returns>
        public VoltageDropValues CalculateAllVoltageDrop()
        {
            // Each phase takes the larger of demand and source current, so a phase that feeds
            // power back is sized on its source current.
            double phase1Current = Math.Max(this.ExploitationComponent.CurrentDemand1.Value, this.ExploitationComponent.SourceCurrent1.Value);
            double phase2Current = Math.Max(this.ExploitationComponent.CurrentDemand2.Value, this.ExploitationComponent.SourceCurrent2.Value);
            double phase3Current = Math.Max(this.ExploitationComponent.CurrentDemand3.Value, this.ExploitationComponent.SourceCurrent3.Value);

            double neutralCurrent = BasicCalculations.CalculateNeutralCurrent(new ThreePhasesCurrent(phase1Current, phase2Current, phase3Current), this.cable.PolarityAsEnum);

            // A negative neutral current is clamped to zero so the phase-neutral drops never see a
            // negative current.
            if (neutralCurrent < 0)
            {
                neutralCurrent = 0;
            }

            double phase1NeutralDropResult;
            double phase2NeutralDropResult;
            double phase3NeutralDropResult;

            // A cable without a neutral has no phase-neutral path, so those three drops are
            // reported as zero instead of being calculated.
            if (this.cableHasNeutral)
            {
                phase1NeutralDropResult = VoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(this.phaseResistance, this.neutralResistance, this.Phase1CosPhi, this.NeutralCosPhi, this.phaseReactance, this.neutralReactance, phase1Current, neutralCurrent);
                phase2NeutralDropResult = VoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(this.phaseResistance, this.neutralResistance, this.Phase2CosPhi, this.NeutralCosPhi, this.phaseReactance, this.neutralReactance, phase2Current, neutralCurrent);
                phase3NeutralDropResult = VoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(this.phaseResistance, this.neutralResistance, this.Phase3CosPhi, this.NeutralCosPhi, this.phaseReactance, this.neutralReactance, phase3Current, neutralCurrent);
            }
            else
            {
                phase1NeutralDropResult = 0;
                phase2NeutralDropResult = 0;
                phase3NeutralDropResult = 0;
            }

            double phase1Phase2DropResult = VoltageDropCalculator.CalculatePhasePhaseVoltageDrop(this.phaseResistance, this.Phase1CosPhi, this.Phase2CosPhi, this.phaseReactance, phase1Current, phase2Current);
            double phase1Phase3DropResult = VoltageDropCalculator.CalculatePhasePhaseVoltageDrop(this.phaseResistance, this.Phase1CosPhi, this.Phase3CosPhi, this.phaseReactance, phase1Current, phase3Current);
            double phase2Phase3DropResult = VoltageDropCalculator.CalculatePhasePhaseVoltageDrop(this.phaseResistance, this.Phase2CosPhi, this.Phase3CosPhi, this.phaseReactance, phase2Current, phase3Current);
            double threeDropResult = VoltageDropCalculator.CalculateThreeVoltageDrop(this.phaseResistance, this.Phase1CosPhi, this.Phase2CosPhi, this.Phase3CosPhi, this.phaseReactance, phase1Current, phase2Current, phase3Current);

            // The drops are turned into relative values against ur, the cable's rated voltage read
            // in Initialize.
            VoltageDropValues value = VoltageDropValues.CreateRelativesVoltageDropValues(phase1NeutralDropResult, phase2NeutralDropResult, phase3NeutralDropResult, phase1Phase2DropResult, phase1Phase3DropResult, phase2Phase3DropResult, threeDropResult, this.ur);
            // The impedances are stored on the result so a later Initialize overload can rebuild a
            // calculator from them without a cable solution.
            value.PhaseImpedance = new ComplexImpedance(this.phaseResistance, this.phaseReactance);
            value.NeutralImpedance = new ComplexImpedance(this.neutralResistance, this.neutralReactance);

            return value;
        }

        #endregion Voltage drop calculation

        #region Initialize for other calculation

        /// <summary>
        /// Initialize with an existing impedance
        /// </summary>
        /// <param name="netCable">cable topology</param>
        /// <param name="exploitationModeId">exploitation mode identifier</param>
        /// <param name="phaseImpedance">phase impedance</param>
        /// <param name="neutralImpedance">Neutral impedance</param>
        public void Initialize(NetCable netCable, Guid exploitationModeId, ComplexImpedance phaseImpedance, ComplexImpedance neutralImpedance)
        {
            this.cable = netCable.ElectricalComponent;
            this.ExploitationComponent = netCable.ExploitationElectricalComponentDictionary[exploitationModeId];
            this.ur = this.cable.Vr.Value;
            this.cableHasNeutral = this.cable.HasNeutral;

            this.phaseResistance = phaseImpedance.Resistance;
            this.phaseReactance = phaseImpedance.Reactance;
            this.neutralResistance = neutralImpedance.Resistance;
            this.neutralReactance = neutralImpedance.Reactance;

            // The cos phi values still come from the exploitation component, so the mode id must
            // match the one the impedances were worked out for.
            this.CalculateCosPhies();
        }

        #endregion Initialize for other calculation
    }
}
