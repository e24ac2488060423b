using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities.InternationalIecPowerTransformerRessources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System.Linq.Expressions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Defines a generic low voltage low voltage power transformer.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When a low voltage low voltage power transformer is instantiated, one of the coherence mode must be chosen. The available coherence modes are :
    /// <list type="unordered">
    /// <item><description><b>CoherenceMode.Method1:</b> by choosing this mode, the low voltage low voltage power transformer choose for initial values some values typical of a toolbox product.</description></item>
    /// </list>
    /// </para>
    /// </remarks>
    [Serializable]
    public class LVLVPowerTransformer : Kernel.ElectricalEquipment.LVLVPowerTransformer
    {
        #region Constructor

        /// <summary>
        /// Constructor of an instance of <see cref="LVLVPowerTransformer"/>.
        /// </summary>
	    protected internal LVLVPowerTransformer()
            : base()
        {
	        UpdateRangeValuesFromOffer();
        }
        
		/// <summary>
        /// Updates the list of Range from the offer.
        /// </summary>
        private void UpdateRangeValuesFromOffer()
        {	
	        // The stored Range value is kept if the catalogue still lists it; otherwise the
	        // selection falls back to Any.
	        string selectedRangeValue = Range.Value;
            List<string> authorizedRange = TransformerSearch.RangeList;
            // Any is put first so it is always an authorized choice, even when the catalogue
            // returns no ranges.
            authorizedRange.Insert(0, TransformerRange.Any.ToString());
            if (authorizedRange.Contains(selectedRangeValue) == false)
            {
                selectedRangeValue = TransformerRange.Any.ToString();
            }
            Range.UpdateAuthorizedValues(authorizedRange, selectedRangeValue);
        }
        #endregion

        /// <summary>
        /// Sets the coherence mode of the <see cref="LVLVPowerTransformer "/>.
        /// </summary>
        /// <param name="coherenceMode">A <see cref="PowerTransformerInternationalIecCoherenceMode"/> which represents
        /// the coherence mode to use.</param>
	    protected override void SetCoherenceMode(string coherenceMode)
        {
	        //Read the coherence mode
            var mode = (PowerTransformerInternationalIecCoherenceMode)Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), coherenceMode);
			
	        //Set the input mode of property
            Polarity.InputMode = InputMode.Seizable;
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
			
            // The load current properties are not serialized, so after deserialization they are
            // null and must be rebuilt before their input mode is set.
            if (PrimaryLoadCurrent == null || SecondaryLoadCurrent == null)
                BuildNonSerializedLoadCurrentProperty();
            PrimaryLoadCurrent.InputMode     = InputMode.Calculable;
            SecondaryLoadCurrent.InputMode     = InputMode.Calculable;
	        
            // Applicability of Ra, Rb and the connections is set once here from the current
            // values; the ValueChanged handlers below only keep it in step afterwards.
            ManagetRaRbIsApplicable();
            ManageConnectionInputAndOutputIsApplicable();

            // K1 is evaluated before the temperature handler is attached, so a restored
            // temperature still yields its factor.
            EvaluateK1();
	        //Add events
            Sr.ValueChanging += CalculateIrFromSVOutputNoLoad;
            VrOutputNoLoad.ValueChanging += CalculateIrFromSVOutputNoLoad;
            Polarity.ValueChanging += CalculateIrFromSVOutputNoLoad;
            VrInput.ValueChanging += CalculateIrFromSVOutputNoLoad;
            Vr.ValueChanging += CalculateIrFromSVOutputNoLoad;
            SystemEarthingArrangement.ValueChanged += SystemEarthingArrangement_ValueChanged;
            // Both handlers run on every earthing change; only the autotransformer case copies the
            // earthing to the primary side.
            SystemEarthingArrangement.ValueChanged += UpdateSecondarySystemEarthingArrangement;
            Polarity.ValueChanged += UpdatePrimaryPolarity;
            Polarity.ValueChanged += UpdateSrValueListAfterPolarityChanged;
            Type.ValueChanged += UpdateSrValueList;
            Type.ValueChanged += Type_ValueChanged;
	        AmbientTemperatureAir.ValueChanged += UpdateK1OnTemperatureChanged;
            
            //Charge default values and add events
            switch (mode)
            {
                case PowerTransformerInternationalIecCoherenceMode.Method1:
                    Sr.InputMode = InputMode.Sizable;
                    Vr.InputMode = InputMode.Seizable;
                    Ukr.InputMode = InputMode.Sizable;
                    Pr.InputMode = InputMode.Sizable;
                    Z1.InputMode = InputMode.Calculable;
                    R1.InputMode = InputMode.Calculable;
                    X1.InputMode = InputMode.Calculable;
                    Insulation.InputMode = InputMode.Seizable;
                    LossesType.InputMode = InputMode.Seizable;
                    R1DividedByX1.InputMode = InputMode.Calculable;
                    Type.InputMode = InputMode.Seizable;
                    PrimaryPolarity.InputMode = InputMode.Seizable;
                    PrimarySystemEarthingArrangement.InputMode = InputMode.Calculable;
                    ConnectionInput.InputMode = InputMode.Seizable;
                    ConnectionOutput.InputMode = InputMode.Seizable;

                    //Adding event
                    PrimaryPolarity.ValueChanged += UpdateLossesTypeValueListFromOffer;
                    LossesType.ValueChanged += UpdatePrimaryConnectionValueListFromOffer;
                    ConnectionInput.ValueChanged += UpdateSecondaryConnectionValueListFromOffer;
                    ConnectionOutput.ValueChanged += UpdateSrValueList;
                    
                    Frequency.ValueChanged += UpdateVrValueList;
                    VrInput.ValueChanged += UpdateVrValueList;
                    Vr.ValueChanged += UpdateInsulationValueListFromOffer;
                    Type.ValueChanged += UpdateInsulationValueListFromOffer;
                    Insulation.ValueChanged += UpdatePrimaryPolarity;
                    Polarity.ValueChanged += UpdateVrValueList;
                    // Pr is capped before the impedance handlers run, so R1 is derived from the
                    // capped Pr.
                    Sr.ValueChanged += UpdatePrMaximumValue;
                    Ukr.ValueChanged += UpdateZ1Method1;
                    VrOutputNoLoad.ValueChanged += UpdateZ1Method1;
                    Sr.ValueChanged += UpdateZ1Method1;
                    VrOutputNoLoad.ValueChanged += UpdateR1CaseMethod1;
                    Pr.ValueChanged += UpdateR1CaseMethod1;
                    Sr.ValueChanged += UpdateR1CaseMethod1;
                    // X1 depends on both Z1 and R1, so it is recomputed whenever either of them
                    // changes.
                    R1.ValueChanged += UpdateX1CaseMethod1;
                    Z1.ValueChanged += UpdateX1CaseMethod1;

                    //Init values
                    UpdateInsulationValueListFromOffer(null, null);
                    UpdateVrOutputNoLoadValueListFromOffer(null, null);
                    UpdateSrValueList(null, null);
                    
                    // Calling these also refreshes X1 through the R1 and Z1 change handlers when a
                    // value actually changes.
                    UpdateZ1Method1(null, null);
                    UpdateR1CaseMethod1(null, null);
                    break;
            }
        }

        private void UpdatePrMaximumValue(object sender, EventArgs e)
        {
            // Pr may not exceed 10 % of Sr. For example, Sr 100000 gives a maximum Pr of 10000. A
            // locked Pr is left as it is, but the maximum is still applied.
            var prMaximumValue = Sr.Value * 0.1;
            if (!Pr.IsLocked && Pr.Value > prMaximumValue)
                Pr.Value = prMaximumValue;
            Pr.Maximum = prMaximumValue;
        }

        /// <summary>
        /// Initialize the NonSerializable load electrical property.
        /// </summary>
        protected void BuildNonSerializedLoadCurrentProperty()
        {
            var assemblyResources = ElectricalEquipmentResources.Instance;
            PrimaryLoadCurrent = new DoubleElectricalProperty(
                assemblyResources, 
                "EC.TR2.ATT.PrimaryLoadCurrent", 
                GetType(), this, 
                "Primary Load Current");
            SecondaryLoadCurrent = new DoubleElectricalProperty(
                assemblyResources, 
                "EC.TR2.ATT.SecondaryLoadCurrent", 
                GetType(), this, 
                "Secondary Load Current");
        }

        /// <summary>
        /// Represents the evaluation of the availabled power of the secondary connection
        /// </summary>
        /// <param name="sender">an object containing the <see cref="NumericUpDown"/> that represents the secondary connection</param>
        /// <param name="e">an object containing the information notified by the sender event</param>
        private void UpdateSecondaryConnectionValueListFromOffer(object sender, EventArgs e)
        {
            int frequency = Frequency.Value;
            string insulationType = Insulation.Value;
            double primaryVoltage = VrInput.Value;
            double secondaryVoltage = VrOutputNoLoad.Value;
            string losses = LossesType.Value;
            string primaryConnection = ConnectionInput.Value;

            List<string> availablePowers = JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.
                                        TransformerSearch.ReadListAuthorizedSecondaryConnectionOfTransformerMethod1(frequency,
                                                                                                                    insulationType.ToString(), 
                                                                                                                    primaryVoltage, 
                                                                                                                    secondaryVoltage, 
                                                                                                                    losses, 
                                                                                                                    primaryConnection);
            // An empty catalogue result leaves the current list and selection untouched instead of
            // clearing them.
            if(availablePowers.Count == 0)
                return;

            string selectedValue = ConnectionOutput.Value;
            // The current connection is kept when it is still allowed; otherwise the first
            // catalogue entry is chosen.
            if(!availablePowers.Contains(selectedValue))
                selectedValue = availablePowers[0];

            ConnectionOutput.UpdateAuthorizedValues(availablePowers ,selectedValue);
        }

        private void UpdateK1OnTemperatureChanged(object sender, EventArgs e)
        {
            EvaluateK1();
        }

        private void EvaluateK1()
        {
            // Only the listed temperatures map to a factor, from 1.15 at 10 °C to 0.9 at 55 °C,
            // with 1 at 40 °C. Any other temperature leaves K1 at its previous value.
            int ambientTemperatureAir = Convert.ToInt32(AmbientTemperatureAir.Value);
            switch(ambientTemperatureAir)
            {
                case 10 :
                    K1.Value = 1.15d;
                    break;
                case 20 :
                    K1.Value = 1.10d;
                    break;
                case 30 :
                    K1.Value = 1.05d;
                    break;
                case 40 :
                    K1.Value = 1d;
                    break;
                case 45 :
                    K1.Value = 0.97d;
                    break;
                case 50 :
                    K1.Value = 0.94d;
                    break;
                case 55 :
                    K1.Value = 0.9d;
                    break;
            }
        }

        private void Type_ValueChanged(object sender, EventArgs e)
        {
             ManagePrimaryPolarity();
             ManageConnectionInputAndOutputIsApplicable();
        }

        private void UpdateSecondarySystemEarthingArrangement(object sender, EventArgs e)
        {
            // A separate-winding transformer keeps its own primary earthing; only an
            // autotransformer shares the secondary earthing arrangement.
            switch (TypeAsEnum)
            {
                case PowerTransformerType.TwoWindings :
                    break;
                case PowerTransformerType.AutoTransformer :
                    PrimarySystemEarthingArrangement.Value = SystemEarthingArrangement.Value;                   
                    break;
            }
        }

        private void UpdatePrimaryPolarity(object sender, EventArgs e)
        {
            ManagePrimaryPolarity();
        }

        private void ManagePrimaryPolarity()
        {
            List<string> polarityListSeparate = new List<string>();
            // For separate windings, an LN or LL secondary allows only an LL primary. LLN and LLNN
            // allow either one, and the secondary's own polarity is listed first so it becomes the
            // default.
            if (Type.Value == PowerTransformerType.Seperate.ToString ())
            {
                switch(PolarityAsEnum )
                {
                    case PolarityEnumeration.LN :
                        polarityListSeparate.Add(PolarityEnumeration.LL.ToString ());
                        break;
                    case PolarityEnumeration .LL :
                        polarityListSeparate.Add(PolarityEnumeration.LL.ToString ());
                        break;
                    case PolarityEnumeration .LLN :
                        polarityListSeparate.Add(PolarityEnumeration.LLN.ToString ());
                        polarityListSeparate.Add(PolarityEnumeration.LLNN.ToString ());
                        break;
                    case PolarityEnumeration .LLNN :
                        polarityListSeparate.Add(PolarityEnumeration.LLNN.ToString ());
                        polarityListSeparate.Add(PolarityEnumeration.LLN.ToString ());
                        break;
                }
                // Any other polarity yields an empty list, and the primary polarity is then left
                // unchanged.
                if(polarityListSeparate.Count > 0)
                    PrimaryPolarity.UpdateAuthorizedValues(polarityListSeparate, polarityListSeparate[0].ToString ());
            }
            else if (Type.Value == PowerTransformerType.Autotransformer.ToString ())
            {
                // An autotransformer's primary polarity can only be the same as its secondary
                // polarity.
                polarityListSeparate.Add(Polarity.Value);
                PrimaryPolarity.UpdateAuthorizedValues(new List<string> (polarityListSeparate), polarityListSeparate[0].ToString ());
            }        
        }

        /// <summary>
        /// Represents the evaluation of the list of Vr
        /// </summary>
        protected void UpdateVrValueList()
        {
            List<double> vrList = FindVrAutorizedValues();
            if (vrList == null || vrList.Count == 0)
                return;
            bool ignoreUpdate = false;
            //Use Vr.ValueList if similiar to vrList values
            if (vrList.Count != Vr.ValueList.Count)
                ignoreUpdate = true;
            foreach (var vrValue in vrList)
            {
                if (!Vr.ValueList.ContainsKey(vrValue))
                {
                    ignoreUpdate = true;
                    break ;
                }
            }
            if (ignoreUpdate == true)
            {
                double selectedValue = Vr.Value;
                if (!vrList.Contains(selectedValue))
                    selectedValue = vrList[0];
                Vr.UpdateAuthorizedValues(vrList, selectedValue);
            }
        }

        /// <summary>
        /// Represents the evaluation of the list of Sr
        /// </summary>
        public override void UpdateSrValueList()
        {
            List<double> srList = FindSrAutorizedValues();
            if (srList.Count == 0)
                return;
            bool ignoreUpdate = false;
            //Use Sr.ValueList if similiar to srList values
            if (srList.Count != Sr.ValueList.Count)
                ignoreUpdate = true;
            else
            {
                foreach (var srValue in srList)
                {
                    // The value list keys are compared as integers, so catalogue ratings are
                    // truncated before the lookup, for example 2.5 becomes 2.
                    int srIntValue = (int)srValue ;
                    if (!Sr.ValueList.ContainsKey(srIntValue))
                    {
                        ignoreUpdate = true;
                        break ;
                    }
                }
            }
            if (ignoreUpdate == true)
            {
                double selectedValue = Sr.Value;
                bool lockFlag = Sr.IsLocked;
                bool selectedValueIsAuthorized = srList.Contains(selectedValue);
                // The lock is lifted so the authorized values can be replaced, then restored at
                // the end only if the old value is still allowed.
                Sr.WriteIsLockedValue(false);
                if (!selectedValueIsAuthorized)
                {
                    // A locked Sr that is no longer authorized is dropped. The user is notified
                    // once per instance, and the filter added afterwards suppresses repeats.
                    if (lockFlag == true)
                    {
                        // the valeu write if not consistent need to unlock the Value property before
                        Sr.WriteIsLockedValue(false);

                        // message if not consistent need to unlock Sr Property.
                        IMessageLocalizer dictionary = ElectricalEquipmentResources.Instance.Dictionary;
                        LocalizedMessage message = new LocalizedMessage("Message.PowerTransformer.SrUnlock", dictionary);
                        message.SetContext(GetHashCode());
                        MessagesNotifier.Instance.Notify(MessageBehavior.ThrowEvent, message, false);
                        MessagesNotifier.Instance.MessageFiltering.AddFilter(message.Identifier, message.GetContext());
                    }
                    else if (ParentManager != null)
                        MessagesNotifier.Instance.MessageFiltering.RemoveFilter("Message.PowerTransformer.SrUnlock", GetHashCode());
                    // An unauthorized Sr falls back to the largest catalogue rating, not the first
                    // one.
                    selectedValue = srList[srList.Count - 1];
                }
                Sr.UpdateAuthorizedValues(srList, selectedValue);
                Sr.WriteIsLockedValue(lockFlag && selectedValueIsAuthorized);
            }
        }

        private void UpdateInsulationValueListFromOffer()
        {
            List<string> authorizedInsulation = JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.TransformerSearch.ReadListAuthorizedInsulationOfLVLVTransformer (Frequency.Value, Vr.Value, IsAutoTransformer);
            // An empty catalogue result keeps the existing insulation list.
            if (authorizedInsulation.Count > 0)
            {
                string selectedInsulationValue = Insulation.Value;
                if (!authorizedInsulation.Contains(selectedInsulationValue))
                    selectedInsulationValue = authorizedInsulation[0];
                Insulation.UpdateAuthorizedValues(authorizedInsulation, selectedInsulationValue);
            }
        }

        /// <summary>
        /// Represents the evaluation of the list of Vr
        /// </summary>
        /// <returns>The list of Vr</returns>
        protected virtual List<double> FindVrAutorizedValues()
        {
            List<double> autorizedValues;
            // Only Method1 is handled; any other coherence mode throws NotSupportedException.
            if ((PowerTransformerInternationalIecCoherenceMode)Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), CoherenceMode.Value) == PowerTransformerInternationalIecCoherenceMode.Method1)
            {
                autorizedValues = TransformerSearch.ReadListAuthorizedVrOfTransformer(true, Frequency.Value);
            }
            else
                throw new NotSupportedException();
            return autorizedValues;
        }

        /// <summary>
        /// Represents the evaluation of the list of Sr
        /// </summary>
        /// <returns>The list of Sr</returns>
        protected virtual List<double> FindSrAutorizedValues()
        {
            List<double> autorizedValues;
            if ((PowerTransformerInternationalIecCoherenceMode)Enum.Parse(typeof(PowerTransformerInternationalIecCoherenceMode), CoherenceMode.Value) == PowerTransformerInternationalIecCoherenceMode.Method1)
            {
                autorizedValues = TransformerSearch.ReadListAuthorizedRatingOfLVLVTransformerMethod1(Frequency.Value,
                                                                                                                                                                     Insulation.Value,
                                                                                                                                                                     LossesType.Value,
                                                                                                                                                                     ConnectionInput.Value,
                                                                                                                                                                     ConnectionOutput.Value,
                                                                                                                                                                     Type.Value == PowerTransformerType.AutoTransformer.ToString(),
                                                                                                                                                                    Is3PhasesTransformers);
            }
            else
                throw new NotSupportedException();
            return autorizedValues;
        }

        /// <summary>
        /// Represents the evaluation of the value of Z1 in the case of the method 1
        /// </summary>
        /// <param name="sender">an object containing the <see cref="NumericUpDown"/> that represents Z1</param>
        /// <param name="e">an object containing the information notified by the sender event</param>
        private void UpdateZ1Method1(object sender, EventArgs e)
        {
            double Ukr = this.Ukr.Value;
            double Vr = VrOutputNoLoad.Value;
            double Sr = this.Sr.Value;
            // Z1 = (ukr/100)·V²/Sr, taken at the no-load secondary voltage. For example, ukr 4, V
            // 400 and Sr 100000 give 0.064 Ω.
            Z1.Value = ((Ukr / 100) * Math.Pow(Vr, 2)) / Sr;
        }

        /// <summary>
        /// Represents the evaluation of the value of R1 in the case of the method 1
        /// </summary>
        /// <param name="sender">an object containing the <see cref="NumericUpDown"/> that represents R1</param>
        /// <param name="e">an object containing the information notified by the sender event</param>
        private void UpdateR1CaseMethod1(object sender, EventArgs e)
        {
            double Pr = this.Pr.Value;
            double Vr = VrOutputNoLoad.Value;
            double Sr = this.Sr.Value;
            // R1 = Pr·(V/Sr)², which is the same as Pr·V²/Sr². For example, Pr 1000, V 400 and Sr
            // 100000 give 0.016 Ω.
            R1.Value = Pr * Math.Pow((Vr / Sr), 2);
        }

        /// <summary>
        /// Represents the evaluation of the value of X1 in the case of the method 1
        /// </summary>
        /// <param name="sender">an object containing the <see cref="NumericUpDown"/> that represents X1</param>
        /// <param name="e">an object containing the information notified by the sender event</param>
        private void UpdateX1CaseMethod1(object sender, EventArgs e)
        {
            double Z1 = this.Z1.Value;
            double R1 = this.R1.Value;
            // X1 = √(Z1² − R1²). With the figures above this is √(0.004096 − 0.000256) ≈ 0.062 Ω.
            // If R1 exceeds Z1, X1 is 0.
            X1.Value = Math.Sqrt(Math.Max(0d, Math.Pow(Z1, 2) - Math.Pow(R1, 2)));
        }
        private void UpdateVrValueList(object sender, EventArgs e)
        {
            UpdateVrValueList();
        }

        private void UpdateSrValueList(object sender, EventArgs e)
        {
            UpdateSrValueList();
        }

        private void UpdateSrValueListAfterPolarityChanged(object sender, EventArgs e)
        {
            UpdateSrValueList();
        }

        private void UpdateInsulationValueListFromOffer(object sender, EventArgs e)
        {
            UpdateInsulationValueListFromOffer();
        }

        private void UpdateVrOutputNoLoadValueListFromOffer(object sender, EventArgs e)
        {
            List<int> authorizedVroutput = new List<int> {};
            authorizedVroutput = TransformerSearch.ReadListAuthorizedVrOutputNoLoadOfLVLVTransformerMethod1(Frequency.Value, Insulation.Value, VrInput.Value);
            if (authorizedVroutput.Count == 0)
                return;
            int selectedValue = VrOutputNoLoad.Value;
            if (!authorizedVroutput.Contains(selectedValue))
                selectedValue = authorizedVroutput[0];
            VrOutputNoLoad.UpdateAuthorizedValues(authorizedVroutput, selectedValue);
        }


        private void UpdateLossesTypeValueListFromOffer(object sender, EventArgs e)
        {
            List<string> authorizedLosses = new List<string> { };
            authorizedLosses = TransformerSearch.ReadListAuthorizedLossesTypeOfLVLVTransformer(
	                                        Frequency.Value,
											(int)Vr.Value,
                                            IsAutoTransformer,
                                            Insulation.Value,
	                                        Is3PhasesTransformers);

            if (authorizedLosses.Count == 0)
                return;
            // The losses are sorted with the transformer losses comparer so the fallback picks the
            // first entry in that order.
            authorizedLosses.Sort(new PowerTransformerLossesComparer());
            string selectedValue = LossesType.Value;
            if (authorizedLosses.Contains(selectedValue) == false)
            {
                selectedValue = authorizedLosses[0];
            }
            LossesType.UpdateAuthorizedValues(authorizedLosses, selectedValue);
        }

        private void UpdatePrimaryConnectionValueListFromOffer(object sender, EventArgs e)
        {
            int frequency = Frequency.Value;
			string insulationType =  Insulation.Value;
	        string lossesType = LossesType.Value;

            List<string> primaryConnection = TransformerSearch.ReadListAuthorizedPrimaryConnectionOfLVLVTransformer (
                frequency,
				Vr.Value,
				IsAutoTransformer,
				insulationType,
				Is3PhasesTransformers,
				lossesType);
            if (primaryConnection.Count == 0)
                return;
            string selectedValue = ConnectionInput.Value;
            if (!primaryConnection.Contains(selectedValue))
                selectedValue = primaryConnection[0];

            ConnectionInput.UpdateAuthorizedValues(primaryConnection, selectedValue);
        }

        private void CalculateIrFromSVOutputNoLoad(object sender, EventArgs e)
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), Polarity.Value);
            // Ir and the secondary load current both use the rated voltage Vr; only the primary
            // current uses the input voltage.
            Ir.Value = BasicCalculations.CurrentFromSV(polarity, Sr.Value, Vr.Value);
            PrimaryLoadCurrent.Value = BasicCalculations.CurrentFromSV(polarity, Sr.Value, VrInput.Value);
            SecondaryLoadCurrent.Value = BasicCalculations.CurrentFromSV(polarity, Sr.Value, Vr.Value);
        }

        private void SystemEarthingArrangement_ValueChanged(object sender, EventArgs e)
        {
            ManagetRaRbIsApplicable();
            ManageConnectionInputAndOutputIsApplicable();
        }

        private void ManagetRaRbIsApplicable()
        {
            // Ra and Rb only apply in a TT system.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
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

        private void ManageConnectionInputAndOutputIsApplicable()
        {
            // Winding connections only apply to a three-phase transformer with separate windings.
            if (Is3PhasesTransformers && !IsAutoTransformer)
            {
                ConnectionInput.IsApplicable = true;
                ConnectionOutput.IsApplicable = true;
            }
            else
            {
                ConnectionInput.IsApplicable = false;
                ConnectionOutput.IsApplicable = false;
            }
        }
    }
}
