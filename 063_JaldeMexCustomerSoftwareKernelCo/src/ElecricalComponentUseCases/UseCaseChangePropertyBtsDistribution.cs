using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    /// <summary>
    /// Defines the use case to modify the electrical properties of a Busbar component
    /// </summary>
    public class UseCaseChangePropertyBtsDistribution : UseCaseChangeProperty
    {
        public UseCaseChangePropertyBtsDistribution(KernelController theParentController)
            : base(theParentController)
        {

        }

        /// <summary>
        /// Check additional preconditions
        /// </summary>
        /// <param name="ownerComponent"></param>
        /// <param name="theElectricalPropertyToModify"></param>
        /// <param name="theNewValueToSet"></param>
        /// <param name="theNewDisplayValueToSet"></param>
        /// <param name="optionalParameters"></param>
        /// <returns>true if preconditions are accepted</returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Starts as accepted so that only a failed BTS rule can reject the change.
            bool preconditionsOk = true;

            if (preconditionsOk)
            {
                preconditionsOk = CheckBtsRules(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            }

            if (!preconditionsOk)
            {
                // The value was not set, so dispatching re-notifies listeners with the stored
                // value. A display that already shows the rejected input is brought back in line.
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            return preconditionsOk;
        }


        /// <summary>
        /// Check rules in case of polarity change
        /// </summary>
        /// <param name="ownerComponent"></param>
        /// <param name="theElectricalPropertyToModify"></param>
        /// <param name="theNewValueToSet"></param>
        /// <param name="theNewDisplayValueToSet"></param>
        /// <returns>true if preconditions are accepted</returns>
        private bool CheckBtsRules(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet)
        {
            bool preconditionsOk = true;
            // The ordinal prefix match covers every property key that starts with this polarity
            // key.
            if (theElectricalPropertyToModify.Key.StartsWith("EC.CMP.ATT.Polarity", System.StringComparison.Ordinal))
            {
                bool isNeutralPresent = false;
                // These defaults apply only until DetermineAuthorizedPolarities overwrites them
                // through ref.
                int nb_pole_downstream = 1;
                Dictionary<string, string> authorizedPolarities = UseCaseChangePropertyBusbar.DetermineAuthorizedPolarities(ownerComponent, ParentController.CurrentProject.CurrentElectricalNetwork, ref isNeutralPresent, ref nb_pole_downstream);

                BtsDistribution myBtsDistribution = ownerComponent as BtsDistribution;
                NetBtsDistribution myNetBtsDistribution = (NetBtsDistribution)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(myBtsDistribution.Id);
                // The pole checks below run only for values missing from the authorized list. An
                // authorized polarity is always accepted.
                if (!authorizedPolarities.ContainsKey((string)theNewValueToSet))
                {
                    // Builds the comma-separated list of authorized display values used in the
                    // messages. For entries with display values "A" and "B" it gives "A, B".
                    string PolarityListAValue = "";

                    bool isFirst = true;
                    foreach (KeyValuePair<string, string> OnePolarityAUthorized in authorizedPolarities)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            PolarityListAValue += ", ";
                        }

                        PolarityListAValue += OnePolarityAUthorized.Value;
                    }
                    // Enum.Parse throws if the value is not a PolarityEnumeration name. The cast
                    // on the line above also requires theNewValueToSet to be a string.
                    PolarityEnumeration newValPolEnum = (PolarityEnumeration)System.Enum.Parse(typeof(PolarityEnumeration), (string)theNewValueToSet);
                    if (isNeutralPresent)
                    {
                        if (newValPolEnum == PolarityEnumeration.P2 || newValPolEnum == PolarityEnumeration.PEN || newValPolEnum == PolarityEnumeration.ThreePhases)
                        {
                            // The display value is preferred when one is given, so the message
                            // shows the list label rather than the raw key.
                            SendUseCaseMessage("CTRL.USECASE.COMPONENT.BTS.POLARITY.WrongPolarityForDistributionWithNeutral", ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), myNetBtsDistribution.Name, ElectricalPropertyBuilder.Build(PolarityListAValue));
                            preconditionsOk = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                            // The early return stops the downstream-pole check from sending a
                            // second message for the same rejected value.
                            return preconditionsOk;
                        }
                    }
                    // && binds tighter than ||. 3P (OnePhaseNeutral) is rejected when more than one pole is
                    // downstream, and P2 when more than two are. For example, P2 with 2 downstream
                    // poles passes this test.
                    if ((newValPolEnum == PolarityEnumeration._3P || newValPolEnum == PolarityEnumeration.OnePhaseNeutral) && nb_pole_downstream > 1 || newValPolEnum == PolarityEnumeration.P2 && nb_pole_downstream > 2)
                    {
                        SendUseCaseMessage("CTRL.USECASE.COMPONENT.BTS.POLARITY.WrongPolarityForDistributionWithDownstreamPolesCount", ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), myNetBtsDistribution.Name, ElectricalPropertyBuilder.Build(PolarityListAValue));
                        preconditionsOk = false;
                        theElectricalPropertyToModify.DispatchPropertyChanged();
                    }
                }
            }
            return preconditionsOk;
        }

        /// <summary>
        /// Verify that the owner component is eligible for this treatment
        /// </summary>
        /// <param name="theComponent"></param>
        /// <returns></returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // Only BtsDistribution owners are handled by this use case.
            return CheckElectricalComponentWithType(theComponent, typeof(BtsDistribution));
        }

        /// <summary>
        /// Treat a property 
        /// </summary>
        /// <param name="ownerComponent">component owner of the property to treat</param>
        /// <param name="theElectricalPropertyToModify">the property to treat</param>
        /// <param name="theNewValueToSet">the new value of the property to set</param>
        /// <param name="theNewDisplayValueToSet">the new display value of the property to set (for list managent for instance)</param>
        /// <param name="optionalParameters"></param>
        /// <returns></returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            //--Verification of the availability of the properties
            if (KsHelper.IsKsProperty(theElectricalPropertyToModify))
            {
                BtsDistribution myBtsDistribution = ownerComponent as BtsDistribution;
                if (myBtsDistribution != null)
                {
                    NetBtsDistribution myNetBtsDistribution = (NetBtsDistribution)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(myBtsDistribution.Id);
                    if (myNetBtsDistribution != null)
                    {
                        foreach (ExploitationComponentWihtKs expoBusbar in myNetBtsDistribution.ExploitationElectricalComponentDictionary.Values)
                        {
                            // Only scenarios still following the component are updated: unlocked,
                            // and with the same Ks as the component. This runs before
                            // SetThePropertyValue, so myBtsDistribution.Ks.Value still holds the
                            // old value here. Moving the update below the setter would match no
                            // scenario.
                            if (!expoBusbar.Ks.IsLocked && expoBusbar.Ks.Value == myBtsDistribution.Ks.Value)
                            {
                                expoBusbar.Ks.Value = (double)theNewValueToSet;
                            }
                        }
                    }
                }
            }

            if (theElectricalPropertyToModify.Key == "EC.BTS.ATT.FeedersDistribution")
            {
                BtsDistribution btsDistribution = ownerComponent as BtsDistribution;
                if (btsDistribution != null)
                {
                    NetBtsDistribution myNetBtsDistribution = (NetBtsDistribution)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(btsDistribution.Id);
                    foreach (Terminal allTerminalsTerminal in myNetBtsDistribution.ElectricalNetworkComponent.AllTerminals.Values)
                    {
                        // Terminals with no connection have no feeder to adjust and are skipped.
                        if (allTerminalsTerminal.ConnectedConnection != null)
                        {
                            NetCircuitBreaker netCircuitBreaker = allTerminalsTerminal.ConnectedConnection.NetworkComponentInput as NetCircuitBreaker;
                            NetFuseCombinationUnit netFuseCombinationUnit = allTerminalsTerminal.ConnectedConnection.NetworkComponentInput as NetFuseCombinationUnit;
                            if (System.Convert.ToString(theNewValueToSet) == Feedersdistributiontypeof.Mixed.ToString())
                            {
                                // Circuit breakers in a ChoiceIsolator block keep their distance
                                // in the mixed layout. Such a breaker is not a fuse combination
                                // unit either, so the else branch leaves it alone too.
                                if (netCircuitBreaker != null && netCircuitBreaker.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.ChoiceIsolator)
                                {
                                    // In the mixed layout the feeder distance from origin becomes
                                    // applicable and restarts at 0.
                                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.IsApplicable = true;
                                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.Value = 0;
                                }
                                else if (netFuseCombinationUnit != null)
                                {
                                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.IsApplicable = true;
                                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.Value = 0;
                                }
                            }
                            else if (System.Convert.ToString(theNewValueToSet) == Feedersdistributiontypeof.Back_to_back.ToString())
                            {
                                if (netCircuitBreaker != null)
                                {
                                    // In the back-to-back layout the distance no longer applies to
                                    // feeders and is reset to 0.
                                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.Value = 0;
                                }
                                else if (netFuseCombinationUnit != null)
                                {
                                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.Value = 0;
                                }
                            }
                        }
                    }
                }
            }

            //--Property update
            SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            // The treatment always reports success once the value has been set. Rejection happens
            // only in CheckPreconditions.
            return true;
        }
    }
}
