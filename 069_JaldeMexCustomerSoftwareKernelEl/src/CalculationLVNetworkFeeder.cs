using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation component for a low-voltage feeder: checks that the source can supply the demand
    /// and fills the feeder's short-circuit and fault-loop impedances, which are then handed
    /// downstream for each operating mode.
    /// </summary>
    public class CalculationLVNetworkFeeder : CalculationComponent
    {
        #region Constructors.

        public CalculationLVNetworkFeeder(NetLvNetworkFeeder myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        #endregion Constructors.

        #region Methods.

        /// <summary>
        /// A feeder has no catalogue solutions to choose from, so the list stays empty.
        /// </summary>
        protected override void FindSolutionList()
        {
        }

        public override bool CheckCalculation()
        {
            // Only the capacity check clears the result. The public-grid warning is informational
            // and never makes the check fail.
            bool rtn = true;

        	//Check EDF or generator type.
			if (((LVNetworkFeeder)(DesignElectricalNetworkComponent.ElectricalComponent)).TypeOf.Value == LvFeederTypeofSourceEnumeration.EDF.ToString())
            {
                // For a public-grid source a warning is always added, showing source current and
                // demand in the unit and power-of-ten scale of the component's Ir.
                SizingMessage sizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckLVNetworkFeederSolution.Warning.EDFFeeding",
                    this.MessagesLocalizer,
                    ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.CurrentMaxSource, DesignElectricalNetworkComponent.ElectricalComponent.Ir.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Ir.MksaUnit),
					ElectricalPropertyBuilder.Build(Math.Round(DesignElectricalNetworkComponent.CurrentMaxDemandWithKu), DesignElectricalNetworkComponent.ElectricalComponent.Ir.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Ir.MksaUnit));
                this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
            }

			// Equal source and demand passes. Demand is rounded only for display, so 99.6 A
			// against a 100 A source fails even though the message shows 100.
			if (DesignElectricalNetworkComponent.CurrentMaxSource < DesignElectricalNetworkComponent.CurrentMaxDemandWithKu)
            {
				SizingMessage sizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckLVNetworkFeederSolution.Warning.CurrentToLow",
					this.MessagesLocalizer,
					ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.CurrentMaxSource, DesignElectricalNetworkComponent.ElectricalComponent.Ir.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Ir.MksaUnit),
					ElectricalPropertyBuilder.Build(Math.Round(DesignElectricalNetworkComponent.CurrentMaxDemandWithKu), DesignElectricalNetworkComponent.ElectricalComponent.Ir.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Ir.MksaUnit));
				this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
				rtn = false;

            }

            return rtn;
        }

        protected override void CalculateShortCircuitImpedance()
        {
            ImpedanceSelector impedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex impedance;

            // The "as" cast yields null for any other component type. The ComponentImpedance calls
            // below still receive that value, and only the earth-resistance block guards against
            // it.
            NetLvNetworkFeeder lvNetworkFeeder = this.DesignElectricalNetworkComponent as NetLvNetworkFeeder;

            // The miniature circuit breaker protection type is fixed for every impedance request
            // on this feeder.
            IBreakProtectionTypeOf breakProtectionType = IBreakProtectionTypeOf.CircuitBreaker;

            // Three phase short circuit (phase Ir).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true,false, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(impedance.Re, impedance.Im);

            // Single phase short circuit (phase Ir).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, false, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);

            // Single phase short circuit (neutral Non distributed).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, true, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZNeutralIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);

            // Minimum short circuit in 2 phase (phase Ir).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, true, false, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);
            // At the feeder the on-conductor impedance equals the total, so both fields get equal
            // but separate instances. The same applies to Ik1Min, neutral Ik1Min and If below.
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);

            // Minimum short circuit in earth fault at the end of the line
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, false, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            // Minimum short circuit in earth fault at the end of the line (neutral Non distributed).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, true, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);
            ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            // Indirect contact impedance (phase Ir).
            impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, true, false, breakProtectionType, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);
            

            // Earth resistances of the source.
            if (lvNetworkFeeder != null)
            {
                // Ra and Rb are stored as purely resistive impedances with no imaginary part. The
                // cast assumes the wrapped component is an LVNetworkFeeder. If lvNetworkFeeder is
                // null these stay unset, and the TN-C branch below then copies whatever ZRb
                // already held.
                ShortCircuitImpedanceSetValue.ZRa = new ComplexImpedance(((LVNetworkFeeder)lvNetworkFeeder.ElectricalComponent).Ra.Value, 0d);
                ShortCircuitImpedanceSetValue.ZRb = new ComplexImpedance(((LVNetworkFeeder)lvNetworkFeeder.ElectricalComponent).Rb.Value, 0d);

            }

            // Enum.Parse throws if the earthing value is not a member name, and it is
            // case-sensitive. In TN-C the protective path is taken as the source earth resistance
            // Rb instead of a computed zero-phase impedance, so Rb must already have been set
            // above.
            if ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value) == SystemEarthingArrangementEnumeration.TNC)
            {
                ShortCircuitImpedanceSetValue.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb; 
            }
            else
            {
                impedance = impedanceSelector.ComponentImpedance(lvNetworkFeeder, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, true, true, breakProtectionType, IsTerminalCircuit);
                ShortCircuitImpedanceSetValue.ZProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);
                ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);
            }
        }

        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            // Throws KeyNotFoundException if the mode has no calculation entry.
            PropagatedImpedanceSet propagatedImpedanceSet = ExploitationComponentCalculationDictionary[exploitationModeId].DownstreamPropagatedImpedanceSet;
            //Max short circuit
            // Three phase short circuit with breaks protection.
            propagatedImpedanceSet.ZPhaseSourceIk23Max = ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
            // The feeder's impedance is passed downstream as the source term, and the accumulated
            // line term starts at zero, so later components add only their own impedance. Ik1Max
            // and neutral Ik1Max below follow the same split.
            propagatedImpedanceSet.ZPhaseIk23Max = ComplexImpedance.Zero;

            // Single phase short circuit with breaks protection.
            propagatedImpedanceSet.ZPhaseSourceIk1Max = ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
            propagatedImpedanceSet.ZPhaseIk1Max = ComplexImpedance.Zero;

            // Neutral Single phase short circuit with breaks protection.
            propagatedImpedanceSet.ZNeutralSourceIk1Max = ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
            propagatedImpedanceSet.ZNeutralIk1Max = ComplexImpedance.Zero;

            //Min short circuit
            // Minimum short circuit in 2 phase.
            propagatedImpedanceSet.ZPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
            propagatedImpedanceSet.ZOnConductorPhaseIk2Min = ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min;

            // Minimum short circuit in earth fault at the end of the line
            propagatedImpedanceSet.ZPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
            propagatedImpedanceSet.ZOnConductorPhaseIk1Min = ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min;

            // Minimum short circuit in earth fault at the end of the line (neutral Non distributed).
            propagatedImpedanceSet.ZNeutralIk1Min = ShortCircuitImpedanceSetValue.ZNeutralIk1Min;
            propagatedImpedanceSet.ZOnConductorNeutralIk1Min = ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min;

            // Indirect contact impedance.
            propagatedImpedanceSet.ZPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;
            propagatedImpedanceSet.ZOnConductorPhaseIf = ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf;
            


            // Ra and Rb are passed on in every arrangement, as a transformer does: TT's and IT's fault loops downstream take them.
            propagatedImpedanceSet.ZRa = ShortCircuitImpedanceSetValue.ZRa;
            propagatedImpedanceSet.ZRb = ShortCircuitImpedanceSetValue.ZRb;

            //NTC Neutral distribué
            if ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value) == SystemEarthingArrangementEnumeration.TNC)
            {
                // TN-C mirrors CalculateShortCircuitImpedance: the protective-earth values come
                // from ZRb. Other arrangements pass the computed protective-earth impedances.
                propagatedImpedanceSet.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                propagatedImpedanceSet.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
            }
            else
            {
                propagatedImpedanceSet.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZProtectiveEarthIf;
                propagatedImpedanceSet.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf;
            }
        }

#endregion Methods.

    }
}
