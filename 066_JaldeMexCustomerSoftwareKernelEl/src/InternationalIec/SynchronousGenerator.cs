using System;
using System.Xml.Serialization;
using System.Xml.Schema;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// implement the synchronous generator for international iec model inside ep models
    /// </summary>
    [Serializable()]
    public class SynchronousGenerator : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SynchronousGenerator
    {
        protected internal SynchronousGenerator()
        {
        }

        protected override void SetCoherenceMode(string coherenceMode)
        {
            SynchronousGeneratorInternationalIecCoherenceMode _coherenceModeCase = (SynchronousGeneratorInternationalIecCoherenceMode)Enum.Parse(typeof(SynchronousGeneratorInternationalIecCoherenceMode), coherenceMode);
            // Only the first three enum members are handled; the uint cast also sends any negative
            // value to the skip branch.
            if ((uint)_coherenceModeCase < 3)
            {
                #region elec par
                Sr.InputMode = InputMode.Sizable;
                Rb.InputMode = InputMode.Seizable;
                Ra.InputMode = InputMode.Seizable;
                X0Percent.InputMode = InputMode.Seizable;
                Xpd.InputMode = InputMode.Seizable;
                #endregion
                // This overrides some modes set just above: Sr ends as Evaluable and XpdPercent,
                // X0Percent stay Seizable.
                InitializeInputMode();
            }
        }

        protected virtual void SubscribeToEvents()
        {
            this.Sr.ValueChanged += new EventHandler(SrChanged);
            this.Sr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateIrFromSV);
            this.Vr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(VrValueChanged);
            this.XsubdPercent.ValueChanged += new EventHandler(XSubdPercentChanged);
            this.X0Percent.ValueChanged += new EventHandler(X0PercentChanged);
            this.XpdPercent.ValueChanged += new EventHandler(XpdPercentChanged);
            this.SystemEarthingArrangement.ValueChanged += new EventHandler(SystemEarthingArrangement_ValueChanged);
            this.Polarity.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(CalculateIrFromSV);
            this.X0.ValueChanged += new EventHandler(X0_ValueChanged);
            this.Xpd.ValueChanged += new EventHandler(Xpd_ValueChanged);   
        }

        protected virtual void UnsubscribeToEvents()
        {
            this.Sr.ValueChanged -= new EventHandler(SrChanged);
            this.Sr.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculateIrFromSV);
            this.Vr.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(VrValueChanged);
            this.XsubdPercent.ValueChanged -= new EventHandler(XSubdPercentChanged);
            this.X0Percent.ValueChanged -= new EventHandler(X0PercentChanged);
            this.XpdPercent.ValueChanged -= new EventHandler(XpdPercentChanged);
            this.SystemEarthingArrangement.ValueChanged -= new EventHandler(SystemEarthingArrangement_ValueChanged);
            this.Polarity.ValueChanging -= new EventHandler<CancelValueChangeEventArgs>(CalculateIrFromSV);
            this.X0.ValueChanged -= new EventHandler(X0_ValueChanged); 
            this.Xpd.ValueChanged -= new EventHandler(Xpd_ValueChanged);
        }

        private void X0_ValueChanged(object sender, EventArgs e)
        {
            // Z0 is taken equal to X0, with no resistive part.
            Z0.Value = X0.Value;
        }

        private void Xpd_ValueChanged(object sender, EventArgs e)
        {
            // Z1 is taken equal to Xpd.
            Z1.Value = Xpd.Value;
        }

        private void InitializeInputMode()
        {
            // Handlers are detached while input modes change and reattached at the end, so they
            // are never attached twice.
            UnsubscribeToEvents();
            this.Sr.InputMode = InputMode.Evaluable;
            this.Vr.InputMode = InputMode.Seizable;
            this.Ir.InputMode = InputMode.Calculable;
            this.XpdPercent.InputMode = InputMode.Seizable;
            this.Xpd.InputMode = InputMode.Calculable;
            this.R1.InputMode = InputMode.Calculable;
            this.R0.InputMode = InputMode.Calculable;
            this.X0Percent.InputMode = InputMode.Seizable;
            this.X0.InputMode = InputMode.Calculable;
            this.Rsubd.InputMode = InputMode.Calculable;
            this.XsubdPercent.InputMode = InputMode.Seizable;
            this.Xsubd.InputMode = InputMode.Calculable;
            this.Polarity.InputMode = InputMode.Calculable;

            ManagetRaRbIsApplicable();
            SubscribeToEvents();
        }

        private void ManagetRaRbIsApplicable()
        {
            // Ra and Rb apply to the TT and IT earthing arrangements (069 takes them into a TT
            // fault loop); any other arrangement marks them not applicable.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString()
                || SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
            {
                Rb.IsApplicable = true;
                Ra.IsApplicable = true;
            }
            else
            {
                Rb.IsApplicable = false;
                Ra.IsApplicable = false;
            }
        }

        protected void CalculateXpd()
        {
            // Per-unit percent to ohms using the base impedance Vr²/Sr: for example 20 % at 400 V
            // and 100000 VA gives 0.2 × 1.6 = 0.32 ohm. Sr at zero divides by zero.
            Xpd.Value =
                XpdPercent.Value / 100.0 * (Math.Pow(Vr.Value, 2.0) / Sr.Value);
        }

        protected void CalculateX0G()
        {
            X0.Value =
                X0Percent.Value / 100.0 * (Math.Pow(Vr.Value, 2.0) / Sr.Value);
        }

        protected void CalculateXStubd()
        {
            Xsubd.Value =
                XsubdPercent.Value / 100.0 * (Math.Pow(Vr.Value, 2.0) / Sr.Value);
        }

        private void CalculateAllReactance()
        {
            CalculateXpd();
            CalculateX0G();
            CalculateXStubd();
        }

        private void CalculateIrFromSV(object sender, CancelValueChangeEventArgs e)
        {
            CalculateIrFromSV();
        }

        private void VrValueChanged(object sender, CancelValueChangeEventArgs e)
        {
            // Vr changes both the rated current and the base impedance, so Ir and all three
            // reactances are recomputed.
            CalculateIrFromSV();
            CalculateAllReactance();
        }

        private void SrChanged(object sender, EventArgs e)
        {
            CalculateAllReactance();
        }

        private void X0PercentChanged(object sender, EventArgs e)
        {
            CalculateX0G();
        }

        private void XSubdPercentChanged(object sender, EventArgs e)
        {
            CalculateXStubd();
        }

        private void XpdPercentChanged(object sender, EventArgs e)
        {
            CalculateXpd();
        }

        private void SystemEarthingArrangement_ValueChanged(object sender, EventArgs e)
        {
            ManagetRaRbIsApplicable();
        }
    }
}
