using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using ElecEqUtils = ElectricalEquipment.Utilities;
    using ElectricalProperties;

    /// <summary>
    /// base class for SPD equipments.
    /// </summary>
    [Serializable]
    public abstract class SurgeArrester : ElectricalComponent, Neutral.IPolaritySource
    {
        #region Members
        /// <summary>
        /// Selection of Disconnector Implementation (answer (inside/outside)).
        /// </summary>
        private StringCollectionElectricalProperty disconnectorImplementation;
        #endregion

        #region Constructors
        /// <summary>
        /// initializes a new instance of the <see cref="SurgeArrester"/> class.
        /// </summary>
        protected internal SurgeArrester()
        {
            // Both properties share the singleton resource set and register this instance as
            // owner, with the runtime type used for lookup, so derived classes resolve their own
            // attribute definitions.
            var resources = ElecEqUtils.ElectricalEquipmentResources.Instance;
            this.disconnectorImplementation = new StringCollectionElectricalProperty(
                resources,
                "EC.SPD.ATT.DisconnectorImplementation",
                this.GetType(),
                this,
                "DisconnectorImplementation");
            this.Polarity = new StringCollectionElectricalProperty(
                resources,
                "EC.SPD.ATT.Polarity",
                this.GetType(),
                this,
                "Polarity");
            // Undefined until the arrester is connected to its distribution, which gives it its
            // polarity; the name parses to the enumeration and its protection's power reads it.
            this.Polarity.Value = ElectricalResources.PolarityEnumeration.Undefined.ToString();
        }
        #endregion

        #region Properties
        [PastedProperty]
        public StringCollectionElectricalProperty DisconnectorImplementation
        {
            get { return this.disconnectorImplementation; }
        }

        /// <summary>
        /// Gets the disconnector implementation as an enumeration value.
        /// </summary>
        public ElectricalResources.DisconnectorType DisconnectorImplementationAsEnum
        {
            get
            {
                // Enum.Parse throws if Value is null or not a DisconnectorType name, so the stored
                // string must match an enumeration member exactly.
                return (ElectricalResources.DisconnectorType)Enum.Parse(
                    typeof(ElectricalResources.DisconnectorType), this.DisconnectorImplementation.Value);
            }
        }
        #endregion
    }
}
