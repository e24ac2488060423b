namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Changes the system earthing arrangement of the network, held by its electrical
    /// distribution; other properties of the distribution are refused.
    /// </summary>
    public class UseCaseChangeNetworkSystemEarthingArrangement : UseCaseChangePropertyElectricalDistribution
    {
        public UseCaseChangeNetworkSystemEarthingArrangement(KernelController theParentController)
            : base(theParentController)
        {
        }

        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            return theElectricalPropertyToModify.Key != null && theElectricalPropertyToModify.Key.Contains("SystemEarthingArrangement")
                && base.CheckPreconditions(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
        }
    }
}
