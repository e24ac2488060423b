// Using directives.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;


namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        #region Utherfunction
        /// <summary>
        /// Check if the busbar dont have a polarity that it must have (By checking the polarity of the busbar with the connection information
        /// </summary>
        private bool CheckBusbarConnexionRules(NetBusbar netBusbar)
        {
            // Returns true when the busbar polarity is Unknown or is among the values still
            // allowed after the narrowing below; on failure the error message is sent before
            // returning false.
            bool retourBusbar = true;
            Busbar busbar = netBusbar.ElectricalComponent;
            bool aChildDevice = false;
            int conflictModel = 1;
            // Only sink terminals narrow the allowed polarities; source terminals and any other
            // terminal type are skipped. conflictModel goes 1 (no narrowing), 2 (Mixed seen) or 3
            // (Fixed_2P or Neutral seen), and a later Mixed never lowers a 3 back to 2.
            foreach (Terminal aTerminal in netBusbar.AllTerminals.Values)
            {
                if (aTerminal.Type != TerminalType.ElectricalSource)
                {
                    if (aTerminal.Type == TerminalType.ElectricalSink)
                    {
                        if (aTerminal.Polarity == PolarityEnumeration.Fixed_3P)
                            aChildDevice = true;
                        else if (aTerminal.Polarity == PolarityEnumeration.Fixed_2P)
                        {
                            aChildDevice = true;
                            conflictModel = 3;

                        }
                        else if (aTerminal.Polarity == PolarityEnumeration.Neutral)
                            conflictModel = 3;
                        else if (aTerminal.Polarity == PolarityEnumeration.Mixed && conflictModel == 1)
                            conflictModel = 2;
                    }
                }
            }

            //verif si c'est une pile si oui on authorise les null comme du neutral entrant
            bool isABusbarStack = false;
            // When the upstream block is one of these busbar-fed source kinds, Fixed_3P and Mixed
            // are ruled out just as for conflictModel 3.
            if ((_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarSynchronizedSource)
                || (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarTransferSwitch)
                || (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarTransferSwitchSource)
                || (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarPowerSupplyUnit)
                || (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarDER))
            {
                isABusbarStack = true;
            }


            // An Unknown busbar polarity is never checked, so the connection is accepted whatever
            // the sinks are.
            if (busbar.Polarity.Value != PolarityEnumeration.Undefined.ToString())
            {
                // The allowed values start from the property's full value list and are only ever
                // removed. For example, a Fixed_2P sink sets both aChildDevice and conflictModel
                // 3, which removes Neutral, Mixed and Fixed_3P, so only the values left in that
                // list are accepted.
                Dictionary<string, string> awaitedValues = (Dictionary<string, string>)busbar.Polarity.GetValueList();
                if (aChildDevice)
                {
                    awaitedValues.Remove(PolarityEnumeration.Neutral.ToString());
                    awaitedValues.Remove(PolarityEnumeration.Mixed.ToString());
                }
                if (conflictModel != 1)
                {
                    if (conflictModel == 2)
                        awaitedValues.Remove(PolarityEnumeration.Fixed_3P.ToString());
                    else if (conflictModel == 3)
                    {
                        awaitedValues.Remove(PolarityEnumeration.Fixed_3P.ToString());
                        awaitedValues.Remove(PolarityEnumeration.Mixed.ToString());
                    }

                }
                if (isABusbarStack)
                {
                    awaitedValues.Remove(PolarityEnumeration.Fixed_3P.ToString());
                    awaitedValues.Remove(PolarityEnumeration.Mixed.ToString());
                }

                // The busbar's current value is looked up as a key, so the keys of the value list
                // must hold the enum names as produced by ToString.
                if (!awaitedValues.ContainsKey(busbar.Polarity.Value))
                {


                    SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.BusbarPolarityForbiddenConnexionPolarityWithContext", MessageBehavior.ErrorWithContext,
                                       busbar.Polarity);
                    retourBusbar = false;
                }
            }
            return retourBusbar;
        }

        /// <summary>
        /// Check if there is possible mutualisation on a busbar connection
        /// </summary>
        protected bool CheckPossibleMutualisationOnBusbarConnection(FunctionalBlock toDistributionBlock, FunctionalBlock fromSourceBlock)
        {
            #region Initialisation
            // Each offered mutualisation is keyed by a fresh Guid, and the same Guid is the
            // ActionIdentifier of its question message, which is how the user's answer is matched
            // back to it.
            Dictionary<Guid, AskUserForMutualization> mutualisationToApply = new Dictionary<Guid, AskUserForMutualization>();
            List<LocalizedMessage> mutualisationLocalizedMessage = new List<LocalizedMessage>();
            bool newLoad = false;
            // This counter is only incremented and not read again in this method.
            int nbAlreadyConnectedFunctionalBlock = 0;
            bool mutualisationOk = true;
            #endregion
            Collection<Terminal> allTerminalConnected = new Collection<Terminal>();
            // The cast with as gives null for a block that is not a DistributionBlock, so
            // dereferencing it would throw NullReferenceException rather than the
            // ArgumentException below.
            NetBusbar toNetBusbar = (toDistributionBlock as DistributionBlock).DistributionItem as NetBusbar;
            if (toNetBusbar == null)
                throw new ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");

            // Terminals are gathered from every mutualizer coupled to the busbar, not only from
            // the busbar itself.
            foreach (ICouplable coupleMutualizer in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(toNetBusbar))
            {
                foreach (Terminal b in coupleMutualizer.AllTerminals.Values)
                {
                    allTerminalConnected.Add(b);
                }
            }
            #region for each functionnalBlock that is already connected on the busbar
            foreach (Terminal currentTerminal in allTerminalConnected)
            {
                if ((currentTerminal.Type == TerminalType.ElectricalSource || currentTerminal.Type == TerminalType.Input) && currentTerminal.ConnectedConnection != null)
                {
                    Terminal aTerminal = currentTerminal.ConnectedConnection.FindOppositeTerminal(currentTerminal);
                    if (aTerminal != null)
                    {
                        SourceBlock alreadyConnectToMutualizer = aTerminal.OwnerFunctionalBlock as SourceBlock;
                        // A source whose ParentManager is not its PersonalManager is already in a
                        // mutualisation, so it cannot be offered again. The comment in the code
                        // also says a source cannot be both mutualised and consumed in the same
                        // network.
                        if (alreadyConnectToMutualizer != null && alreadyConnectToMutualizer.ParentManager == alreadyConnectToMutualizer.PersonalManager) // on ne peut pas mutualiser une source qui est a la fois mutualiseé mais consommé dans le mm reseau
                        {
                            ++nbAlreadyConnectedFunctionalBlock;
                            // An offer is made only for a source of the same block type, and only
                            // when the new source can mutualize. Each matching source adds one
                            // title message and one question message.
                            if (alreadyConnectToMutualizer.BlockType == fromSourceBlock.BlockType && fromSourceBlock.CanMutualize())
                            {
                                // The cast throws InvalidCastException if the new source does not
                                // implement ISynchronizedFunctionalBlock.
                                AskUserForMutualization askMutualization = new AskUserForMutualization(alreadyConnectToMutualizer.ParentManager, fromSourceBlock as SourceBlock, Guid.NewGuid());
                                mutualisationToApply.Add(askMutualization.Id, askMutualization);
                                QuestionTitleMessage titre = new QuestionTitleMessage("CTRL.USECASE.NETWORK.CONNECT.QUESTIONTITLE.DoMutualizeSources", ParentController.MessagesLocalizer, Guid.Empty, fromSourceBlock.Name);
                                mutualisationLocalizedMessage.Add(titre);
                                LocalizedMessage AMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources",
                                                      ParentController.MessagesLocalizer, askMutualization.Id, alreadyConnectToMutualizer.Name);
                                mutualisationLocalizedMessage.Add(AMessage);

                            }

                        }
                        else
                        {
                            if (aTerminal.OwnerFunctionalBlock is InterconnectionBlock)
                            {
                                ++nbAlreadyConnectedFunctionalBlock;
                            }
                        }

                    }
                }
                else if (currentTerminal.ConnectedConnection != null && newLoad == false) //true if there is already a connection on the busbar with a no protection device
                {
                    Terminal aTerminal = currentTerminal.ConnectedConnection.FindOppositeTerminal(currentTerminal);
                    if (aTerminal != null)
                    {
                        FunctionalBlock currentFunctionalBlock = aTerminal.OwnerFunctionalBlock;
                        // The cast with as gives null when the block does not implement
                        // IHasFirstLVSwitchgear, so the member access would throw
                        // NullReferenceException.
                        NetCircuitBreaker cb = (currentFunctionalBlock as IHasFirstLVSwitchgear).FirstLVSwitchgearItem as NetCircuitBreaker;
                        NetFuseCombinationUnit fcu = (currentFunctionalBlock as IHasFirstLVSwitchgear).FirstLVSwitchgearItem as NetFuseCombinationUnit;
                        if (cb != null)
                            if (cb.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.None.ToString())
                                newLoad = true;
                        if (fcu != null)
                            if (fcu.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.None.ToString())
                                newLoad = true;

                    }
                }
            }
            #endregion

            #region if one or more mutualisation are possible

            if (mutualisationToApply.Count > 0)
            {
                // The notifier is expected to set ActionSelected on each question message from the
                // user's answers.
                MessagesNotifier.Instance.Notify(MessageBehavior.Question | MessageBehavior.Title | MessageBehavior.CancelBehavior, mutualisationLocalizedMessage);


                int nbMessageTrue = 0;
                foreach (LocalizedMessage aLocalizedMessage in mutualisationLocalizedMessage)
                {
                    // Title messages carry no choice, so they are left out of the count.
                    if (!(aLocalizedMessage is QuestionTitleMessage) && (aLocalizedMessage.ActionSelected))
                    {
                        ++nbMessageTrue;
                    }
                }

                //On ne peut pas avoir plus de 1 mutualisation a la fois
                if (nbMessageTrue > 1)
                {
                    // Choosing more than one source to merge with is rejected: an error is shown
                    // and the method returns false without applying any merge.
                    LocalizedMessage manyTrue = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.SourceCanBeInOnlyOneMutualisation", ParentController.MessagesLocalizer);
                    MessagesNotifier.Instance.Notify(MessageBehavior.Error, manyTrue);
                    return false;
                }
                else
                {
                    foreach (LocalizedMessage aLocalizedMessage in mutualisationLocalizedMessage)
                    {
                        if (!(aLocalizedMessage is QuestionTitleMessage) && (aLocalizedMessage.ActionSelected))
                        {
                            bool shouldRestart = false;
                            try
                            {
                                // The tracked transaction is ended before the merge, and the
                                // finally block reopens it even if the merge throws, so the
                                // controller is always left inside a transaction.
                                if (ParentController.IsUseCaseRollBackTrackingEnabled)
                                {
                                    ParentController.EndTransaction();
                                    shouldRestart = true;
                                }

                                if (mutualisationToApply[aLocalizedMessage.ActionIdentifier].SynchronizedFunctionalBlockManager != null)
                                {
                                    // With more than 3 sources already synchronized, adding one
                                    // more would go past the maximum of 4 that the message
                                    // reports. In that case nothing is added and the method
                                    // returns false.
                                    if (mutualisationToApply[aLocalizedMessage.ActionIdentifier].SynchronizedFunctionalBlockManager.SynchronizedFunctionalBlocks.Count > 3)
                                    {
                                        LocalizedMessage message = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.MaxNumberOfSourceInMutualSourceReached",
                                            ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(4));
                                        MessagesNotifier.Instance.Notify(MessageBehavior.Error, message);
                                        mutualisationOk = false;
                                    }


                                    Collection<ElectricalProperty> properties = null;
                                    if (mutualisationOk)
                                    {

                                        // Add source to synchronized block



                                        properties = mutualisationToApply[aLocalizedMessage.ActionIdentifier].SynchronizedFunctionalBlockManager.AddSynchronizedFunctionalBlock(mutualisationToApply[aLocalizedMessage.ActionIdentifier].SynchronizedFunctionalBlock);

                                        // Any manual choice in the mutualisation is cleared after
                                        // the new block is added.
                                        EraseManualChoiceInMutualisation(mutualisationToApply[aLocalizedMessage.ActionIdentifier].SynchronizedFunctionalBlockManager);

                                        // Each property that comes back from the add is reported
                                        // as a warning naming its network component. Properties
                                        // not owned by a component found in the current network
                                        // are skipped silently.
                                        foreach (ElectricalProperty aProperty in properties)
                                        {
                                            ElectricalComponent component = aProperty.OwnerObject as ElectricalComponent;
                                            if (component != null)
                                            {
                                                ElectricalNetworkComponent ELcomponent = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(component.Id);
                                                if (ELcomponent != null)
                                                {
                                                    LocalizedMessage lockedMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.PropertyUnlockedWhileMutualisation", ParentController.MessagesLocalizer,
                                                        ElectricalPropertyBuilder.Build(aProperty.ShortLabel), ELcomponent.Name);
                                                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, lockedMessage);
                                                }
                                            }
                                        }

                                        // A feeder without protection only raises an error here;
                                        // the merge has already been applied and the method still
                                        // returns true.
                                        if (newLoad)
                                        {
                                            LocalizedMessage newLoadMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.NoProtectionIsNotApplicable", ParentController.MessagesLocalizer, null);
                                            MessagesNotifier.Instance.Notify(MessageBehavior.Error, newLoadMessage);
                                            break;
                                        }
                                    }


                                }
                                // At most one selected mutualisation is applied, and the loop
                                // stops at the first one.
                                break;
                            }
                            finally
                            {
                                if (shouldRestart)
                                {
                                    ParentController.BeginTransaction();
                                }
                            }
                        }
                    }
                }
            }

            #endregion
            return mutualisationOk;
        }



        #endregion
    }
}
