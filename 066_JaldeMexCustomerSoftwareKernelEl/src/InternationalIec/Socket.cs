using System;

using System.Xml.Serialization;
using System.Xml.Schema;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using ERPolarity = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define a socket object, integrated into tansformers, generators, network, ...
    /// </summary>
    [Serializable()]
    public class Socket : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Socket
    {
        /// <summary>
        /// gets the rated power
        /// </summary>
        public ElectricalPower RatedPower
        {
            get
            {
                return _ratedPowerProperty;
            }
        }
        /// <summary>
        /// gets the coherence mode (power setting priority) of the EP.
        /// </summary>
        /// <remarks>
        /// allow none but the 3 available other values must be implemented
        /// </remarks>
        public virtual SocketInternationalIecCoherenceMode CoherenceModeAsEnum
        {
            get
            {
                // Throws if CoherenceMode holds a string that is not a member of the enum.
                return (SocketInternationalIecCoherenceMode)Enum.Parse(typeof(SocketInternationalIecCoherenceMode), CoherenceMode.Value);
            }
        }

        internal ElectricalPower _ratedPowerProperty = ElectricalPower.Zero;


        /// <summary>
        /// default constructor
        /// </summary>
        protected internal Socket()
        {
        }

        /// <summary>
        /// DEFINE THE INPUT MODE OF DECLARED PROPERTIES
        /// </summary>
        /// <param name="coherenceMode"></param>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            SocketInternationalIecCoherenceMode _coherenceModeCase = (SocketInternationalIecCoherenceMode)Enum.Parse(typeof(SocketInternationalIecCoherenceMode), coherenceMode);

            #region COMMON PART OF COHERENCE MODE
            // These properties take the same input modes in every coherence mode; only the rated
            // values below depend on the mode.
            this.Polarity.InputMode = InputMode.Seizable;
            this.Thdi3.InputMode = InputMode.Seizable;
            this.AmbientTemperatureAir.InputMode = InputMode.Seizable;
            this.Z1.InputMode = InputMode.Calculable;
            this.R1.InputMode = InputMode.Seizable;
            this.X1.InputMode = InputMode.Seizable;
            this.R1DividedByX1.InputMode = InputMode.Calculable;
            this.DeltaUMax.InputMode = InputMode.Seizable;
            this.Ku.InputMode = InputMode.Seizable;
            this.IsHarmonicDistorting.InputMode = InputMode.Seizable;
            this.IsTerminal.InputMode = InputMode.Seizable;
            this.TMaxPhase.InputMode = InputMode.Seizable;
            this.TMaxEarth.InputMode = InputMode.Seizable;
            Polarity.ValueChanged += new EventHandler(UpdateThdi3Applicability);
            #endregion

            // In each mode CosPhiRated plus exactly one of Ir, Pr or Sr is entered, and the other
            // power values are derived from them.
            switch(_coherenceModeCase)
            {
                case SocketInternationalIecCoherenceMode.Mode01:
                    Vr.InputMode = InputMode.Calculable;
                    Ir.InputMode = InputMode.Seizable;
                    CosPhiRated.InputMode = InputMode.Seizable;
                    Sr.InputMode = InputMode.Calculable;
                    Pr.InputMode = InputMode.Calculable;
                    Qr.InputMode = InputMode.Calculable;
                    break;
                case SocketInternationalIecCoherenceMode.Mode02 :
                    Vr.InputMode = InputMode.Calculable;
                    Ir.InputMode = InputMode.Calculable;
                    CosPhiRated.InputMode = InputMode.Seizable;
                    Sr.InputMode = InputMode.Calculable;
                    Pr.InputMode = InputMode.Seizable;
                    Qr.InputMode = InputMode.Calculable;
                    break;
                case SocketInternationalIecCoherenceMode.Mode03:
                    Vr.InputMode = InputMode.Calculable;
                    Ir.InputMode = InputMode.Calculable;
                    CosPhiRated.InputMode = InputMode.Seizable;
                    Sr.InputMode = InputMode.Seizable;
                    Pr.InputMode = InputMode.Calculable;
                    Qr.InputMode = InputMode.Calculable;
                    break;
            }

            /*init S r */
            Polarity.ValueChanged +=  new EventHandler(UpdateThdi3Applicability);
            SubscribeToPropertiesChangeForPowerCalculation();
            SubscribeToRXZValueChanging();

            /*init virtual variables*/
            Polarity.Value = Polarity.Value;
            R1.Value = R1.Value;
            IsTerminal.Value = IsTerminal.Value;

        }

        /// <summary>
        /// hook the events to compute Z1 and R1/X1
        /// </summary>
        private void SubscribeToRXZValueChanging()
        {
            this.R1.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
            this.X1.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateZ1);
            this.Z1.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateR1DividedByX1);
        }

        /// <summary>
        /// enable the change of source ap power
        /// </summary>
        protected void SubscribeToPropertiesChangeForPowerCalculation()
        {
            // Detaching first keeps a handler from being attached twice when this is called
            // repeatedly.
            UnsubscribeToPropertiesChangeForPowerCalculation();
            this.Polarity.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            this.Vr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            this.Sr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnSrPropertyChanged);
            this.Ir.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnIrPropertyChanged);
            this.Pr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPrPropertyChanged);
            this.CosPhiRated.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
        }

        /// <summary>
        /// disable the change of source apower
        /// </summary>
        protected void UnsubscribeToPropertiesChangeForPowerCalculation()
        {
            this.Polarity.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            this.Vr.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
            this.Sr.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnSrPropertyChanged);
            this.Ir.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnIrPropertyChanged);
            this.Pr.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPrPropertyChanged);
            this.CosPhiRated.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculatePowerOnPropertyChanged);
        }

        private void CalculatePowerOnIrPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {
            // Entering Ir switches the socket to Mode01, where Ir drives the power; the check
            // avoids resetting the mode when it is already Mode01.
            if (CoherenceMode.Value != SocketInternationalIecCoherenceMode.Mode01.ToString())
            {
                CoherenceMode.Value = SocketInternationalIecCoherenceMode.Mode01.ToString();
            }
            CalculateAndUpdatePower();
        }

        private void CalculatePowerOnPrPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {
            // Entering Pr switches the socket to Mode02, where active power drives the rest.
            if (CoherenceMode.Value != SocketInternationalIecCoherenceMode.Mode02.ToString())
            {
                CoherenceMode.Value = SocketInternationalIecCoherenceMode.Mode02.ToString();
            }
            CalculateAndUpdatePower();
        }

        private void CalculatePowerOnSrPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {
            // Entering Sr switches the socket to Mode03, where apparent power drives the rest.
            if (CoherenceMode.Value != SocketInternationalIecCoherenceMode.Mode03.ToString())
            {
                CoherenceMode.Value = SocketInternationalIecCoherenceMode.Mode03.ToString();
            }
            CalculateAndUpdatePower();
        }

        /// <summary>
        /// event handler to update the source power settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void CalculatePowerOnPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {
            CalculateAndUpdatePower();
        }

        /// <summary>
        /// calculate the rated power and update the related properties
        /// </summary>
        protected void CalculateAndUpdatePower()
        {
            // Handlers are detached first because writing Sr, Pr, Qr, CosPhiRated and Ir below
            // would otherwise re-enter this method through their ValueChanging events.
            UnsubscribeToPropertiesChangeForPowerCalculation();
            ElectricalPower _powertmp = _ratedPowerProperty;
            try
            {
                //calculation
                ElectricalPower _ratedPower = ElectricalPower.Zero;
                _ratedPower = CalculateRatedPower();
                //update public property
                bool _changed = false;
                // Sr, Pr and Qr are written only when the rated power actually differs, so an
                // unchanged result raises no extra events.
                if (_ratedPower != _ratedPowerProperty)
                {
                    _changed = true;
                    _ratedPowerProperty = _ratedPower;

                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Sr, _ratedPowerProperty.ApparentPower);
                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Pr, _ratedPowerProperty.ActivePower);
                    LoadToolsMethods.UpdatePropertyOrThrowException(this.Qr, _ratedPowerProperty.ReactivePower);
                    // CosPhiRated is only overwritten while Vr is non-zero; with Vr at zero the
                    // entered value is kept.
                    if (Vr.Value != 0)
                    {
                        LoadToolsMethods.UpdatePropertyOrThrowException(this.CosPhiRated, _ratedPowerProperty.CosPhi);
                    }
                }

                // In Mode02 and Mode03 Ir is an output; in Mode01 it is the user's input and is
                // left alone.
                if (this.CoherenceModeAsEnum == SocketInternationalIecCoherenceMode.Mode02 || this.CoherenceModeAsEnum == SocketInternationalIecCoherenceMode.Mode03)
                {
                    //on active or apparent mode ,Ir is recalculated
                    double _ir = 0;
                    if (this.Vr.Value != 0)
                    {
                        // Ir follows from the apparent power and Vr; with Vr at zero the division
                        // is skipped and Ir is set to 0 instead.
                        _ir = BasicCalculations.CurrentFromSV(this.PolarityAsEnum, _ratedPowerProperty.ApparentPower, this.Vr.Value);
                    }
                    else
                    {
                        _ir = 0;
                    }
                    if (_ir != this.Ir.Value)
                    {
                        this.Ir.Value = _ir;
                        _changed = true;
                    }

                }
                //notify property changed when necessary
                if (_changed)
                {
                    // RatedPower is only notified when the power or Ir really changed.
                    OnPropertyChanged("RatedPower");
                }

            }
            catch
            {
                //undo
                _ratedPowerProperty = _powertmp;//restore the oldvalue
                // Undo path: the previous rated power is written back to Sr, Pr and Qr before the
                // exception is rethrown, so the displayed values match the stored power again.
                Sr.Value = _ratedPowerProperty.ApparentPower;
                Pr.Value = _ratedPowerProperty.ActivePower;
                Qr.Value = _ratedPowerProperty.ReactivePower;
                //exception transmission to ihm
                throw;
            }
            finally
            {
                // Handlers are always re-attached here, so a thrown exception still leaves the
                // power recalculation wired for the next edit.
                SubscribeToPropertiesChangeForPowerCalculation();
            }
        }


        /// <summary>
        /// Calculates the actual rated power according to the current coherence mode, polarity and inputs.
        /// </summary>
        private ElectricalPower CalculateRatedPower()
        {
            // The phase count comes from the polarity and is only used by the Mode01 formula,
            // where power depends on V, I, phases and cos phi.
            int _nbPhases = LoadToolsMethods.GetPhaseNumber(this.PolarityAsEnum);

            switch (this.CoherenceModeAsEnum)
            {
                case SocketInternationalIecCoherenceMode.Mode01:
                    return ElectricalPower.CalculatePowerWithCurrentPhaseNumberCosphi(Vr.Value, Ir.Value, _nbPhases, CosPhiRated.Value);
                case SocketInternationalIecCoherenceMode.Mode02:
                    return ElectricalPower.CalculatePowerWithActiveCosphi(Pr.Value, CosPhiRated.Value);
                case SocketInternationalIecCoherenceMode.Mode03:
                    return ElectricalPower.CalculatePowerWithApparentCosphi(Sr.Value, CosPhiRated.Value);
                default:
                    // Only Mode01 to Mode03 are handled; any other coherence mode, including none,
                    // throws here.
                    throw new NotSupportedException();
            }
        }

        private void UpdateThdi3Applicability(object sender, EventArgs e)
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
