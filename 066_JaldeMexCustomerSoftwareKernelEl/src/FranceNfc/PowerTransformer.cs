using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{
    /// <summary>
    /// Electrical component of an electric network which is the schematic and mathematical representation of the functional unit
    /// containing a power transformer which modify electric power and physical sizes
    /// </summary>
    [Serializable]
    public class PowerTransformer : EuropeCenelec.PowerTransformer
    {
        /// <summary>
        /// Default parameterless constructor
        /// </summary>
        protected internal PowerTransformer()
            : base()
        {
        }

        /// <summary>
        /// Change the overall behavior of a power transformer, specific for a given regulation area
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Enum.Parse throws if coherenceMode is not a name of
            // FranceNfcPowerTransformerCoherenceMode; any other parsed mode falls through the
            // switch and changes nothing.
            FranceNfcPowerTransformerCoherenceMode currentCoherenceMode
                = ((FranceNfcPowerTransformerCoherenceMode)Enum.Parse(typeof(FranceNfcPowerTransformerCoherenceMode), coherenceMode));
            switch (currentCoherenceMode)
            {
                case FranceNfcPowerTransformerCoherenceMode.Method1:
                    base.SetCoherenceMode(InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString());
                    break;
                case FranceNfcPowerTransformerCoherenceMode.Method3:
                    // Method3 hands the base a mode reserved for other regulation areas, so the
                    // input modes and handlers below are all set here.
                    base.SetCoherenceMode(InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.CoherenceModeSpecificForOtherRegulationArea.ToString());
                    Sr.InputMode = InputMode.Sizable;
                    Vr.InputMode = InputMode.Seizable;
                    Ukr.InputMode = InputMode.Sizable;
                    Pr.InputMode = InputMode.Sizable;
                    Z1.InputMode = InputMode.Calculable;
                    R1.InputMode = InputMode.Evaluable;
                    X1.InputMode = InputMode.Evaluable;
                    Insulation.InputMode = InputMode.Seizable;
                    R1DividedByX1.InputMode = InputMode.Seizable;

                    // Handlers are only added, never removed, so calling this method with Method3
                    // twice makes each handler run twice per change.
                    VrInput.ValueChanged += UpdateVrValueList;
                    R1.ValueChanged += UpdateZ1Method3;
                    X1.ValueChanged += UpdateZ1Method3;
                    R1.ValueChanged += UpdatePrMethod3;
                    Sr.ValueChanged += UpdatePrMethod3;
                    Vr.ValueChanged += UpdatePrMethod3;
                    Frequency.ValueChanged += UpdateInsulationValueListFromOffer;
                    Frequency.ValueChanged += UpdateVrValueList;
                    VrInput.ValueChanged += UpdateInsulationValueListFromOffer;
                    VrInput.ValueChanged += UpdateVrValueList;
                    Vr.ValueChanged += UpdateInsulationValueListFromOffer;
                    Insulation.ValueChanged += UpdateLossesTypeValueListFromOffer;
                    LossesType.ValueChanged += UpdatePrimaryConnectionValueListFromOffer;
                    ConnectionInput.ValueChanged += UpdateSecondaryConnectionValueListFromOffer;
                    ConnectionInput.ValueChanged += UpdateSrValueList;

                    // The ValueChanging handlers form a chain: a change to Sr, Insulation or Vr
                    // sets Ukr, setting Ukr sets R1, and setting R1 sets X1. The table values are
                    // read before the triggering property takes its new value.
                    Sr.ValueChanging += EvaluateUkrFromSrAndInsulation;
                    Insulation.ValueChanging += EvaluateUkrFromSrAndInsulation;
                    Vr.ValueChanging += EvaluateUkrFromSrAndInsulation;
                    Ukr.ValueChanging += EvaluateR1FromSrAndInsulation;
                    R1.ValueChanging += EvaluateX1FromSrAndInsulation;

                    // Null sender and args fill the value lists and the derived Pr and Z1 once,
                    // without waiting for a first change.
                    UpdateVrValueList(null, null);
                    UpdateSrValueList(null, null);
                    UpdatePrMethod3(null, null);
                    UpdateZ1Method3(null, null);
                    break;
            }
        }

        /// <summary>
        /// Find the PowerTransformer list of authorized primary voltages, depending from CoherenceMode value.
        /// </summary>
        /// <returns>The PowerTransformer list of authorized primary voltages</returns>
        protected override List<double> FindVrAutorizedValues()
        {
            // Enum.Parse throws if CoherenceMode.Value is not a name of
            // FranceNfcPowerTransformerCoherenceMode.
            FranceNfcPowerTransformerCoherenceMode currentCoherenceMode
                = (FranceNfcPowerTransformerCoherenceMode)Enum.Parse(typeof(FranceNfcPowerTransformerCoherenceMode), CoherenceMode.Value);
            List<double> autorizedValues;
            switch (currentCoherenceMode)
            {
                case FranceNfcPowerTransformerCoherenceMode.Method1:
                    autorizedValues = base.FindVrAutorizedValues();
                    break;
                case FranceNfcPowerTransformerCoherenceMode.Method3:
                    // Method3 returns ProjectVrList itself rather than a copy, so changes to the
                    // returned list reach it.
                    autorizedValues = ProjectVrList;
                    break;
                default:
                    // Any mode other than Method1 or Method3 is rejected here.
                    throw new NotSupportedException();
            }
            return autorizedValues;
        }

        /// <summary>
        /// Find the PowerTransformer list of authorized apparent powers, depending from CoherenceMode value.
        /// </summary>
        /// <returns>The PowerTransformer list of authorized apparent powers</returns>
        protected override List<double> FindSrAutorizedValues()
        {
            FranceNfcPowerTransformerCoherenceMode currentCoherenceMode
                = (FranceNfcPowerTransformerCoherenceMode)Enum.Parse(typeof(FranceNfcPowerTransformerCoherenceMode), CoherenceMode.Value);
            List<double> autorizedValues;
            switch (currentCoherenceMode)
            {
                case FranceNfcPowerTransformerCoherenceMode.Method1:
                    autorizedValues = base.FindSrAutorizedValues();
                    break;
                case FranceNfcPowerTransformerCoherenceMode.Method3:
                    // Each child node of the table chosen by Insulation gives one allowed Sr from
                    // its "value" attribute, parsed with the invariant culture so "630.5" reads
                    // the same in every locale. A line without that attribute throws.
                    XmlNode table = (XmlNode)PowerTransformerNormativeElement.DetermineTableToRead(Insulation.Value);
                    autorizedValues = new List<double>();
                    foreach (XmlNode tableLine in table.ChildNodes)
                    {
                        double autorizedValue = Convert.ToDouble(tableLine.Attributes["value"].Value, CultureInfo.InvariantCulture);
                        autorizedValues.Add(autorizedValue);
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }
            return autorizedValues;
        }

        protected void EvaluateR1FromSrAndInsulation()
        {
            // A NaN from the table means this Sr has no line for this insulation and ends in the
            // exception below.
            double r1FromTable = PowerTransformerNormativeElement.ReadR1FromTable((MvLvPowerTransformerInsulation)Enum.Parse(typeof(MvLvPowerTransformerInsulation), Insulation.Value), this.Sr.Value);
            if (!double.IsNaN(r1FromTable))
            {
                // Table values are for 400 V and are scaled by the square of the voltage ratio;
                // for Vr = 800, R1 is multiplied by (800/400)^2 = 4.
                if (this.Vr.Value != 400.0) { r1FromTable *= Math.Pow(this.Vr.Value / 400.0, 2); }

                this.R1.Value = r1FromTable;
            }
            else
            {
                // Thrown from a ValueChanging handler, so it reaches whoever set the triggering
                // property.
                throw new ArgumentOutOfRangeException("sr", ElectricalEquipmentExceptionResources.GetString("Properties.All.Value.Error.NotAllowedValue", new string[] { this.Sr.DisplayedValue, "???" }));
            }
        }
        protected void EvaluateX1FromSrAndInsulation()
        {
            double x1FromTable = PowerTransformerNormativeElement.ReadX1FromTable((MvLvPowerTransformerInsulation)Enum.Parse(typeof(MvLvPowerTransformerInsulation), Insulation.Value), this.Sr.Value);
            if (!double.IsNaN(x1FromTable))
            {
                // Same 400 V scaling as for R1; for Vr = 200, X1 is multiplied by 0.25.
                if (this.Vr.Value != 400.0) { x1FromTable *= Math.Pow(this.Vr.Value / 400.0, 2); }

                this.X1.Value = x1FromTable;
            }
            else
            {
                throw new ArgumentOutOfRangeException("sr", ElectricalEquipmentExceptionResources.GetString("Properties.All.Value.Error.NotAllowedValue", new string[] { this.Sr.DisplayedValue, "???" }));
            }
        }
        protected void EvaluateUkrTFromSrAndInsulation()
        {
            // Ukr is a percentage and is taken from the table without voltage scaling.
            double ukrFromTable = PowerTransformerNormativeElement.ReadUkrFromTable((MvLvPowerTransformerInsulation)Enum.Parse(typeof(MvLvPowerTransformerInsulation), Insulation.Value), this.Sr.Value);
            if (!double.IsNaN(ukrFromTable))
            {
                this.Ukr.Value = ukrFromTable;
            }
            else
            {
                throw new ArgumentOutOfRangeException("sr", ElectricalEquipmentExceptionResources.GetString("Properties.All.Value.Error.NotAllowedValue", new string[] { this.Sr.DisplayedValue, "???" }));
            }
        }
        private void UpdateVrValueList(Object sender, EventArgs e)
        { UpdateVrValueList(); }
        private void UpdateSrValueList(Object sender, EventArgs e)
        { UpdateSrValueList(); }
        private void UpdatePrMethod3(Object sender, EventArgs e)
        {
            // Evaluation of the Joule Losses Method 3 (Price Proposal 15)
            double multiplyingFactor = ElectricalResourcesFactory.Instance.RetrieveMValue();
            // Pr = R1 * (Sr / (m * Vr))^2, with m taken from the shared resources. For example, if
            // m were 1, with R1 = 0.01, Sr = 400000 and Vr = 400, Pr = 0.01 * 1000^2 = 10000.
            this.Pr.Value = this.R1.Value * (Math.Pow(this.Sr.Value / (multiplyingFactor * this.Vr.Value), 2));
        }
        private void UpdateZ1Method3(Object sender, EventArgs e)
        {
            // Evaluation of the Impedance Method 3 (Price Proposal 16)
            double xNew = this.X1.Value * (this.Frequency.Value / PowerTransformerNormativeElement.DetermineFrequencyUsedForTableValues(Insulation.Value));
            // Z1 = sqrt(R1^2 + X^2); R1 = 3 and X = 4 give Z1 = 5.
            this.Z1.Value = Math.Sqrt(Math.Pow(this.R1.Value, 2) + Math.Pow(xNew, 2));
        }
        private void EvaluateR1FromSrAndInsulation(Object sender, Events.CancelValueChangeEventArgs e)
        {
            EvaluateR1FromSrAndInsulation();
        }
        private void EvaluateX1FromSrAndInsulation(Object sender, Events.CancelValueChangeEventArgs e)
        {
            EvaluateX1FromSrAndInsulation();

        }
        private void EvaluateUkrFromSrAndInsulation(Object sender, Events.CancelValueChangeEventArgs e)
        {
            EvaluateUkrTFromSrAndInsulation();
        }
        private void UpdateLossesTypeValueListFromOffer(Object sender, EventArgs e)
        {
            UpdateLossesTypeValueListFromOffer();
        }
        private void UpdateInsulationValueListFromOffer(Object sender, EventArgs e)
        {
            UpdateInsulationValueListFromOffer();
        }
        private void UpdatePrimaryConnectionValueListFromOffer(Object sender, EventArgs e)
        {
            UpdatePrimaryConnectionValueListFromOffer();
        }
        private void UpdateSecondaryConnectionValueListFromOffer(Object sender, EventArgs e)
        {
            UpdateSecondaryConnectionValueListFromOffer();
        }
    }
}
