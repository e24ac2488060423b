using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// The class managing specific calculation for an asynchronous motor.
    /// </summary>
    [Serializable]
    public class AsynchronousMotor : ElectricalEquipment.AsynchronousMotor
    {
        #region Private Fields

        internal ElectricalPower _ratedPowerProperty = ElectricalPower.Zero;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the class
        /// </summary>
        protected internal AsynchronousMotor()
        {
            // Ir400V is seeded at construction so later rescaling from Vr starts from a database
            // value.
            Ir400V = EvaluateIrFromDb();
        }

        #endregion

        #region Override ElectricalObject methods

        /// <inheritdoc />
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Enum.Parse throws for a string that is not a member name. Any mode other than
            // Default raises NotSupportedException.
            if (((AsynchronousMotorInternationalIecCoherenceMode)Enum.Parse(typeof(AsynchronousMotorInternationalIecCoherenceMode), coherenceMode)) == AsynchronousMotorInternationalIecCoherenceMode.Default)
            {
                Polarity.InputMode = InputMode.Seizable;

                Vr.InputMode = InputMode.Calculable;

                Ir.InputMode = InputMode.Calculable;

                CosPhiRated.InputMode = InputMode.Evaluable;

                Sr.InputMode = InputMode.Calculable;
                Pr.InputMode = InputMode.Calculable;
                Qr.InputMode = InputMode.Calculable;

                Thdi3.InputMode = InputMode.Seizable;

                AmbientTemperatureAir.InputMode = InputMode.Calculable;

                Z1.InputMode = InputMode.Calculable;
                R1.InputMode = InputMode.Calculable;
                X1.InputMode = InputMode.Calculable;
                R1DividedByX1.InputMode = InputMode.Calculable;
                DeltaUMax.InputMode = InputMode.Seizable;
                
                Ku.InputMode = InputMode.Seizable;
                StartupTypeOf.InputMode = InputMode.Seizable;
                ILRDividedByIr.InputMode = InputMode.Seizable;
                Pmr.InputMode = InputMode.Seizable;
                ILRSubDividedByILR.InputMode = InputMode.Evaluable;
                ILR.InputMode = InputMode.Calculable;
                ILRSub.InputMode = InputMode.Calculable;
                DeltaUMaxDem.InputMode = InputMode.Seizable;

                // Handlers are added every time this runs, so calling it twice on the same
                // instance makes each recalculation fire twice.
                Polarity.ValueChanged += UpdateThdi3Applicability;
                SubscribeToRXZValueChanging();
                Vr.ValueChanging += CalculateIrFromVr;
                Ir.ValueChanging += CalculatePowerFromVIPowerFactor;
                CosPhiRated.ValueChanging += CalculatePowerFromVIPowerFactor;
                Polarity.ValueChanging += CalculatePowerFromVIPowerFactor;
                ILRDividedByIr.ValueChanging += CalculateILR;

                // Assigning Pmr to itself re-raises its change notification so that values
                // depending on it are refreshed once the handlers are attached.
                Pmr.Value = Pmr.Value;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        #endregion
        #region Private Methods
        
        /// <summary>
        /// Register all the needed value items for Z1, RX calculation.
        /// </summary>
        void SubscribeToRXZValueChanging()
        {
            R1.ValueChanging += CalculateZ1;
            X1.ValueChanging += CalculateZ1;
            Z1.ValueChanging += CalculateR1DividedByX1;
        }

        /// <summary>
        /// When Ir is locked, a Vr change keeps the locked current and only recalculates powers.
        /// Otherwise Ir is rescaled from the stored 400 V current.
        /// </summary>
        void CalculateIrFromVr(object sender, CancelValueChangeEventArgs e)
        {
            if (!Ir.IsLocked)
            {
                if (Vr.Value > 0)
                {
                    Ir400V = EvaluateIrFromDb();
                    // Current scales inversely with voltage. For example, 10 A at 400 V gives 400
                    // * 10 / 230 ≈ 17.4 A at 230 V.
                    Ir.Value = 400 * Ir400V / Vr.Value;
                }
                else
                {
                    // A zero or negative Vr forces Ir to 0 rather than dividing by it.
                    Ir.Value = 0;
                }
                CalculateILR();
                OnPropertyChanged("RatedPower");
            }
            else
            {
                CalculatePowerFromVIPowerFactor(sender, e);
            }
        }

        private void CalculatePowerFromVIPowerFactor(object sender, CancelValueChangeEventArgs e)
        {
            CalculatePowerFromVIPowerFactor();
        }

        public override void CalculatePowerFromVIPowerFactor()
        {
            // A NaN or non-positive result is stored as 0, so Sr, Pr and Qr never hold NaN or
            // negative values.
            double apparentPower = ElectricalResources.Neutral.BasicCalculations.ApparentPowerFromVI(PolarityAsEnum, Vr.Value, Ir.Value);
            if (apparentPower > 0 && !double.IsNaN(apparentPower))
            {
                Sr.Value = apparentPower;
            }
            else
            {
                Sr.Value = 0;
            }
			
            double activePower = ElectricalResources.Neutral.BasicCalculations.ActivePowerFromVIPowerFactor(PolarityAsEnum, Vr.Value, Ir.Value, CosPhiRated.Value);
            if (activePower > 0 && !double.IsNaN(activePower))
            {
                Pr.Value = activePower;
            }
            else
            {
                Pr.Value = 0;
            }

            double reactivePower = ElectricalResources.Neutral.BasicCalculations.ReactivePowerFromVIPowerFactor(PolarityAsEnum, Vr.Value, Ir.Value, CosPhiRated.Value);
            if (reactivePower > 0 && !double.IsNaN(reactivePower))
            {
                Qr.Value = reactivePower;
            }
            else
            {
                Qr.Value = 0;
            }

            // ILR and the rated power are refreshed after Sr, Pr and Qr, because both depend on
            // the same Vr, Ir and power factor inputs.
            CalculateILR();
            CalculateAndUpdatePower();
        }

        void CalculateILR(object sender, CancelValueChangeEventArgs e)
        {
            CalculateILR();
        }

        void UpdateThdi3Applicability(object sender, EventArgs e)
        {
            UpdateThdi3Applicability();
        }

        void CalculateZ1(object sender, CancelValueChangeEventArgs e)
        {
            CalculateZ1();
        }

        void CalculateR1DividedByX1(object sender, CancelValueChangeEventArgs e)
        {
            CalculateR1DividedByX1();
        }

        /// <summary>
        /// Calculates the rated power and stores it into the "RatedPower" property
        /// </summary>
        void CalculateAndUpdatePower()
        {
            // The phase count is derived from the polarity, so a polarity change alters the rated
            // power even at constant V and I.
            int phaseNumber = LoadToolsMethods.GetPhaseNumber(PolarityAsEnum);

            var rPower = ElectricalPower.CalculatePowerWithCurrentPhaseNumberCosphi(Vr.Value, Ir.Value, phaseNumber, CosPhiRated.Value);

            // If this value has changed since last computation : update it
            if (rPower != _ratedPowerProperty)
            {
                _ratedPowerProperty = rPower;
                OnPropertyChanged("RatedPower");
            }
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets the rated power of the device.
        /// </summary>
        public ElectricalPower RatedPower => _ratedPowerProperty;

        #endregion
    }
}
