using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Kernel.UseCases.ElectricalNetworkConnectComponents class
    /// </summary>
    /// <remarks>
    /// Responsibilities :
    /// - To connect two components
    /// </remarks>
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        /// <summary>
        /// Check the mutualization possible between a merge of two NetBusbar and a coupler between source included in this two NetBusbar
        /// </summary>
        /// <param name="toCouplerBlock">Block contening the coupler</param>
        /// <param name="fromDistributionBlock">Block contening the NetBus</param>
        /// <returns>True if it's possible to do the merge</returns>
        protected bool CheckPossibleMutualisationForCoulperConnectionOnBusbar(CouplerBlock toCouplerBlock, DistributionBlock fromDistributionBlock)
        {
            // Dictionary to keep all mutualisation between source
            Dictionary<Guid, AskUserForMutualization> askUserForMutualizationDictionary = new Dictionary<Guid, AskUserForMutualization>();

            // List of all msg to display
            List<LocalizedMessage> listOfAllLocalizedMessages = new List<LocalizedMessage>();

            // Check the number of source in each ICouplable
            // => We can't have more than 4 source on mutualization
            bool okToMerge = true;

            // The distribution item must be a NetBusbar
            NetBusbar fromCouplable = fromDistributionBlock.DistributionItem as NetBusbar;

            // Only a NetBusbar distribution block is accepted, because the mutualization lookup
            // below needs a couplable busbar.
            if (fromCouplable == null)
            {
                throw new ArgumentException(@"Must be a NetBusbar DistributionBlock", "fromDistributionBlock");
            }

            // If both coupler terminals are connected, the second terminal's couplable replaces
            // the first one. If neither is connected, no mutualization is offered and only the
            // switch check below runs.
            ICouplable toCouplable = null;
            if (toCouplerBlock.FirstCouplerTerminal.ConnectedConnection != null)
            {
                toCouplable = toCouplerBlock.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(toCouplerBlock.FirstCouplerTerminal).OwnerComponent as ICouplable;
            }
            if (toCouplerBlock.SecondCouplerTerminal.ConnectedConnection != null)
            {
                toCouplable = toCouplerBlock.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(toCouplerBlock.SecondCouplerTerminal).OwnerComponent as ICouplable;
            }

            // If in the starting and ending couplable there are no coupler, it can be merged
            if (toCouplable != null)
            {
                // Get all starting couplable
                Collection<Kernel.ElectricalTopology.ICouplable> fromAllCouplables = CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(fromCouplable);
                // Each side is widened to every couplable already mutualized with it, so sources
                // anywhere in the existing coupled groups are considered, not only those on the
                // two busbars.
                Collection<Kernel.ElectricalTopology.ICouplable> toAllCouplables = CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(toCouplable);

                // Get all the source to test
                Collection<Kernel.ElectricalTopology.Terminal> fromListOfTerminalFromSource = new Collection<Kernel.ElectricalTopology.Terminal>();
                foreach (Kernel.ElectricalTopology.ICouplable fromCouplableItem in fromAllCouplables)
                {
                    foreach (Kernel.ElectricalTopology.Terminal fromTerminalsItem in fromCouplableItem.AllTerminals.Values)
                    {
                        fromListOfTerminalFromSource.Add(fromTerminalsItem);
                    }
                }

                Collection<Kernel.ElectricalTopology.Terminal> toListOfTerminalFromSource = new Collection<Kernel.ElectricalTopology.Terminal>();
                foreach (Kernel.ElectricalTopology.ICouplable toCouplableItem in toAllCouplables)
                {
                    foreach (Kernel.ElectricalTopology.Terminal toTerminalItem in toCouplableItem.AllTerminals.Values)
                    {
                        toListOfTerminalFromSource.Add(toTerminalItem);
                    }
                }

                // Get all mutualisation to ask the user
                foreach (Kernel.ElectricalTopology.Terminal fromTerminalItem in fromListOfTerminalFromSource)
                {
                    // Only connected feeding (Input) terminals can lead to a source. Other terminal types
                    // and loose terminals are skipped.
                    if (fromTerminalItem.Type == ElectricalTopology.TerminalType.Input && fromTerminalItem.ConnectedConnection != null)
                    {
                        SourceBlock fromSourceBlock = fromTerminalItem.ConnectedConnection.FindOppositeTerminal(fromTerminalItem).OwnerFunctionalBlock as SourceBlock;

                        if (fromSourceBlock != null)
                        {
                            foreach (Kernel.ElectricalTopology.Terminal toTerminalItem in toListOfTerminalFromSource)
                            {
                                if (toTerminalItem.Type == ElectricalTopology.TerminalType.Input && toTerminalItem.ConnectedConnection != null)
                                {
                                    SourceBlock toSourceBlock = toTerminalItem.ConnectedConnection.FindOppositeTerminal(toTerminalItem).OwnerFunctionalBlock as SourceBlock;

                                    // A pair qualifies only when both sources are standalone
                                    // (ParentManager equals PersonalManager), have the same
                                    // BlockType and both allow mutualization. Every from/to pair
                                    // is tested, so N matching sources on each side can produce
                                    // N×N questions. That is why the uniqueness check follows.
                                    if (toSourceBlock != null &&
                                        // ensures this is a single-block mutualizer on either side
                                        fromSourceBlock.ParentManager == fromSourceBlock.PersonalManager &&
                                        toSourceBlock.ParentManager == toSourceBlock.PersonalManager &&
                                        fromSourceBlock.BlockType == toSourceBlock.BlockType &&
                                        fromSourceBlock.CanMutualize() && toSourceBlock.CanMutualize())
                                    {
                                        // Ask user if he would like to mutualize

                                        AskUserForMutualization merge = new AskUserForMutualization(fromSourceBlock.ParentManager, toSourceBlock.ParentManager, null, Guid.NewGuid());
                                        // The new Guid links the question message to this entry
                                        // through ActionIdentifier, so the user's answer can be
                                        // traced back to the merge it stands for.
                                        askUserForMutualizationDictionary.Add(merge.Id, merge);

                                        // Create localized msg
                                        QuestionTitleMessage questionTitle = new QuestionTitleMessage("CTRL.USECASE.NETWORK.CONNECT.QUESTIONTITLE.DoMergeMutualSources", this.ParentController.MessagesLocalizer, Guid.Empty, (fromSourceBlock.ParentManager.MainSynchronizedFunctionalBlock as SourceBlock).Name);
                                        // The title message is created with Guid.Empty as its
                                        // identifier. The selection loops below look up only the
                                        // action messages through the dictionary.
                                        listOfAllLocalizedMessages.Add(questionTitle);

                                        // Create localized msg
                                        LocalizedMessage actionMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMergeMutualSources", this.ParentController.MessagesLocalizer, merge.Id, (fromSourceBlock.ParentManager.MainSynchronizedFunctionalBlock as SourceBlock).Name, (toSourceBlock.ParentManager.MainSynchronizedFunctionalBlock as SourceBlock).Name);
                                        listOfAllLocalizedMessages.Add(actionMessage);
                                    }
                                }
                            }
                        }
                    }
                }

                // Ask all msg to user and get all Mutualisation to do
                if (askUserForMutualizationDictionary.Count > 0)
                {
                    // Ask the user
                    MessagesNotifier.Instance.Notify(MessageBehavior.SimpleYesNoQuestion, listOfAllLocalizedMessages);

                    // Check if user doesn't select two mutualization for the same source
                    Dictionary<Guid, int> dictionaryForCheckingIfMutualisationForUniqueSource = new Dictionary<Guid, int>();
                    // This loop only counts selections and changes nothing. All selections are
                    // validated before the merge loop below changes the topology.
                    foreach (LocalizedMessage actionMessage in listOfAllLocalizedMessages)
                    {
                        if (actionMessage.ActionSelected == true)
                        {
                            // Source Id selected
                            Guid actionSource = (askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManager.MainSynchronizedFunctionalBlock as SourceBlock).Id;

                            if (!dictionaryForCheckingIfMutualisationForUniqueSource.ContainsKey(actionSource))
                            {
                                dictionaryForCheckingIfMutualisationForUniqueSource.Add(actionSource, 0);
                            }
                            dictionaryForCheckingIfMutualisationForUniqueSource[actionSource] += 1;
                        }
                    }

                    // Check if we have an action on the same source
                    foreach (KeyValuePair<Guid, int> dictionaryItem in dictionaryForCheckingIfMutualisationForUniqueSource)
                    {
                        // A source may join only one mutualization per connection. This is checked
                        // before any merge, so rejecting here leaves the network unchanged.
                        if (dictionaryItem.Value > 1)
                        {
                            // Notify error
                            LocalizedMessage errorMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.SourceCanBeInOnlyOneMutualisation", this.ParentController.MessagesLocalizer);
                            MessagesNotifier.Instance.Notify(MessageBehavior.Error, errorMessage);
                            return false;
                        }
                    }

                    // Check the size limit of every selected merge before changing anything
                    Dictionary<ElectricalTopology.ISynchronizedFunctionalBlockManager, int> plannedManagerSizes = new Dictionary<ElectricalTopology.ISynchronizedFunctionalBlockManager, int>();
                    foreach (LocalizedMessage actionMessage in listOfAllLocalizedMessages)
                    {
                        if (actionMessage.ActionSelected == true)
                        {
                            AskUserForMutualization plannedMerge = askUserForMutualizationDictionary[actionMessage.ActionIdentifier];
                            if (plannedMerge.SynchronizedFunctionalBlockManager != null && plannedMerge.SynchronizedFunctionalBlockManagerToMergeWith != null)
                            {
                                int fromCount;
                                if (!plannedManagerSizes.TryGetValue(plannedMerge.SynchronizedFunctionalBlockManager, out fromCount))
                                {
                                    fromCount = plannedMerge.SynchronizedFunctionalBlockManager.SynchronizedFunctionalBlocks.Count;
                                }
                                int toCount;
                                if (!plannedManagerSizes.TryGetValue(plannedMerge.SynchronizedFunctionalBlockManagerToMergeWith, out toCount))
                                {
                                    toCount = plannedMerge.SynchronizedFunctionalBlockManagerToMergeWith.SynchronizedFunctionalBlocks.Count;
                                }
                                if (fromCount + toCount > 4)
                                {
                                    // Notify error
                                    LocalizedMessage errorMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.MaxNumberOfSourceInMutualSourceReached", this.ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(4));
                                    MessagesNotifier.Instance.Notify(MessageBehavior.Error, errorMessage);
                                    return false;
                                }
                                plannedManagerSizes[plannedMerge.SynchronizedFunctionalBlockManagerToMergeWith] = fromCount + toCount;
                            }
                        }
                    }

                    // Merge source with user choice
                    foreach (LocalizedMessage actionMessage in listOfAllLocalizedMessages)
                    {
                        if (actionMessage.ActionSelected == true)
                        {
                            if (askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManager != null && askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManagerToMergeWith != null)
                            {
                                // The limit counts blocks from both managers together, so a group
                                // of 3 merging with a group of 2 gives 5 and is refused, while 2
                                // plus 2 gives 4 and is allowed. Once this sets okToMerge to false
                                // it never becomes true again, so the break below ends the loop
                                // and the method returns false.
                                if (askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManager.SynchronizedFunctionalBlocks.Count + askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManagerToMergeWith.SynchronizedFunctionalBlocks.Count > 4)
                                {
                                    // Notify error
                                    LocalizedMessage errorMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.MaxNumberOfSourceInMutualSourceReached", this.ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(4));
                                    MessagesNotifier.Instance.Notify(MessageBehavior.Error, errorMessage);
                                    okToMerge = false;
                                }

                                // Update to the destination manager
                                IEnumerable<ElectricalProperty> oldManagerProperty = new List<ElectricalProperty>();
                                if (okToMerge)
                                {
                                    // ToList takes a snapshot because the loop changes manager
                                    // membership through RemoveSynchronizedFunctionalBlock and
                                    // AddSynchronizedFunctionalBlock while it runs.
                                    foreach (ISynchronizedFunctionalBlock theISynchronizedFunctionalBlock in askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManager.SynchronizedFunctionalBlocks.ToList())
                                    {
                                        // If the mutualized source have one main source, we need to remove it
                                        if (theISynchronizedFunctionalBlock.ParentManager != theISynchronizedFunctionalBlock.PersonalManager)
                                        {
                                            theISynchronizedFunctionalBlock.ParentManager.RemoveSynchronizedFunctionalBlock(theISynchronizedFunctionalBlock);
                                        }

                                        // Update the block manager for new data (in the good order)
                                        var currentElectricalProperty = askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManagerToMergeWith.AddSynchronizedFunctionalBlock(theISynchronizedFunctionalBlock);
                                        // Union drops duplicates, so a property returned for
                                        // several moved blocks is warned about only once below.
                                        oldManagerProperty = oldManagerProperty.Union(currentElectricalProperty);
                                    }

                                    // Erase all manual choice for the merged mutualization
                                    this.EraseManualChoiceInMutualisation(askUserForMutualizationDictionary[actionMessage.ActionIdentifier].SynchronizedFunctionalBlockManagerToMergeWith);

                                    // Warn about the properties unlocked by the mutualisation
                                    foreach (ElectricalProperty electricalProperty in oldManagerProperty)
                                    {
                                        // Only properties owned by an ElectricalComponent that is
                                        // found in the current network produce a warning. The
                                        // others are ignored without any message.
                                        var electricalComponent = electricalProperty.OwnerObject as ElectricalComponent;
                                        if (electricalComponent != null)
                                        {
                                            var electricalNetworkComponent = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id);
                                            if (electricalNetworkComponent != null)
                                            {
                                                LocalizedMessage errorMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.PropertyUnlockedWhileMutualisation", this.ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(electricalProperty.ShortLabel), electricalNetworkComponent.Name);
                                                MessagesNotifier.Instance.Notify(MessageBehavior.Warning, errorMessage);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This is reached only after the size limit has failed, so any
                                    // choices the user selected later in the list are not applied.
                                    // Merges already applied earlier in this loop are not undone.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // If the merge is still possible, check the coupler switches
            if (okToMerge)
            {
                CouplerBlock theCouplerBlock = toCouplerBlock;
                DistributionBlock theSecondDistributionBlock = null;
                ICouplable firstCouplable = null;
                ICouplable secondCouplable = null;

                // Get the other distribution block
                if (theCouplerBlock.FirstCouplerTerminal != null && theCouplerBlock.FirstCouplerTerminal.ConnectedConnection != null)
                {
                    theSecondDistributionBlock = theCouplerBlock.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(theCouplerBlock.FirstCouplerTerminal).OwnerFunctionalBlock as DistributionBlock;

                    // If the opposite block is the busbar being connected, the coupler would loop
                    // back onto itself. The couplables stay null and the switch check is skipped.
                    if (theSecondDistributionBlock != null && theSecondDistributionBlock != fromDistributionBlock)
                    {
                        firstCouplable = fromDistributionBlock.DistributionItem as ICouplable;
                        secondCouplable = theSecondDistributionBlock.DistributionItem as ICouplable;
                    }
                }
                else if (theCouplerBlock.SecondCouplerTerminal != null && theCouplerBlock.SecondCouplerTerminal.ConnectedConnection != null)
                {
                    theSecondDistributionBlock = theCouplerBlock.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(theCouplerBlock.SecondCouplerTerminal).OwnerFunctionalBlock as DistributionBlock;

                    if (theSecondDistributionBlock != null && theSecondDistributionBlock != fromDistributionBlock)
                    {
                        firstCouplable = fromDistributionBlock.DistributionItem as ICouplable;
                        secondCouplable = theSecondDistributionBlock.DistributionItem as ICouplable;
                    }
                }

                // The switch check runs only when the coupler already reaches a second, different
                // busbar. Otherwise okToMerge is returned unchanged.
                if (firstCouplable != null && secondCouplable != null)
                {
                    var switchItem = theCouplerBlock.FirstSwitchItem;
                    if (switchItem != null)
                    {
                        foreach (var exploitationSwitch in switchItem.ExploitationElectricalComponentDictionary.Values)
                        {
                            // Every exploitation entry of the first switch item is cast to
                            // IExploitationSwitchCoordinated, because the coordinator works on
                            // that view.
                            var exploitationSwitchCoordinated = (IExploitationSwitchCoordinated)exploitationSwitch;
                            // Only exploitation modes in which the coupler switch is closed are
                            // tested. One mode whose switch cannot be closed between the two
                            // couplables is enough to refuse the merge.
                            if (theCouplerBlock.OwnedCoordinator.IsClosed(exploitationSwitchCoordinated.ExploitationModeId)
                                && NetCouplingSwitchCoordinator.CannotCloseSwitchBetweenCouplables(exploitationSwitchCoordinated, theCouplerBlock, firstCouplable, secondCouplable))
                            {
                                okToMerge = false;
                                break;
                            }
                        }
                    }
                }
            }

            return okToMerge;
        }

        /// <summary>
        /// Erase manual choice on function block manager
        /// </summary>
        /// <param name="theISynchronizedFunctionalBlockManager"></param>
        private List<ElectricalNetworkComponent> EraseManualChoiceInMutualisation(ElectricalTopology.ISynchronizedFunctionalBlockManager theISynchronizedFunctionalBlockManager)
        {
            var erasedComponents = new List<ElectricalNetworkComponent>();

            foreach (ISynchronizedFunctionalBlock mutualFunctionBlockItem in theISynchronizedFunctionalBlockManager.SynchronizedFunctionalBlocks)
            {
                // Erase the Manual Choice on each component
                // Loop on all component
                foreach (ElectricalNetworkComponent electricalNetworkComponent in ((ComponentsGroup)mutualFunctionBlockItem).ElectricalComponents.Values)
                {
                    // Erase the manual component result if there is one
                    bool hasErased = false;
                    if (electricalNetworkComponent != null && electricalNetworkComponent.SizingResult != null)
                    {
                        // Only manual choices are cleared. Results of any other choice type are kept.
                        if (electricalNetworkComponent.SizingResult.IsManualChoice)
                        {
                            var useCase = (UseCaseSetManualChoiceController)this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
                            // Passing null as the choice sends the component back to automatic
                            // selection through the normal manual-choice use case, so that use
                            // case's side effects also apply.
                            useCase.LaunchUseCase(electricalNetworkComponent, null, false);
                            hasErased = true;
                        }
                    }

                    // Erase the manual rcd component result if there is one
                    var hasRcdResult = electricalNetworkComponent as IHasRcdResult;
                    // The residual current device result is handled separately from the main
                    // sizing result. A component may have one cleared, both, or neither.
                    if (hasRcdResult != null && hasRcdResult.RcdSizingResult != null)
                    {
                        if (hasRcdResult.RcdSizingResult.IsManualChoice)
                        {
                            var useCase = (UseCaseSetRcdManualChoiceController)this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController);
                            useCase.LaunchUseCase(electricalNetworkComponent, null, false);
                            hasErased = true;
                        }
                    }

                    // End of this component
                    if (hasErased)
                    {
                        erasedComponents.Add(electricalNetworkComponent);
                    }
                }
            }

            return erasedComponents;
        }
    }
}
