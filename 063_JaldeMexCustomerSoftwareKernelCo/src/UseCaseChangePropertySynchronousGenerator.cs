using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Change-property use case for SynchronousGenerator; preconditions always pass.
    /// </summary>
    public class UseCaseChangePropertySynchronousGenerator : UseCaseChangeProperty
    {
        public UseCaseChangePropertySynchronousGenerator(KernelController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(SynchronousGenerator));
        }

        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            return true;
        }
            
        
        protected override bool  UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            bool result = true;

            // The new value is written first, so the generator choice and the resistance
            // propagation below read the updated value.
            this.SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);

            // A new rated power relaunches the generator choice, and its result becomes the result
            // of this use case.
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Sr")
            {
                UseCaseChoiceSynchronousGenerator useCase = (UseCaseChoiceSynchronousGenerator)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceSynchronousGenerator);
                result = useCase.LaunchUseCase(ownerComponent);
            }
            else if (theElectricalPropertyToModify.Key == "EC.SYN.ATT.Ra")
            {
                ElectricalNetworkComponent networkComponent = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((IIdentifiable)ownerComponent).Id);
                DoubleElectricalProperty rhop_c = theElectricalPropertyToModify as DoubleElectricalProperty;
                UseCaseChangePropertyPowerTransformer.SetRaToComponents(this, networkComponent, rhop_c.Value, rhop_c.ShortLabel, rhop_c.DisplayedValue);
            }
            return result;
        }
    }
}
