using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Handles property edits on passive loads; all treatment comes from the abstract load use
    /// case, this class only restricts the accepted component type.
    /// </summary>
    public class UseCaseChangePropertyPassiveLoad : UseCaseChangePropertyAbstractLoad
    {
        #region constructor
        public UseCaseChangePropertyPassiveLoad(KernelController theParentController)
            : base(theParentController)
        {
        }
        #endregion

        /// <summary>
        /// Only components of type PassiveLoad pass, so other loads are left to their own use
        /// cases.
        /// </summary>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(PassiveLoad));
        }
    }
}
