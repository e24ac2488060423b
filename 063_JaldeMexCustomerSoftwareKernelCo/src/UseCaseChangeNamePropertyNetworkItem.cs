using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Renames a network item; accepts any component and skips pre and post condition checks.
    /// </summary>
    public class UseCaseChangeNamePropertyNetworkItem : UseCaseChangeProperty
    {
        public UseCaseChangeNamePropertyNetworkItem(KernelController theParentController)
            : base(theParentController)
        {
            // A name change does not affect the electrical calculation, so the network is not
            // invalidated on success.
            this.InvalidateNetworkIfUseCaseSuccess = false;
        }

        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            return true;
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // A display value, when supplied, is the one stored; the raw value is used only when
            // it is null.
            if (theNewDisplayValueToSet != null)
            {
                this.SetThePropertyValue(theElectricalPropertyToModify, theNewDisplayValueToSet);
            }
            else
            {
                this.SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            }

            return true;
        }

        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            return true;
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return true;
        }
    }
}
