using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Represent a Fuse Switch Disconnecting User Object
    /// </summary>
    [Serializable]
    public class FuseCombinationUnit : ElectricalEquipment.FuseCombinationUnit
    {
		private ElectricalProperties.BooleanElectricalProperty globalwantOverloadProtection;

		/// <summary>
		/// Get accessor for GlobalWantOverloadProtection.
		/// </summary>
		[PastedProperty()]
		public ElectricalProperties.BooleanElectricalProperty GlobalWantOverloadProtection
		{		
			get{return this.globalwantOverloadProtection;}
			set{this.globalwantOverloadProtection = value;		
				}
		}
		
        /// <summary>
        /// Gets the overload factor for non thermal protection usage.
        /// </summary>
        public double OverloadFactorForNonThermalProtectionUsage
        {
            // Fixed factor, not a stored property, so it is neither serialized nor editable per
            // instance.
            get { return 1.5; }
        }
		
		
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal FuseCombinationUnit()
        {
			AbstractAssemblyResources electricalResources = ElectricalEquipmentResources.Instance;
			// GlobalWantOverloadProtection's initialisation.
			this.globalwantOverloadProtection = new ElectricalProperties.BooleanElectricalProperty(electricalResources, 
				"EC.FCU.ATT.GlobalWantOverloadProtection", 
				this.GetType(),
				this, 
				"GlobalWantOverloadProtection");
			// The property is created so it exists on every instance, but this variant hides it
			// until something else makes it applicable.
			this.globalwantOverloadProtection.IsApplicable = false;
		}
		
		/// <summary>
        ///  Handle the setting of the coherence mode for this equipment.
        /// </summary>
        /// <param name="coherenceMode">The coherence mode to be applied</param>
        protected override void SetCoherenceMode(string coherenceMode)
        {                                    
            // These subscriptions run for every mode, before the mode switch, so they apply even
            // when the parsed mode hits the default branch.
            SubscribeRCDEvents();
            SubscribeUpstreamProtectionEvents();
            SubscribeContactorEvents();
            SubscribeSoftStarterEvents();
            // Enum.Parse throws ArgumentException for a name not in the enum, and the name match
            // is case-sensitive. Null throws ArgumentNullException.
            switch ((FuseCombinationUnitInternationalIecCoherenceMode)Enum.Parse(typeof(FuseCombinationUnitInternationalIecCoherenceMode), coherenceMode))
            {
                case FuseCombinationUnitInternationalIecCoherenceMode.User:
                    // Electrical
                    Polarity.InputMode                      = InputMode.Seizable;
                    Vr.InputMode                            = InputMode.Seizable;
                    Ir.InputMode                            = InputMode.Seizable;
                    CosPhiRated.InputMode                   = InputMode.Seizable;
                    Sr.InputMode                            = InputMode.Calculable;
                    Pr.InputMode                            = InputMode.Calculable;
                    Qr.InputMode                            = InputMode.Calculable;
                    Thdi3.InputMode                         = InputMode.Seizable;
                    AmbientTemperatureAir.InputMode         = InputMode.Seizable;
                    Z1.InputMode                            = InputMode.Calculable;
                    R1.InputMode                            = InputMode.Seizable;
                    X1.InputMode                            = InputMode.Seizable;
                    R1DividedByX1.InputMode                 = InputMode.Calculable;
                    TypeOf.InputMode                        = InputMode.Seizable;
                    FuseTechnology.InputMode                = InputMode.Seizable;
                    StandardTypeOf.InputMode                = InputMode.Calculable;
                    InterruptedPoles.InputMode              = InputMode.Seizable;
                    IsWithdrawable.InputMode                = InputMode.Seizable;
                    IsRemoteControl.InputMode               = InputMode.Seizable;


                    // Set after the input modes, so IsWithdrawable stays hidden in User mode
                    // although it was just marked seizable.
                    MotorMechanismRequired.IsApplicable     = false;
                    IsWithdrawable.IsApplicable             = false;  
                    
                    // Each call to SetCoherenceMode adds these handlers again. A second call for
                    // the same instance makes every calculation run twice per change.
                    Polarity.ValueChanged                   += UpdateThdi3Applicability;
                    Polarity.ValueChanging                  += CalculateSrFromVI;
                    Vr.ValueChanging                        += CalculateSrFromVI;
                    Ir.ValueChanging                        += CalculateSrFromVI;
                    CosPhiRated.ValueChanging               += CalculateSrFromVI;
                    Sr.ValueChanging                        += CalculatePrFromVICosPhi;
                    Pr.ValueChanging                        += CalculateQrFromVICosPhi;
                    SubscribeToRXZValueChanging();

                    // Re-assigning the current value fires the ValueChanging and ValueChanged
                    // handlers wired above, so Thdi3 applicability and Sr, Pr, Qr are brought up
                    // to date. A locked property is skipped so its value is not touched.
                    if(!Polarity.IsLocked)	Polarity.Value      = Polarity.Value;     
                    // Re-assigning R1 fires CalculateZ1, whose change in turn fires
                    // CalculateR1DividedByX1, so the whole impedance chain is refreshed.
                    if(!R1.IsLocked)		R1.Value            = R1.Value;            
                    
                    break;
                case FuseCombinationUnitInternationalIecCoherenceMode.TerminalCircuit:
                    // Electrical
                    Polarity.InputMode          = InputMode.Seizable;
                    Vr.InputMode                = InputMode.Seizable;
                    Ir.InputMode                = InputMode.Seizable;
                    CosPhiRated.InputMode       = InputMode.Seizable;
                    Sr.InputMode                = InputMode.Calculable;
                    Pr.InputMode                = InputMode.Calculable;
                    Qr.InputMode                = InputMode.Calculable;
                    Thdi3.InputMode             = InputMode.Seizable;
                    AmbientTemperatureAir.InputMode = InputMode.Seizable;
                    Z1.InputMode                = InputMode.Calculable;
                    R1.InputMode                = InputMode.Seizable;
                    X1.InputMode                = InputMode.Seizable;
                    R1DividedByX1.InputMode     = InputMode.Calculable;
                    StandardTypeOf.InputMode    = InputMode.Calculable;
                    InterruptedPoles.InputMode  = InputMode.Seizable;
                    // Selectable here, whereas User mode makes IsWithdrawable seizable and hides
                    // it.
                    IsWithdrawable.InputMode    = InputMode.Selectable;

                    Polarity.ValueChanged       += UpdateThdi3Applicability;
                    Polarity.ValueChanging      += CalculateSrFromVI;
                    Vr.ValueChanging            += CalculateSrFromVI;
                    Ir.ValueChanging            += CalculateSrFromVI;
                    CosPhiRated.ValueChanging   += CalculateSrFromVI;
                    Sr.ValueChanging            += CalculatePrFromVICosPhi;
                    Pr.ValueChanging            += CalculateQrFromVICosPhi;
                    SubscribeToRXZValueChanging();

                    // Unlike User mode, these re-assignments are not guarded by IsLocked.
                    Polarity.Value  = Polarity.Value;
                    R1.Value        = R1.Value;
                    
                    break;
                default:
                    break;
            }											
        }
						
        /// <summary>
        /// Z1 follows from R1 and X1. A change to Z1 then recalculates R1/X1, so the order of the
        /// chain is R1 or X1, then Z1, then the ratio.
        /// </summary>
        private void SubscribeToRXZValueChanging()
        {
            R1.ValueChanging            += CalculateZ1;
            X1.ValueChanging            += CalculateZ1;
            Z1.ValueChanging            += CalculateR1DividedByX1;
        }

        private void UpdateThdi3Applicability(object sender, EventArgs e)
        {
            this.UpdateThdi3Applicability();
        }

        private void CalculateSrFromVI(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateSrFromVI();
        }

        private void CalculatePrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculatePrFromVICosPhi();
        }

        private void CalculateQrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateQrFromVICosPhi();
        }

        private void CalculateZ1(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateZ1();
        }

        private void CalculateR1DividedByX1(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateR1DividedByX1();
        }
    }
}
