using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    [System.Serializable]
    public class PassiveLoad : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PassiveLoad

    {
        /// <summary>
        /// Cached result of the last power calculation; starts at Zero so the first non-zero
        /// calculation counts as a change and pushes Sr, Pr and Qr.
        /// </summary>
        internal ElectricalPower _ratedPowerProperty = ElectricalPower.Zero;
	    protected internal PassiveLoad(): base() { }

        /// <summary>
        /// Gets the rated power.
        /// </summary>
        /// <value>The rated power.</value>
        public ElectricalPower RatedPower
        {
            get { return _ratedPowerProperty; }
        }

        /// <summary>
        /// Parses the stored mode string on every read; throws if CoherenceMode holds a name that
        /// is not a PassiveLoadInternationalIecCoherenceMode member.
        /// </summary>
        public virtual PassiveLoadInternationalIecCoherenceMode CoherenceModeAsEnum
        {
            get
            {
                return (PassiveLoadInternationalIecCoherenceMode)System.Enum.Parse(typeof(PassiveLoadInternationalIecCoherenceMode), CoherenceMode.Value);
            }
        }

        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Each mode marks one driving quantity as entered and the rest as derived: Mode01
            // takes Vr and Ir, Mode02 takes Pr, Mode03 takes Sr; in Mode02 and Mode03 Ir is
            // derived.
            switch ((PassiveLoadInternationalIecCoherenceMode)System.Enum.Parse(typeof(PassiveLoadInternationalIecCoherenceMode), coherenceMode))
            {
                case PassiveLoadInternationalIecCoherenceMode.Mode01:
                    Polarity.InputMode	= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Vr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ir.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    CosPhiRated.InputMode	= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Sr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Pr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Qr.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Thdi3.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    AmbientTemperatureAir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Z1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    R1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    X1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    R1DividedByX1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    DeltaUMax.InputMode	= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ku.InputMode		= JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    IsHarmonicDistorting.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;  
                    IsTerminal.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;  
                    TMaxPhase.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    TMaxEarth.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    break;
                case PassiveLoadInternationalIecCoherenceMode.Mode02:
                    Polarity.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Vr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    CosPhiRated.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Sr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Pr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Qr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Thdi3.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    AmbientTemperatureAir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Z1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    R1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    X1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    R1DividedByX1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    DeltaUMax.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ku.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    IsHarmonicDistorting.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    IsTerminal.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    TMaxPhase.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    TMaxEarth.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    break;
                case PassiveLoadInternationalIecCoherenceMode.Mode03:
                    Polarity.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Vr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    CosPhiRated.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Sr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Pr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Qr.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    Thdi3.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    AmbientTemperatureAir.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Z1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    R1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    X1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    R1DividedByX1.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Calculable;
                    DeltaUMax.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    Ku.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    IsHarmonicDistorting.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    IsTerminal.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    TMaxPhase.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    TMaxEarth.InputMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.InputMode.Seizable;
                    break;
                default:
                    break;
            }
			
            // Subscribed on every mode switch without a matching removal, so the handler count
            // grows with each switch; the power handlers below avoid this by unsubscribing first.
            Polarity.ValueChanged += new System.EventHandler(UpdateThdi3Applicability);
							
			// calculations
			SubscribeToPropertiesChangeForPowerCalculation();
			// Called after the power subscriptions, keeping the same handler order as the
			// switchgear.
			SubscribeToRXZValueChanging();
				
			// refresh information concerning thdi (applicability, inputmode and visibility)
			Polarity.Value = Polarity.Value;

			// refresh information concerning cosphi
			R1.Value = R1.Value;
			// Self-assignment fires the IsTerminal handlers so state that depends on it is
			// recomputed for the new mode.
			IsTerminal.Value = IsTerminal.Value;

		}

        /// <summary>
        /// Subscribes to properties Polarity, Vr, Ir, cosphiRated, Sr and Pr the power calculation 
        /// methods to regularly check for new rated power value.
        /// </summary>
        protected void SubscribeToPropertiesChangeForPowerCalculation()
        {
            // Removing first makes this idempotent, so each property holds at most one copy of
            // each power handler.
            UnsubscribeToPropertiesChangeForPowerCalculation();
			
			// properties validity is checked BEFORE power calculation and updating
			// assuming any polarity or inputMode are valid
            Polarity.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            Vr.ValueChanging +=  new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            // Sr, Ir and Pr have their own handlers because editing one of them also switches the
            // coherence mode to the one that treats it as input.
            Sr.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnSrPropertyChanged);
            Ir.ValueChanging+= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnIrPropertyChanged);
            Pr.ValueChanging +=  new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPrPropertyChanged);
            CosPhiRated.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
        }


        /// <summary>
        /// Unsubscribes to properties Polarity, Vr, Ir, cosphiRated, Sr and Pr the power calculation 
        /// methods.
        /// </summary>
        protected void UnsubscribeToPropertiesChangeForPowerCalculation()
        {
            // Removal with a fresh delegate works because delegate equality compares target and
            // method, not instance.
            Polarity.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            Vr.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            Sr.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnSrPropertyChanged);
            Ir.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnIrPropertyChanged);
            Pr.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPrPropertyChanged);
            CosPhiRated.ValueChanging -= new System.EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
        }


		private void SubscribeToRXZValueChanging()
		{
			// important, power calculation is done after Zs calculation
			R1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
			X1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
			Z1.ValueChanging += new System.EventHandler<CancelValueChangeEventArgs>(CalculateR1DividedByX1);
		}		

        /// <summary>
        /// Picks the formula from the current mode; an unknown mode throws NotSupportedException
        /// rather than returning Zero.
        /// </summary>
        private ElectricalPower CalculateRatedPower()
        {
            // Phase count feeds only the Mode01 formula; the Pr and Sr based formulas do not use
            // it.
            int phaseNumber = LoadToolsMethods.GetPhaseNumber(this.PolarityAsEnum);
            ElectricalPower power = ElectricalPower.Zero;

            switch (this.CoherenceModeAsEnum)
            {
                case PassiveLoadInternationalIecCoherenceMode.Mode01:
                    power = ElectricalPower.CalculatePowerWithCurrentPhaseNumberCosphi(this.Vr.Value, this.Ir.Value, phaseNumber, this.CosPhiRated.Value);
                    break;
                case PassiveLoadInternationalIecCoherenceMode.Mode02:
                    power = ElectricalPower.CalculatePowerWithActiveCosphi(this.Pr.Value, this.CosPhiRated.Value);
                    break;
                case PassiveLoadInternationalIecCoherenceMode.Mode03:
                    power = ElectricalPower.CalculatePowerWithApparentCosphi(this.Sr.Value, this.CosPhiRated.Value);
                    break;
                default:
                    throw new System.NotSupportedException();
            }
            return power;
        }

        /// <summary>
        /// Calculates Pr, Qr and Sr and update related rated parameters before event seizing
        /// </summary>
        protected void CalculateAndUpdatePower()
        {			
            // Handlers are detached so that the writes to Sr, Pr, Ir and CosPhiRated below do not
            // re-enter this method and recurse; the finally block always reattaches them.
            UnsubscribeToPropertiesChangeForPowerCalculation();
			
			// Kept so a failure part way through can roll the cached power and Sr, Pr, Qr back to
			// a consistent set.
			ElectricalPower previousPowerProperty = _ratedPowerProperty;
			try
			{
				ElectricalPower powerCalculated = JaldeMex.CustomerSoftware.Kernel.Mathematics.ElectricalPower.Zero;
			    powerCalculated = this.CalculateRatedPower();
				
				bool changeOccured = false;
			    // Writes are skipped when the result is unchanged, which avoids extra change
			    // events when a redundant input is set.
			    if (powerCalculated != this._ratedPowerProperty)
			    {
					changeOccured = true;
			        this._ratedPowerProperty = powerCalculated;
                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Sr, this._ratedPowerProperty.ApparentPower);
                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Pr, this._ratedPowerProperty.ActivePower);
                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Qr, this._ratedPowerProperty.ReactivePower);
                    // With Vr at zero the calculated power factor would come from a zero power, so
                    // the entered CosPhiRated is kept instead.
                    if (this.Vr.Value != 0)
                    {
                        LoadToolsMethods.UpdatePropertyOrThrowException(this.CosPhiRated, this._ratedPowerProperty.CosPhi);
                    }
			    }
                
				// update the Ir property without any notification if Coherence is in volts - rated power

				if (this.CoherenceModeAsEnum ==  PassiveLoadInternationalIecCoherenceMode.Mode02 || this.CoherenceModeAsEnum == PassiveLoadInternationalIecCoherenceMode.Mode03)
				{
				    // Ir is derived from apparent power and voltage, e.g. single phase Sr 2300 VA
				    // at Vr 230 V gives 10 A; zero voltage yields 0 instead of dividing by zero.
				    double ir = 0;
				    if (Vr.Value != 0)
				    {
				        ir = BasicCalculations.CurrentFromSV(PolarityAsEnum, _ratedPowerProperty.ApparentPower, Vr.Value);   
				    }
				    else
				    {
				        ir = 0;
				    }


				    // Written only on difference; the Ir handler is detached here, so the write
				    // does not switch the mode back to Mode01.
				    if ( ir != this.Ir.Value)
				    {
						this.Ir.Value = ir;
						changeOccured = true;
				    }
				}

				// RatedPower is announced once, whether the power itself or only the derived Ir
				// changed.
				if (changeOccured)
                {
                    OnPropertyChanged("RatedPower");
                }
			}  
			catch
            {
                // Rollback writes happen while handlers are still detached, so they do not trigger
                // another calculation; the exception is rethrown to the caller.
                _ratedPowerProperty = previousPowerProperty;
                Sr.Value = _ratedPowerProperty.ApparentPower;
                Pr.Value = _ratedPowerProperty.ActivePower;
                Qr.Value = _ratedPowerProperty.ReactivePower;
                throw;
            }

            finally
			{
				SubscribeToPropertiesChangeForPowerCalculation();
			}
		}
		

		
		/// <summary>
        /// This method is called when one property needed to calculate power change.
        /// Update Sr, Pr and Qr thanks to CalculateRatedPower() then update the three properties
		/// The interface is update through events generated by ElectricalProperties classes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
		private void CalculatePowerOnIrPropertyChanged(object sender, CancelValueChangeEventArgs e)
		{
			
			// Editing Ir means the user now drives the load by voltage and current, so the mode
			// moves to Mode01 before power is recalculated.
			if (CoherenceMode.Value != PassiveLoadInternationalIecCoherenceMode.Mode01.ToString())  
				CoherenceMode.Value = PassiveLoadInternationalIecCoherenceMode.Mode01.ToString();
			CalculateAndUpdatePower();
		}
		
		private void CalculatePowerOnPrPropertyChanged(object sender, CancelValueChangeEventArgs e)
		{
			
			// Editing Pr makes active power the input, so the mode moves to Mode02 first.
			if (CoherenceMode.Value != PassiveLoadInternationalIecCoherenceMode.Mode02.ToString())  
				CoherenceMode.Value = PassiveLoadInternationalIecCoherenceMode.Mode02.ToString();
			CalculateAndUpdatePower();
			
		}

        private void CalculatePowerOnSrPropertyChanged(object sender, CancelValueChangeEventArgs e)
		{
			
			// Editing Sr makes apparent power the input, so the mode moves to Mode03 first.
			if (CoherenceMode.Value != PassiveLoadInternationalIecCoherenceMode.Mode03.ToString())  
				CoherenceMode.Value = PassiveLoadInternationalIecCoherenceMode.Mode03.ToString();
			CalculateAndUpdatePower();
		}

        /// <summary>
        /// This method is called when the not "iterative" property change (ie Polarity, Vr or cosphiRated)
        /// Update Sr, Pr and Qr thanks to CalculateAndUpdatePower() then update the three properties
        /// The interface is updated through events generated by ElectricalProperties classes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        internal void CalculatePowerOnPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {   
			//mono model
            CalculateAndUpdatePower();
        }
		
		private void UpdateThdi3Applicability(object sender, System.EventArgs e) 
		{
            
            UpdateThdi3Applicability();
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
