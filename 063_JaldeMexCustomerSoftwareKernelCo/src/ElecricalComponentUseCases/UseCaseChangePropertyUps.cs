namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

	/// <summary>
	/// Management of the use case for a change in the properties of a Ups component object
	/// </summary>
	public class UseCaseChangePropertyUps : UseCaseChangeProperty
	{
		/// <summary>
		/// Initializes a new instance of the UseCaseChangePropertyUps class.
		/// </summary>
		/// <param name="theParentController">the use case controller parent</param>
		public UseCaseChangePropertyUps(KernelController theParentController)
			: base(theParentController)
		{
		}

		/// <summary>
		/// Check the component type is a Ups
		/// </summary>
		/// <param name="theComponent">component to control</param>
		/// <returns>true if the component type is a Ups</returns>
		protected override bool CheckComponentType(IHasElectricalProperty theComponent)
		{
			return this.CheckElectricalComponentWithType(theComponent, typeof(Ups));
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
			// Every change is accepted here; the UPS rules run in UseCaseTreatment.
			return true;
		}

		/// <summary>
		/// Post treatment after a change in the property of a Ups.
		/// </summary>
		/// <param name="ownerComponent">the owner component.</param>
		/// <param name="theElectricalPropertyToModify">Element of the Ups modified</param>
		/// <param name="theNewValueToSet">New value to set in the property</param>
		/// <param name="theNewDisplayValueToSet">New value in string to display in the property</param>
		/// <param name="optionalParameters">Optional parameters</param>
		/// <returns>if the new value is ok</returns>
		protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
		{
			bool returnValue = true;


			if (theElectricalPropertyToModify.Key == "EC.UPS.ATT.IsTransformerRequested")
			{
				Ups theUps = (theElectricalPropertyToModify.OwnerObject as Ups);
				if (theUps != null)
				{
					//// Desactivate ROut and UROut if there is no other Ups transformer
					bool isTransformerRequested = (bool)theNewValueToSet;
					// The output earthing and voltage properties can only be set while a
					// transformer is requested.
					theUps.ROutSystemEarthingArrangement.IsApplicable = isTransformerRequested;
					theUps.UROutPropagated.IsApplicable = isTransformerRequested;
					if (isTransformerRequested == false)
					{
						if (theUps.UROutPropagated.IsLocked == true)
						{
							// The locks are released so the values that propagation computes can
							// replace the user's entries.
							theUps.UROutPropagated.IsLocked = false;
						}

						if (theUps.ROutSystemEarthingArrangement.IsLocked == true)
						{
							theUps.ROutSystemEarthingArrangement.IsLocked = false;
						}

						NetUps theNetUpsForModif = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as NetUps;

						if (theNetUpsForModif != null)
						{
							////Settings for the Residual Current Device and UROut to default since the value will be automatically resetted by closed propagation done in SrCorebackEnd
							theNetUpsForModif.DoPropagate(null, PropagationTypeEnumeration.Voltage, null);
							// Voltage is propagated before earthing, with the UPS taken from the
							// network as the starting point.
							theNetUpsForModif.DoPropagate(null, PropagationTypeEnumeration.Earthing, null);
						}
					}
				}
			}

			if (theElectricalPropertyToModify.Key == "EC.UPS.ATT.R1R2")
			{
				Ups theUps = (theElectricalPropertyToModify.OwnerObject as Ups);
				if (theUps != null)
				{
					// In Parallel mode the second input terminal is disconnected, because both
					// inputs share one supply.
					bool stTwoOfTheUpsNeedToBeRemoved = object.Equals((string)theNewValueToSet, UpsR1R2Connection.Parallel.ToString());
					NetUps theNetUpsForModif = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as NetUps;
					if (theNetUpsForModif != null)
					{
						if (stTwoOfTheUpsNeedToBeRemoved)
						{
							Terminal secondInputTerminalOfTheUpsToRemove = theNetUpsForModif.SecondInputTerminal;
							returnValue = (this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents) as UseCaseElectricalNetworkDisconnectComponents).LaunchUseCase(secondInputTerminalOfTheUpsToRemove);
						}
					}

					// Bypass polarity applies only to the R1R21 connection and is switched off for
					// every other mode.
					if (object.Equals((string)theNewValueToSet, UpsR1R2Connection.R1R21.ToString()))
					{
						theUps.BypassPolarity.IsApplicable = true;
					}
					else
					{
						theUps.BypassPolarity.IsApplicable = false;
					}
				}
			}

			// The base result replaces the disconnect result, so a failed disconnection is not
			// reported by this method.
			returnValue = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);

			// For every key except IsR1Closed the UPS choice is launched again, and its result
			// becomes the return value.
			if (theElectricalPropertyToModify.Key != "EC.UPS.ATT.IsR1Closed")
			{
				returnValue = (this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceUps) as ChoiceElecricalComponentUseCases.UseCaseChoiceUps).LaunchUseCase(ownerComponent);
			}

			if (theElectricalPropertyToModify.Key == "EC.UPS.ATT.ROutSystemEarthingArrangement" && theElectricalPropertyToModify.OwnerObject is Ups)
			{
				NetUps theNetUps = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as NetUps;
				if (theNetUps != null)
				{
					// Propagation starts from the second terminal, so only the output side takes
					// the new earthing.
					Propagate.DoPropagateInsideTerminalOwnerComponent(ParentController.CurrentProject.CurrentElectricalNetwork, null, PropagationTypeEnumeration.Earthing, theNetUps.SecondTerminal);
				}
			}

			if (theElectricalPropertyToModify.Key == "EC.UPS.ATT.UROut" && theElectricalPropertyToModify.OwnerObject is Ups)
			{
				NetUps theNetUps = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as NetUps;
				if (theNetUps != null)
				{
					// The same applies to UROut: only the voltage downstream of the UPS output is
					// refreshed.
					Propagate.DoPropagateInsideTerminalOwnerComponent(ParentController.CurrentProject.CurrentElectricalNetwork, null, PropagationTypeEnumeration.Voltage, theNetUps.SecondTerminal);
				}
			}

			return returnValue;
		}
	}
}
