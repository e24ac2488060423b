using System;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    /// <summary>
    /// Use case "ChangeProperty BTSLink"
    /// </summary>
    public class UseCaseChangePropertyBtsLink : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of the UseCaseChangePropertyBtsLink class for the controller theParentController.
        /// </summary>
        /// <param name="theParentController">The inherited controller.</param>
        public UseCaseChangePropertyBtsLink(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// additional settings
        /// </summary>
        /// <param name="ownerComponent">Component that owns the electrical property</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">The optional parameters.</param>
        /// <returns>
        /// true if additional settings are ok
        /// </returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Only THDi3 gets the polarity check. Either way the value is stored, and true is
            // always returned, so the warning never blocks the edit.
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.THDi3")
            {
                BtsLink theBtsLink = null;
                // The owner may arrive wrapped as an exploitation component, in which case the
                // BtsLink is reached through its owner object.
                ExploitationElectricalNetworkComponent conformedComponent = ownerComponent as ExploitationElectricalNetworkComponent;
                if (conformedComponent != null)
                {
                    theBtsLink = conformedComponent.OwnerObject.ElectricalComponent as BtsLink;
                }
                else
                {
                    theBtsLink = ownerComponent as BtsLink;
                }

                if (theBtsLink != null)
                {
                    if (Convert.ToDouble(theNewValueToSet, CultureInfo.CurrentCulture) > 0)
                    {
                        // A positive THDi3 is only warned about, not refused, when the polarity is
                        // anything other than three phases and neutral (NE, as the busways carry it
                        // ThreePhasesNeutral), because the harmonic setting does not take part
                        // in cable sizing for those polarities.
                        if (theBtsLink.Polarity.Value != PolarityEnumeration.NE.ToString() && theBtsLink.Polarity.Value != PolarityEnumeration.ThreePhasesNeutral.ToString())
                        {
                            ElectricalNetworkComponent component = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theBtsLink.Id);
                            // A network component for this link is assumed to exist here; if none
                            // matches the id, reading its name throws.
                            this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.BTS.THDI.THDINotUsedForCableSizingBecauseOfPolarity", component.Name);
                        }
                    }
                }

                SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            }
            else
            {
                SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            }

            return true;
        }

        /// <summary>
        /// It checks if the component to see if it able to accept the use case.
        /// </summary>
        /// <param name="theComponent">The component type.</param>
        /// <returns>True if it can, False if not.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(BtsLink));
        }
    }
}
