namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    using System;
    using CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using Kernel.ElectricalEquipment.Events;

    /// <summary>
    /// Defines a VariableSpeedDrive component (IEC version)
    /// </summary>
    [Serializable]
    public class VariableSpeedDrive : ElectricalEquipment.VariableSpeedDrive
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VariableSpeedDrive"/> class.
        /// </summary>
        protected internal VariableSpeedDrive() { }

        /// <summary>
        /// Unlike the trip unit, this applies the same setup whatever coherence mode is passed in.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            Polarity.InputMode = InputMode.Seizable;

            Vr.InputMode = InputMode.Seizable;

            // Ir is calculable here because it is derived from IrMotor, not typed in.
            Ir.InputMode = InputMode.Calculable;

            CosPhiRated.InputMode = InputMode.Seizable;

            Sr.InputMode = InputMode.Calculable;

            Pr.InputMode = InputMode.Calculable;

            Qr.InputMode = InputMode.Calculable;

            Thdi3.InputMode = InputMode.Seizable;

            AmbientTemperatureAir.InputMode = InputMode.Calculable;

            Z1.InputMode = InputMode.Calculable;

            R1.InputMode = InputMode.Seizable;

            X1.InputMode = InputMode.Seizable;

            R1DividedByX1.InputMode = InputMode.Calculable;

            PermissibleTransient0vertorque.InputMode = InputMode.Seizable;

            Transient0vertorque.InputMode = InputMode.Calculable;

            IP.InputMode = InputMode.Seizable;

            InMax.InputMode = InputMode.Calculable;

            ItransientMax.InputMode = InputMode.Calculable;

            IscMax.InputMode = InputMode.Calculable;

            Plosses.InputMode = InputMode.Calculable;

            CableCSAMaxDownstream.InputMode = InputMode.Calculable;

            LineInductor.InputMode = InputMode.Calculable;

            PrMotor.InputMode = InputMode.Calculable;

            IrMotor.InputMode = InputMode.Calculable;

            // Handlers must be attached before the self-assignments at the end, or those
            // assignments would compute nothing.
            Polarity.ValueChanged += UpdateThdi3Applicability;

            SubscribeToRXZValueChanging();

            Polarity.ValueChanging += CalculateSrFromVI;
            Vr.ValueChanging += CalculateSrFromVI;
            Ir.ValueChanging += CalculateSrFromVI;
            CosPhiRated.ValueChanging += CalculateSrFromVI;

            // Sr drives Qr only; Pr comes from losses plus motor power instead of from Sr.
            Sr.ValueChanging += CalculateQrFromVICosPhi;

            // These use ValueChanged, so Pr is recomputed with the new Plosses or PrMotor already
            // stored.
            Plosses.ValueChanged += CalculatePrFromPlossesAndPrMotor;
            PrMotor.ValueChanged += CalculatePrFromPlossesAndPrMotor;

            // This is a ValueChanging handler, so the computation may read the IrMotor value from
            // before the change, depending on when the base class stores the new value.
            IrMotor.ValueChanging += CalculateIrFromVrAndIrMotor;

            // To initialize Polarity and R1 Values.
            // The initialization of Polarity is important, so its Minimum and Maximum are initialized
            Polarity.Value = Polarity.Value;
            // Same self-assignment trick as in the trip unit: it fires the Polarity and R1
            // handlers once to set limits and derived values.
            R1.Value = R1.Value;
        }

        private void SubscribeToRXZValueChanging()
        {
            R1.ValueChanging += CalculateZ1;
            X1.ValueChanging += CalculateZ1;
            Z1.ValueChanging += CalculateR1DividedByX1;
        }

        private void CalculatePrFromPlossesAndPrMotor()
        {
            // Example: Plosses 2 with PrMotor 30 gives Pr 32, in whatever unit the properties
            // share.
            Pr.Value = Plosses.Value + PrMotor.Value;
        }

        private void CalculateIrFromVrAndIrMotor()
        {
            // A fixed 1.3 margin, e.g. IrMotor 100 gives Ir 130. Vr is not used despite the method
            // name.
            Ir.Value = IrMotor.Value * 1.3;
        }

        private void CalculatePrFromPlossesAndPrMotor(object sender, EventArgs e)
        {
            CalculatePrFromPlossesAndPrMotor();
        }

        private void CalculateIrFromVrAndIrMotor(object sender, CancelValueChangeEventArgs e)
        {
            CalculateIrFromVrAndIrMotor();
        }

        private void UpdateThdi3Applicability(object sender, EventArgs e)
        {
            UpdateThdi3Applicability();
        }

        private void CalculateSrFromVI(object sender, CancelValueChangeEventArgs e)
        {
            CalculateSrFromVI();
        }

        private void CalculateQrFromVICosPhi(object sender, EventArgs e)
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
