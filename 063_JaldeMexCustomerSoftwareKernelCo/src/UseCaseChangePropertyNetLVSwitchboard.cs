namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Management of the use case for a change in the properties of an LV switchboard.
    /// </summary>
    public class UseCaseChangePropertyNetLVSwitchboard : UseCaseChangeProperty
    {
        public UseCaseChangePropertyNetLVSwitchboard(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Checks the component type is an LV switchboard.
        /// </summary>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return theComponent is NetLVSwitchboard;
        }
    }
}
