using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.Kernel.Notifying.CableHazardWarning;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public class UseCaseChangePropertyCable : UseCaseChangeProperty
    {
        #region Fields
        
        /// <summary>
        /// Ids of cables whose hazard warning was already accepted; each cable is warned once for
        /// the life of this use case.
        /// </summary>
        private HashSet<string> cableNameSet = new HashSet<string>();
        
        #endregion

        public UseCaseChangePropertyCable(KernelController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckComponentType(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(Cable));
        }

        protected override bool UseCaseTreatment(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty ownerComponent, ElectricalEquipment.ElectricalProperties.ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.THDi3")
            {
                Cable theCable = GetCable(ownerComponent);
                if (theCable != null)
                {
                    // Uses the current culture to read the value, so a decimal separator follows
                    // the user's locale.
                    if (Convert.ToDouble(theNewValueToSet, CultureInfo.CurrentCulture) > 0)
                    {
                        // A positive THDi on a cable that isn't three-phase with neutral is only
                        // reported; the value is still stored below.
                        if (theCable.Polarity.Value != PolarityEnumeration.ThreePhasesNeutral.ToString())
                        {
                            ElectricalNetworkComponent theElectricalNetworkComponent = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theCable.Id);
                            this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.CABLE.THDI.THDINotUsedForCableSizingBecauseOfPolarity", theElectricalNetworkComponent.Name);
                        }
                    }
                }
                // Changes of 0.001 or less are ignored and the use case returns false, which
                // avoids needless updates from rounding.
                if (Math.Abs(Convert.ToDouble(theNewValueToSet, CultureInfo.CurrentCulture) - (theElectricalPropertyToModify as DoubleElectricalProperty).Value) > (double)1e-3)
                {
                    SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
                }
                else
                {
                    return false;                        
                }
            }
            else if (theElectricalPropertyToModify.Key == "EC.CBL.ATT.CSAMaxRequested")
            {
                // If Cable:
                if (ownerComponent is Cable)
                {
                    // The warning only appears the first time a given cable's maximum section is
                    // edited.
                    if (!cableNameSet.Contains((ownerComponent as Cable).Id.ToString()))
                    {
                        if (!new CableHazardWarningWindow().ShowMessage(
                                GetLocalizedString("CableHazardWarning_Notice"),
                                GetLocalizedString("CableHazardWarning_Header"),
                                GetLocalizedString("CableHazardWarning_Content1"),
                                GetLocalizedString("CableHazardWarning_Content2"),
                                GetLocalizedString("CableHazardWarning_ContentFooter"),
                                GetLocalizedString("CableHazardWarning_Cancel"),
                                GetLocalizedString("CableHazardWarning_Ok_IUnderstand"),
                                GetLocalizedString("CableHazardWarning_MessageBoxTitle")))
                        {
                            // Cancelling the warning rejects the edit, and the cable isn't
                            // recorded, so the warning shows again on the next try.
                            return false;
                        }
                        cableNameSet.Add((ownerComponent as Cable).Id.ToString());
                    }
                }

                SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            }
            else
            {
                SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
                // A new live conductor type resets the PE conductor type to its default, after the
                // value has been stored.
                if (theElectricalPropertyToModify.Key == "EC.CBL.ATT.LiveConductorType")
                {
                    Cable theCable = GetCable(ownerComponent);
                    if (theCable != null)
                    {
                        theCable.SetDefaultPeConductorType();
                    }
                }
            }
            return true;
        }

        #region Private Methods

        private string GetLocalizedString(string stringId)
        {
            LocalizedMessage hazardWarningMessage = new LocalizedMessage(stringId, ParentController.MessagesLocalizer, new INotifyingParameter[] { });
            return hazardWarningMessage.Text;
        }

        /// <summary>
        /// For an ExploitationNetCable the cable is its owner's electrical component; in all other
        /// cases it is the owner itself, or null.
        /// </summary>
        private static Cable GetCable(IHasElectricalProperty ownerComponent)
        {
            Cable cable = null;
            if (ownerComponent is ExploitationNetCable)
            {
                cable = (ownerComponent as ExploitationNetCable).OwnerObject.ElectricalComponent as Cable;
            }
            else
            {
                cable = ownerComponent as Cable;
            }
            return cable;
        }

        #endregion
    }
}
