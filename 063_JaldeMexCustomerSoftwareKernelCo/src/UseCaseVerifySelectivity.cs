namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using ElectricalNetworkSelectivity;
    using ElectricalSolution.Solutions;
    using ElectricalTopology;
    using Notifying;

    #endregion

    /// <summary>
    /// Use case that checks selectivity between upstream and downstream protections on a calculated
    /// network and reports each problem as a warning on the downstream component.
    /// </summary>
    public class UseCaseVerifySelectivity : NetworkUseCase
    {
        public UseCaseVerifySelectivity(KernelController theParentController)
            : base(theParentController)
        {
            // Checking selectivity only reads calculation results, so a successful run must not
            // mark the network as needing recalculation.
            this.InvalidateNetworkIfUseCaseSuccess = false;
        }
      
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return UseCaseTreatment();
        }

        protected virtual bool UseCaseTreatment()
        {
            // Stays true unless the network has not been calculated; a network with no protection
            // couples succeeds without sending anything.
            bool useCaseTreatmentOk = true;
          
            //Check Selectivity
            if (ParentController.CurrentProject.NetworkCalculationController != null && ParentController.CurrentProject.NetworkCalculationController.IsCalculated)
            {
                // Messages are grouped by downstream component id so they can be sent in network
                // order, whatever order the selectivity dictionaries are enumerated in.
                Dictionary<Guid, Collection<SizingMessage>> sizingMessages = new Dictionary<Guid, Collection<SizingMessage>>();
                if (ParentController.CurrentProject.NetworkSelectivityController == null)
                {
                    // Created lazily, the first time any selectivity check runs on the project.
                    ParentController.CurrentProject.NetworkSelectivityController = new NetworkSelectivityController();
                }

                // The calculation results must be pushed first so the check does not use values
                // from an earlier calculation.
                ParentController.CurrentProject.NetworkSelectivityController.UpdateComponentCalculationDictionary(ParentController.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary);

                ParentController.CurrentProject.NetworkSelectivityController.CheckSelectivity();

                foreach (KeyValuePair<Guid, ProtectionCoupleDictionary> mutualisationTransformerProtectionCoupleDictionary in ParentController.CurrentProject.NetworkSelectivityController.SelectivityNetworkDictionary)
                {
                    // For each exploitation mode, couples are grouped under a Guid key, and one
                    // key can hold several couples, so one component may collect several warnings.
                    foreach (KeyValuePair<Guid, List<ProtectionCouple>> downStreamProtectionCoupleList in mutualisationTransformerProtectionCoupleDictionary.Value)
                    {
                        foreach (ProtectionCouple protectionCouple in downStreamProtectionCoupleList.Value)
                        {
                            // Each non-applicable reason gets its own message key. NonApplicable
                            // ApplicableButNotVerified and Total give no warning, and every other state
                            // is reported as missing selectivity.
                            switch (protectionCouple.Selectivity)
                            {
                                case SelectivityStates.NonApplicableForLvLvTransformer:
                                    // Here the upstream protection is dereferenced without a null
                                    // check, so an LV/LV transformer couple must have one. The
                                    // solution id comes from the downstream protection's current
                                    // sizing solution.
                                    SizingMessage sizingMessage = new SizingMessage(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id,
                                        protectionCouple.DownStreamProtection.ComponentSizingResult.CurrentSolution.Id,
                                        "SRPController.UseCaseVerifySelectivity.Warning.SelectivityNonApplicableForLvLvTransformer",
                                        ParentController.MessagesLocalizer,
                                        MessageType.Selectivity,
                                        protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name,
                                        protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name,
                                        ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary[mutualisationTransformerProtectionCoupleDictionary.Key].Name);

                                    if (!sizingMessages.ContainsKey(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id))
                                    {
                                        sizingMessages.Add(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id, new Collection<SizingMessage>());
                                    }
                                    sizingMessages[protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id].Add(sizingMessage);
                                    break;

                                case SelectivityStates.NonApplicableForMutualisation:
                                    // Unlike the LV/LV case, this message names no upstream
                                    // protection, only the downstream component and the
                                    // exploitation mode.
                                    sizingMessage = new SizingMessage(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id,
                                        protectionCouple.DownStreamProtection.ComponentSizingResult.CurrentSolution.Id,
                                        "SRPController.UseCaseVerifySelectivity.Warning.SelectivityNonApplicableForMutualisation",
                                        ParentController.MessagesLocalizer,
                                        MessageType.Selectivity,
                                        protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name,
                                        ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary[mutualisationTransformerProtectionCoupleDictionary.Key].Name);

                                    if (!sizingMessages.ContainsKey(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id))
                                    {
                                        sizingMessages.Add(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id, new Collection<SizingMessage>());
                                    }
                                    sizingMessages[protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id].Add(sizingMessage);
                                    break;

                                case SelectivityStates.NonApplicableForCoupling:
                                    // This message also names only the downstream component and
                                    // the exploitation mode.
                                    sizingMessage = new SizingMessage(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id,
                                        protectionCouple.DownStreamProtection.ComponentSizingResult.CurrentSolution.Id,
                                        "SRPController.UseCaseVerifySelectivity.Warning.SelectivityNonApplicableForCoupling",
                                        ParentController.MessagesLocalizer,
                                        MessageType.Selectivity,
                                        protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name,
                                        ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary[mutualisationTransformerProtectionCoupleDictionary.Key].Name);

                                    if (!sizingMessages.ContainsKey(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id))
                                    {
                                        sizingMessages.Add(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id, new Collection<SizingMessage>());
                                    }
                                    sizingMessages[protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id].Add(sizingMessage);
                                    break;

                                case SelectivityStates.NonApplicable:
                                case SelectivityStates.ApplicableButNotVerified:
                                case SelectivityStates.Total:
                                    break;

                                default:
                                    // Limited, None and any state not listed above are reported as
                                    // no selectivity; it needs an upstream protection.
                                    sizingMessage = new SizingMessage(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id,
                                        protectionCouple.DownStreamProtection.ComponentSizingResult.CurrentSolution.Id,
                                        "SRPController.UseCaseVerifySelectivity.Warning.NoSelectivity",
                                        ParentController.MessagesLocalizer,
                                        MessageType.Selectivity,
                                        protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name,
                                        protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name,
                                        ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary[mutualisationTransformerProtectionCoupleDictionary.Key].Name);

                                    if (!sizingMessages.ContainsKey(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id))
                                    {
                                        sizingMessages.Add(protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id, new Collection<SizingMessage>());
                                    }
                                    sizingMessages[protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Id].Add(sizingMessage);
                                    break;
                            }
                        }
                    }
                }
                // Only components listed in OrderedElectricalNetworkComponents get their warnings
                // sent, in that order; messages for any other id are dropped.
                foreach (ElectricalNetworkComponent electricalNetworkComponent in ParentController.CurrentProject.CurrentElectricalNetwork.OrderedElectricalNetworkComponents)
                {
                    if (sizingMessages.ContainsKey(electricalNetworkComponent.Id))
                    {
                        foreach (SizingMessage message in sizingMessages[electricalNetworkComponent.Id])
                        {
                            
                            SendUseCaseMessage(message, MessageBehavior.EventList);
                        }
                    }
                }
            }
            else
            {
                // Without a calculated network the use case fails and no message is sent.
                useCaseTreatmentOk = false;
            }

            return useCaseTreatmentOk;
        }

        public bool LaunchUseCase()
        {
            return base.LaunchUseCase();
        }
    }
}
