namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// The use case, when the properties of a variable speed drive are changed
    /// </summary>
    public class UseCaseChangePropertyVariableSpeedDrive : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of the UseCaseChangePropertyVariableSpeedDrive class.
        /// Constructor.
        /// </summary>
        /// <param name="theParentController">The parent controller</param>
        public UseCaseChangePropertyVariableSpeedDrive(KernelController theParentController)
            : base(theParentController)
        {
        }

        #region IKernelAggregatedUseCase Specialized methods

        /// <summary>
        /// Check if the Use Case is relevant with to type of the passed component
        /// </summary>
        /// <param name="theComponent">Selected component</param>
        /// <returns>True if the component type is 'VariableSpeedDrive'</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // Only components whose type is VariableSpeedDrive are handled by this use case. Other
            // components are left to their own change-property use cases.
            return this.CheckElectricalComponentWithType(theComponent, typeof(VariableSpeedDrive));
        }

        /// <summary>
        /// Check preconditions for use case
        /// </summary>
        /// <param name="ownerComponent">Component that owns modified property</param>
        /// <param name="theElectricalPropertyToModify">Owned electrical property to modify</param>
        /// <param name="theNewValueToSet">new reference to be set</param>
        /// <param name="theNewDisplayValueToSet">new value to be set</param>
        /// <param name="optionalParameters">Optional parameters</param>
        /// <returns>True if Precondition check success</returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Starts as true so that each rule check can be chained under the guard below. Once
            // one check fails, the later checks are skipped.
            bool checkSuccess = true;

            if (checkSuccess)
            {
                 // New drive-specific checks belong here. A false result stops the change and
                 // resets the widgets below.
                 checkSuccess = CheckVariableSpeedDriveRules();
            }

            // Check failed
            if (checkSuccess == false)
            {
                // Inform the widgets that the property was not changed (reset the new value)
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            // When this is false, the property keeps its previous value, and the widgets have
            // already been told to redisplay it.
            return checkSuccess;
        }

        /// <summary>
        /// Check VariableSpeedDrive rules
        /// </summary>
        /// <returns>Success if all rule checks are successful</returns>
        private static bool CheckVariableSpeedDriveRules()
        {
            // No drive-specific rule is enforced at present, so every change passes this check.
            return true;
        }

        /// <summary>
        /// Specific use case treatment
        /// </summary>
        /// <param name="ownerComponent">The electrical component owning the modified electrical properties</param>
        /// <param name="theElectricalPropertyToModify">The specific electrical property to change</param>
        /// <param name="theNewValueToSet">The new value to set: the corresponding value object</param>
        /// <param name="theNewDisplayValueToSet">The display value of the modified property</param>
        /// <param name="optionalParameters">Additional properties to adapt</param>
        /// <returns>Success of the change</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Drive changes use the generic property treatment with no extra steps. The base
            // result is returned unchanged.
            return base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
        }

        #endregion
    }
}
