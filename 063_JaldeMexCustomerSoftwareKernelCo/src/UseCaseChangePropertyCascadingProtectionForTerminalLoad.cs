using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This class describes the use case change property
    /// </summary>
    public class UseCaseChangePropertyCascadingProtectionForTerminalLoad : UseCaseChangeProperty
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChangePropertyCascadingProtectionForTerminalLoad"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public UseCaseChangePropertyCascadingProtectionForTerminalLoad(KernelController theParentController) :
            base(theParentController)
        {
        }
        #endregion

        #region "Use Case Steps"
        #region "Specialization"

        /// <summary>
        /// Checks the type of the component.
        /// </summary>
        /// <param name="theComponent">The component to check.</param>
        /// <returns>True if success, false if fail.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // Only ElectricalDistribution components pass this check.
            return (CheckComponentWithType(theComponent, typeof(ElectricalDistribution)));
        }
        protected override bool UseCaseTreatment(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, String theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // The property is changed first. The user is asked about a default link only when the
            // change succeeded.
            bool success = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);

            // A property with no default property link skips the prompt and returns the base
            // result.
            // Every link of the property is applied (the frequency is the HV feeders' and the transformers').
            List<IDefaultPropertyLink> thePropertyLinks = ParentController.CurrentProject.CurrentElectricalNetwork.DefaultPropertyManager.FindDefaultPropertyLinks(theElectricalPropertyToModify);
            if (success && thePropertyLinks.Count > 0)
            {
                LocalizedMessage aMessage = new LocalizedMessage("SRPController.Apply.DefaultProperty",
                    ParentController.MessagesLocalizer);

                // Blocks until the user answers yes or no. A no keeps the change on this component
                // alone and does not propagate it.
                MessagesNotifier.Instance.Notify(MessageBehavior.UserOptionsRequestYesNo, aMessage);
                if (aMessage.UserAnswer)
                {
                    thePropertyLinks.ForEach(link => link.ApplyDefaultOnAllComponents(ParentController.CurrentProject.CurrentElectricalNetwork));
                }
                // Once the base change succeeded, true is returned whichever answer the user gave.
                return true;
            }
            else
            {
                return success;
            }
        }
        #endregion

        #endregion"Use Case Steps"
    }
}
