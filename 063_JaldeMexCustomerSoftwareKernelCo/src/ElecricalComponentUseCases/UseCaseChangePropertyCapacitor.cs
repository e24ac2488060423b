namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// Management of the use case for a change in the properties of a Capacitor component object
	/// </summary>
	public class UseCaseChangePropertyCapacitor : UseCaseChangeProperty
	{
		/// <summary>
		/// Initializes a new instance of the UseCaseChangePropertyCapacitor class.
		/// </summary>
		/// <param name="theParentController">the use case controller parent</param>
		public UseCaseChangePropertyCapacitor(KernelController theParentController)
			: base(theParentController)
		{
		}

		/// <summary>
		/// Check the component type is a capacitor
		/// </summary>
		/// <param name="theComponent">component to control</param>
		/// <returns>true if the component type is a capacitor</returns>
		protected override bool CheckComponentType(IHasElectricalProperty theComponent)
		{
			return this.CheckElectricalComponentWithType(theComponent, typeof(Capacitor));
		}

		/// <summary>
		/// Checks the preconditions.
		/// </summary>
		/// <param name="ownerComponent">the owner component.</param>
		/// <param name="theElectricalPropertyToModify">the object representing the element to modify</param>
		/// <param name="theNewValueToSet">new type in stirng format</param>
		/// <param name="theNewDisplayValueToSet">The new display value to set.</param>
		/// <param name="optionalParameters">Optional parameters</param>
		/// <returns>return true if the type are compatible, so true is the preconditions are completed</returns>
		public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
		{
			bool returnValue = true;

			// The flag starts true, so this check always runs. Further rules can be chained here
			// in the same way.
			if (returnValue)
			{
				returnValue = CheckVariableSpeedDriveRules();
			}

			if (!returnValue)
			{
				// A rejected change is dispatched again so the view shows the property's unchanged
				// value once more.
				theElectricalPropertyToModify.DispatchPropertyChanged();
			}

			return returnValue;
		}

		/// <summary>
		/// Specific checks when a Variable Speed Drive is connected : no rule applies, always passes
		/// </summary>
		/// <returns>true if Checks are OK</returns>
		private static bool CheckVariableSpeedDriveRules()
		{
			bool returnValue = true;

			return returnValue;
		}

		/// <summary>
		/// Specific rules on Capacitor when the target change : override for every CoCapacitor
		/// </summary>
		/// <param name="ownerComponent">the owner component.</param>
		/// <param name="theElectricalPropertyToModify">Element of the capacitor modified</param>
		/// <param name="theNewValueToSet">New value to set in the property</param>
		/// <param name="theNewDisplayValueToSet">New value in string to display in the property</param>
		/// <param name="optionalParameters">Optional parameters</param>
		/// <returns>if the new value is ok</returns>
		protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
		{
			bool returnedValue = true;

			if (theElectricalPropertyToModify.Key == "EC.DC.ATT.TargetCosPhi")
			{
				// The owner must be a Capacitor with a value for CosPhiBeforeCompensation;
				// theNewValueToSet must be a boxed double, or the cast throws.
				double cosPhiBeforeCompensation = (theElectricalPropertyToModify.OwnerObject as Capacitor).CosPhiBeforeCompensation.Value;
				// A target below the existing power factor is refused; an equal target is
				// accepted.
				if ((double)theNewValueToSet < cosPhiBeforeCompensation)
				{
					this.SendUseCaseWrongInputMessage(ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.LowerCosPhi", theNewDisplayValueToSet, cosPhiBeforeCompensation.ToString(), theElectricalPropertyToModify.ShortLabel));
					returnedValue = false;
					// The refused edit is redispatched so the displayed value falls back to the
					// stored one.
					theElectricalPropertyToModify.DispatchPropertyChanged();
				}
			}

			// The base treatment, which applies the value, runs only once the target check has
			// passed.
			if (returnedValue)
			{
				returnedValue = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
			}

			return returnedValue;
		}
	}
}
