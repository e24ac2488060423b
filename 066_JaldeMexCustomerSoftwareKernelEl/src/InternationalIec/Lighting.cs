using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
	/// <summary>
	/// Derived classes and subscribed handlers are serialized along with the object graph.
	/// </summary>
	[Serializable()]
	public class Lighting : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting
	{
		#region Fields and properties

		private BooleanElectricalProperty pnBallastFlipFlop;
		public BooleanElectricalProperty PnBallastFlipFLop
		{
			get { return pnBallastFlipFlop; }
		}

		public LightingInternationalIecCoherenceMode CoherenceModeAsEnum
		{
			// Enum.Parse throws if CoherenceMode.Value is not a member name; the match is
			// case-sensitive.
			get { return (LightingInternationalIecCoherenceMode)Enum.Parse(typeof(LightingInternationalIecCoherenceMode), CoherenceMode.Value); }
		}

		private ElectricalPower _ratedPowerProperty = ElectricalPower.Zero;

		#endregion

		#region Constructor

		protected internal Lighting():base()
		{
			ImpedanceNeeded = true;
			BuildProperties();
			// Links are added after BuildProperties, since they need the properties to exist.
			AddLinkedProperties();
		}


		#endregion

		#region Methods

		#region Initalizing Methods

		public ElectricalPower RatedPower
		{
			get { return _ratedPowerProperty; }
		}

		/// <summary>
		/// Every property is created before UpdateCosPhiLight runs, because that method reads
		/// TypeOfLamp and writes CosPhiRated.
		/// </summary>
		private void BuildProperties()
		{
            var utilities = ElectricalEquipmentResources.Instance;
			typeOfLampProperty = new StringCollectionElectricalProperty(utilities, "EC.Light.ATT.TypeOf", GetType(), this, "TypeOfLamp");
			nLightsProperty = new IntegerElectricalProperty(utilities, "EC.Light.ATT.NLights", GetType(), this, "NLights");
			nLampsProperty = new IntegerElectricalProperty(utilities, "EC.Light.ATT.NLamps", GetType(), this, "NLamps");
			pnLampProperty = new DoubleHashtableElectricalProperty(utilities, "EC.Light.ATT.PnLamp", GetType(), this, "PnLamp");
			pnBallastProperty = new DoubleElectricalProperty(utilities, "EC.Light.ATT.PnBallast", GetType(), this, "PnBallast");
			iIgnitionDividedByInProperty = new DoubleHashtableElectricalProperty(utilities, "EC.Light.ATT.IignitionDividedByIn", GetType(), this, "IIgnitionDividedByIn");
			iIgnitionProperty = new DoubleElectricalProperty(utilities, "EC.Light.ATT.Iignition", GetType(), this, "IIgnition");
			tIgnitionProperty = new DoubleHashtableElectricalProperty(utilities, "EC.Light.ATT.TIgnition", GetType(), this, "TIgnition");
			pnBallastFlipFlop = new BooleanElectricalProperty(utilities, "EC.Light.ATT.pnBallastFlipFlop", GetType(), this, "PnBallastFlipFlop");
			UpdateCosPhiLight();
			UpdateThdi3DefaultValue();
		}

		private void AddLinkedProperties()
		{
			//PnLampProperty linked to TypeOfLamp (only to customize min and max)
			pnLampProperty.LinkedElectricalProperty = typeOfLampProperty;
			//PnBallast linked to TypeOfLamp (only to customize min and max)
			pnBallastProperty.LinkedElectricalProperty = typeOfLampProperty;
			//IIgnitionDividedByIn linked to TypeOfLamp (only to customize min and max)
			iIgnitionDividedByInProperty.LinkedElectricalProperty = typeOfLampProperty;
			//TIgnition linked to TypeOfLamp (only to customize min and max)
			tIgnitionProperty.LinkedElectricalProperty = typeOfLampProperty;
		}

		#endregion

		#region Calcul Methods

		public double CalculateBasePhaseCurrentValue()
		{
			double ret = 0;
			// With Vr or CosPhiRated at zero, the result is 0 instead of a division by zero.
			if (Vr.Value != 0 && CosPhiRated.Value != 0)
			{
				// This formula uses Ku and NLamps but not NLights.
				ret = Ku.Value * NLamps.Value * (PnLamp.Value + PnBallast.Value) / (Vr.Value * CosPhiRated.Value);
			}
			return ret;
		}		

		protected void EvaluatePballast()
		{
			TypeOfLampEnum theTypeOfLamp = (TypeOfLampEnum)Enum.Parse(typeof(TypeOfLampEnum), TypeOfLamp.Value);
			Double ballastPower = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader().GetDefaultBallastPower(theTypeOfLamp.ToString());
			// The reader value is a percentage of lamp power. For example, 10 with PnLamp 58 gives
			// PnBallast 5.8, which becomes both the value and the default.
			PnBallast.Value = PnBallast.DefaultValue = (ballastPower * PnLamp.Value) / 100;
		}

		private void UpdatePnBallastCoherenceMode(object sender, EventArgs e)
		{
			UpdatePnBallastCoherenceMode();
		}

		private void UpdatePnBallastCoherenceMode()
		{
			// A type with an applicable ballast power lets the user enter it and locks it once
			// entered. Otherwise the ballast power is calculated.
			if (ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader().GetPowerBallastIsApplicable(TypeOfLamp.ToString()))
			{
				pnBallastProperty.InputMode = InputMode.Seizable;
				pnBallastProperty.IsAutomaticallyLockedBySetDisplayValue = true;
			}
			else
			{
				pnBallastProperty.InputMode = InputMode.Calculable;
				pnBallastProperty.IsAutomaticallyLockedBySetDisplayValue = false;
			}
		}

		private void UpdatePnBallastDefaultAndLimits(object sender, EventArgs e)
		{
			UpdatePnBallastDefaultAndLimits();
		}

		private void UpdatePnBallastDefaultAndLimits()
		{
			// The limits are opened to infinity first so that EvaluatePballast can write a value
			// outside the old range; the new range is applied only after that.
			pnBallastProperty.Minimum = Double.NegativeInfinity;
			pnBallastProperty.Maximum = Double.PositiveInfinity;
			LightingReader lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();
			// The bounds are percentages of PnLamp, like the default in EvaluatePballast. For
			// example, 5 and 20 with PnLamp 40 give a range of 2 to 8.
			double tempPnBallastMinimum = lightingReader.GetMinimumDefaultBallastPower(TypeOfLamp.ToString()) * PnLamp.Value / 100;
			double tempPnBallastMaximum = lightingReader.GetMaximumDefaultBallastPower(TypeOfLamp.ToString()) * PnLamp.Value / 100;
			// A ballast power outside the new range is replaced by the type's default. If it was
			// locked, it is unlocked and the flip-flop toggles, so listeners can see the forced
			// change.
			if ((pnBallastProperty.Value < tempPnBallastMinimum) || (pnBallastProperty.Value > tempPnBallastMaximum))
			{
				if (PnBallast.IsLocked)
				{
					PnBallast.IsLocked = false;
					pnBallastFlipFlop.Value = !pnBallastFlipFlop.Value;
				}
				EvaluatePballast();
			}
			pnBallastProperty.Minimum = tempPnBallastMinimum;
			pnBallastProperty.Maximum = tempPnBallastMaximum;
		}

		private void UpdateCosPhiLight(object sender, EventArgs e)
		{
			UpdateCosPhiLight();
		}

		private void UpdateCosPhiLight()
		{
			LightingReader lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();
			// The cos phi comes from the lamp type and also becomes the default, so a reset
			// returns to the type's value.
			CosPhiRated.Value = lightingReader.GetCosPhiLight(TypeOfLamp.ToString());
			CosPhiRated.DefaultValue = CosPhiRated.Value;
		}

		private void UpdateThdi3Applicability(object sender, EventArgs e)
		{
			UpdateThdi3Applicability();
		}

		private void UpdatePolarityDefaultValue(object sender, EventArgs e)
		{
			UpdatePolarityDefaultValue();
		}

		private void UpdatePolarityDefaultValue()
		{
			var lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();
			Polarity.Value = lightingReader.GetPolarityDefaultValue(TypeOfLamp.ToString());
			Polarity.DefaultValue = Polarity.Value;
		}

		private void UpdateThdi3DefaultValue(object sender, EventArgs e)
		{
			UpdateThdi3DefaultValue();
		}

		private void UpdateThdi3DefaultValue()
		{
			var lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();
			Thdi3.Value = lightingReader.GetTHDi3DefaultValue(TypeOfLamp.ToString());
			Thdi3.DefaultValue = Thdi3.Value;
		}

		private void UpdateNLampsDefaultAndLimits(object sender, EventArgs e)
		{
			bool isLEDModule = false;
			// Only this exact type string counts as an LED module.
			if (TypeOfLamp.ToString() == "LEDModuleWithElectronicDriver")
				isLEDModule = true;

			UpdateNLampsDefaultAndLimits(isLEDModule);
		}

		private void UpdateNLampsDefaultAndLimits(bool isLEDModule)
		{
			LightingReader lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();

			int tempNLampsMinimum = lightingReader.GetMinimumDefaultNLamps(TypeOfLamp.ToString(), PnLamp.ToString());
			int tempNLampsMaximum = lightingReader.GetMaximumDefaultNLamps(TypeOfLamp.ToString(), PnLamp.ToString(), isLEDModule);
			// Only non-LED types reset a count above the maximum back to the default. For LED
			// modules the count is left as it is and only the limits change.
			if (!isLEDModule && nLampsProperty.Value > tempNLampsMaximum)
			{
				nLampsProperty.Value = nLampsProperty.DefaultValue;
			}

			nLampsProperty.Minimum = tempNLampsMinimum;
			nLampsProperty.Maximum = tempNLampsMaximum;
		}

        private void UpdateNLightsDefaultAndLimits(object sender, EventArgs e)
		{
			bool isLEDModule = false;
			NLights.IsApplicable = true;

			if (TypeOfLamp.ToString() == "LEDModuleWithElectronicDriver")
			{
				isLEDModule = true;
				NLights.IsApplicable = false;
			}

			UpdateNLightsDefaultAndLimits(isLEDModule);
		}

		private void UpdateNLightsDefaultAndLimits(bool isLEDModule)
		{
			LightingReader lightingReader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateLightingReader();
			int tempNLightsMinimum = lightingReader.GetMinimumDefaultNLights(TypeOfLamp.ToString(), PnLamp.ToString());
			int tempNLightsMaximum = lightingReader.GetMaximumDefaultNLights(TypeOfLamp.ToString(), PnLamp.ToString(), isLEDModule);
		
			// For LED modules the light count is forced to the minimum, and
			// UpdateNLightsDefaultAndLimits (object, EventArgs) marks it not applicable.
			if (isLEDModule)
				nLightsProperty.Value = tempNLightsMinimum;

			nLightsProperty.Minimum = tempNLightsMinimum;
			nLightsProperty.Maximum = tempNLightsMaximum;
		}

		protected override void SetCoherenceMode(string coherenceMode)
		{
			LightingInternationalIecCoherenceMode mode;
			// A string that is not a mode name is ignored silently. A name that parses but has no
			// case below throws NotSupportedException.
			if (!Enum.TryParse(coherenceMode, out mode))
				return;

			switch (mode)
			{
				case LightingInternationalIecCoherenceMode.CoherenceWithCosPhiRated:
					{
						// Update inputModes If needed
						Polarity.InputMode = InputMode.Seizable;
						Vr.InputMode = InputMode.Calculable;
						Ir.InputMode = InputMode.Calculable;
						Sr.InputMode = InputMode.Calculable;
						Pr.InputMode = InputMode.Calculable;
						Ku.InputMode = InputMode.Seizable;
						DeltaUMax.InputMode = InputMode.Seizable;
						IsTerminal.InputMode = InputMode.Seizable;
						TMaxPhase.InputMode = InputMode.Seizable;
						TMaxEarth.InputMode = InputMode.Seizable;
						IsHarmonicDistorting.InputMode = InputMode.Seizable;
						Thdi3.InputMode = InputMode.Seizable;
						LoadsNumber.InputMode = InputMode.Seizable;
						TypeOfLamp.InputMode = InputMode.Seizable;
						NLights.InputMode = InputMode.Seizable;
						NLamps.InputMode = InputMode.Seizable;
						PnLamp.InputMode = InputMode.Seizable;
						UpdatePnBallastCoherenceMode();
						IIgnitionDividedByIn.InputMode = InputMode.Calculable;
						IIgnition.InputMode = InputMode.Evaluable;
						TIgnition.InputMode = InputMode.Evaluable;
						CosPhiRated.InputMode = InputMode.Seizable;
						Qr.InputMode = InputMode.Calculable;
						AmbientTemperatureAir.InputMode = InputMode.Seizable;
						Z1.InputMode = InputMode.Calculable;
						R1.InputMode = InputMode.Seizable;
						X1.InputMode = InputMode.Seizable;
						R1DividedByX1.InputMode = InputMode.Calculable;

						// Subscribe/Unsubscribe from events
						Polarity.ValueChanged += UpdateThdi3Applicability;
						// These handlers run on ValueChanging, in the order they are subscribed.
						TypeOfLamp.ValueChanging += UpdatePnBallastCoherenceMode;
						TypeOfLamp.ValueChanging += UpdateCosPhiLight;
						TypeOfLamp.ValueChanging += UpdatePolarityDefaultValue;
						TypeOfLamp.ValueChanging += UpdateThdi3DefaultValue;
						TypeOfLamp.ValueChanging += UpdateNLightsDefaultAndLimits;
						PnLamp.ValueChanging += UpdatePnBallastDefaultAndLimits;
						PnLamp.ValueChanging += UpdateNLampsDefaultAndLimits;
						Ir.ValueChanged += CalculateIIgnition;
						IIgnitionDividedByIn.ValueChanged += CalculateIIgnition;
						SubscribeToLightingPropertiesChange();
						// Any change to cos phi, polarity, Vr or Pr recomputes Ir, which in turn
						// recomputes power through Ir.ValueChanging.
						CosPhiRated.ValueChanging += CalculateIrFromNAndPn;
						Polarity.ValueChanging += CalculateIrFromNAndPn;
						// These handlers raise RatedPower notification without recomputing it.
						Polarity.ValueChanged += CalculatePowerOnPropertyChangedForced;
						NLights.ValueChanged += CalculatePowerOnPropertyChangedForced;
						Vr.ValueChanging += CalculateIrFromNAndPn;
						Pr.ValueChanging += CalculateIrFromNAndPn;
						Ir.ValueChanging += CalculatePowerOnPropertyChanged;
						SubscribeToRXZValueChanging();

						// Call Methods to update enabling if needed
						Polarity.Value = Polarity.Value;
						PnLamp.Value = PnLamp.Value;
						R1.Value = R1.Value;
						IsTerminal.Value = IsTerminal.Value;
						break;
					}
				default:
					{
						throw new NotSupportedException();
					}
			}
		}

		private void SubscribeToLightingPropertiesChange()
		{
			// Unsubscribing first keeps each handler attached once, even if the coherence mode is
			// set more than once.
			UnsubscribeToLightingPropertiesChange();
			PnBallast.ValueChanging += CalculatePrFromLightLampAndBallast;
			NLights.ValueChanging += CalculatePrFromLightLampAndBallast;
			NLamps.ValueChanging += CalculatePrFromLightLampAndBallast;
			PnLamp.ValueChanging += CalculatePrFromLightLampAndBallast;
		}

		private void UnsubscribeToLightingPropertiesChange()
		{
			PnBallast.ValueChanging -= CalculatePrFromLightLampAndBallast;
			NLights.ValueChanging -= CalculatePrFromLightLampAndBallast;
			NLamps.ValueChanging -= CalculatePrFromLightLampAndBallast;
			PnLamp.ValueChanging -= CalculatePrFromLightLampAndBallast;
		}

		private void CalculatePowerOnPropertyChanged(object sender, CancelValueChangeEventArgs e)
		{
			if (CalculateAndUpdatePower())
				OnPropertyChanged("RatedPower");
		}

		private void CalculatePowerOnPropertyChangedForced(object sender, EventArgs e)
		{
			OnPropertyChanged("RatedPower");
		}

		protected bool CalculateAndUpdatePower()
		{
			// If computing or pushing the power fails, the cached rated power goes back to its
			// previous value before the exception is rethrown.
			ElectricalPower oldPower = _ratedPowerProperty;
			try
			{
				ElectricalPower newRatedPowerProperty = ElectricalPower.Zero;
				newRatedPowerProperty = CalculateRatedPower();

				bool changed = false;
				// Sr and Qr are written only when the power actually differs, which avoids extra
				// change events.
				if (newRatedPowerProperty != _ratedPowerProperty)
				{
					changed = true;
					_ratedPowerProperty = newRatedPowerProperty;
					UpdatePropertyOrThrowException(Sr, _ratedPowerProperty.ApparentPower);
					UpdatePropertyOrThrowException(Qr, _ratedPowerProperty.ReactivePower);
				}

				return changed;
			}
			catch
			{
				_ratedPowerProperty = oldPower;
				throw;
			}
		}

		private static void UpdatePropertyOrThrowException(DoubleElectricalProperty doubleElectricalProperty, double newValue)
		{
			// The assignment is skipped when the value is equal. An out-of-range rejection is
			// wrapped so the caller knows which property refused the value.
			if (doubleElectricalProperty.Value != newValue)
			{
				try
				{
					doubleElectricalProperty.Value = newValue;
				}
				catch (ArgumentOutOfRangeException e)
				{
					throw new UpdatePowerException("Impossible to set Value", e, doubleElectricalProperty);
				}
			}
		}

		private ElectricalPower CalculateRatedPower()
		{
			int phaseNumber = GetPhaseNumber(PolarityAsEnum);
			if (CoherenceModeAsEnum == LightingInternationalIecCoherenceMode.CoherenceWithCosPhiRated)
				return ElectricalPower.CalculatePowerWithCurrentPhaseNumberCosphi(Vr.Value, Ir.Value, phaseNumber, CosPhiRated.Value);
			throw new NotSupportedException();
		}

		private void SubscribeToRXZValueChanging()
		{
			R1.ValueChanging += CalculateZ1;
			X1.ValueChanging += CalculateZ1;
			Z1.ValueChanging += CalculateR1DividedByX1;
		}

		private static int GetPhaseNumber(PolarityEnumeration thePolarity)
		{
			int phaseNumber = 0;
			switch (thePolarity)
			{
				case PolarityEnumeration.ThreePhasesNeutral:
					phaseNumber = 3;
					break;
				case PolarityEnumeration.ThreePhases:
					phaseNumber = 3;
					break;
				case PolarityEnumeration.TwoPhases:
					phaseNumber = 2;
					break;
				case PolarityEnumeration.OnePhaseNeutral:
					phaseNumber = 1;
					break;
			}
			return phaseNumber;
		}

		private void CalculateIrFromNAndPn(object sender, EventArgs e)
		{
			CalculateIrFromNAndPn();
		}

		protected void CalculateIrFromNAndPn()
		{
			double currentValue = CalculateIrFromLightsLampsAndBallast(CosPhiRated.Value);
			Ir.Value = currentValue;
		}

		public double CalculateIrFromLightsLampsAndBallast(double cosPhi)
		{
			// When Vr is not positive the current is 0. Every known polarity overwrites the
			// initial value, and any other polarity throws.
			double current = double.MaxValue;
			if (Vr.Value > 0)
			{
				// The polarity is parsed ignoring case here, unlike the CoherenceMode parse.
				PolarityEnumeration thePolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), Polarity.Value, true);
				switch (thePolarity)
				{
					case PolarityEnumeration.OnePhaseNeutral:
						current = NLights.Value * NLamps.Value * (PnLamp.Value + PnBallast.Value) * Math.Sqrt(3) / (Vr.Value * cosPhi);
						break;
					case PolarityEnumeration.TwoPhases:
						current = NLights.Value * NLamps.Value * (PnLamp.Value + PnBallast.Value) / (Vr.Value * cosPhi);
						break;
					case PolarityEnumeration.ThreePhases:
						// Lights count as the ceiling of two thirds of NLights. For example, 5
						// lights give ceil(10/3) = 4.
						current = Math.Ceiling(2 * NLights.Value / 3.0) * NLamps.Value * (PnLamp.Value + PnBallast.Value) / (Vr.Value * cosPhi);
						break;
					case PolarityEnumeration.ThreePhasesNeutral:
						{
							// Lights count as one per full group of three, plus one if the
							// remainder is 1 or 2. For example, 5 lights give 1 + ceil(2/2) = 2,
							// and 4 lights give 1 + ceil(1/2) = 2.
							double count = Math.Truncate(NLights.Value / 3.0) + Math.Ceiling(NLights.Value % 3 / 2.0);
							current = Math.Sqrt(3) * (count * NLamps.Value * (PnLamp.Value + PnBallast.Value)) / (Vr.Value * cosPhi);
						}
						break;
					default:
						throw new NotSupportedException();
				}
			}
			else
				current = 0;
			return current;
		}

		protected void CalculateIIgnition()
		{
			// IIgnitionDividedByIn is a ratio to Ir. For example, a ratio of 1.5 and Ir of 2 A
			// give 3 A.
			IIgnition.Value = IIgnitionDividedByIn.Value * Ir.Value;
		}

		private void CalculatePrFromLightLampAndBallast()
		{
			// Pr is lights times lamps times unit power. For example, 3 lights with 2 lamps of 58
			// + 5.8 W give 382.8.
			Pr.Value = NLights.Value * (NLamps.Value * (PnLamp.Value + PnBallast.Value));
		}


		#region Events

		private void CalculateIIgnition(object sender, EventArgs e1)
		{
			CalculateIIgnition();
		}

		private void CalculatePrFromLightLampAndBallast(object sender, CancelValueChangeEventArgs e)
		{
			CalculatePrFromLightLampAndBallast();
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

		#endregion

		#endregion
	}
}
