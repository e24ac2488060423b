using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    
    [System.Serializable]
    public class MVSwitchgear : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.MVSwitchgear

    {

		protected internal MVSwitchgear(): base() { } 

        protected override void SetCoherenceMode(string coherenceMode) 
		{
			
			// Enum.Parse throws ArgumentException for a string that names no
			// MVSwitchgearInternationalIecCoherenceMode member; any parsed mode other than Vr_Ir
			// leaves input modes and handlers untouched.
			switch ((MVSwitchgearInternationalIecCoherenceMode)System.Enum.Parse(typeof(MVSwitchgearInternationalIecCoherenceMode), coherenceMode))
				{
				// In Vr_Ir the user enters polarity, voltage, current, power factor and R1/X1,
				// while Sr, Pr, Qr, Z1 and R1/X1 ratio are always derived.
				case MVSwitchgearInternationalIecCoherenceMode.Vr_Ir:
					Polarity.InputMode	= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					Vr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					Ir.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					
					CosPhiRated.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					Sr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
					Pr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
					Qr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
	
					Thdi3.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					
					AmbientTemperatureAir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					
					Z1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
					R1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					X1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					R1DividedByX1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;

					ProtectionMVTypeOf.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
					ProtectionMVTime.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;

					// Handlers are added with += on every call and never removed, so entering this
					// mode twice runs each calculation twice per change.
					Polarity.ValueChanged += new System.EventHandler(UpdateThdi3Applicability);
					// The calculations hang on ValueChanging, so they run while the new input
					// value is being set, not after it has landed.
					Polarity.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
					Vr.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
					Ir.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
					CosPhiRated.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
					// Chain order: a change to Polarity, Vr, Ir or CosPhiRated recomputes Sr;
					// setting Sr recomputes Pr; setting Pr recomputes Qr.
					Sr.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculatePrFromVICosPhi);
					Pr.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateQrFromVICosPhi);

					// Must follow the power subscriptions above, per the ordering note in this
					// method.
					SubscribeToRXZValueChanging();
					
					// refresh information concerning thdi (applicability, inputmode and visibility)
					Polarity.Value = Polarity.Value;

					// refresh information concerning cosphi
					R1.Value = R1.Value;
				    break;
				default:
				    break;
				}

		}


		/// <summary>
		/// R1 or X1 changing recomputes Z1, and Z1 changing recomputes the R1/X1 ratio, so one R1
		/// edit updates both derived values.
		/// </summary>
		private void SubscribeToRXZValueChanging()
		{
			// important, power calculation is done after Zs calculation
			R1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
			X1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
			Z1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateR1DividedByX1);
		}		
		
		private void UpdateThdi3Applicability(object sender, System.EventArgs e)
		{
            UpdateThdi3Applicability();
		}

		private void CalculateSrFromVI(object sender, CancelValueChangeEventArgs e)
		{	
			CalculateSrFromVI();
		}
		
		private void CalculatePrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
		{			
				CalculatePrFromVICosPhi();	
		}
		
		private void CalculateQrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
		{			
				CalculateQrFromVICosPhi();
		}

		private void CalculateZ1(object sender, CancelValueChangeEventArgs e)
		{
			CalculateZ1();
		}
		
		private void CalculateR1DividedByX1(object sender, CancelValueChangeEventArgs e)
		{
			CalculateR1DividedByX1();
		}
    
    }
}
