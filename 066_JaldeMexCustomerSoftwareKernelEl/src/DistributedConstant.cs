using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// This is the base for a cable run with constant distributed load. It holds sizing inputs such
    /// as length, conductor cores, the Ks and K factors, the voltage drop limit and the target
    /// power factor.
    /// </summary>
    [Serializable]
    public abstract class DistributedConstant : PowerEquipment, IKs
    {
        private DoubleElectricalProperty deltaUMaxProperty;
        private DoubleElectricalProperty targetCosPhi;
        private DoubleElectricalProperty fProperty;
        private DoubleElectricalProperty ksProperty;
        private DoubleElectricalProperty lengthProperty;
        private StringCollectionElectricalProperty neutralConductorCoreProperty;
        private StringCollectionElectricalProperty neutralPhaseCsaCalculatedProperty;
        private StringCollectionElectricalProperty neutralPhaseCsaRequestedProperty;
        private StringCollectionElectricalProperty pEConductorCoreProperty;
        private StringCollectionElectricalProperty phaseConductorCoreProperty;
        private DoubleElectricalProperty protectionHTTimeProperty;
        private StringCollectionElectricalProperty protectionHTTypeOfProperty;
        private DoubleElectricalProperty kUserProperty;
        private StringCollectionElectricalProperty sizingCurrentChoiceProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributedConstant" /> class.
        /// </summary>
        protected DistributedConstant()
        {
            // All fields are set here. Deserialized projects from older versions may still lack
            // some of them until the matching Modify upgrade runs.
            BuildProperties();
        }
        #region Properties
        /// <summary>
        /// Gets the protection ht type of.
        /// </summary>
        /// <value>The protection ht type of.</value>
        public StringCollectionElectricalProperty ProtectionHTTypeOf { get { return protectionHTTypeOfProperty; } }
        /// <summary>
        /// Gets the protection ht time.
        /// </summary>
        /// <value>The protection ht time.</value>
        public DoubleElectricalProperty ProtectionHTTime { get { return protectionHTTimeProperty; } }
        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        [PastedProperty(CopiedInSwitchComponent = true)]
        public DoubleElectricalProperty Length { get { return lengthProperty; } }
        /// <summary>
        /// Gets the phase conductor core.
        /// </summary>
        /// <value>The phase conductor core.</value>
        [PastedProperty]
        public StringCollectionElectricalProperty PhaseConductorCore { get { return phaseConductorCoreProperty; } }
        /// <summary>
        /// Gets the neutral conductor core.
        /// </summary>
        /// <value>The neutral conductor core.</value>
        [PastedProperty]
        public StringCollectionElectricalProperty NeutralConductorCore { get { return neutralConductorCoreProperty; } }
        /// <summary>
        /// Gets the pe conductor core.
        /// </summary>
        /// <value>The pe conductor core.</value>
        [PastedProperty]
        public StringCollectionElectricalProperty PEConductorCore { get { return pEConductorCoreProperty; } }
        /// <summary>
        /// Gets the neutral phase CSA requested.
        /// </summary>
        /// <value>The neutral phase CSA requested.</value>
        public StringCollectionElectricalProperty NeutralPhaseCsaRequested { get { return neutralPhaseCsaRequestedProperty; } }
        /// <summary>
        /// Gets the neutral phase CSA calculated.
        /// </summary>
        /// <value>The neutral phase CSA calculated.</value>
        public StringCollectionElectricalProperty NeutralPhaseCsaCalculated { get { return neutralPhaseCsaCalculatedProperty; } }
        /// <summary>
        /// Calcul-da sizing property to be set by the user
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty KUser
        {
            get
            {
                return kUserProperty;
            }
        }
        /// <summary>
        /// Calcul-da sizing property to be set by the user
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty DeltaUMax
        {
            get
            {
                return deltaUMaxProperty;
            }
        }
        /// <summary>
        /// Gets the target cos phi.
        /// </summary>
        /// <value>The target cos phi.</value>
        [PastedProperty]
        public DoubleElectricalProperty TargetCosPhi { get { return targetCosPhi; } }
        /// <summary>
        /// Gets the f.
        /// </summary>
        /// <value>The f.</value>
        [PastedProperty]
        public DoubleElectricalProperty F { get { return fProperty; } }
        /// <summary>
        /// Gets the ks.
        /// </summary>
        /// <value>The ks.</value>
        [PastedProperty]
        public DoubleElectricalProperty Ks { get { return ksProperty; } }
        /// <summary>
        /// Gets the sizing current choice.
        /// </summary>
        /// <value>The sizing current choice.</value>
        [PastedProperty]
        public StringCollectionElectricalProperty SizingCurrentChoice { get { return sizingCurrentChoiceProperty; } }

        #endregion Properties

        /// <summary>
        /// Every property is keyed under EC.DC.ATT with the runtime type. The upgrade methods
        /// rebuild individual fields with the same keys, so renaming a key here breaks that
        /// symmetry.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            ksProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.Ks", GetType(), this, "Ks");
            protectionHTTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.ProtectionHTTypeOf", GetType(), this, "ProtectionHTTypeOf");
            protectionHTTimeProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.ProtectionHTTime", GetType(), this, "ProtectionHTTime");
            lengthProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.Length", GetType(), this, "Length");
            phaseConductorCoreProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.PhaseConductorCore", GetType(), this, "PhaseConductorCore");
            neutralConductorCoreProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.NeutralConductorCore", GetType(), this, "NeutralConductorCore");
            pEConductorCoreProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.PEConductorCore", GetType(), this, "PEConductorCore");
            neutralPhaseCsaRequestedProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.NeutralPhaseCSARequested", GetType(), this, "NeutralPhaseCsaRequested");
            neutralPhaseCsaCalculatedProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.NeutralPhaseCSACalculated", GetType(), this, "NeutralPhaseCsaCalculated");
            fProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.F", GetType(), this, "F");
            kUserProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.KUser", GetType(), this, "KUser");
            deltaUMaxProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.DeltaUMax", GetType(), this, "DeltaUMax");
            targetCosPhi = new DoubleElectricalProperty(resources, "EC.DC.ATT.TargetCosPhi", GetType(), this, "TargetCosPhi");
            sizingCurrentChoiceProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.SizingCurrentChoice", GetType(), this, "SizingCurrentChoice");
        }

        /// <summary>
        /// Modifies for kernel project dev version0 x24 compatibity.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X24Compatibity()
        {
            // This recreates TargetCosPhi for files saved before 0x24, discarding any stored
            // value. It is virtual so subtypes can add their own 0x24 fields.
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            Type derivedType = GetType();
            targetCosPhi = new DoubleElectricalProperty(resources, "EC.DC.ATT.TargetCosPhi", derivedType, this, "TargetCosPhi");
        }

        /// <summary>
        /// This is a non-virtual upgrade that recreates SizingCurrentChoice. It is also called from
        /// the 0x48 upgrade, so it may run twice on a France project and reset the choice each
        /// time.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            sizingCurrentChoiceProperty = new StringCollectionElectricalProperty(resources, "EC.DC.ATT.SizingCurrentChoice", GetType(), this, "SizingCurrentChoice");
        }

        /// <summary>
        /// Modifies for kernel project dev version0 x48 compatibity.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            //#7006 ajout des nouvelles données pour le fr

            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            // The new fields are added only when the regulation area setting is exactly the string
            // "FranceNfc". Other areas keep whatever DeltaUMax was loaded.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
            {
                // DeltaUMax is replaced with a fresh property, then the sizing current choice is
                // reset as well, in that order.
                deltaUMaxProperty = new DoubleElectricalProperty(resources, "EC.DC.ATT.DeltaUMax", GetType(), this, "DeltaUMax");
                ModifyForKernelProjectDevVersion0X30Compatibity();
            }
        }

    }
}
