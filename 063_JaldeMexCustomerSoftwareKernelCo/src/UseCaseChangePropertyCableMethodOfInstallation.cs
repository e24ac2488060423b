using System;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Change-property use case for cable methods of installation, only adding a dedicated message
    /// for one out-of-range case.
    /// </summary>
    public class UseCaseChangePropertyCableMethodOfInstallation : UseCaseChangeProperty
    {
        public UseCaseChangePropertyCableMethodOfInstallation(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(CableMethodOfInstallation));
        }

        protected override void HandleArgumentOutOfRangeException(ElectricalProperty theElectricalPropertyToModify,
            ArgumentOutOfRangeException theArgumentOutOfRangeException)
        {
            // When the maximum of additional touching circuits is 0, any out-of-range value means
            // the field must be zero, so a specific message replaces the generic out-of-range
            // handling.
            if (theElectricalPropertyToModify.Key == "EC.CBL.ATT.AdditionalTouchingCircuitsNumberOf" &&
                ((IntegerElectricalProperty)theElectricalPropertyToModify).Maximum == 0)
            {
                SendUseCaseMessage("Message.NumberOfAdditionnalTouchingCircuitMustBeZero", null);
            }
            else
            {
                base.HandleArgumentOutOfRangeException(theElectricalPropertyToModify, theArgumentOutOfRangeException);
            }
        }
    }
}
