using System;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology {
	/// <summary>
	/// Base for busbar trunking voltage drop calculators. Initialize must run before
	/// CalculateAllVoltageDrop, because the latter reads the BTS, the impedances and the specific
	/// calculator set here.
	/// </summary>
	public abstract class BaseBtsVoltageDropCalculator: NetVoltageDropCalculator {
		#region Private members

		/// <summary>Parameters needed by the calculatin algorithm</summary>
		private object[] voltageDropParameters;

		#endregion

		#region Abstract Methods

		protected abstract BtsVoltageDropCalculator
			CreateSpecificVoltageDropCalculator();

		#endregion

		#region Protected Properties

		protected BtsVoltageDropCalculator SpecificVoltageDropCalculator { get; set; }

		protected ElectricalNetworkComponent Netbts { get; set; }

		protected ElectricalNetworkComponent Netcircuitbreaker { get; set; }

		protected Bts Bts { get; set; }

		protected double Ur { get; set; }

		protected bool BtsHasNeutral { get; set; }

		protected BtsImpedance BtsImpedance { get; set; }

		
		/// <summary>
		/// The getter returns a shallow clone, so callers can't reorder or replace the stored
		/// entries, but they can still change objects the array points to.
		/// </summary>
		[SuppressMessage( "Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays",
		                  Justification = "a clone is returned so no problem here" )]
		protected object[] VoltageDropParameters {
			get {
				if( voltageDropParameters != null ) {
					return (object[])voltageDropParameters.Clone();
				}
				return null;
			}
			set { voltageDropParameters = value; }
		}

		#endregion
		
		/// <summary>
		/// A circuit breaker or fuse combination unit is resolved to the busbar distribution
		/// reached through its functional block's terminals. Any other component is taken as the
		/// busbar itself.
		/// </summary>
		public void Initialize( ElectricalNetworkComponent netBts, Guid exploitationModeId, BtsImpedance btsImpedance,
		                        params object[] voltageDropParameters ) {
			VoltageDropParameters = voltageDropParameters;
		    if( (netBts is NetCircuitBreaker)|| (netBts is NetFuseCombinationUnit))
		    {
		        // If several terminals lead to a busbar distribution, the last one found wins. If
		        // none does, Bts stays unset and reading Bts.Vr below fails.
		        foreach (var terminal in netBts.OwnerFunctionalBlock.AllTerminals.Values)
		        {
		            if (terminal.ConnectedConnection.NetworkComponentOutput is NetBtsDistribution)
		            {
						Netbts = terminal.ConnectedConnection.NetworkComponentOutput as NetBtsDistribution;		                
						Bts = (Bts)terminal.ConnectedConnection.NetworkComponentOutput.ElectricalComponent;
						Netcircuitbreaker = netBts;
                        // The exploitation data comes from the busbar, not the protective device,
                        // so currents reflect the trunking. An unknown mode id makes the
                        // dictionary lookup throw.
                        ExploitationComponent = Netbts.ExploitationElectricalComponentDictionary[exploitationModeId];
                    }
                }
            }
		    else
		    {
                Netbts = netBts;
                Bts = (Bts)netBts.ElectricalComponent;
                ExploitationComponent = netBts.ExploitationElectricalComponentDictionary[exploitationModeId];
		    }
            Ur = Bts.Vr.Value;
            // Only tetrapolar and neutral polarities carry a neutral conductor, and only then are
            // phase-neutral drops computed.
            BtsHasNeutral = Bts.PolarityAsEnum == PolarityEnumeration.Tetrapolar ||
			                Bts.PolarityAsEnum == PolarityEnumeration.Neutral ||
			                Bts.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral || Bts.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral;
			BtsImpedance = btsImpedance;
			
			// Cos phi values must exist before the specific calculator is created and used, so
			// this order is kept.
			CalculateCosPhies();
			SpecificVoltageDropCalculator = CreateSpecificVoltageDropCalculator();
		}

		public VoltageDropValues CalculateAllVoltageDrop() {
			// Each phase uses the larger of demand and source current, so the drop is sized for
			// whichever way the power flows. For example, demand 40 A and source 55 A gives 55 A.
			double phase1Current = Math.Max(ExploitationComponent.CurrentDemand1.Value, ExploitationComponent.SourceCurrent1.Value);
			double phase2Current = Math.Max(ExploitationComponent.CurrentDemand2.Value, ExploitationComponent.SourceCurrent2.Value);
			double phase3Current = Math.Max(ExploitationComponent.CurrentDemand3.Value, ExploitationComponent.SourceCurrent3.Value);

			double neutralCurrent = BasicCalculations.CalculateNeutralCurrent( new ThreePhasesCurrent(
			                                                                   phase1Current, phase2Current,
			                                                                   phase3Current),
			                                                                   Bts.PolarityAsEnum);
			// A negative neutral current is clamped to zero before it enters the phase-neutral
			// formulas.
			if (neutralCurrent < 0) {
				neutralCurrent = 0;
			}

			double phase1NeutralVoltageDrop;
			double phase2NeutralVoltageDrop;
			double phase3NeutralVoltageDrop;

			if( BtsHasNeutral) {
				phase1NeutralVoltageDrop = SpecificVoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(
					Phase1CosPhi, NeutralCosPhi, phase1Current, neutralCurrent);
				phase2NeutralVoltageDrop = SpecificVoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(
					Phase2CosPhi, NeutralCosPhi, phase2Current, neutralCurrent);
				phase3NeutralVoltageDrop = SpecificVoltageDropCalculator.CalculatePhaseNeutralVoltageDrop(
					Phase3CosPhi, NeutralCosPhi, phase3Current, neutralCurrent);
			}
			else {
				// Without a neutral conductor the phase-neutral drops are reported as zero, not
				// computed.
				phase1NeutralVoltageDrop = 0;
				phase2NeutralVoltageDrop = 0;
				phase3NeutralVoltageDrop = 0;
			}
			double phase1Phase2VoltageDrop = SpecificVoltageDropCalculator.CalculatePhasePhaseVoltageDrop(
				Phase1CosPhi, Phase2CosPhi, phase1Current, phase2Current);
			double phase1Phase3VoltageDrop = SpecificVoltageDropCalculator.CalculatePhasePhaseVoltageDrop(
				Phase1CosPhi, Phase3CosPhi, phase1Current, phase3Current);
			double phase2Phase3VoltageDrop = SpecificVoltageDropCalculator.CalculatePhasePhaseVoltageDrop(
				Phase2CosPhi, Phase3CosPhi, phase2Current, phase3Current);
			
			double allPhasesvoltageDrop = SpecificVoltageDropCalculator.CalculateThreePhaseVoltageDrop(
				Phase1CosPhi, Phase2CosPhi, Phase3CosPhi, phase1Current, phase2Current, phase3Current);

			// Relative drops are built against the rated voltage Ur taken from the BTS.
			var voltageDrop = VoltageDropValues.CreateRelativesVoltageDropValues( phase1NeutralVoltageDrop,
			                                                                      phase2NeutralVoltageDrop,
			                                                                      phase3NeutralVoltageDrop,
			                                                                      phase1Phase2VoltageDrop,
			                                                                      phase1Phase3VoltageDrop,
			                                                                      phase2Phase3VoltageDrop,
			                                                                      allPhasesvoltageDrop, Ur );
			// The busway's impedances over its length (the catalogue's are per metre), as a cable hands its own.
			voltageDrop.PhaseImpedance = new ComplexImpedance(BtsImpedance.Rb0Ph * Bts.Length.Value, BtsImpedance.XbPh * Bts.Length.Value);
			voltageDrop.NeutralImpedance = new ComplexImpedance(BtsImpedance.Rb0PhN * Bts.Length.Value, BtsImpedance.XbPhN * Bts.Length.Value);
			return voltageDrop;
		}
	}
}
