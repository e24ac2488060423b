using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Sets a property of a functional block directly, with no pre or post condition checks.
    /// </summary>
    public class UseCaseChangePropertyFunctionalBlock : UseCaseChangeProperty
    {
        public UseCaseChangePropertyFunctionalBlock(KernelController theParentController)
            : base(theParentController)
        {
        }

        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            return true;
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
                this.SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);

            return true;
        }

        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            return true;
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // Unlike the name-based check of the other use cases, this accepts any FunctionalBlock
            // subclass.
            return theComponent is FunctionalBlock;
        }
    }
}
