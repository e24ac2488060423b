using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	[Serializable]
	public class CableSolution : Solution
	{
		#region fields (for serialization)

		private int phaseCountProperty;

		#endregion

        internal CableSolution()
		{
			IsNeutralSized = false;
			IsPESized = false;
			IsPENSized = false;
		}

		#region Properties

		public CableActiveConductor SizingConductor { get; set; }

		/// <summary>
		/// A PEN sizing conductor falls back to the PEN result only while no neutral result exists;
		/// any other non-phase value returns the neutral result, which may be null.
		/// </summary>
		public ConductorResult ActiveConductorResult
		{
			get
			{
				if (SizingConductor == CableActiveConductor.Phase) return PhaseConductorResult;
				else if (SizingConductor == CableActiveConductor.PEN && NeutralConductorResult == null)
					return PENConductorResult;
				else return NeutralConductorResult;
			}
		}

		public ConductorResult PhaseConductorResult { get; set; }

		private ConductorResult _neutralConductorResult;

		public ConductorResult NeutralConductorResult
		{
			get { return _neutralConductorResult; }
			// Setting null also clears IsNeutralSized, so the flag always follows the result.
			set
			{
				_neutralConductorResult = value;
				IsNeutralSized = _neutralConductorResult != null;
			}
		}

		private ConductorResult _peConductorResult;

		public ConductorResult PEConductorResult
		{
			get { return _peConductorResult; }
			set
			{
				_peConductorResult = value;
				IsPESized = _peConductorResult != null;
			}
		}

		private ConductorResult _penConductorResult;

		public ConductorResult PENConductorResult
		{
			get { return _penConductorResult; }
			set
			{
				_penConductorResult = value;
				IsPENSized = _penConductorResult != null;
			}
		}

		/// <summary>
		/// A PE result with zero conductors is skipped in favour of the PEN result.
		/// </summary>
		public ConductorResult PEOrPENConductorResult
		{
			get
			{
				if (_peConductorResult != null && _peConductorResult.NumberOfConductor > 0)
					return _peConductorResult;
				if (_penConductorResult != null && _penConductorResult.NumberOfConductor > 0)
					return _penConductorResult;
				return null;
			}
		}

		public ConductorResult NeutralOrPENConductorResult
		{
			get
			{
				if (_neutralConductorResult != null && _neutralConductorResult.NumberOfConductor > 0)
					return _neutralConductorResult;
				if (_penConductorResult != null && _penConductorResult.NumberOfConductor > 0)
					return _penConductorResult;
				return null;
			}
		}

		public bool HalfNeutral { get; set; }

		/// <summary>
		/// -1 flags that neither a neutral nor a PEN result exists; callers must test for it rather
		/// than use it as a resistance.
		/// </summary>
		public double NeutralOrPENResistance
		{
			get
			{
				// Unlike NeutralOrPENConductorResult, a neutral result with zero conductors still
				// wins here.
				var conductorResult = NeutralConductorResult ?? PENConductorResult;
				if (conductorResult != null) return conductorResult.Resistance;
				return -1;
			}
		}

		public double NeutralOrPENReactance
		{
			get
			{
				var conductorResult = NeutralConductorResult ?? PENConductorResult;
				if (conductorResult != null) return conductorResult.Reactance;
				return -1;
			}
		}

        public bool IsNeutralSized { get; private set; }

		public bool IsPESized { get; private set; }

		public bool IsPENSized { get; private set; }

		#region Resulted Section Properties
        public int PhaseCount
        {
            get { return phaseCountProperty; }
            set { phaseCountProperty = value; }
        }

		/// <summary>
		/// True when the phase section is exactly twice the PE, or else PEN, section, both in m².
		/// </summary>
		public bool IsHalfPE
		{
			get
			{
				var csaPE = 0.0;
				if (PEConductorResult != null)
                {
                    csaPE = PECsa;
                }
				else if (PENConductorResult != null)
				{
                    csaPE = PENCsa;
				}

                // Double.Epsilon makes this an exact-equality test. With no phase, PE or PEN
                // result both sides are 0 and this returns true.
                return Math.Abs(PhaseCsa - (2 * csaPE)) <= Double.Epsilon;
			}
		}

		public int PhaseConductorNumber
		{
			get
			{
				if (PhaseConductorResult != null)
					return PhaseConductorResult.NumberOfConductor;
				return 0;
			}
			// Throws when no phase result exists, although the getter tolerates that case; the
			// same holds for the other count setters.
			set
			{
				PhaseConductorResult.NumberOfConductor = value;
			}
		}

		public int NeutralConductorNumber
		{
			get
			{
				if (NeutralConductorResult != null)
					return NeutralConductorResult.NumberOfConductor;
				return 0;
			}
			set
			{
				NeutralConductorResult.NumberOfConductor = value;
			}
		}

		public int PEConductorNumber
		{
			get
			{
				if (PEConductorResult != null)
					return PEConductorResult.NumberOfConductor;
				return 0;
			}
			set
			{
				PEConductorResult.NumberOfConductor = value;
			}
		}

		public int PENConductorNumber
		{
			get
			{
				if (PENConductorResult != null)
					return PENConductorResult.NumberOfConductor;
				return 0;
			}
			set
			{
				PENConductorResult.NumberOfConductor = value;
			}
		}

		public int PEOrPENConductorNumber
		{
			get
			{
				if (PEConductorNumber > 0)
					return PEConductorNumber;
				if (PENConductorNumber > 0)
					return PENConductorNumber;
				return 0;
			}
		}

		public double PhaseCsa
		{
			get
			{
				if (PhaseConductorResult != null)
				{
					// Offered sections are stored in mm²; the factor 1e-06 gives m², so 16 mm²
					// reads as 1.6e-05.
					return PhaseConductorResult.OfferConductorSection*1e-06;
				}
				return 0;
			}
			set
			{
				// Converts back from m² to mm²: 2.5e-06 stores 2.5.
				PhaseConductorResult.OfferConductorSection = value/1e-06;
			}
		}

		public double NeutralCsa
		{
			get
			{
				if (NeutralConductorResult != null)
				{
					return NeutralConductorResult.OfferConductorSection*1e-06;
				}
				return 0;
			}
			set
			{
				NeutralConductorResult.OfferConductorSection = value/1e-06;
			}
		}

		public double PECsa
		{
			get
			{
				if (PEConductorResult != null)
				{
					return PEConductorResult.OfferConductorSection*1e-06;
				}
				return 0;
			}
			set
			{
				PEConductorResult.OfferConductorSection = value/1e-06;
			}
		}

		public double PENCsa
		{
			get
			{
				if (PENConductorResult != null)
				{
					return PENConductorResult.OfferConductorSection*1e-06;
				}
				return 0;
			}
			set
			{
				PENConductorResult.OfferConductorSection = value / 1e-06;
			}
		}

		public double PEOrPENCsa
		{
			get
			{
				// Unlike PEOrPENConductorResult, this tests the section, not the conductor count.
				if (PECsa > 0)
				{
					return PECsa;
				}
				if (PENCsa > 0)
				{
					return PENCsa;
				}
				return 0;
			}
		}

		private double izTotal;

		/// <summary>
		/// Set only by UpdateComponentWithSolution; zero before it runs.
		/// </summary>
		public double IzTotal
		{
			get { return izTotal; }
		}

		private double maxThreePhasesVoltageDrop;
		public double MaxThreePhasesVoltageDrop
		{
			get { return maxThreePhasesVoltageDrop; }
			set { maxThreePhasesVoltageDrop = value; }
		}

		private double maxTwoPhasesVoltageDrop;
		public double MaxTwoPhasesVoltageDrop
		{
			get { return maxTwoPhasesVoltageDrop; }
			set { maxTwoPhasesVoltageDrop = value; }
		}

		private double maxOnePhaseVoltageDrop;
		public double MaxOnePhaseVoltageDrop
		{
			get { return maxOnePhaseVoltageDrop; }
			set { maxOnePhaseVoltageDrop = value; }
		}

		private double maximumCableLengthTNSorTNC;
		public double MaximumLengthTNSorTNC
		{
			get { return maximumCableLengthTNSorTNC; }
			set { maximumCableLengthTNSorTNC = value; }
		}
		#endregion

		#endregion

		/// <summary>
		/// Requires a Cable with PhaseConductorResult and ActiveConductorResult set. IzTotal is the
		/// per-conductor normative Iz times the phase count: 40 A with 3 in parallel gives 120 A.
		/// </summary>
		public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
		{
			izTotal = ActiveConductorResult.NormativeIz*PhaseConductorNumber;
			var cable = (Cable) electricalComponent;
			cable.IzthPhase.UpdateValuesAfterSizing(PhaseConductorResult.MinimalIz);
            
			if (cable.ShouldSizeNeutral && NeutralConductorResult != null)
			{
				cable.IzthNeutral.UpdateValuesAfterSizing(NeutralConductorResult.MinimalIz);
			}

			// For the PEN-to-TNS polarities the PEN result sets IzthNeutral, replacing any neutral
			// value written above.
			if (cable.ShouldSizePEN && PENConductorResult != null)
			{
				if (cable.Polarity.Value == PolarityEnumeration.NeutralPENTNS.ToString()
				    || cable.Polarity.Value == PolarityEnumeration.NeutralPENTNSc.ToString())
				{
					cable.IzthNeutral.UpdateValuesAfterSizing(PENConductorResult.MinimalIz);
				}
			}

			cable.Izth.UpdateValuesAfterSizing(ActiveConductorResult.MinimalIz);
			cable.Iz.UpdateValuesAfterSizing(ActiveConductorResult.NormativeIz);
			UpdateCorrectionFactors(cable);
		}

		protected virtual void UpdateCorrectionFactors(Cable cable)
		{
			cable.F1.UpdateValuesAfterSizing(ActiveConductorResult.F1);
			cable.F1Reference.UpdateValuesAfterSizing(ActiveConductorResult.F1Reference);
			// double.MinValue marks an F2 the sizing did not produce; the cable's own minimum is
			// kept instead.
			double offerF2 = cable.F2TouchingConductors.Minimum;
			if (ActiveConductorResult.F2TouchingConductors != double.MinValue)
		    {
                offerF2 = ActiveConductorResult.F2TouchingConductors;
		    }
			cable.F2TouchingConductors.UpdateValuesAfterSizing(offerF2);
			cable.F3NeutralThdi3.UpdateValuesAfterSizing(ActiveConductorResult.F3NeutralThdi3);
			cable.F3NeutralThdi3Reference.UpdateValuesAfterSizing(ActiveConductorResult.F3NeutralThdi3Reference);
			cable.F3SoilThermalResistivity.UpdateValuesAfterSizing(ActiveConductorResult.F3SoilThermalResistivity);
			cable.F3SoilThermalResistivityReference.UpdateValuesAfterSizing(
				ActiveConductorResult.F3SoilThermalResistivityReference);
			cable.K3.UpdateValuesAfterSizing(ActiveConductorResult.K3);
			cable.K3Reference.UpdateValuesAfterSizing(ActiveConductorResult.K3Reference);
			cable.F.UpdateValuesAfterSizing(ActiveConductorResult.F);
			
		}

		/// <summary>
		/// Resets correction factors to 1, references to null and currents to 0. Throws if the
		/// component is not a Cable.
		/// </summary>
		public static void ClearComponentWithNullSolution(ElectricalComponent electricalComponent)
		{
			var cable = electricalComponent as Cable;
			cable.F1.UpdateValuesAfterSizing(1);
			cable.F1Reference.UpdateValuesAfterSizing(null);
			cable.F2TouchingConductors.UpdateValuesAfterSizing(1);
			cable.F2TouchingConductorsReference.UpdateValuesAfterSizing(null);
			cable.F3NeutralThdi3.UpdateValuesAfterSizing(1);
			cable.F3NeutralThdi3Reference.UpdateValuesAfterSizing(null);
			cable.F3SoilThermalResistivity.UpdateValuesAfterSizing(1);
			cable.F3SoilThermalResistivityReference.UpdateValuesAfterSizing(null);
			cable.K3.UpdateValuesAfterSizing(1);
			cable.K3Reference.UpdateValuesAfterSizing(null);
			cable.F.UpdateValuesAfterSizing(1);
			cable.IzthPhase.UpdateValuesAfterSizing(0);
			cable.IzthNeutral.UpdateValuesAfterSizing(0);
			cable.Izth.UpdateValuesAfterSizing(0);
			cable.Iz.UpdateValuesAfterSizing(0);
		}
	}
}
