using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// IEC fuse; like the breaker it sets entered and calculated ratings per mode, but has only a
    /// User mode.
    /// </summary>
    [Serializable]
    public class Fuse : ElectricalEquipment.Fuse
    {
        #region Constructors
        protected internal Fuse()
        {
        }
        #endregion
        #region Methods
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Throws on an unknown mode name; a parsed value other than User changes nothing.
            switch ((FuseInternationalIecCoherenceMode)Enum.Parse(typeof(FuseInternationalIecCoherenceMode), coherenceMode))
            {
                case FuseInternationalIecCoherenceMode.User:
                    this.Polarity.InputMode = InputMode.Seizable;

                    this.Vr.InputMode = InputMode.Seizable;
                    this.Ir.InputMode = InputMode.Seizable;

                    this.CosPhiRated.InputMode = InputMode.Seizable;

                    this.Sr.InputMode = InputMode.Calculable;
                    this.Pr.InputMode = InputMode.Calculable;
                    this.Qr.InputMode = InputMode.Calculable;

                    this.Thdi3.InputMode = InputMode.Seizable;
                    this.AmbientTemperatureAir.InputMode = InputMode.Seizable;

                    this.Z1.InputMode = InputMode.Calculable;
                    this.R1.InputMode = InputMode.Seizable;
                    this.X1.InputMode = InputMode.Seizable;
                    this.R1DividedByX1.InputMode = InputMode.Calculable;

                    // Fuse-specific inputs, in place of the breaker's standard, poles and breaking
                    // capacities.
                    this.InPhase.InputMode = InputMode.Seizable;
                    this.Applications.InputMode = InputMode.Seizable;
                    this.DetectedPoles.InputMode = InputMode.Seizable;

                    // Handlers are added, never removed, so calling this again subscribes them
                    // twice.
                    this.Polarity.ValueChanged += UpdateThdi3Applicability;

                    this.Polarity.ValueChanging += CalculateSrFromVI;
                    this.Vr.ValueChanging += CalculateSrFromVI;
                    this.Ir.ValueChanging += CalculateSrFromVI;
                    this.CosPhiRated.ValueChanging += CalculateSrFromVI;

                    this.Sr.ValueChanging += CalculatePrFromVICosPhi;
                    this.Pr.ValueChanging += CalculateQrFromVICosPhi;

                    this.SubscribeToRXZValueChanging();

                    // Self-assignment fires the change events so Thdi3 applicability and Sr, Pr,
                    // Qr are recomputed at once; polarity is reassigned even when locked.
                    this.Polarity.Value = this.Polarity.Value;
                    // Triggers Z1 and then the R1/X1 ratio from the existing resistance and
                    // reactance.
                    this.R1.Value = this.R1.Value;

                    break;
            }
        }

        /// <summary>
        /// R1 or X1 changes update Z1, and the Z1 change updates R1/X1, so the handlers run as a
        /// chain.
        /// </summary>
        private void SubscribeToRXZValueChanging()
        {
            this.R1.ValueChanging += CalculateZ1;
            this.X1.ValueChanging += CalculateZ1;
            this.Z1.ValueChanging += CalculateR1DividedByX1;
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
        #endregion
        #region de/serialization part
        
        #endregion
    }
}
