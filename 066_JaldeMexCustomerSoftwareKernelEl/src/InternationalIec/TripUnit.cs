namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    using System;
    using ElectricalProperties;
    using Events;

    /// <summary>
    /// Defines a TripUnit component (IEC version) 
    /// </summary>
    [Serializable]
    public class TripUnit : ElectricalEquipment.TripUnit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TripUnit"/> class.
        /// </summary>
        protected internal TripUnit() { }

        /// <summary>
        /// Only the coherence mode for other regulation areas is handled; any other parsed mode
        /// leaves input modes and handlers untouched. A string that names no enum member makes
        /// Enum.Parse throw.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            if ((TripUnitInternationalIecCoherenceMode)Enum.Parse(typeof(TripUnitInternationalIecCoherenceMode), coherenceMode) == TripUnitInternationalIecCoherenceMode.CoherenceModeSpecificForOtherRegulationArea)
            {
                // Seizable means the user types the value, Calculable means it is derived from
                // other ratings through the handlers below.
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

                Applications.InputMode = InputMode.Seizable;

                DetectedPoles.InputMode = InputMode.Seizable;

                // Thdi3 applicability follows Polarity, so this runs after the change
                // (ValueChanged) rather than before it.
                Polarity.ValueChanged += UpdateThdi3Applicability;

                // Any change to polarity, voltage, current or power factor recomputes Sr, and a
                // change to Sr cascades to Pr, then Pr to Qr.
                Polarity.ValueChanging += CalculateSrFromVI;
                Vr.ValueChanging += CalculateSrFromVI;
                Ir.ValueChanging += CalculateSrFromVI;
                CosPhiRated.ValueChanging += CalculateSrFromVI;

                // R1 and X1 feed Z1, and Z1 feeds R1/X1, so one edit of R1 or X1 refreshes both
                // derived values.
                SubscribeToRXZValueChanging();

                Sr.ValueChanging += CalculatePrFromVICosPhi;
                Pr.ValueChanging += CalculateQrFromVICosPhi;

                //To initialize two values: Polarity and R1
                //The initialisation of Thdi3 is important, so its Minimum and Maximum are initialised
                Polarity.Value = Polarity.Value;
                // Reassigning a property its own value fires the handlers just subscribed, so the
                // derived values and Thdi3 limits are filled before the user edits anything. It
                // must stay after the subscriptions.
                R1.Value = R1.Value;
            }
        }

        private void SubscribeToRXZValueChanging()
        {
            R1.ValueChanging += CalculateZ1;
            X1.ValueChanging += CalculateZ1;
            Z1.ValueChanging += CalculateR1DividedByX1;
        }

        private void UpdateThdi3Applicability(object sender, EventArgs e)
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
