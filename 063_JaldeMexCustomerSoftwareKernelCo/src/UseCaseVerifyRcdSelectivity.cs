namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using ElectricalEquipment.ElectricalProperties;
    using ElectricalNetworkSelectivity;
    using ElectricalSolution.Solutions;
    using ElectricalTopology;
    using Notifying;

    #endregion

    /// <summary>
    /// Use case that checks residual-current device selectivity on a calculated network and reports
    /// each non-selective couple as a warning on its downstream component.
    /// </summary>
    public class UseCaseVerifyRcdSelectivity : NetworkUseCase
    {
        public UseCaseVerifyRcdSelectivity(KernelController theParentController)
            : base(theParentController)
        {
            // Checking selectivity only reads calculation results, so a successful run must not
            // mark the network as needing recalculation.
            this.InvalidateNetworkIfUseCaseSuccess = false;
        }
      
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // Launch parameters are ignored; the check always runs on the current project as it
            // stands.
            return UseCaseTreatment();
        }

        protected virtual bool UseCaseTreatment()
        {
            // Stays true unless the network has not been calculated, so an empty result with no
            // warnings still counts as success.
            bool useCaseTreatmentOk = true;
          
            //Check Rcd Selectivity
            if (ParentController.CurrentProject.NetworkCalculationController != null && ParentController.CurrentProject.NetworkCalculationController.IsCalculated)
            {
                // The selectivity controller is created lazily, the first time a selectivity check
                // runs on the project.
                if (ParentController.CurrentProject.NetworkSelectivityController == null)
                {
                    ParentController.CurrentProject.NetworkSelectivityController = new NetworkSelectivityController();
                }

                // The latest calculation results must be handed over before the check, otherwise
                // selectivity would be judged on stale values.
                ParentController.CurrentProject.NetworkSelectivityController.UpdateComponentCalculationDictionary(ParentController.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary);

                ParentController.CurrentProject.NetworkSelectivityController.CheckRcdSelectivity();

                // Messages are grouped by downstream component id so they can be sent in network
                // order afterwards, not in dictionary order.
                Dictionary<Guid, Collection<SizingMessage>> sizingMessages = new Dictionary<Guid, Collection<SizingMessage>>();
                foreach (KeyValuePair<Guid, RcdCoupleDictionary> mutualisationTransformerProtectionCoupleDictionary in ParentController.CurrentProject.NetworkSelectivityController.RcdSelectivityNetworkDictionary)
                {
                    foreach (RcdCouple protectionCouple in mutualisationTransformerProtectionCoupleDictionary.Value.Values)
                    {
                        // Selectivity total or not applicable : no warning
                        if (protectionCouple.Selectivity != SelectivityStates.ApplicableButNotVerified &&  protectionCouple.Selectivity != SelectivityStates.NonApplicable && protectionCouple.Selectivity != SelectivityStates.Total)
                        {
                        // An RCD couple may have no upstream component; Guid.Empty and an empty
                        // name stand in for it. The outer key must exist in
                        // ExploitationModeDictionary or the indexer throws.
                        SizingMessage message = new SizingMessage(protectionCouple.DownStreamElectricalComponent.Id,
                            protectionCouple.UpStreamElectricalComponent != null ? protectionCouple.UpStreamElectricalComponent.Id : Guid.Empty,
                            "SRPController.UseCaseVerifySelectivity.Warning.NoRcdSelectivity",
                            ParentController.MessagesLocalizer,
                            MessageType.Selectivity,
                            protectionCouple.DownStreamElectricalComponent.Name,
                            ElectricalPropertyBuilder.Build(protectionCouple.UpStreamElectricalComponent != null ? protectionCouple.UpStreamElectricalComponent.Name.DisplayedValue : string.Empty),
                            ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary[mutualisationTransformerProtectionCoupleDictionary.Key].Name);

                        //Assign the messages to the targeted design electrical network component 
                        if (!sizingMessages.ContainsKey(protectionCouple.DownStreamElectricalComponent.Id))
                        {
                            sizingMessages.Add(protectionCouple.DownStreamElectricalComponent.Id, new Collection<SizingMessage>());
                        }
                        sizingMessages[protectionCouple.DownStreamElectricalComponent.Id].Add(message);
                        }
                    }
                }
                // Only components listed in OrderedElectricalNetworkComponents get their warnings
                // sent; messages for any other id are dropped.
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
