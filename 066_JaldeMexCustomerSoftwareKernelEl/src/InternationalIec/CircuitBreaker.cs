using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// IEC variant of the circuit breaker; it only sets which ratings are entered or calculated per
    /// coherence mode and wires the recalculation handlers.
    /// </summary>
    [Serializable]
    public class CircuitBreaker : ElectricalEquipment.CircuitBreaker, IWantOverloadProtectionChoiceAvaillable
    {
        #region Properties
        #region Fields

        private BooleanElectricalProperty globalwantOverloadProtection;

        #endregion
        #region ElectricalProperties

        [PastedProperty]
        public BooleanElectricalProperty GlobalWantOverloadProtection
        {
            get { return globalwantOverloadProtection; }
            set { globalwantOverloadProtection = value; }
        }

        #endregion
        #endregion
        #region Constructors

        protected internal CircuitBreaker()
        {
            AbstractAssemblyResources electricalEquipmentResources = ElectricalEquipmentResources.Instance;

            this.globalwantOverloadProtection = new BooleanElectricalProperty(electricalEquipmentResources,
                "EC.IBF.ATT.GlobalWantOverloadProtection", GetType(), this, "GlobalWantOverloadProtection");
            // Not applicable by default, so the global overload-protection choice stays hidden
            // until something enables it.
            this.globalwantOverloadProtection.IsApplicable = false;
        }

        #endregion
        #region Simulation features
        /// <summary>
        /// Fixed factor of 1.5 used in simulation when the breaker gives no thermal protection,
        /// e.g. 100 A rated current treated as 150 A.
        /// </summary>
        public double OverloadFactorForNonThermalProtectionUsage
        {
            get { return 1.5; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Enum.Parse throws on a mode name that is not a
        /// CircuitBreakerInternationalIecCoherenceMode member; an unlisted member leaves input
        /// modes unchanged.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // These subscriptions run for every mode, before the switch.
            SubscribeRCDEvents();

            SubscribeUpstreamProtectionEvents();
            SubscribeContactorEvents();
            SubscribeSoftStarterEvents();

            switch ((CircuitBreakerInternationalIecCoherenceMode)Enum.Parse(typeof(CircuitBreakerInternationalIecCoherenceMode), coherenceMode))
            {
                case CircuitBreakerInternationalIecCoherenceMode.User:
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

                    this.StandardTypeOf.InputMode = InputMode.Seizable;
                    this.InterruptedPoles.InputMode = InputMode.Seizable;
                    this.IsWithdrawable.InputMode = InputMode.Selectable;

                    this.Icn.InputMode = InputMode.Calculable;
                    this.Icu.InputMode = InputMode.Calculable;
                    this.IcIT.InputMode = InputMode.Calculable;

                    // Handlers are added with +=, so calling this method twice for the same
                    // instance subscribes them twice and each recalculation runs twice.
                    this.Polarity.ValueChanged += UpdateThdi3Applicability;

                    // Any change to polarity, voltage, current or power factor recomputes Sr,
                    // which in turn fires the Pr and Qr chain below.
                    this.Polarity.ValueChanging += CalculateSrFromVI;
                    this.Vr.ValueChanging += CalculateSrFromVI;
                    this.Ir.ValueChanging += CalculateSrFromVI;
                    this.CosPhiRated.ValueChanging += CalculateSrFromVI;

                    this.Sr.ValueChanging += CalculatePrFromVICosPhi;
                    this.Pr.ValueChanging += CalculateQrFromVICosPhi;

                    // Wire impedance handlers before the self-assignments below so those
                    // assignments trigger the recalculations.
                    this.SubscribeToRXZValueChanging();

                    // A locked polarity is not reassigned in User mode, so its locked value is not
                    // pushed through the handlers.
                    if (!Polarity.IsLocked)
                    {
                        // Reassigning the same value fires the change events, refreshing Thdi3
                        // applicability and Sr, Pr, Qr for the new mode.
                        this.Polarity.Value = this.Polarity.Value;
                    }
                    // Same trick for impedance: refreshes Z1 and then R1/X1 from the current R1
                    // and X1.
                    this.R1.Value = this.R1.Value;

                    break;

                case CircuitBreakerInternationalIecCoherenceMode.TerminalCircuit:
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

                    this.StandardTypeOf.InputMode = InputMode.Seizable;
                    this.InterruptedPoles.InputMode = InputMode.Seizable;
                    this.IsWithdrawable.InputMode = InputMode.Selectable;

                    this.Icn.InputMode = InputMode.Calculable;
                    this.Icu.InputMode = InputMode.Calculable;
                    this.IcIT.InputMode = InputMode.Calculable;

                    this.Polarity.ValueChanged += UpdateThdi3Applicability;

                    this.Polarity.ValueChanging += CalculateSrFromVI;
                    this.Vr.ValueChanging += CalculateSrFromVI;
                    this.Ir.ValueChanging += CalculateSrFromVI;
                    this.CosPhiRated.ValueChanging += CalculateSrFromVI;

                    this.Sr.ValueChanging += CalculatePrFromVICosPhi;
                    this.Pr.ValueChanging += CalculateQrFromVICosPhi;

                    this.SubscribeToRXZValueChanging();

                    // Unlike User mode, polarity is reassigned here even when locked.
                    this.Polarity.Value = this.Polarity.Value;
                    this.R1.Value = this.R1.Value;

                    break;
            }
        }

        /// <summary>
        /// R1 or X1 changes recompute Z1; the Z1 change then recomputes the R1/X1 ratio, so the
        /// order of this chain matters.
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
