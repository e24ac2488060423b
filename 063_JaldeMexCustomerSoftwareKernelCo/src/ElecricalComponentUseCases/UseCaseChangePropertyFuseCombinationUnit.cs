namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Management of the use case for a change in the properties of a fuse combination unit.
    /// </summary>
    public class UseCaseChangePropertyFuseCombinationUnit : UseCaseChangeProperty
    {
        public UseCaseChangePropertyFuseCombinationUnit(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Checks the component type is a fuse combination unit.
        /// </summary>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(FuseCombinationUnit));
        }
    }
}
