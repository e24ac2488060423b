#region
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
	/// <summary>
	/// (v5r4) CodeObject : EquipmentPowerSource_MVProtection_IEC.xml V5
	/// restriction : MVProtection_002
	/// restriction : MVProtection_006 
	/// restriction : MVProtection_007
	/// restriction : MVProtection_012
	/// restriction : MVProtection_013
	/// </summary>
	[Serializable]
	public class MVProtection : ElectricalEquipment.MVProtection
	{
		protected internal MVProtection()
		{
		}

		protected override void SetCoherenceMode(string coherenceMode)
		{
			// Seizable marks values the user enters; Calculable marks values derived from them.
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
			ProtectionMVTypeOf.InputMode = InputMode.Seizable;
			ProtectionMVTime.InputMode = InputMode.Seizable;
			RelayVipRange.InputMode = InputMode.Seizable;

			Polarity.ValueChanged += UpdateThdi3Applicability;

			// These handlers run on ValueChanging, before the new value is committed, so each one
			// computes from the values already held, not the incoming one.
			Polarity.ValueChanging += CalculateSrFromVI;
			Vr.ValueChanging += CalculateSrFromVI;
			Ir.ValueChanging += CalculateSrFromVI;
			CosPhiRated.ValueChanging += CalculateSrFromVI;
			// Changing Sr recomputes Pr, and changing Pr recomputes Qr, so one input change
			// cascades through Sr, Pr and Qr in that order.
			Sr.ValueChanging += CalculatePrFromVICosPhi;
			Pr.ValueChanging += CalculateQrFromVICosPhi;

			SubscribeToRXZValueChanging();
			// Assigning a property its own value re-raises its change events, so the handlers
			// subscribed above run once with the current values; this only works after the
			// subscriptions, so it must stay last.
			Polarity.Value = Polarity.Value; //forces the execution of the UpdateThdi3Applicability method.
			// Same self-assignment for R1, so Z1 and then R1DividedByX1 are derived from the
			// current R1 and X1.
			R1.Value = R1.Value;
		}

		private void SubscribeToRXZValueChanging()
		{
			R1.ValueChanging += CalculateZ1;
			X1.ValueChanging += CalculateZ1;
			// Z1 feeds R1DividedByX1, so changing R1 or X1 updates both through Z1.
			Z1.ValueChanging += CalculateR1DividedByX1;
		}

		private void UpdateThdi3Applicability(object sender, EventArgs e)
		{
			UpdateThdi3Applicability();
		}

		/// <summary>
		/// internal calculation function
		/// </summary>
		private void CalculateSrFromVI(object sender, Events.CancelValueChangeEventArgs e)
		{
			CalculateSrFromVI();
		}

		/// <summary>
		/// internal calculation function
		/// </summary>
		private void CalculatePrFromVICosPhi(object sender, Events.CancelValueChangeEventArgs e)
		{
			CalculatePrFromVICosPhi();
		}

		/// <summary>
		/// internal calculation function
		/// </summary>
		private void CalculateQrFromVICosPhi(object sender, Events.CancelValueChangeEventArgs e)
		{
			CalculateQrFromVICosPhi();
		}

		/// <summary>
		/// internal calculation function
		/// </summary>
		private void CalculateZ1(object sender, Events.CancelValueChangeEventArgs e)
		{
			CalculateZ1();
		}

		/// <summary>
		/// internal calculation function
		/// </summary>
		private void CalculateR1DividedByX1(object sender, Events.CancelValueChangeEventArgs e)
		{
			CalculateR1DividedByX1();
		}
	}
}
