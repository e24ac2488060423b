using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
	/// <summary>
	/// Class providing properties and methods defining a medium voltage cable.
	/// Specific to International Iec.
	/// </summary>
	[Serializable]
	public class MVCable : ElectricalEquipment.MVCable
	{
		#region Constructor
		/// <summary>
		/// Constructor of the class
		/// </summary>
		protected internal MVCable()
		{
			// Neutral applicability is worked out from both polarity and earthing arrangement, so
			// both updates run at construction to start from a consistent state.
			UpdateApplicableOnPolarityValueChanged();
			UpdateApplicableOnSystemEarthingArrangementValueChanged();
		}
		#endregion
		#region Private or Protected Properties or Methods
		/// <summary>
		/// In TN-C only the requested neutral CSA and the neutral core are switched off for
		/// four-wire or single-phase lines, and the calculated CSA keeps its current state.
		/// Three-wire lines are left as the polarity update set them.
		/// </summary>
		private void UpdateApplicableOnSystemEarthingArrangementValueChanged()
		{
			if(SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
			{
				if((Polarity.Value == PolarityEnumeration.FourWire.ToString()) || (Polarity.Value == PolarityEnumeration.SinglePhase.ToString()))
				{
					NeutralConductorCore.IsApplicable = false;
					NeutralPhaseCsaRequested.IsApplicable = false;
				}
			}
			else
			{
				if((Polarity.Value == PolarityEnumeration.FourWire.ToString()) || (Polarity.Value == PolarityEnumeration.SinglePhase.ToString()))
				{
					NeutralConductorCore.IsApplicable = true;
					NeutralPhaseCsaCalculated.IsApplicable = true;
					NeutralPhaseCsaRequested.IsApplicable = true;
				}
			}
		}

		/// <summary>
		/// Updates IsApplicable when polarity value changes
		/// </summary>
		protected void UpdateApplicableOnPolarityValueChanged()
		{
			if((Polarity.Value == PolarityEnumeration.FourWire.ToString()) || (Polarity.Value == PolarityEnumeration.SinglePhase.ToString()))
			{
				// With four-wire or single-phase polarity, the neutral fields apply only when the
				// arrangement is not TN-C. In TN-C they are left unchanged here.
				if(SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TNC.ToString())
				{
					NeutralConductorCore.IsApplicable = true;
					NeutralPhaseCsaCalculated.IsApplicable = true;
					NeutralPhaseCsaRequested.IsApplicable = true;
				}
			}
			else
			{
				// Without a neutral-carrying polarity, all three neutral fields are switched off
				// whatever the earthing arrangement is.
				NeutralConductorCore.IsApplicable = false;
				NeutralPhaseCsaCalculated.IsApplicable = false;
				NeutralPhaseCsaRequested.IsApplicable = false;
			}
		}

		private void systemEarthingArrangementProperty_ValueChanged(object sender, EventArgs e)
		{
			UpdateApplicableOnSystemEarthingArrangementValueChanged();
		}

		private void polarityProperty_ValueChanged(object sender, EventArgs e)
		{
			UpdateApplicableOnPolarityValueChanged();
		}
		#endregion

		#region Implementation of IElectricObject interface
		/// <inheritdoc />
		protected override void SetCoherenceMode(string coherenceMode)
		{
			// The coherence mode string is not read here. Only the event subscriptions are set up,
			// and the input modes in SetCoherenceModeForNewInstallation are not applied by this
			// override.
			SubscribeToEvents();
		}
		#endregion

		#region Privates or Protecteds Methods
		/// <summary>
		/// Internals the set of the coherence
		/// </summary>
		protected virtual void SetCoherenceModeForNewInstallation()
		{
			Polarity.InputMode = InputMode.Seizable;
			Vr.InputMode = InputMode.Seizable;
			Ir.InputMode = InputMode.Seizable;
			CosPhiRated.InputMode = InputMode.Seizable;
			Sr.InputMode = InputMode.Calculable;
			Pr.InputMode = InputMode.Calculable;
			Qr.InputMode = InputMode.Calculable;
			Thdi3.InputMode = InputMode.Seizable;
			AmbientTemperatureAir.InputMode = InputMode.Seizable;
			Z1.InputMode = InputMode.Calculable;
			R1.InputMode = InputMode.Seizable;
			X1.InputMode = InputMode.Seizable;
			R1DividedByX1.InputMode = InputMode.Calculable;
			ProtectionHTTypeOf.InputMode = InputMode.Seizable;
			ProtectionHTTime.InputMode = InputMode.Seizable;
			Length.InputMode = InputMode.Seizable;
			PhaseConductorCore.InputMode = InputMode.Seizable;
			NeutralConductorCore.InputMode = InputMode.Calculable;
			PEConductorCore.InputMode = InputMode.Seizable;
			NeutralPhaseCsaRequested.InputMode = InputMode.Seizable;
			NeutralPhaseCsaCalculated.InputMode = InputMode.Seizable;
			DeltaUMax.InputMode = InputMode.Seizable;
		}

        protected virtual void SubscribeToEvents()
        {
            
        }

		#endregion

		#region Events

        void OnPeConductoreCoreChange(object sender, EventArgs e)
        {
            KeepPENAndPhaseSameInTNC();
        }

        void KeepPENAndPhaseSameInTNC()
        {
            // In TN-C the phase core follows the PE core, so a PE change overwrites any differing
            // phase core value.
            if ((SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()) && (PhaseConductorCore.Value != PEConductorCore.Value))
            {
                PhaseConductorCore.Value = PEConductorCore.Value;
            }
        }
        #endregion
        #region on Deserialization implemetation
		public override void OnDeserialization(object sender)
        {
           base.OnDeserialization(sender);
        }
		#endregion
    }
}
