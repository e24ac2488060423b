using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{
    /// <summary>
    /// French breaker: adds the choice of overload protection, present but not applicable by
    /// default.
    /// </summary>
    [global::System.Serializable]
    public class CircuitBreaker : InternationalIec.CircuitBreaker
    {
        private BooleanElectricalProperty wantOverloadProtection;

        /// <summary>
        /// Marked as a pasted property, so it takes part in paste handling for this breaker.
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty WantOverloadProtection { get { return this.wantOverloadProtection; } }

        protected internal CircuitBreaker()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.wantOverloadProtection = new BooleanElectricalProperty(resources, "EC.IBF.ATT.WantOverloadProtection", this.GetType(), this, "WantOverloadProtection");
            // Starts not applicable; other code must enable it where the choice is offered.
            this.wantOverloadProtection.IsApplicable = false;
        }


    }
}
