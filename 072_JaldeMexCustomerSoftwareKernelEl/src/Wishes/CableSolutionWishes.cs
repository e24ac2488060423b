using System;
using JaldeMex.CustomerSoftware.Kernel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes
{
    /// <summary>
    /// Static methods allowing to convert a pole enumeration towards a pole string and vice-versa
    /// </summary>
    public static class PolesConvertor
    {
        /// <summary>
        /// Give the string corresponding to the enumeration value
        /// </summary>
        public static string GetString(PolesTypeEnum pole)
        {
            // Any unlisted value, including a new enum member, turns into "4P4d" without any
            // error.
            switch (pole)
            {
                case PolesTypeEnum.Poles_1P1d: return "1P1d";
                case PolesTypeEnum.Poles_2P1d: return "2P1d";
                case PolesTypeEnum.Poles_2P2d: return "2P2d";
                case PolesTypeEnum.Poles_3P3d: return "3P3d";
                case PolesTypeEnum.Poles_4P3d: return "4P3d";
                case PolesTypeEnum.Poles_4P3dNr: return "4P3d+Nr";
                case PolesTypeEnum.Poles_4P3dNs: return "4P3d+Ns";
                case PolesTypeEnum.Poles_4P4d: return "4P4d";
                default: return "4P4d";
            }
        }

        /// <summary>
        /// Gives the pole enumeration corresponding to a string
        /// </summary>
        public static PolesTypeEnum GetPoleEnum(string pole)
        {
            // Matching is case-insensitive, so "4p3d+nr" maps to Poles_4P3dNr; a null argument
            // throws here.
            pole = pole.ToUpperInvariant();
            switch (pole)
            {
                case "1P1D": return PolesTypeEnum.Poles_1P1d;
                case "2P1D": return PolesTypeEnum.Poles_2P1d;
                case "2P2D": return PolesTypeEnum.Poles_2P2d;
                case "3P3D": return PolesTypeEnum.Poles_3P3d;
                case "4P3D": return PolesTypeEnum.Poles_4P3d;
                case "4P3D+NR": return PolesTypeEnum.Poles_4P3dNr;
                case "4P3D+NS": return PolesTypeEnum.Poles_4P3dNs;
                // "4P4D", and any unknown text, lands here, so a typo quietly means four poles
                // with four protected.
                default: return PolesTypeEnum.Poles_4P4d; // Default case
            }
        }
    }

    /// <summary>
    /// Wishes on the cable solution
    /// </summary>
    [Serializable]
    public class CableSolutionWishes
    {
        private double phaseCsaValue;
        private double neutralCsaValue;
        private double peCsaValue;

        private DistributedConstantConductorCore penCoreValue;
        private CableLiveConductorType LiveConductorTypeValue;
        private CableInsulation insulationValue;
        private DistributedConstantConductorCore neutralCoreValue;
        private double penCsaValue;
        private CablePEConductorType peConductorTypeValue;
        private DistributedConstantConductorCore peCoreValue;
        private DistributedConstantConductorCore phaseCoreValue;
        private SystemEarthingArrangementEnumeration systemEarthingArrangementValue;

        /// <summary>
        /// Initializes a new instance of the CableSolutionWishes class.
        /// </summary>
        public CableSolutionWishes()
        {
            // Zero for a core sets the enum's default value, while -1 for each cross-section means
            // that no size has been chosen yet.
            NeutralCore = 0;
            PeCore = 0;
            PenCore = 0;
            PhaseCore = 0;
            phaseCsaValue = -1;
            neutralCsaValue = -1;
            peCsaValue = -1;
            penCsaValue = -1;

            // By default only one solution is requested.
            SolutionLimit = 1;
        }

        /// <summary>
        /// Gets or sets the phase core.
        /// </summary>
        /// <value>The phase core.</value>
        public DistributedConstantConductorCore PhaseCore
        {
            get
            {
                return phaseCoreValue;
            }
            set
            {
                phaseCoreValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the neutral core.
        /// </summary>
        /// <value>The neutral core.</value>
        public DistributedConstantConductorCore NeutralCore
        {
            get
            {
                return neutralCoreValue;
            }
            set
            {
                neutralCoreValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the pe core.
        /// </summary>
        /// <value>The pe core.</value>
        public DistributedConstantConductorCore PeCore
        {
            get
            {
                return peCoreValue;
            }
            set
            {
                peCoreValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the pen core.
        /// </summary>
        /// <value>The pen core.</value>
        public DistributedConstantConductorCore PenCore
        {
            get
            {
                return penCoreValue;
            }
            set
            {
                penCoreValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the live conductor type.
        /// </summary>
        /// <value>The live conductor type.</value>
        public CableLiveConductorType LiveConductorType
        {
            get
            {
                return LiveConductorTypeValue;
            }

            set
            {
                LiveConductorTypeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the insulation.
        /// </summary>
        /// <value>The insulation.</value>
        public CableInsulation Insulation
        {
            get
            {
                return insulationValue;
            }
            set
            {
                insulationValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the phase CSA.
        /// </summary>
        /// <value>The phase CSA.</value>
        public double PhaseCsa
        {
            get
            {
                return phaseCsaValue;
            }
            set
            {
                phaseCsaValue = value;  
            }
        }

        /// <summary>
        /// Gets or sets the neutral CSA.
        /// </summary>
        /// <value>The neutral CSA.</value>
        public double NeutralCsa
        {
            get
            {
                return neutralCsaValue;
            }
            set
            {
                neutralCsaValue = value; 
            }
        }

        /// <summary>
        /// Gets or sets the pe CSA.
        /// </summary>
        /// <value>The pe CSA.</value>
        public double PeCsa
        {
            get
            {
                return peCsaValue;
            }
            set
            {
                peCsaValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the pen CSA.
        /// </summary>
        /// <value>The pen CSA.</value>
        public double PenCsa
        {
            get
            {
                return penCsaValue;
            }
            set
            {
                penCsaValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the pe conductor.
        /// </summary>
        /// <value>The type of the pe conductor.</value>
        public CablePEConductorType PeConductorType
        {
            get
            {
                return peConductorTypeValue;
            }
            set
            {
                peConductorTypeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the system earthing arrangement.
        /// </summary>
        /// <value>The system earthing arrangement.</value>
        public SystemEarthingArrangementEnumeration SystemEarthingArrangement
        {
            get
            {
                return systemEarthingArrangementValue;
            }
            set
            {
                systemEarthingArrangementValue = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is reduced neutral.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is reduced neutral; otherwise, <c>false</c>.
        /// </value>
        public bool IsReducedNeutral
        {
            get
            {
                // A CSA of 0 or the unset value -1 never counts as reduced; for example, with
                // NeutralCsa 16 and PhaseCsa 25 the result
                // is true.
                if ((NeutralCsa > 0) && (NeutralCsa < PhaseCsa))
                {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// Gets or sets the solution limit.
        /// </summary>
        /// <value>The solution limit.</value>
        public int SolutionLimit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        /// <value>The polarity.</value>
        public PolarityEnumeration Polarity
        {
            get;
            set;
        }
    }
}
