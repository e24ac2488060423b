using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Defines an abstract LV-LV Electrical Transformer.
    /// </summary>
    [Serializable]
    public abstract class LVLVPowerTransformer : PowerTransformer
    {
        private StringCollectionElectricalProperty primaryPolarityProperty;
        private StringCollectionElectricalProperty primarySystemEarthingArrangementProperty;
        private StringCollectionElectricalProperty typeProperty;
        private DoubleElectricalProperty primaryLoadCurrent;
        private DoubleElectricalProperty secondaryLoadCurrent;
        private DoubleElectricalProperty k1Property;

        /// <summary>
        /// Gets the K1 property
        /// </summary>
        public DoubleElectricalProperty K1
        {
            get { return this.k1Property; }
        }

        /// <summary>
        /// Gets/sets the primary load current
        /// </summary>
        public DoubleElectricalProperty PrimaryLoadCurrent
        {
            get { return this.primaryLoadCurrent; }
            set { this.primaryLoadCurrent = value; }
        }

        /// <summary>
        /// Gets/sets the secondary load current
        /// </summary>
        public DoubleElectricalProperty SecondaryLoadCurrent
        {
            get { return this.secondaryLoadCurrent; }
            set { this.secondaryLoadCurrent = value; }
        }

        /// <summary>
        /// Gets/sets the type
        /// </summary>
        [PastedPropertyAttribute(PastedPropertyOrder = 5)]
        public StringCollectionElectricalProperty Type
        {
            get { return typeProperty; }
            set { typeProperty = value; }
        }

        /// <summary>
        /// Gets/sets the primary SEA
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty PrimarySystemEarthingArrangement
        {
            get { return primarySystemEarthingArrangementProperty; }
            set { primarySystemEarthingArrangementProperty = value; }
        }

        /// <summary>
        /// Gets/sets the primary polarity
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty PrimaryPolarity
        {
            get { return primaryPolarityProperty; }
            set { primaryPolarityProperty = value; }
        }

        /// <summary>
        /// Gets the type as enum
        /// </summary>
        public PowerTransformerType TypeAsEnum
        {
            // Enum.Parse is case-sensitive here and throws if Type.Value is not the exact name of
            // a PowerTransformerType member, or is null or empty, so the stored string must match
            // an enum name.
            get { return (PowerTransformerType)Enum.Parse(typeof(PowerTransformerType), Type.Value); }
        }

        /// <summary>
        /// Gets the primary polarity as enum
        /// </summary>
        public PolarityEnumeration PrimaryPolarityAsEnum
        {
            // Parses the primary polarity string the same way; a value that names no
            // PolarityEnumeration member throws instead of falling back to UnInitialized.
            get { return (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), PrimaryPolarity.Value); }
        }

        /// <summary>
        /// Gets if there are 3 phases transformers
        /// </summary>
        public bool Is3PhasesTransformers
        {
            get
            {
                PolarityEnumeration polarity;
                // An uninitialized own polarity falls back to the default, so an unset value still
                // gives a three-phase answer.
                if (PolarityAsEnum != PolarityEnumeration.UnInitialized)
                {
                    polarity = PolarityAsEnum;
                }
                else
                { 
                    polarity = DefaultPolarityAsEnum;
                }
                // Dyn1 and Yyn0, and the three-phase polarities the components carry, count as
                // three-phase; any other polarity, including an UnInitialized default, gives false.
                return polarity == PolarityEnumeration.Dyn1 || polarity == PolarityEnumeration.Yyn0
                    || polarity == PolarityEnumeration.ThreePhasesNeutral || polarity == PolarityEnumeration.ThreePhases;
            }
        }

        /// <summary>
        /// Gets if it is an auto transformer
        /// </summary>
        public bool IsAutoTransformer
        {
            get { return TypeAsEnum == PowerTransformerType.AutoTransformer; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LVLVPowerTransformer" /> class.
        /// </summary>
        protected internal LVLVPowerTransformer()
            : base()
        {
            // Properties must exist before linking, because AddLinkedProperties reads K1 and
            // AmbientTemperatureAir.
            this.BuildProperties();
            this.AddLinkedProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;

            typeProperty = new StringCollectionElectricalProperty(a, "EC.TR2.ATT.Type", this.GetType(), this,
                "Type");
            k1Property = new DoubleElectricalProperty(a, "EC.TR2.ATT.K1", this.GetType(), this, "K1");
            primarySystemEarthingArrangementProperty = new StringCollectionElectricalProperty(a, "EC.TR2.ATT.PrimarySystemEarthingArrangement",
                this.GetType(), this, "Primary SEA");
            primaryPolarityProperty = new StringCollectionElectricalProperty(a, "EC.TR2.ATT.PrimaryPolarity",
                this.GetType(), this, "Primary Polarity");
            // AmbientTemperatureAir is replaced here on every instance, so whatever the base
            // constructor put there is overwritten before K1 is linked to it.
            this.AmbientTemperatureAir = new DoubleCollectionElectricalProperty(a, "EC.CMP.ATT.AmbientTemperatureAir",
                this.GetType(), this, "Ambiant Temperature");
            this.PrimaryLoadCurrent = new DoubleElectricalProperty(a, "EC.TR2.ATT.PrimaryLoadCurrent",
                this.GetType(), this, "Primary Load Current");
            this.SecondaryLoadCurrent = new DoubleElectricalProperty(a, "EC.TR2.ATT.SecondaryLoadCurrent",
                this.GetType(), this, "Secondary Load Current");
        }

        private void AddLinkedProperties()
        {
            // Binds K1 to this instance's ambient air temperature property; it must run after
            // BuildProperties or the link would point at the base value.
            this.K1.LinkedElectricalProperty = this.AmbientTemperatureAir;
        }

    }

}
