namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Use case for property changes on a socket load. It reuses the abstract load behaviour and
    /// only restricts the component type to Socket.
    /// </summary>
    public class UseCaseChangePropertySocketLoad : UseCaseChangePropertyAbstractLoad
    {
        #region Methods
        /// <summary>
        /// UseCase constructor.
        /// </summary>
        /// <param name="theParentController">The KernelController</param>
        public UseCaseChangePropertySocketLoad(KernelController theParentController)
            : base(theParentController)
        {
        }

        #region ElectricalComponentValidationTreatment
        /// <summary>
        /// Check if component is a Socket
        /// </summary>
        /// <param name="theComponent">theComponent</param>
        /// <returns>true if component or false.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(Socket));
        }
        #endregion
        #endregion
    }
}
