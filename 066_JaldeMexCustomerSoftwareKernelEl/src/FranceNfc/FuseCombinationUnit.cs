using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{
    /// <summary>
    /// French fuse combination unit: carries the same overload-protection choice as the French
    /// breaker and exposes it through the choice interface.
    /// </summary>
    [global::System.Serializable]
    public class FuseCombinationUnit : InternationalIec.FuseCombinationUnit, IWantOverloadProtectionChoiceAvaillable
    {
        private BooleanElectricalProperty wantOverloadProtection;

        [PastedProperty]
        public BooleanElectricalProperty WantOverloadProtection { get { return this.wantOverloadProtection; } }

        protected internal FuseCombinationUnit()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.wantOverloadProtection = new BooleanElectricalProperty(resources, "EC.FCU.ATT.WantOverloadProtection", this.GetType(), this, "WantOverloadProtection");
            // Not applicable until other code turns the choice on.
            this.wantOverloadProtection.IsApplicable = false;
        }

    }
}
