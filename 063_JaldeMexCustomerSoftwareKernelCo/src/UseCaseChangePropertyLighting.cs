using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Change-property use case for Lighting components; adds cos phi, demand factor and ignition
    /// current handling around the passive load treatment.
    /// </summary>
    public class UseCaseChangePropertyLighting : UseCaseChangePropertyPassiveLoad
    {
        public UseCaseChangePropertyLighting(KernelController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(Lighting));
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Changing the lighting type unlocks a locked rated cos phi by writing its default, so
            // the new type's value can apply; the user is told it was unlocked.
            if(theElectricalPropertyToModify.Key == "EC.Light.ATT.TypeOf")
            {
                Lighting lighting = ownerComponent as Lighting;
                if (lighting.CosPhiRated.IsLocked)
                {
                    lighting.CosPhiRated.WriteDefaultValue(false);
                    LocalizedMessage cosPhiMessage = new LocalizedMessage("CTRL.USECASE.COMPONENT.LIGHTING.CosPhi.Warning.UnlockCosPhiValue", ParentController.MessagesLocalizer);
                    MessagesNotifier.Instance.Notify(MessageBehavior.NotSuccess, cosPhiMessage);
                } 
            }
            else if (theElectricalPropertyToModify.Key == "EC.ALO.ATT.Ku")
            { 
                ExploitationNetLoad exploitationNetLoad = ownerComponent as ExploitationNetLoad;
                if (exploitationNetLoad != null)
                {
                    NetLoad netLoad = exploitationNetLoad.OwnerObject as NetLoad;
                    if (netLoad != null )
                    {
                        string countryRegulation = ElectricalResourcesResources.Instance.RegulationAreaSetting;
                        // Only a lighting load with a demand factor other than 1.0 is warned
                        // about, and only under the FranceNfc or BelgiumNfc regulation settings;
                        // the value is still applied.
                        if (netLoad.ElectricalComponent is Lighting && theNewValueToSet != null && ((double)theNewValueToSet) != 1.0)
                        {
                            if (countryRegulation == "FranceNfc" || countryRegulation == "BelgiumNfc")
                            {
                                LocalizedMessage KuMessage = new LocalizedMessage("CTRL.USECASE.COMPONENT.LIGHTING.KU.Warning.KuDefaultValue", ParentController.MessagesLocalizer);
                                MessagesNotifier.Instance.Notify(MessageBehavior.Warning, KuMessage);
                            }
                        }
                    }
                }
            }
            
            // The optional parameters are not passed on to the base treatment.
            bool result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            if (ownerComponent is JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting)
            {
                Lighting lighting = ownerComponent as Lighting;

                // The ignition current is derived unless it is the property being edited, e.g. a
                // ratio of 5 with Ir = 10 A gives 50 A; an edit of the ratio or Ir therefore
                // overwrites a manually entered value.
                if (theElectricalPropertyToModify.Key != "EC.Light.ATT.Iignition")
                {
                    lighting.IIgnition.Value = lighting.IIgnitionDividedByIn.Value * lighting.Ir.Value;
                }
                // Up to and including 63 A a modular contactor is allowed; above it, the circuit
                // breakers of the block have it disabled.
                if (lighting.IIgnition.Value <= 63)
                {
                    SetNeedModularContactor(ownerComponent, true, lighting.IIgnition.Value);
                }
                else
                {
                    SetNeedModularContactor(ownerComponent, false, lighting.IIgnition.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Updates every circuit breaker in the lighting's functional block; breakers with no
        /// modular contactor property are skipped.
        /// </summary>
        private void SetNeedModularContactor(IHasElectricalProperty ownerComponent, bool isNeeded, double iIgnitionValue)
        {
            ElectricalComponent theComponent = ownerComponent as ElectricalComponent;

            NetworkItem networkItem = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theComponent.Id);
            foreach (ElectricalNetworkComponent element in ((ElectricalNetworkComponent)networkItem).OwnerFunctionalBlock.ElectricalComponents.Values)
            {
                if (element is NetCircuitBreaker)
                {
                    if ((element.ElectricalComponent as CircuitBreaker).NeedModularContactor != null)
                    {
                        // A warning is raised only when a contactor that was applicable and
                        // selected gets switched off by a too high ignition current.
                        if ((element.ElectricalComponent as CircuitBreaker).NeedModularContactor.IsApplicable
                            && (element.ElectricalComponent as CircuitBreaker).NeedModularContactor.Value && !isNeeded)
                        {
                            LocalizedMessage warningMessage = new LocalizedMessage("CTRL.USECASE.COMPONENT.LIGHTING.ModularContactor.Warning.DisableModularContactor",
                            ParentController.MessagesLocalizer, networkItem.Name, ElectricalPropertyBuilder.Build(iIgnitionValue));
                            MessagesNotifier.Instance.Notify(MessageBehavior.Wrong, warningMessage);
                        }
                        // The value is cleared before applicability is removed so no selected
                        // contactor is left hidden behind a non-applicable property.
                        if (!isNeeded)
                        {
                            (element.ElectricalComponent as CircuitBreaker).NeedModularContactor.Value = false; 
                        }
                        (element.ElectricalComponent as CircuitBreaker).NeedModularContactor.IsApplicable = isNeeded;
                    }
                }
            }
        }
    }
}
