using System;
using System.Xml.Serialization;
using System.Xml.Schema;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define a switch object for the international iec model
    /// </summary>
    [Serializable()]
    public class Switch : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Switch
    {

        /// <summary>
        /// default constructor
        /// </summary>
        protected internal Switch()
        {
        }

        protected override void SetCoherenceMode(string coherenceMode)
        {
            // These subscriptions happen before the mode is examined, so they apply whatever mode
            // is given.
            this.SubscribeRCDEvents();
            this.SubscribeUpstreamProtectionEvents();
            this.SubscribeContactorEvents();

            // Only Mode01 is handled; for any other mode no input modes are set and no handlers
            // are attached.
            switch ((SwitchInternationalIecCoherenceMode)Enum.Parse(typeof(SwitchInternationalIecCoherenceMode),coherenceMode))
            {
                case SwitchInternationalIecCoherenceMode.Mode01:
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
                    this.InterruptedPoles.InputMode = InputMode.Seizable;
                    this.IsWithdrawable.InputMode = InputMode.Seizable;
                    this.IsRemoteControl.InputMode = InputMode.Seizable;
                    this.IsBreakingVisible.InputMode = InputMode.Seizable;

                    /*mode*/
                    this.Polarity.ValueChanged += new EventHandler(UpdateThdi3Applicability);

                    /*init RMS power*/
                    this.Polarity.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
                    // Any change of polarity, Vr, Ir or cos phi recalculates Sr, which in turn
                    // cascades to Pr and then Qr through the handlers below.
                    this.Vr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
                    this.Ir.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
                    this.CosPhiRated.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateSrFromVI);
                
                    /*init R1divX1*/
                    this.SubscribeToRXZValueChanging();

                    /*init AP power*/
                    this.Sr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculatePrFromVICosPhi);
                    // Pr changing triggers the Qr update, completing the chain Sr to Pr to Qr.
                    this.Pr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateQrFromVICosPhi);

                    /*init object*/
                    if (!this.Polarity.IsLocked)
                    {
                        // A locked polarity is not reassigned; otherwise the self-assignment fires
                        // the change events that update the dependent values.
                        this.Polarity.Value = this.Polarity.Value; //only if not locked to update ESS
                    }
                    // Self-assignment fires R1's change event so Z1 and R1/X1 are computed at
                    // start.
                    this.R1.Value = this.R1.Value;
                    break;
            }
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
