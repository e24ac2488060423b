/*
 * Holds the inputs for sizing MV protection. Two protection-type choices are fixed when the object
 * is built. Transformer power, design voltage, maximum current demand, fuse type, equipment type
 * and a range string are set freely afterwards. None of these values go into the cache key; the
 * key is only the base GenerateKey result.
 */
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class MVProtectionSizingWishes : SizingWishes
    {
        private double _protectedTransformerPower;
        private double _designVoltage;
        private double _maxCurrentDemand;

        /// <summary>
        /// Assigned only in the constructor and exposed through getter-only properties, so it
        /// cannot change after the object is created.
        /// </summary>
        private WishesMVProtectionType wishesMVProtectionType;
        private WishesMVProtectionRelayType wishesMVProtectionRelayType;

        private string _vipRange;

        private JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.MVProtectionFuseType _fuseType;

        private JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.MVProtectionTypeEquipment _typeEquipment;

        public string VipRange
        {
            get { return _vipRange; }
            set { _vipRange = value; }
        }

        /// <summary>
        /// This is the only declared constructor, so the implicit parameterless one does not exist.
        /// Every caller must supply both protection choices up front.
        /// </summary>
        public MVProtectionSizingWishes(WishesMVProtectionType wishesMVProtectionType, WishesMVProtectionRelayType wishesMVProtectionRelayType)
        {
            this.wishesMVProtectionType = wishesMVProtectionType;
            this.wishesMVProtectionRelayType = wishesMVProtectionRelayType;
        }

        public double DesignVoltage
        {
            get { return _designVoltage; }
            set { _designVoltage = value; }
        }

        public double MaxCurrentDemand
        {
            get { return _maxCurrentDemand; }
            set { _maxCurrentDemand = value; }
        }

        public double ProtectedTransformerPower
        {
            get { return _protectedTransformerPower; }
            set { _protectedTransformerPower = value; }
        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.MVProtectionFuseType FuseType
        {
            get { return _fuseType; }
            set { _fuseType = value; }
        }

        public WishesMVProtectionType WishesMvProtectionType
        {
            get { return wishesMVProtectionType; }
        }

        public WishesMVProtectionRelayType WishesMVProtectionRelayType
        {
            get { return wishesMVProtectionRelayType; }
        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.MVProtectionTypeEquipment TypeofEquipment
        {
            get { return _typeEquipment; }
            set { _typeEquipment = value; }
        }

        /// <summary>
        /// Only the base key is appended. Two instances that differ only in the properties declared
        /// in this class produce identical strings, so they map to the same cached solution.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder builderStringPrecicion = new StringBuilder();
            builderStringPrecicion.Append(this.GenerateKey());
            return builderStringPrecicion.ToString();
        }
    }

}
