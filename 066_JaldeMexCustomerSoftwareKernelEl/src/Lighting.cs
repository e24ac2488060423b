#region ACCESS

using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

#endregion
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Class to create a lighting.
    /// </summary>
    [Serializable]
    public abstract class Lighting : AbstractPassiveLoad, IPolaritySource
    {
        /// <summary>
        /// Limit for IIgnition value.
        /// </summary>
        /// <remarks>The current contactor limit: 63 A.</remarks>
        public const int IIgnitionLimitForContactor = 63;

        #region InitialProperties

        internal StringCollectionElectricalProperty typeOfLampProperty;
        internal IntegerElectricalProperty nLightsProperty;
        internal IntegerElectricalProperty nLampsProperty;
        internal DoubleHashtableElectricalProperty pnLampProperty;
        internal DoubleHashtableElectricalProperty iIgnitionDividedByInProperty;
        internal DoubleHashtableElectricalProperty tIgnitionProperty;
        internal DoubleElectricalProperty pnBallastProperty;
		internal DoubleElectricalProperty iIgnitionProperty;
        #endregion
        #region Electrical properties

        /// <summary>
        /// Type of lamp (Compact fluorescent lamps, Fluorescent lamps...).
        /// </summary>
        [PastedProperty(PastedPropertyOrder = 5)]
        public StringCollectionElectricalProperty TypeOfLamp
        {
            get
            {
                return typeOfLampProperty;
            }
        }

        /// <summary>
        /// Gets the light number.
        /// </summary>
        [PastedProperty]
        public IntegerElectricalProperty NLights
        {
            get
            {
                return nLightsProperty;
            }
        }

        /// <summary>
        /// Gets the lamp number.
        /// </summary>
        [PastedProperty]
        public IntegerElectricalProperty NLamps
        {
            get
            {
                return nLampsProperty;
            }
        }

        /// <summary>
        /// Gets the Active Power of light in watt (W).
        /// </summary>
        [PastedProperty]
        public DoubleHashtableElectricalProperty PnLamp
        {
            get
            {
                return pnLampProperty;
            }
        }

        /// <summary>
        /// Gets the ballast loss power.
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty PnBallast
        {
            get
            {
                return pnBallastProperty;
            }
        }

        /// <summary>
        /// Gets the ignition current ratio.
        /// </summary>
        public DoubleHashtableElectricalProperty IIgnitionDividedByIn
        {
            get
            {
                return iIgnitionDividedByInProperty;
            }
        }

        /// <summary>
        /// Gets the ignition current for the lighting and for all Ampere unit.
        /// </summary>
        [PastedProperty(PastedPropertyOrder = 110)]
        public DoubleElectricalProperty IIgnition
        {
            get
            {
                return iIgnitionProperty;
            }
        }

        /// <summary>
        /// Gets the timeout for lamp ignition.
        /// </summary>
        [PastedProperty]
        public DoubleHashtableElectricalProperty TIgnition
        {
            get
            {
                return tIgnitionProperty;
            }
        }

        #endregion

        /// <summary>
        /// Constructor of Lighting.
        /// </summary>
        protected Lighting()
        {
            // Lighting loads always ask for impedance data. Subclasses inherit this through the
            // protected constructor.
            ImpedanceNeeded = true;
        }

        #region ICompatibility members
        /// <summary>
        /// Modify the object in order to maintain project compatibility with new version.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X491Compatibity()
        {
            // Rebuilds the lighting properties with their current resource keys. Where a value can
            // be carried over, it is copied into the new instance before the old reference is
            // replaced.
            ElectricalEquipmentResources resourcesAssembly = ElectricalEquipmentResources.Instance;

            StringCollectionElectricalProperty typeOfLampElectricalProperty;
            DoubleHashtableElectricalProperty pnLampElectricalProperty;
            DoubleElectricalProperty pnBallastElectricalProperty;
            DoubleHashtableElectricalProperty iIgnitionDividedByInElectricalProperty;
            DoubleHashtableElectricalProperty tIgnitionElectricalProperty;

            typeOfLampElectricalProperty = new StringCollectionElectricalProperty(resourcesAssembly, "EC.Light.ATT.TypeOf", GetType(), this, "TypeOfLamp");
            // ToString assumes the old value is not null. A null value throws here and stops the
            // whole upgrade.
            typeOfLampElectricalProperty.Value = typeOfLampProperty.Value.ToString();
			// The field is replaced only after the value has been copied, because the old instance
			// is the only source of that value.
			typeOfLampProperty = typeOfLampElectricalProperty;

		    pnLampElectricalProperty = new DoubleHashtableElectricalProperty(resourcesAssembly, "EC.Light.ATT.PnLamp", GetType(), this, "PnLamp");
		    pnLampElectricalProperty.Value = pnLampProperty.Value;
		    pnLampProperty = pnLampElectricalProperty;

		    pnBallastElectricalProperty = new DoubleElectricalProperty(resourcesAssembly, "EC.Light.ATT.PnBallast", GetType(), this, "PnBallast");
		    pnBallastElectricalProperty.Value = pnBallastProperty.Value;
			pnBallastProperty = pnBallastElectricalProperty;

			iIgnitionDividedByInElectricalProperty = new DoubleHashtableElectricalProperty(resourcesAssembly, "EC.Light.ATT.IignitionDividedByIn", GetType(), this, "IIgnitionDividedByIn");
		    iIgnitionDividedByInElectricalProperty.Value = iIgnitionDividedByInProperty.Value;
            iIgnitionDividedByInProperty = iIgnitionDividedByInElectricalProperty;

			tIgnitionElectricalProperty = new DoubleHashtableElectricalProperty(resourcesAssembly, "EC.Light.ATT.TIgnition", GetType(), this, "TIgnition");
		    tIgnitionElectricalProperty.Value = tIgnitionProperty.Value;
		    tIgnitionProperty = tIgnitionElectricalProperty;

		    // Links are set after all replacements so that every property points to the new lamp
		    // type instance rather than the old one.
		    pnLampProperty.LinkedElectricalProperty = typeOfLampProperty;
            pnBallastProperty.LinkedElectricalProperty = typeOfLampProperty;
            iIgnitionDividedByInProperty.LinkedElectricalProperty = typeOfLampProperty;
            tIgnitionProperty.LinkedElectricalProperty = typeOfLampProperty;

            // Force update
            CoherenceMode.Value = CoherenceMode.Value;
        }
        #endregion
    }
}
