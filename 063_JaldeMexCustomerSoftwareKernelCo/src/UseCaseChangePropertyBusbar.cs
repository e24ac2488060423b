#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This use case allows to change different properties of the busbar component.
    /// </summary>
    public class UseCaseChangePropertyBusbar : UseCaseChangePropertyManagePhaseBalancing<BusbarPolarityChangePhaseBalancer>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChangePropertyBusbar"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller</param>
        public UseCaseChangePropertyBusbar (KernelController theParentController) : base (theParentController) { }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the component type.
        /// </summary>
        /// <param name="theComponent">The component to check</param>
        /// <returns>Returns true if the component type is valid for the treatment</returns>
        protected override Boolean CheckComponentType (IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType (theComponent, typeof (Busbar));
        }

        /// <summary>
        /// Checks the pre conditions of the use case.
        /// </summary>
        /// <param name="ownerComponent">The component owner of the property</param>
        /// <param name="theElectricalPropertyToModify">The property to modify</param>
        /// <param name="theNewValueToSet">The new value to set</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set</param>
        /// <param name="optionalParameters">Optional parameters to specify conditions of the use case</param>
        /// <returns>Returns true if the preconditions are respected</returns>
        public override Boolean CheckPreconditions (IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            Object theNewValueToSet, String theNewDisplayValueToSet, params Object[] optionalParameters)
        {
            // Checks run in order and stop at the first refusal, so only one message reaches the
            // user.
            Boolean result = true;

            if (result)
            {
                result = CheckBusbarRules (ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            }

            if (result && theElectricalPropertyToModify.Key == "EC.BUS.ATT.EquipotentialBoundingTypeOf")
            {
                Busbar busbar = ownerComponent as Busbar;
                ElectricalNetworkComponent electricalNetworkComponent = this.ParentController.CurrentProject.CurrentElectricalNetwork.
                    GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

                // A network component that must have equipotential bonding cannot have its bonding
                // type changed.
                if (electricalNetworkComponent.MustHaveEquipotentialBounding ())
                {
                    this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.LE.EquipotentialBoundingTypeOfCannotBeChanged",
                        electricalNetworkComponent.Name);

                    result = false;
                }
            }

            if (result && ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc"
                && theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
            {
                Busbar busbar = ownerComponent as Busbar;
                // Only applies when the new value is LLMono and the busbar's earthing arrangement
                // is TN-C. The earthing value is compared as text, current culture on one side and
                // the enum name on the other. Enum.Parse runs first and throws if the new value is
                // not a PolarityEnumeration name.
                if ((PolarityEnumeration) Enum.Parse (typeof (PolarityEnumeration), (String) theNewValueToSet) == PolarityEnumeration.LLMono
                    && busbar != null && busbar.SystemEarthingArrangement.Value.ToString (CultureInfo.CurrentCulture) == SystemEarthingArrangementEnumeration.TnC.ToString ())
                {
                    NetBusbar netBusbar = (NetBusbar) this.ParentController.CurrentProject.CurrentElectricalNetwork.
                        GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);
                    this.SendUseCaseMessage ("CTRL.USECASE.POLARITY.WrongSEAForPolarity", ElectricalPropertyBuilder.Build (PolarityEnumeration.LLMono),
                        busbar.SystemEarthingArrangement, netBusbar.Name);

                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Determines which polarities are authorized.
        /// </summary>
        /// <param name="ownerComponent">The component owner of the property</param>
        /// <param name="currentElectricalNetwork">The current electrical network</param>
        /// <param name="distributedNeutralOnDownstream">Set to true if a neutral is distributed in the downstream</param>
        /// <param name="maxNumberOfDownstreamPhases">Sets to the maximum number of phases connected in the downstream</param>
        /// <returns>Returns the dictionary of authorized polarities</returns>
        public static Dictionary<String, String> DetermineAuthorizedPolarities (IHasElectricalProperty ownerComponent,
            ElectricalNetwork currentElectricalNetwork, ref Boolean distributedNeutralOnDownstream, ref Int32 maxNumberOfDownstreamPhases)
        {
            ElectricalComponent busbar = ownerComponent as ElectricalComponent;
            // The cast throws if the network component for this id does not implement
            // IDistribution.
            IDistribution busbarNetwork = (IDistribution) currentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

            // Downstream polarities only ever raise the flags. distributedNeutralOnDownstream goes
            // from false to true and maxNumberOfDownstreamPhases goes up from its starting value.
            // Because both are ref, the caller's initial values (false and 1 in CheckBusbarRules)
            // are the floor.
            foreach (Terminal terminal in busbarNetwork.AllTerminals.Values)
            {
                // Only output terminals are concerned
                if ((terminal.Type == TerminalType.Out || terminal.Type == TerminalType.Output) && terminal.ConnectedConnection != null && terminal.ConnectedConnection.
                    NetworkComponentInput.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.BusbarToClosingSwitchConnection)
                {
                    if (terminal.Polarity == PolarityEnumeration.LLMono || terminal.Polarity == PolarityEnumeration.OnePhaseNeutral)
                    {
                        distributedNeutralOnDownstream = true;
                    }
                    else if (terminal.Polarity == PolarityEnumeration.LMono || terminal.Polarity == PolarityEnumeration.ThreePhasesNeutral)
                    {
                        distributedNeutralOnDownstream = true;
                        maxNumberOfDownstreamPhases = 3;
                    }
                    else if (terminal.Polarity == PolarityEnumeration.LNMono || terminal.Polarity == PolarityEnumeration.ThreePhases)
                    {
                        maxNumberOfDownstreamPhases = 3;
                    }
                    else if (terminal.Polarity == PolarityEnumeration.LNBi && maxNumberOfDownstreamPhases == 1)
                    {
                        maxNumberOfDownstreamPhases = 2;
                    }
                }
            }

            // A source busbar is treated as if three phases were connected downstream, whatever
            // its terminals carry.
            if ((busbarNetwork as ElectricalNetworkComponent).IsSEASourceBusbar ())
            {
                maxNumberOfDownstreamPhases = 3;
            }

            // Entries are removed from the dictionary returned by GetValueList. That is only
            // harmless if GetValueList hands back a fresh dictionary on each call.
            Dictionary<String, String> authorizedPolarities = (Dictionary<String, String>) busbar.Polarity.GetValueList ();

            // Impossible to set 'Unknown' polarity
            authorizedPolarities.Remove (PolarityEnumeration.Undefined.ToString ());

            // Conditions on distributedNeutralOnDownstream
            if (distributedNeutralOnDownstream)
            {
                authorizedPolarities.Remove (PolarityEnumeration.LNBi.ToString ());
                authorizedPolarities.Remove (PolarityEnumeration.LNMono.ToString ());
                authorizedPolarities.Remove (PolarityEnumeration.ThreePhases.ToString ());
            }

            // Conditions on maxNumberOfConnectedDownstreamPhases
            switch (maxNumberOfDownstreamPhases)
            {
                case 2:
                    authorizedPolarities.Remove (PolarityEnumeration.LLMono.ToString ());
                    authorizedPolarities.Remove (PolarityEnumeration.OnePhaseNeutral.ToString ());
                    break;
                case 3:
                    authorizedPolarities.Remove (PolarityEnumeration.LLMono.ToString ());
                    authorizedPolarities.Remove (PolarityEnumeration.OnePhaseNeutral.ToString ());
                    authorizedPolarities.Remove (PolarityEnumeration.LNBi.ToString ());
                    break;
                case 1:
                    break;
            }

            // Source busbars can't be Bi phase or without neutral
            if ((busbarNetwork as ElectricalNetworkComponent).IsSEASourceBusbar ())
            {
                if (authorizedPolarities.ContainsKey (PolarityEnumeration.LLMono.ToString ()))
                {
                    authorizedPolarities.Remove (PolarityEnumeration.LLMono.ToString ());
                }

                if (authorizedPolarities.ContainsKey (PolarityEnumeration.LNBi.ToString ()))
                {
                    authorizedPolarities.Remove (PolarityEnumeration.LNBi.ToString ());
                }
            }

            return authorizedPolarities;
        }

        /// <summary>
        /// Checks busbar rules.
        /// </summary>
        /// <param name="ownerComponent">The component owner of the property</param>
        /// <param name="theElectricalPropertyToModify">The property to modify</param>
        /// <param name="theNewValueToSet">The new value to set</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set</param>
        /// <returns>Returns true if the busbar rules are respected</returns>
        private Boolean CheckBusbarRules (IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            Object theNewValueToSet, String theNewDisplayValueToSet)
        {
            Boolean result = true;

            // StartsWith is used here, while CheckPreconditions and UseCaseTreatment compare the
            // key for equality. Any key that begins with this prefix therefore also goes through
            // the polarity check.
            if (theElectricalPropertyToModify.Key.StartsWith ("EC.CMP.ATT.Polarity", StringComparison.Ordinal))
            {
                Boolean distributedNeutralOnDownstream = false;
                Int32 maxNumberOfDownstreamPhases = 1;

                Dictionary<String, String> authorizedPolarities = DetermineAuthorizedPolarities (ownerComponent, this.ParentController.CurrentProject.
                    CurrentElectricalNetwork, ref distributedNeutralOnDownstream, ref maxNumberOfDownstreamPhases);

                // Keys are polarity enum names and are matched exactly. The refusal message lists
                // the display values (kvp.Value), not the keys.
                if (!authorizedPolarities.ContainsKey ((String) theNewValueToSet))
                {
                    String authorizedPolaritiesString = "";

                    Boolean isFirst = true;
                    foreach (KeyValuePair<String, String> kvp in authorizedPolarities)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            authorizedPolaritiesString += ", ";
                        }

                        authorizedPolaritiesString += kvp.Value;
                    }

                    Busbar busbar = ownerComponent as Busbar;
                    NetBusbar busbarNetwork = (NetBusbar) this.ParentController.CurrentProject.CurrentElectricalNetwork.
                        GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

                    // The message is chosen from the same two inputs that built the list: first
                    // the neutral rule, then the phase-count rule. If neither branch matches, for
                    // example because the value was removed as Unknown, the result is false but no
                    // message is sent.
                    PolarityEnumeration polarityEnumeration = (PolarityEnumeration) Enum.Parse (typeof (PolarityEnumeration), (String) theNewValueToSet);

                    if (distributedNeutralOnDownstream &&
                        (polarityEnumeration == PolarityEnumeration.LNBi || polarityEnumeration == PolarityEnumeration.LNMono || polarityEnumeration == PolarityEnumeration.ThreePhases))
                    {
                        if (busbarNetwork.IsSEASourceBusbar ())
                        {
                            this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForSourceBusbarWithNeutral",
                                ElectricalPropertyBuilder.Build (String.IsNullOrEmpty (theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet),
                                busbarNetwork.Name, ElectricalPropertyBuilder.Build (authorizedPolaritiesString));
                        }
                        else
                        {
                            this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForBusbarWithNeutral",
                                ElectricalPropertyBuilder.Build (String.IsNullOrEmpty (theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet),
                                busbarNetwork.Name, ElectricalPropertyBuilder.Build (authorizedPolaritiesString));
                        }

                        result = false;
                    }
                    else if (((polarityEnumeration == PolarityEnumeration.LLMono || polarityEnumeration == PolarityEnumeration.OnePhaseNeutral) && maxNumberOfDownstreamPhases > 1) ||
                        (polarityEnumeration == PolarityEnumeration.LNBi && maxNumberOfDownstreamPhases > 2))
                    {
                        if (busbarNetwork.IsSEASourceBusbar ())
                        {
                            this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForSourceBusbar",
                                ElectricalPropertyBuilder.Build (String.IsNullOrEmpty (theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet),
                                busbarNetwork.Name, ElectricalPropertyBuilder.Build (authorizedPolaritiesString));
                        }
                        else
                        {
                            this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForBusbarWithDownstreamPolesCount",
                                ElectricalPropertyBuilder.Build (String.IsNullOrEmpty (theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet),
                                busbarNetwork.Name, ElectricalPropertyBuilder.Build (authorizedPolaritiesString));
                        }

                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses case treatment.
        /// </summary>
        /// <param name="ownerComponent">The component owner of the property</param>
        /// <param name="theElectricalPropertyToModify">The property to modify</param>
        /// <param name="theNewValueToSet">The new value to set</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set</param>
        /// <param name="optionalParameters">Optional parameters to specify conditions of the use case</param>
        /// <returns>Returns true if the use case is successful, otherwise false</returns>
        protected override Boolean UseCaseTreatment (IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify,
            Object theNewValueToSet, String theNewDisplayValueToSet, params Object[] optionalParameters)
        {
            Busbar busbar = ownerComponent as Busbar;

            if (theElectricalPropertyToModify.Key == "EC.BUS.ATT.EquipotentialBoundingTypeOf")
            {
                NetBusbar netBusbar = (NetBusbar) this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

                // The displayed earthing arrangement is captured before the change. Setting the
                // equipotential bonding type can change the earthing arrangement, and the user is
                // warned only when it actually does.
                String oldEARTH = netBusbar.ElectricalComponent.SystemEarthingArrangement.DisplayedValue;

                SetThePropertyValue (theElectricalPropertyToModify, theNewValueToSet);

                if (oldEARTH != netBusbar.ElectricalComponent.SystemEarthingArrangement.DisplayedValue)
                {
                    this.SendUseCaseMessage ("CTRL.USECASE.COMPONENT.BUSBAR.LE.EarthingSystemChanged", MessageBehavior.Warning, netBusbar.Name,
                        netBusbar.ElectricalComponent.SystemEarthingArrangement, ElectricalPropertyBuilder.Build (oldEARTH));
                }
            }
            else if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
            {
                // Prepare PhaseBalancing before polarity change
                NetBusbar bus = (NetBusbar) this.ParentController.CurrentProject.CurrentElectricalNetwork.
                    GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

                // Phase balancing is prepared while the old polarity is still in place, then
                // applied after the new value is set. Swapping these calls would prepare the
                // balancing from the new polarity.
                PreparePhaseBalancingBeforeChangingProperty (ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);

                SetThePropertyValue (theElectricalPropertyToModify, theNewValueToSet);

                // Polarity change treatment
                ApplyPhaseBalancingIfNeeded ();
                // The polarity is locked after a user change so that later automatic updates leave
                // it alone.
                theElectricalPropertyToModify.WriteIsLockedValue (true);
            }
            else if (KsHelper.IsKsProperty (theElectricalPropertyToModify))
            {
                busbar = ownerComponent as Busbar;
                if (busbar != null)
                {
                    NetBusbar bus = (NetBusbar) this.ParentController.CurrentProject.CurrentElectricalNetwork.
                        GetElectricalNetworkComponentWithElectricalComponent (busbar.Id);

                    if (bus != null)
                    {
                        foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in bus.ExploitationElectricalComponentDictionary.Values)
                        {
                            // This cast assumes every exploitation component of a busbar carries a
                            // Ks. Any other type throws InvalidCastException.
                            ExploitationComponentWihtKs theExploitationComponentWihtKs = (ExploitationComponentWihtKs) exploitationElectricalNetworkComponent;
                            // Downstream exploitation components take on the new Ks only if they
                            // are unlocked and still hold the busbar's current value, meaning they
                            // were following the busbar. Each one updated stays unlocked. This
                            // must run before SetThePropertyValue, because busbar.Ks.Value has to
                            // still hold the old value for the comparison.
                            if (!theExploitationComponentWihtKs.Ks.IsLocked && theExploitationComponentWihtKs.Ks.Value == busbar.Ks.Value)
                            {
                                theExploitationComponentWihtKs.Ks.Value = (Double) theNewValueToSet;
                                theExploitationComponentWihtKs.Ks.IsLocked = false;
                            }
                        }
                    }
                }

                SetThePropertyValue (theElectricalPropertyToModify, theNewValueToSet);
            }
            else
            {
                SetThePropertyValue (theElectricalPropertyToModify, theNewValueToSet);
            }

            // Always reports success. Refusals are handled by CheckPreconditions, not here.
            return true;
        }

        #endregion
    }


    /// <summary>
    /// KS helper
    /// </summary>
    public static class KsHelper
    {
        /// <summary>
        /// Determines if property is Ks type
        /// </summary>
        /// <param name="ksProperty">Property</param>
        /// <returns>True if property has Ks key</returns>
        public static Boolean IsKsProperty (ElectricalProperty ksProperty)
        {
            // Matched by exact key. Only the EC.DC.ATT.Ks property counts as Ks.
            return ksProperty.Key == "EC.DC.ATT.Ks";
        }
    }
}
