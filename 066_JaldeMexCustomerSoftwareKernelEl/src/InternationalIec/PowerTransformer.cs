using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using PowerTransformerInternationalIecCoherenceMode = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities.InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// IEC variant of the power transformer. Selectable ratings, voltages, insulation, loss classes
    /// and connections are narrowed to what TransformerSearch returns, and Z1, R1 and X1 are
    /// derived from the nameplate inputs.
    /// </summary>
    [Serializable]
    public class PowerTransformer : ElectricalEquipment.PowerTransformer
    {
        #region Constructor
        /// <summary>
        /// The Range list is filled at construction, so Range always holds an authorized value
        /// before any coherence mode is applied.
        /// </summary>
        protected internal PowerTransformer() : base()
        {
            UpdateRangeValuesFromOffer();
        }
        #endregion        
        #region Partial Overrides from base class

        /// <summary>
        /// Restricts Range to the offer's ranges plus "Any". A current value the offer no longer
        /// lists falls back to "Any" and is not kept.
        /// </summary>
        void UpdateRangeValuesFromOffer()
        {
            // The current value is read before the authorized list is replaced, so that it can be
            // kept if it is still valid.
            string tempRange = Range.Value;

            List<string> rangeList = TransformerSearch.RangeList;

            // "Any" goes at index 0, so it leads the list and serves as the fallback below.
            rangeList.Insert(0, TransformerRange.Any.ToString());

            if (!rangeList.Contains(tempRange))
            {
                tempRange = TransformerRange.Any.ToString();
            }

            Range.UpdateAuthorizedValues(rangeList, tempRange);
        }

        /// <summary>
        /// Resets every input mode and then wires the events for the parsed mode. The string must
        /// name a member of the coherence mode enumeration, or Enum.Parse throws.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Parse the coherence mode enumeration
            PowerTransformerInternationalIecCoherenceMode powerTransformerCoherenceMode = (PowerTransformerInternationalIecCoherenceMode)System.Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), coherenceMode);

            // Default input modes
            Polarity.InputMode = InputMode.Seizable;
            // These start as calculated values. Method1 below overrides only the properties it
            // lists.
            Ir.InputMode = InputMode.Calculable;
            CosPhiRated.InputMode = InputMode.Calculable;
            Qr.InputMode = InputMode.Calculable;
            Thdi3.InputMode = InputMode.Seizable;
            AmbientTemperatureAir.InputMode = InputMode.Seizable;
            Range.InputMode = InputMode.Calculable;
            Uit0.InputMode = InputMode.Sizable;
            VrOutputNoLoad.InputMode = InputMode.Sizable;
            Rb.InputMode = InputMode.Seizable;
            Ra.InputMode = InputMode.Seizable;
            VrInput.InputMode = InputMode.Calculable;
            ConnectionInput.InputMode = InputMode.Seizable;
            ConnectionOutput.InputMode = InputMode.Seizable;

            // Instantly disable or enable Rb,Ra property (useful if the coherence mode changes later)
            ManagetRaRbIsApplicable();

            // Those event are always applied (whatever the selected coherence)
            Sr.ValueChanging += CalculateIrFromSVOutputNoLoad;
            // Ir follows Sr, the rated and no-load output voltages and polarity in every mode, so these
            // handlers sit outside the switch.
            VrOutputNoLoad.ValueChanging += CalculateIrFromSVOutputNoLoad;
            Vr.ValueChanging += CalculateIrFromSVOutputNoLoad;
            Polarity.ValueChanging += CalculateIrFromSVOutputNoLoad;
            SystemEarthingArrangement.ValueChanged += SystemEarthingArrangement_ValueChanged;

            // Only Method1 wires list and calculation events. Any other mode keeps just the
            // defaults and the handlers above.
            switch (powerTransformerCoherenceMode)
            {
                case PowerTransformerInternationalIecCoherenceMode.Method1:
                    #region Method1

                    #region Set Input Mode

                    // User inputs
                    Sr.InputMode = InputMode.Sizable;
                    Vr.InputMode = InputMode.Seizable;
                    Ukr.InputMode = InputMode.Sizable;
                    Pr.InputMode = InputMode.Sizable;

                    // Outputs from the impedance method
                    Z1.InputMode = InputMode.Calculable;
                    R1.InputMode = InputMode.Calculable;
                    X1.InputMode = InputMode.Calculable;
                    Insulation.InputMode = InputMode.Seizable;
                    LossesType.InputMode = InputMode.Seizable;
                    R1DividedByX1.InputMode = InputMode.Calculable;

                    #endregion

                    #region Set collections

                    // Event about insulation authorization list
                    Frequency.ValueChanged += UpdateInsulationValueListFromOffer;
                    // Each choice narrows the next one in a chain: frequency and voltages narrow
                    // insulation, insulation narrows loss class, loss class narrows primary
                    // connection, and primary connection narrows secondary connection and rating.
                    Frequency.ValueChanged += UpdateVrValueList;
                    VrInput.ValueChanged += UpdateInsulationValueListFromOffer;
                    VrInput.ValueChanged += UpdateVrValueList;
                    Vr.ValueChanged += UpdateInsulationValueListFromOffer;
                    Insulation.ValueChanged += UpdateLossesTypeValueListFromOffer;
                    LossesType.ValueChanged += UpdatePrimaryConnectionValueListFromOffer;
                    LossesType.ValueChanged += UpdateVrValueList;
                    ConnectionInput.ValueChanged += UpdateSecondaryConnectionValueListFromOffer;
                    ConnectionInput.ValueChanged += UpdateSrValueList;
                    // A change of rating caps the load losses at a tenth of Sr.
                    Sr.ValueChanged += UpdatePrMaximumValue;

                    #endregion

                    #region Set calculation event

                    // Z1, R1 and X1 are recomputed whenever an input they use changes. X1 also
                    // listens to R1 and Z1, so it follows both.
                    Ukr.ValueChanged += UpdateZ1Method1;
                    VrOutputNoLoad.ValueChanged += UpdateZ1Method1;
                    Sr.ValueChanged += UpdateZ1Method1;

                    VrOutputNoLoad.ValueChanged += UpdateR1CaseMethod1;
                    Pr.ValueChanged += UpdateR1CaseMethod1;
                    Sr.ValueChanged += UpdateR1CaseMethod1;

                    R1.ValueChanged += UpdateX1CaseMethod1;
                    Z1.ValueChanged += UpdateX1CaseMethod1;

                    #endregion

                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Caps Pr at 10 % of Sr. For example, Sr = 630 gives a maximum Pr of 63. A locked Pr above
        /// the cap keeps its value and only the maximum changes.
        /// </summary>
        private void UpdatePrMaximumValue(object sender, EventArgs e)
        {
            double maximumPrFromSr = Sr.Value * 0.1;
            if (!this.Pr.IsLocked && this.Pr.Value > maximumPrFromSr)
            {
                this.Pr.Value = maximumPrFromSr;
            }
            this.Pr.Maximum = maximumPrFromSr;
        }

        void UpdateSecondaryConnectionValueListFromOffer(object sender, EventArgs e)
        {
            UpdateSecondaryConnectionValueListFromOffer();
        }

        /// <summary>
        /// Keeps ConnectionOutput within the secondary connections that the offer allows for the
        /// current frequency, insulation, voltages, loss class and primary connection.
        /// </summary>
        public void UpdateSecondaryConnectionValueListFromOffer()
        {
            int frequency = Frequency.Value;
            string insulation = Insulation.Value;
            double vrInput = VrInput.Value;
            double vr = VrOutputNoLoad.Value;
            string lossesType = LossesType.Value;
            string primaryConnection = ConnectionInput.Value;

            // Read authorized values 
            List<string> authorizedValuesSecondaryConnection = TransformerSearch.ReadListAuthorizedSecondaryConnectionOfTransformerMethod1(frequency, insulation, vrInput, vr, lossesType, primaryConnection);

            // With no match in the offer, the list and the selection stay as they are.
            if (authorizedValuesSecondaryConnection.Count == 0) return;

            string secondaryConnection = ConnectionOutput.Value;

            // An unauthorized selection falls back to the first offered connection.
            if (!authorizedValuesSecondaryConnection.Contains(secondaryConnection)) secondaryConnection = authorizedValuesSecondaryConnection[0];

            // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
            ConnectionOutput.UpdateAuthorizedValues(authorizedValuesSecondaryConnection, secondaryConnection);
        }

        /// <summary>
        /// Rebuilds the Vr list only when its content differs from the offer, which avoids needless
        /// updates and selection changes.
        /// </summary>
        protected void UpdateVrValueList()
        {
            List<double> authorizedValuesVr = FindVrAutorizedValues();

            if (authorizedValuesVr == null || authorizedValuesVr.Count == 0) return;

            bool isVarValueListContentUpdate = false;

            // A change in count alone is enough to force the rebuild.
            if (authorizedValuesVr.Count != Vr.ValueList.Count) isVarValueListContentUpdate = true;

            foreach (double value in authorizedValuesVr)
            {
                if (!Vr.ValueList.ContainsKey(value))
                {
                    isVarValueListContentUpdate = true;
                    break;
                }
            }

            if (isVarValueListContentUpdate)
            {
                double vr = Vr.Value;

                // A current Vr outside the new list is replaced by the first authorized value.
                if (!authorizedValuesVr.Contains(vr)) vr = authorizedValuesVr[0];

                // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
                Vr.UpdateAuthorizedValues(authorizedValuesVr, vr);
            }
        }

        /// <summary>
        /// Rebuilds the rating list from the offer. A locked Sr that is no longer offered is
        /// unlocked, and the user is told.
        /// </summary>
        public override void UpdateSrValueList()
        {
            List<double> authorizedValuesSr = FindSrAutorizedValues();

            if (authorizedValuesSr.Count == 0) return;

            bool isSrValueListContentUpdate = false;

            if (authorizedValuesSr.Count != Sr.ValueList.Count) isSrValueListContentUpdate = true;

            else
            {
                foreach (double srTemp in authorizedValuesSr)
                {
                    //Warning needs int
                    int sr = (int)srTemp;
                    if (!Sr.ValueList.ContainsKey(sr))
                    {
                        isSrValueListContentUpdate = true;
                        break;
                    }
                }
            }

            if (isSrValueListContentUpdate)
            {
                double srOld = Sr.Value;
                bool isSrLockedOld = Sr.IsLocked;

                bool isSrOldInIsAutorizedValuesList = authorizedValuesSr.Contains(srOld);

                // Sr is unlocked so that UpdateAuthorizedValues can change the selection.
                Sr.WriteIsLockedValue(false);

                if (!isSrOldInIsAutorizedValuesList)
                {
                    if (isSrLockedOld)
                    {
                        isSrLockedOld = true;
                        Sr.WriteIsLockedValue(false);

                        // Notify the unlock operation, the locked value is no longer authorized
                        IMessageLocalizer dictionary = ElectricalEquipmentResources.Instance.Dictionary;
                        LocalizedMessage localizedMessageSrUnlock =  new LocalizedMessage("Message.PowerTransformer.SrUnlock", dictionary);

                        //Add context to know the message
                        if (ParentManager != null)
                            localizedMessageSrUnlock.SetContext(ParentManager.GetHashCode());

                        MessagesNotifier.Instance.Notify(MessageBehavior.UniqueTask, localizedMessageSrUnlock,false);
                        // Add filter on SrUnlock message on parent to avoid it can be view when the parent is modified and modification won't succeed
                        MessagesNotifier.Instance.MessageFiltering.AddFilter(localizedMessageSrUnlock.Identifier, localizedMessageSrUnlock.GetContext());
                    }
                    else
                        if (ParentManager != null)
                            MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Message.PowerTransformer.SrUnlock", ParentManager.GetHashCode());

                    // An unauthorized rating falls back to the first offered one.
                    srOld = authorizedValuesSr[0];
                }

                // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
                Sr.UpdateAuthorizedValues(authorizedValuesSr, srOld);

                // Sr is locked again only if it was locked before and its old value is still
                // offered.
                Sr.WriteIsLockedValue(isSrLockedOld && isSrOldInIsAutorizedValuesList);
            }
        }

        /// <summary>
        /// Restricts insulation to the offer for the current frequency, input voltage and Vr. An
        /// empty result leaves the list unchanged.
        /// </summary>
        public void UpdateInsulationValueListFromOffer()
        {
            // Read authorized values 
            List<string> authorizedValuesInsulation = TransformerSearch.ReadListAuthorizedInsulationOfTransformerMethod1(Frequency.Value, VrInput.Value, Vr.Value);

            if (authorizedValuesInsulation.Count > 0)
            {
                string insulation = Insulation.Value;

                if (!authorizedValuesInsulation.Contains(insulation)) insulation = authorizedValuesInsulation[0];

                // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
                Insulation.UpdateAuthorizedValues(authorizedValuesInsulation, insulation);
            }
        }



        /// <summary>
        /// Only Method1 has an offer lookup. Any other coherence mode throws NotSupportedException.
        /// </summary>
        protected virtual List<double> FindVrAutorizedValues()
        {
            PowerTransformerInternationalIecCoherenceMode currentCoherenceMode = (PowerTransformerInternationalIecCoherenceMode)System.Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), CoherenceMode.Value);

            List<double> authorizedValuesVr; // (in V)

            switch (currentCoherenceMode)
            {
                case PowerTransformerInternationalIecCoherenceMode.Method1:
                    authorizedValuesVr = TransformerSearch.ReadListAuthorizedVrOfTransformer(false, Frequency.Value, LossesType.Value);
                    break;
                default:
                    throw new NotSupportedException();
            }

            return authorizedValuesVr;
        }

        /// <summary>
        /// Ratings are read in kVA. The voltages are passed to the lookup as whole numbers, and the
        /// last argument is true when Range is not applicable.
        /// </summary>
        protected virtual List<double> FindSrAutorizedValues()
        {
            PowerTransformerInternationalIecCoherenceMode currentCoherenceMode = (PowerTransformerInternationalIecCoherenceMode)System.Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), CoherenceMode.Value);

            List<double> authorizedValuesSr; // (in kVA)

            switch (currentCoherenceMode)
            {
                case PowerTransformerInternationalIecCoherenceMode.Method1:
                    authorizedValuesSr = TransformerSearch.ReadListAuthorizedRatingOfTransformerMethod1(Frequency.Value, Insulation.Value, Convert.ToInt32(VrInput.Value), Convert.ToInt32(Vr.Value), LossesType.Value, ConnectionInput.Value, ConnectionOutput.Value,!Range.IsApplicable);
                    break;
                default:
                    throw new NotSupportedException();
            }

            return authorizedValuesSr;
        }

        /// <summary>
        /// Short-circuit impedance from ukr in percent: Z1 = (ukr/100)·V²/Sr. For example, ukr = 4,
        /// V = 400 and Sr = 630 give 0.04·160000/630 ≈ 10.16.
        /// </summary>
        private void UpdateZ1Method1(object sender, EventArgs e)
        {
            double ukr = Ukr.Value; // %
            double vr = VrOutputNoLoad.Value; // V
            double sr = Sr.Value; // kVA
            // Sr divides the result, so it must be non-zero.
            Z1.Value = ((ukr / 100d) * Math.Pow(vr, 2d)) / sr;
        }

        /// <summary>
        /// Winding resistance from the load losses: R1 = Pr·(V/Sr)². For example, Pr = 6.5, V = 400
        /// and Sr = 630 give 6.5·0.4031 ≈ 2.62.
        /// </summary>
        private void UpdateR1CaseMethod1(object sender, EventArgs e)
        {
            double pCu = Pr.Value; // kW
            double vr = VrOutputNoLoad.Value; // V
            double sr = Sr.Value; // kVA
            R1.Value = pCu * Math.Pow((vr / sr), 2d);
        }

        /// <summary>
        /// Reactance from the impedance triangle: X1 = √(Z1² − R1²). For example, Z1 = 10.16 and R1
        /// = 2.62 give √(103.2 − 6.9) ≈ 9.82.
        /// </summary>
        private void UpdateX1CaseMethod1(object sender, EventArgs e)
        {
            X1.Value = Math.Sqrt(Math.Max(0d, Math.Pow(Z1.Value, 2d) - Math.Pow(R1.Value, 2d)));
        }

        private void UpdateVrValueList(object sender, EventArgs e)
        {
            UpdateVrValueList();
        }

        private void UpdateSrValueList(object sender, EventArgs e)
        {
            UpdateSrValueList();
        }

        private void UpdateInsulationValueListFromOffer(object sender, EventArgs e)
        {
            UpdateInsulationValueListFromOffer();
        }

        /// <summary>
        /// The loss classes are sorted with PowerTransformerLossesComparer before the fallback. The
        /// first value after sorting becomes the default when the current class is not offered.
        /// </summary>
        protected void UpdateLossesTypeValueListFromOffer()
        {
            // Read authorized values 
            List<string> authorizedValuesLossesType = TransformerSearch.ReadListAuthorizedLossesTypeOfTransformerMethod1(Frequency.Value, Insulation.Value, VrInput.Value, VrOutputNoLoad.Value);
            
            if (authorizedValuesLossesType.Count == 0) return;

            authorizedValuesLossesType.Sort(new PowerTransformerLossesComparer());
            
            string lossesType = LossesType.Value;

            if (!authorizedValuesLossesType.Contains(lossesType)) lossesType = authorizedValuesLossesType[0];

            // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
            LossesType.UpdateAuthorizedValues(authorizedValuesLossesType, lossesType);
        }

        private void UpdateLossesTypeValueListFromOffer(object sender, EventArgs e)
        {
            UpdateLossesTypeValueListFromOffer();
        }

        /// <summary>
        /// Keeps ConnectionInput within the primary connections that the offer allows for the
        /// current frequency, insulation, voltages and loss class.
        /// </summary>
        protected void UpdatePrimaryConnectionValueListFromOffer()
        {
            int frequency = Frequency.Value;
            string insulation = Insulation.Value;
            double vrInput = VrInput.Value;
            double vr = VrOutputNoLoad.Value;
            string lossesType = LossesType.Value;

            // Read authorized values 
            List<string> authorizedValuesPrimaryConnection = TransformerSearch.ReadListAuthorizedPrimaryConnectionOfTransformerMethod1(frequency, insulation, vrInput, vr, lossesType);

            if (authorizedValuesPrimaryConnection.Count == 0) return;

            string primaryConnection = ConnectionInput.Value;

            if (!authorizedValuesPrimaryConnection.Contains(primaryConnection)) primaryConnection = authorizedValuesPrimaryConnection[0];

            // Those instructions are necessary because if one value of the list change, and the selected/displayed is not changed, ApplyCollection will not be executed and the list on interface will not be changed
            ConnectionInput.UpdateAuthorizedValues(authorizedValuesPrimaryConnection, primaryConnection);
        }

        private void UpdatePrimaryConnectionValueListFromOffer(object sender, EventArgs e)
        {
            UpdatePrimaryConnectionValueListFromOffer();
        }

        /// <summary>
        /// Rated current from apparent power, voltage and polarity. The Polarity value must name a
        /// PolarityEnumeration member, or Enum.Parse throws.
        /// </summary>
        private void CalculateIrFromSVOutputNoLoad(object sender, EventArgs e)
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);

            this.Ir.Value = Kernel.ElectricalResources.Neutral.BasicCalculations.CurrentFromSV(polarity, this.Sr.Value, this.Vr.Value);
        }

        private void SystemEarthingArrangement_ValueChanged(object sender, EventArgs e)
        {
            ManagetRaRbIsApplicable();
        }

        /// <summary>
        /// Ra and Rb apply to TT earthing (069 adds them to a TT fault loop) and IT earthing. Every
        /// other arrangement disables them.
        /// </summary>
        private void ManagetRaRbIsApplicable()
        {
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

        #endregion
    }
}
