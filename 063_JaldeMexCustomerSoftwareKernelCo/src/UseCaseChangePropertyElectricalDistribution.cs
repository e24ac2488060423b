namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Management of the use case for a change in the properties of the electrical distribution of the network:
    /// a network setting that gives components their default is applied to all of them if the user agrees.
    /// </summary>
    public class UseCaseChangePropertyElectricalDistribution : UseCaseChangePropertyCascadingProtectionForTerminalLoad
    {
        public UseCaseChangePropertyElectricalDistribution(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Checks the component type is the electrical distribution of the network.
        /// </summary>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(ElectricalDistribution));
        }
    }
}
