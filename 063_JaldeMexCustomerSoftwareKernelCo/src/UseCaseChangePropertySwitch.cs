using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This class is in charge of changing switch  properties in case of valid inputs.
    /// </summary>
    public class UseCaseChangePropertySwitch : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChangePropertySwitch" /> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public UseCaseChangePropertySwitch(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Checks the preconditions.
        /// </summary>
        /// <param name="ownerComponent">The component.</param>
        /// <param name="theElectricalPropertyToModify">The electrical properties.</param>
        /// <param name="theNewValueToSet">The new value.</param>
        /// <returns>
        ///   <c>true</c> if all preconditions were okay; <c>false</c> otherwise.
        /// </returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Check if all preconditions valid
            bool isPrecnditionValid = true;

            // Check switch rules
            if (isPrecnditionValid)
            {
                isPrecnditionValid = CheckSwitchRules(ownerComponent, theElectricalPropertyToModify, theNewValueToSet);
            }

            // The coupling check runs only after the switch rules pass, so a rejected RCD change
            // never reaches it. StartsWith with ordinal comparison also matches keys that extend
            // this prefix.
            if (isPrecnditionValid && theElectricalPropertyToModify.Key.StartsWith("EC.CMP.ATT.IsClosed", StringComparison.Ordinal))
            {
                // A null from the cast is passed on as is when the owner does not implement
                // IExploitationSwitchCoordinated; the new value must be a boolean or the unboxing
                // throws.
                isPrecnditionValid = !NetCouplingSwitchCoordinator.CannotCloseSwitchInCoupling((bool)theNewValueToSet, ownerComponent as IExploitationSwitchCoordinated);
            }
            if (!isPrecnditionValid)
            {
                // On rejection the property re-dispatches its change notification, so views bound
                // to it fall back to the value that was kept.
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            return isPrecnditionValid;
        }

        /// <summary>
        /// Checks the type of the component given as parameter.
        /// </summary>
        /// <param name="theComponent">The component to check.</param>
        /// <returns>True if the component is an ElectrcialComponent of type Switch, false in all other cases.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(Switch));
        }

        /// <summary>
        /// Checks the Rcd : RCD must be inserted in the TT or IT system earthing (not in TN-C) ...
        /// </summary>
        /// <param name="ownerComponent">The component.</param>
        /// <param name="theElectricalPropertyToModify">The electrical properties.</param>
        /// <param name="theNewValueToSet">The new value.</param>
        /// <returns>True if the switch rules are respected.</returns>
        private bool CheckSwitchRules(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet)
        {
            // Check if all preconditions valid
            bool isPrecnditionValid = true;

            // Check switch rules
            if (isPrecnditionValid)
            {
                // - RCD has changed
                if (theElectricalPropertyToModify.Key.StartsWith("EC.SWG.ATT.HasRCD", StringComparison.Ordinal) &&

                    // - RCD set to true
                    ((bool)theNewValueToSet == true))
                {
                    // Enabling an RCD assumes the owner is a Switch; any other owner gives null
                    // here and the next line throws.
                    Switch theSwitch = ownerComponent as Switch;

                    // Check if equipment is in TN C mode
                    if ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), theSwitch.SystemEarthingArrangement.Value) == SystemEarthingArrangementEnumeration.TNC)
                    {
                        // Send an error message
                        this.SendUseCaseMessage("SRPController.UseCaseChangeSwitchgearProperty.RCDsAreNotAllowedInTNC");

                        // Stop process
                        isPrecnditionValid = false;
                    }
                }
            }

            // Return check result
            return isPrecnditionValid;
        }

        /// <summary>
        /// The override of the it treatment method taking into account the notion of selectivity.
        /// </summary>
        /// <param name="ownerComponent">The owner component.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">The optional parameters.</param>
        /// <returns>True if the propert as been set.</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // If equipment has Changed to false
            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.HasRCD" && (bool)theNewValueToSet == false && ParentController.CurrentProject.NetworkSelectivityController != null)
            {
                // Clearing the RCD removes its selectivity results from the network component
                // linked to this switch; this runs before the property itself is written by the
                // base treatment.
                ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as IHasRcdResult);
            }

            // The allowed classes are recomputed before the base treatment stores the new
            // implementation, and only for owners that are Switchgear.
            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.EarthLeakageImplementation")
            {
                Switchgear swg = ownerComponent as Switchgear;
                if (swg != null)
                {
                    // Parsing ignores case and goes through ToString, so the new value may arrive
                    // as a string or as the enumeration itself; a name outside RcdImplementation
                    // throws.
                    var implementation = (ElectricalResources.Neutral.Enumerations.RcdImplementation)Enum.Parse(typeof(ElectricalResources.Neutral.Enumerations.RcdImplementation), theNewValueToSet.ToString(), true);
                    // The standard type is parsed case-sensitively from the stored string and
                    // throws if it names no SwitchgearStandardTypeOf member.
                    var type = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), swg.StandardTypeOf.Value);
                    var rcdSolutions = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(implementation, ElectricalResources.Neutral.Enumerations.RcdLocation.Downstream, type);
                    // A voltage of zero or below is treated as unset and the default is used
                    // instead, so the bounds filter always receives a positive-looking value when
                    // the default is one.
                    double voltage = swg.Vr.Value > 0 ? swg.Vr.Value : swg.Vr.DefaultValue;
                    // Bounds are inclusive at both ends: with a voltage of 400, a device spanning
                    // 230 to 400 is kept. Distinct removes repeated class names when several
                    // solutions share a class.
                    var allowedClasses = rcdSolutions.Where(rcd => rcd.VoltageBounds.Min <= voltage && rcd.VoltageBounds.Max >= voltage).ToList().Where(selection => selection.Implementation == implementation).Select(selection => selection.Class.ToString()).Distinct().ToList();
                    swg.UpdateAllowedClassProperties(allowedClasses);
                }
            }
            // Do the treatment
            return base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
        }
    }
}
