namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Management of the use case for a change in the properties of a SurgeArrester component object
    /// </summary>
    public class UseCaseChangePropertySurgeArrester : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of the UseCaseChangePropertySurgeArrester class.
        /// </summary>
        /// <param name="theParentController">the use case controller parent</param>
        public UseCaseChangePropertySurgeArrester(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Post treatment after a change in the property of a SurgeArrester.
        /// </summary>
        /// <param name="ownerComponent">the owner component.</param>
        /// <param name="theElectricalPropertyToModify">Element of the SurgeArrester modified</param>
        /// <param name="theNewValueToSet">New value to set in the property</param>
        /// <param name="theNewDisplayValueToSet">New value in string to display in the property</param>
        /// <param name="optionalParameters">Optional parameters</param>
        /// <returns>if the new value is ok</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // The value is applied through the base treatment alone, with no rule specific to
            // surge arresters.
            return base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
        }

        /// <summary>
        /// Check the component type is a SurgeArrester
        /// </summary>
        /// <param name="theComponent">component to control</param>
        /// <returns>true if the component type is a SurgeArrester</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(SurgeArrester));
        }
    }
}
