using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Conductor result for the neutral contributor.
    /// </summary>
    [Serializable]
    public class ConductorResult
    {
        /// <summary>
        /// Sentinel for a section that has not been chosen yet; ConductorCrossSection compares
        /// against it to fall back to the normative section.
        /// </summary>
        private const int NOT_SET = -1;
        
        private double _normativeConductorSection;
        private int _numberOfConductor;
        private double _offerConductorSection;
        private DistributedConstantConductorCore _conductorCore;
        private double _reactance;
        private double _resistance;
        private VoltageDropIncreaseInfo _voltageDropInfo;
        private string _csaReferenceString;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConductorResult"/> class.
        /// </summary>
        protected internal ConductorResult()
        {
            // All derating factors start at 1 so that an unset factor leaves a product of factors
            // unchanged.
            F = 1;
            K3 = 1;
            F3NeutralThdi3 = 1;
            F3SoilThermalResistivity = 1;
            F2TouchingConductors = 1;
            F1 = 1;
            // Marks the offer section as unset, so ConductorCrossSection returns the normative
            // section until an offer section is assigned.
            OfferConductorSection = NOT_SET;
            // Rh0 starts at -1, so a resistance computed before Rh0 is set comes out negative
            // rather than zero.
            Rh0 = NOT_SET;
        }

        /// <summary>
        /// Gets or sets the Pe conventions for this object
        /// </summary>
        public PESizingMethodEnumeration PeSizingMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the minimal Iz.
        /// </summary>
        public double MinimalIz
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the normative Iz.
        /// </summary>
        public double NormativeIz
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the real Iz without correction factor.
        /// </summary>
        public double RealIzWithoutCorrectionFactor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the real Iz.
        /// </summary>
        public double RealIz
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F factor of the conventions.
        /// </summary>
        public double F1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F1 reference string of the convention.
        /// </summary>
        public string F1Reference
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F2 factor of the conventions.
        /// </summary>
        public double F2TouchingConductors
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F2 reference string of the convention.
        /// </summary>
        public string F2TouchingConductorsReference
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F3 factor of the conventions.
        /// </summary>
        public double F3SoilThermalResistivity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F3 reference string of the convention.
        /// </summary>
        public string F3SoilThermalResistivityReference
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F3 for neutral conductor factor of the conventions.
        /// </summary>
        public double F3NeutralThdi3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F3 for neutral conductor reference string of the convention.
        /// </summary>
        public string F3NeutralThdi3Reference
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the K convention factor.
        /// </summary>
        public double K3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the K reference string of the convention.
        /// </summary>
        public string K3Reference
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the F factor of the conventions.
        /// </summary>
        public double F
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the normative conductor section.
        /// </summary>
        public double NormativeConductorSection
        {
            get
            {
                return _normativeConductorSection;
            }
            set
            {
                _normativeConductorSection = value;
                // Every section or conductor-count change recomputes resistance and reactance.
                UpdateResistanceAndReactance();
            }
        }

        /// <summary>
        /// Gets the normative conductor section in MKSA unit(m²).
        /// </summary>
        public double NormativeConductorSectionMksa
        {
            get
            {
                // Sections are held in mm²; 1e-6 converts to m², e.g. 240 mm² gives 2.4e-4 m².
                return NormativeConductorSection * 1e-6;
            }
        }

        /// <summary>
        /// Gets or sets the offer conductor section.
        /// </summary>
        public double OfferConductorSection
        {
            get
            {
                return _offerConductorSection;
            }
            set
            {
                _offerConductorSection = value;
                UpdateResistanceAndReactance();
            }
        }

        /// <summary>
        /// Gets or sets the number of conductor.
        /// </summary>
        public int NumberOfConductor
        {
            get
            {
                return _numberOfConductor;
            }
            set
            {
                _numberOfConductor = value;
                // Setting the count to 0 makes both GetResistance and GetReactance return 0
                // instead of dividing by zero.
                UpdateResistanceAndReactance();
            }
        }

        /// <summary>
        /// Updates the resistance and reactance.
        /// </summary>
        public void UpdateResistanceAndReactance()
        {
            // Resistance uses Theta and ConductorCrossSection, so Theta and Rh0 should be set
            // before the sections for the stored value to be meaningful.
            _resistance = GetResistance(Theta);
            _reactance = GetReactance(FrequencyRatio);
        }

        /// <summary>
        /// Gets or sets the frequency ratio.
        /// </summary>
        /// <value>The frequency ratio.</value>
        protected double FrequencyRatio
        {
            get;
            set;
        }
        #region Neutral conductor size parameters

        /// <summary>
        /// Gets or sets the neutral's conductor core.
        /// </summary>
        public DistributedConstantConductorCore ConductorCore
        {
            get
            {
                return _conductorCore;
            }
            set
            {
                _conductorCore = value;
            }
        }

        /// <summary>
        /// Gets the conductor core as string.
        /// </summary>
        /// <value>The conductor core as string.</value>
        public string ConductorCoreAsString
        {
            get
            {
                var coreType = ConductorCore;
                // The displayed text comes from the shared parameter builder, so it follows
                // whatever display rules that builder applies to the core value.
                var parameter = ElectricalPropertyBuilder.ParameterBuilderInstance.Build(coreType);
                return parameter.DisplayedValue;
            }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        protected double Length { get; set; }

        /// <summary>
        /// Gets or sets the resistivity.
        /// </summary>
        protected double Lambda { get; set; }

        /// <summary>
        /// Gets or sets the Rh0.
        /// </summary>
        protected double Rh0 { get; set; }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        protected int Theta { get; set; }
        #endregion
        /// <summary>
        /// Total offer section.
        /// </summary>
        public double TotalOfferSection
        {
            get
            {
                // Total parallel copper; with the offer section still unset this is
                // NumberOfConductor times -1.
                return NumberOfConductor * OfferConductorSection;
            }
        }

        /// <summary>
        /// Gets or sets the resistance.
        /// </summary>
        public double Resistance
        {
            get
            {
                return _resistance; 
            }
            set
            {
                _resistance = value;
            }
        }

        /// <summary>
        /// Gets or sets the reactance.
        /// </summary>
        public double Reactance
        {
            get
            {
                return _reactance; 
            }
            set
            {
                _reactance = value; 
            }
        }

        /// <summary>
        /// Gets the conductor cross section.
        /// </summary>
        /// <value>The conductor cross section.</value>
        public double ConductorCrossSection
        {
            get
            {
                // Exact comparison with -1 is used as a flag, so only an offer section of exactly
                // -1 counts as unset.
                if (_offerConductorSection != NOT_SET)
                {
                    return OfferConductorSection;
                }
                else
                {
                    return NormativeConductorSection;
                }
            }
        }

        /// <summary>
        /// Gets the total normative section.
        /// </summary>
        /// <value>
        /// The total normative section.
        /// </value>
        public double TotalNormativeSection
        {
            get
            {
                return NumberOfConductor * NormativeConductorSection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is increased for voltage drop.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is increased for voltage drop; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncreasedForVoltageDrop
        {
            get
            {
                return _voltageDropInfo != null;
            }
        }

        /// <summary>
        /// Gets or sets the voltage drop section type.
        /// </summary>
        public VoltageDropIncreaseInfo VoltageDropInfo
        {
            get
            {
                return _voltageDropInfo;
            }
            set
            {
                _voltageDropInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the CSA reference string.
        /// </summary>
        /// <value>The CSA reference string.</value>
        public string CSAReferenceString
        {
            get
            {
                return _csaReferenceString;
            }
            set
            {
                _csaReferenceString = value;
            }
        }

        /// <summary>
        /// Updates the data for impedance and reactance.
        /// </summary>
        /// <param name="frequencyRatio">The frequency ratio.</param>
        /// <param name="conductorCore">The conductor core.</param>
        /// <param name="cable">The cable.</param>
         public virtual void UpdateDataForImpedanceAndReactance(double frequencyRatio, string conductorCore, Cable cable)
        {
            // Base class supports neither overload; a subclass that needs impedance data must
            // override the one it is called with.
            throw new NotSupportedException();
        }

         /// <summary>
         /// Updates the data for impedance and reactance.
         /// </summary>
         /// <param name="frequencyRatio">The frequency ratio.</param>
         /// <param name="conductorCore">The conductor core.</param>
         /// <param name="length">The length.</param>
         /// <param name="liveConductorTypeValue">The live conductor type value.</param>
         /// <param name="conductorArrangementTrefoilOrFlatValue">The conductor arrangement trefoil or flat value.</param>
         /// <param name="insulationValue">The insulation value.</param>
         public virtual void UpdateDataForImpedanceAndReactance(double frequencyRatio, string conductorCore, double length, string liveConductorTypeValue, string conductorArrangementTrefoilOrFlatValue, string insulationValue)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the theta.
        /// </summary>
        /// <param name="cableInsulation">The cable insulation.</param>
        /// <returns></returns>
        protected int ReadTheta(string cableInsulation)
        {
            var calculationNormativeElements = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CalculationNormativeElements;
            // Enum.Parse throws when the string is null or not a CableInsulation name, and
            // matching is case-sensitive.
            var _cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableInsulation);

            // The temperature is read at nominal load for the section currently in effect, offer
            // section first, else normative.
            return calculationNormativeElements.ReadTheta(ShortCircuitCableTheta.NominalCharge, ConductorCrossSection, _cableInsulation);
        }

        private static double ComputeRho(int theta, double rho0)
        {
            // Linear temperature correction from 20 °C with coefficient 0.004 per degree: rho0 =
            // 0.0175 at theta = 70 gives 0.0175 × 1.2 = 0.021.
            return rho0 * (1 + 0.004 * (theta - 20));
        }

        /// <summary>
        /// Gets the reactance.
        /// </summary>
        /// <param name="frequencyRatio">The frequency ratio.</param>
        /// <returns></returns>
        public double GetReactance(double frequencyRatio)
        {
            // Lambda stays the 50 Hz value; the ratio scales this result only.
            var lambdaLocal = Lambda * frequencyRatio;

            double reactanceLocal = 0.0;
            if (_numberOfConductor != 0)
            {
                // Parallel conductors divide the reactance: Lambda 0.08, Length 100, 2 conductors
                // gives 4.
                reactanceLocal = lambdaLocal * Length / _numberOfConductor;
            }
            return reactanceLocal;
        }

        /// <summary>
        /// Gets the resistance.
        /// </summary>
        /// <param name="theta">The temperature.</param>
        /// <returns></returns>
        public double GetResistance(int theta)
        {
            double resistanceLocal = 0;
            var rho = ComputeRho(theta, Rh0);
            if (ConductorCrossSection != 0 && _numberOfConductor != 0)
            {
                // The 1e6 undoes the mm² section unit: rho 0.021, Length 100, 2 × 120 mm² gives
                // 1e6 × 0.021 × 100 / 240 = 8750.
                resistanceLocal = 1e6 * rho * Length / (_numberOfConductor * ConductorCrossSection);
            }
            return resistanceLocal;                 
        }
    }
}
