using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Represents a use case removing a functional block from the electrical network.
    /// </summary>
    public class UseCaseElectricalNetworkRemoveFunctionalBlock : NetworkUseCase
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UseCaseElectricalNetworkRemoveFunctionalBlock class.
        /// </summary>
        /// <param name="theParentController">A controller on which declare the use case.</param>
        /// <remarks>The use case is automatically declared on the specified controller.</remarks>
        /// <remarks>This constructor construct a UseCaseDesign specialized use case and defines its context.</remarks>
        public UseCaseElectricalNetworkRemoveFunctionalBlock(KernelController theParentController)
            : base(theParentController)
        {
        }
        #endregion // Constructors
        #region Services

        /// <summary>
        /// Checks whether a use case can be applicable with the specified launch parameters.
        /// </summary>
        /// <param name="launchParameters">A parameter array sent to the standard check preconditions use case method.</param>
        /// <returns><c>true</c> if the use case is applicable, <c>false</c> otherwise.</returns>
        /// <remarks>The array must match the specific method 
        /// CheckPreconditions overload. 
        /// The parameter types and order are defined within the specific method.</remarks>
        protected override Boolean CheckPreconditions(params Object[] launchParameters)
        {
            // The first launch parameter must be a FunctionalBlock; any other type throws
            // InvalidCastException rather than returning false.
            return this.CheckPreconditions((FunctionalBlock)launchParameters[0]);
        }

        /// <summary>
        /// Checks whether this use case is applicable.
        /// </summary>
        /// <param name="theFunctionalBlockToRemove">The theFunctionalBlockToRemove parameter is the network functionalBlock to remove form network.</param>
        /// <returns><c>true</c> if this use case is applicable, <c>false</c> otherwise.</returns>
        /// <remarks>This use case is applicable if the functional block is existing.</remarks>
        public Boolean CheckPreconditions(NetworkItem theFunctionalBlockToRemove)
        {
            // The block counts as removable only if the current network holds a functional block
            // under the same Id.
            Boolean result = false;
            if (theFunctionalBlockToRemove == null)
            {
                throw new System.ArgumentNullException("theFunctionalBlockToRemove");
            }
            // The lookup goes by Id, not by reference, so a different instance carrying a
            // registered Id also passes.
            if (this.ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(theFunctionalBlockToRemove.Id))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Starts a use case treatment with the specified launch parameters.
        /// </summary>
        /// <param name="launchParameters">A parameter array sent to the standard use case treatment method.</param>
        /// <returns><c>true</c> if the standard use case treatment method ends successfully, <c>false</c> otherwise.</returns>
        /// <remarks>The array must match the specific standard 
        /// UseCaseTreatment overload. 
        /// The parameter types and order are defined within the specific standard method.</remarks>
        protected override Boolean UseCaseTreatment(params Object[] launchParameters)
        {
            // The array is cast the same way as in CheckPreconditions, so both must be launched
            // with the same parameter layout.
            return this.UseCaseTreatment((FunctionalBlock)launchParameters[0]);
        }

        /// <summary>
        /// Starts a design treatment.
        /// </summary>
        /// <param name="theFunctionalBlockToRemove">The theFunctionalBlockToRemove parameter is the network functionalBlock to remove form network.</param>
        /// <returns><c>true</c> if the standard use case treatment method ends successfully, <c>false</c> otherwise.</returns>
        protected virtual Boolean UseCaseTreatment(FunctionalBlock theFunctionalBlockToRemove)
        {
            if (theFunctionalBlockToRemove == null)
            {
                throw new System.ArgumentNullException("theFunctionalBlockToRemove");
            }

            // First manage mutualized synchronized functional blocks.
            if (this.MutualisationAvaiable)
            {
                // A source block is handled only as a mutualized source; couplers are only checked
                // when the block is not a source.
                SourceBlock fromSourceBlock = (theFunctionalBlockToRemove as SourceBlock);
                // If it was a mutualized source, remove properly to the mutualization parent.
                if (fromSourceBlock != null)
                {
                    RemoveBlockFromParentMutualisation(fromSourceBlock);
                }
                // Else test if we must split mutualized sources.
                else
                {
                    ICoupler iCoupler = (theFunctionalBlockToRemove as ICoupler);
                    // Only couplers flagged as mutualizers can join sources on both sides, so
                    // other couplers leave the synchronized sets untouched.
                    if ((iCoupler != null) && (iCoupler.IsMutualizer == true))
                    {
                        SplitMutualisationWhenCouplerIsRemoved(iCoupler);
                    }
                }
            }

            DistributionBlock distributionBlock = theFunctionalBlockToRemove as DistributionBlock;
            if (distributionBlock != null)
            {
                if (this.MutualisationAvaiable)
                {
                    // Each source that feeds this distribution block through an input terminal is
                    // detached from its shared manager before the block goes away.
                    foreach (Terminal coupledTerminal in distributionBlock.AllTerminals.Values)
                    {
                        if (coupledTerminal.Type == TerminalType.Input)
                        {
                            if (coupledTerminal.ConnectedConnection != null)
                            {
                                Terminal connector = coupledTerminal.ConnectedConnection.FindOppositeTerminal(coupledTerminal);
                                if (connector != null)
                                {
                                    SourceBlock sourceBlock = connector.OwnerFunctionalBlock as SourceBlock;
                                    // A source whose ParentManager is its PersonalManager is the
                                    // master of its group and is left as it is; only slaved
                                    // sources are removed from a foreign manager.
                                    if ((sourceBlock != null) && (sourceBlock.ParentManager != null) && (sourceBlock.ParentManager != sourceBlock.PersonalManager))
                                    {
                                        sourceBlock.ParentManager.RemoveSynchronizedFunctionalBlock(sourceBlock);
                                    }
                                }
                            }
                        }
                    }
                }

                // Remove all flags on adjacent circuit breakers if theFunctionalBlockToRemove is a DistributionBlock.
                if (theFunctionalBlockToRemove.LastOutputTerminal != null)
                {
                    NetBtsDistribution netBtsDistribution = theFunctionalBlockToRemove.LastOutputTerminal.OwnerComponent as NetBtsDistribution;
                    if (netBtsDistribution != null)
                    {
                        // The terminals are taken from the electrical component of the trunking,
                        // not from the functional block being removed.
                        foreach (Terminal terminal in netBtsDistribution.ElectricalNetworkComponent.AllTerminals.Values)
                        {
                            if (terminal.ConnectedConnection != null)
                            {
                                NetCircuitBreaker netCircuitBreaker = terminal.ConnectedConnection.NetworkComponentInput as NetCircuitBreaker;
                                NetFuseCombinationUnit netFuseCombinationUnit = terminal.ConnectedConnection.NetworkComponentInput as NetFuseCombinationUnit;
                                // A connection yields at most one of the two kinds; the breaker is
                                // checked first.
                                if (netCircuitBreaker != null)
                                {
                                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                }
                                else if (netFuseCombinationUnit != null)
                                {
                                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                }
                            }
                        }
                    }
                }
            }

            // The chosen solutions are cleared before removal so that no equipment choice stays
            // attached to a block outside the network.
            CapacitorBlock capacitorBlock = theFunctionalBlockToRemove as CapacitorBlock;
            if (capacitorBlock != null)
            {
                if (capacitorBlock.CapacitorItem != null)
                {
                    capacitorBlock.CapacitorItem.ChooseCurrentSolution = null;
                }
            }

            UpsBlock upsBlock = theFunctionalBlockToRemove as UpsBlock;
            if (upsBlock != null)
            {
                if (upsBlock.InnerUps != null)
                {
                    upsBlock.InnerUps.ChooseCurrentSolution = null;
                }
            }

            // A source block can carry both a transformer and a source item, so each one is
            // cleared on its own.
            SourceBlock sourceBlock2 = theFunctionalBlockToRemove as SourceBlock;
            if (sourceBlock2 != null)
            {
                if (sourceBlock2.TransformerItem != null)
                {
                    sourceBlock2.TransformerItem.ChooseCurrentSolution = null;
                }
                if (sourceBlock2.SourceItem != null)
                {
                    sourceBlock2.SourceItem.ChooseCurrentSolution = null;
                }
            }

            LVTransformerBlock transformerBlock = theFunctionalBlockToRemove as LVTransformerBlock;
            if (transformerBlock != null)
            {
                if (transformerBlock.TransformerItem != null)
                {
                    // The rated power lock is released along with the chosen solution.
                    transformerBlock.TransformerItem.ChooseCurrentSolution = null;
                    transformerBlock.TransformerItem.ElectricalComponent.Sr.IsLocked = false;
                }
            }

            // Remove the functional block.
            this.ParentController.CurrentProject.CurrentElectricalNetwork.Remove(theFunctionalBlockToRemove);

            // Reclaculated terminal properties.
            this.ParentController.ResetComponentElectricalPropertiesDelegate(theFunctionalBlockToRemove);

            // The ElectricalNetwork as become incoherent depending on the removal.
            foreach (ElectricalNetworkComponent electricalNetworkComponent in theFunctionalBlockToRemove.ElectricalComponents.Values)
            {
                electricalNetworkComponent.CleanAllEvents();
            }
            return true;
        }

        /// <summary>
        /// Launches a use case with the specified parameters.
        /// </summary>
        /// <param name="theFunctionalBlockToRemove">The theFunctionalBlockToRemove parameter is the network functionalBlock to remove form network.</param>
        /// <returns><c>true</c> if the use case is applicable and starts, otherwise <c>false</c>.</returns>
        /// <remarks>The method only call standard launch use case method by defining parameter array.</remarks>
        public Boolean LaunchUseCase(FunctionalBlock theFunctionalBlockToRemove)
        {
            // The null check is repeated here so that the error names this parameter before the
            // parameter array is built.
            if (theFunctionalBlockToRemove == null)
            {
                throw new System.ArgumentNullException("theFunctionalBlockToRemove");
            }
            return base.LaunchUseCase(theFunctionalBlockToRemove);
        }

        /// <summary>
        /// This method, when implemented :
        /// On the 1st source block, if it has no parentManager : stop treatment without warning.
        /// If it is a syncho slave : remove it easily.
        /// If it was a synchronize master, split synchronized functional block 
        /// - Remove all slaves found.
        /// - Connect them to another source block that will be marked then as the new synchronized block master.
        /// </summary>
        /// <param name="fromSourceBlock">the source to remove.</param>
        public static void RemoveBlockFromParentMutualisation(SourceBlock fromSourceBlock)
        {
            // Return if the source block has no references to a manager.
            if (fromSourceBlock.ParentManager == null)
            {
                return;
            }
            // If it is a standard slaved, the removal is easy.
            if (fromSourceBlock.ParentManager != fromSourceBlock.PersonalManager)
            {
                fromSourceBlock.ParentManager.RemoveSynchronizedFunctionalBlock(fromSourceBlock);
            }
                // Else we need to spread the rest of functional block to a new mutualization.
            else
            {
                // Search for a replace source block.
                ISynchronizedFunctionalBlock replacementBlock = null;
                // The members are copied into a list first, because the manager's collection is
                // changed in the next loop.
                List<ISynchronizedFunctionalBlock> toBeMoved = new List<ISynchronizedFunctionalBlock>();
                foreach (ISynchronizedFunctionalBlock syncFunctionalBlock in fromSourceBlock.ParentManager.SynchronizedFunctionalBlocks)
                {
                    // The replacement is the first member other than the removed source, in the
                    // manager's enumeration order.
                    if (syncFunctionalBlock != fromSourceBlock)
                    {
                        toBeMoved.Add(syncFunctionalBlock);
                        if (replacementBlock == null)
                        {
                            replacementBlock = syncFunctionalBlock;
                        }
                    }
                }
                // Set the new mutualization. 
                foreach (ISynchronizedFunctionalBlock syncFunctionalBlock in toBeMoved)
                {
                    if (replacementBlock != null)
                    {
                        // The replacement comes first in toBeMoved, so it is detached before any
                        // other block is added. The later adds go through its ParentManager as it
                        // stands after that removal.
                        if (syncFunctionalBlock == replacementBlock)
                        {
                            replacementBlock.ParentManager.RemoveSynchronizedFunctionalBlock(
                                syncFunctionalBlock);
                        }
                        else
                        {
                            // Every other former member is attached to the replacement's manager.
                            replacementBlock.ParentManager.AddSynchronizedFunctionalBlock(syncFunctionalBlock);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method, when implemented : 
        /// Search all couplables connected each on one terminal of this coupler.
        /// Then, for all mutualizers conected on couplers, if their is another coupler connected in the chain, disjoin them into for each fork of mutualizer.
        /// ie connect the mutualized sources of each one to new source block mutualizer.
        /// The coupler is considered as no more existing for the network, the topology is updated accordingly.
        /// </summary>
        /// <param name="coupler">The coupler to be removed.</param>
        public static void SplitMutualisationWhenCouplerIsRemoved(ICoupler coupler)
        {
            // ICouplable instance for each terminal of the coupler instance.
            ICouplable couplableOnFirstSideOfCoupler = null;
            ICouplable couplableOnSecondSideOfCoupler = null;

            // Funcional block instance corresponding to the couplable on the 1st terminal.
            if (coupler.FirstCouplerTerminal.ConnectedConnection != null)
            {

                // The opposite terminal is assumed non-null whenever a connection exists.
                couplableOnFirstSideOfCoupler = coupler.FirstCouplerTerminal.ConnectedConnection
                .FindOppositeTerminal(coupler.FirstCouplerTerminal).OwnerComponent as ICouplable;
            }

            // Funcional block instance corresponding to the couplable on the 2nd terminal.
            if (coupler.SecondCouplerTerminal.ConnectedConnection != null)
            {
                couplableOnSecondSideOfCoupler = coupler.SecondCouplerTerminal.ConnectedConnection
                .FindOppositeTerminal(coupler.SecondCouplerTerminal).OwnerComponent as ICouplable;
            }

            // Return if their is no more couplers on each ICouplable instance of this coupler.
            if ((couplableOnFirstSideOfCoupler == null) || (couplableOnSecondSideOfCoupler == null))
            {
                return;
            }

            // Obtain all couplable connected on all chained mutualizers on each side of removed coupler.
            Collection<ICouplable> couplableChainedOnFirstCoupler =
                CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(couplableOnFirstSideOfCoupler, coupler);
            Collection<ICouplable> couplableChainedOnSecondCoupler =
                CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(couplableOnSecondSideOfCoupler, coupler);

            // Obtain all manager on each sides.
            Collection<ISynchronizedFunctionalBlockManager> managersSide1 = gettingSynchronizedFunctionalBlockManagerFromCouplables(couplableChainedOnFirstCoupler);
            Collection<SourceBlock> sourceSide1 = gettingSourceBlockFromCouplables(couplableChainedOnFirstCoupler);
            Collection<ISynchronizedFunctionalBlockManager> managersSide2 = gettingSynchronizedFunctionalBlockManagerFromCouplables(couplableChainedOnSecondCoupler);
            Collection<SourceBlock> sourceSide2 = gettingSourceBlockFromCouplables(couplableChainedOnSecondCoupler);

            // Temporarily store old relation.
            Dictionary<ISynchronizedFunctionalBlockManager, List<SourceBlock>> initialManagersBySourceSide1 =
                new Dictionary<ISynchronizedFunctionalBlockManager,List<SourceBlock>>();
            Dictionary<ISynchronizedFunctionalBlockManager, List<SourceBlock>> initialManagersBySourceSide2 =
                new Dictionary<ISynchronizedFunctionalBlockManager, List<SourceBlock>>();

            // Remove all Source block from manager.
            foreach (SourceBlock sourceBlock in sourceSide1)
            {
                // A source is detached only if its group's master sits on the other side; those
                // groups were joined through this coupler.
                if (managersSide2.Contains(sourceBlock.ParentManager))
                {
                    if (!initialManagersBySourceSide1.ContainsKey(sourceBlock.ParentManager))
                    {
                        initialManagersBySourceSide1.Add(sourceBlock.ParentManager, new List<SourceBlock>());
                    }
                    // The detached sources are remembered per old manager so that each former
                    // group is rebuilt on its own side.
                    initialManagersBySourceSide1[sourceBlock.ParentManager].Add(sourceBlock);
                     sourceBlock.ParentManager.RemoveSynchronizedFunctionalBlock(sourceBlock);
                }
            }

            // The same for the 2nd side.
            foreach (SourceBlock sourceBlock in sourceSide2)
            {
                // The second side is handled in the same way. The first loop has already changed
                // the ParentManager values it reads.
                if (managersSide1.Contains(sourceBlock.ParentManager))
                {
                    if (!initialManagersBySourceSide2.ContainsKey(sourceBlock.ParentManager))
                    {
                        initialManagersBySourceSide2.Add(sourceBlock.ParentManager, new List<SourceBlock>());
                    }
                    initialManagersBySourceSide2[sourceBlock.ParentManager].Add(sourceBlock);
                     sourceBlock.ParentManager.RemoveSynchronizedFunctionalBlock(sourceBlock);
                }
            }

            // Set our mutualized sources.
            foreach (KeyValuePair<ISynchronizedFunctionalBlockManager, List<SourceBlock>> keyValue in initialManagersBySourceSide1)
            {
                // The first source of each saved list becomes the new master through its own
                // PersonalManager, and the others join it.
                ISynchronizedFunctionalBlockManager synchroManager = null;
                foreach (SourceBlock sourceBlock in keyValue.Value)
                {
                    if (synchroManager == null)
                    {
                        synchroManager = sourceBlock.PersonalManager;
                    }
                    else
                    {
                         synchroManager.AddSynchronizedFunctionalBlock(sourceBlock);
                    }
                }
            }

            // The same for the other side.
            foreach (KeyValuePair<ISynchronizedFunctionalBlockManager, List<SourceBlock>> keyValue in initialManagersBySourceSide2)
            {
                // With a single saved source on a side, that source stays alone under its own
                // manager.
                ISynchronizedFunctionalBlockManager synchroManager = null;
                foreach (SourceBlock sourceBlock in keyValue.Value)
                {
                    if (synchroManager == null)
                    {
                        synchroManager = sourceBlock.PersonalManager;
                    }
                    else
                    {
                         synchroManager.AddSynchronizedFunctionalBlock(sourceBlock);
                    }
                }
            }
        }

        #region Private methods

        /// <summary>
        /// This method gets all synchronized functional block manager from couplables.
        /// </summary>
        /// <param name="couplables">The collection to analysed.</param>
        /// <returns>Returns a collection of functional block manager.</returns>
        private static Collection<ISynchronizedFunctionalBlockManager> gettingSynchronizedFunctionalBlockManagerFromCouplables(Collection<ICouplable> couplables)
        {
            // Obtain all managers attached to source of each side.
            Collection<ISynchronizedFunctionalBlockManager> managersForCoupledMutualizer = new Collection<ISynchronizedFunctionalBlockManager>();
            foreach (ICouplable coupledMutualizerOnSide in couplables)
            {
                foreach (Terminal sourceTerminal in coupledMutualizerOnSide.AllTerminals.Values)
                {
                    if ((sourceTerminal.Type == TerminalType.Input) && (sourceTerminal.ConnectedConnection != null))
                    {
                        SourceBlock sourceBlock = sourceTerminal.ConnectedConnection.FindOppositeTerminal(sourceTerminal).OwnerFunctionalBlock as SourceBlock;
                        // Only sources that master their own group contribute a manager.
                        if ((sourceBlock != null) && (sourceBlock.ParentManager == sourceBlock.PersonalManager))
                        {
                            managersForCoupledMutualizer.Add(sourceBlock.PersonalManager);
                        }
                    }
                }
            }
            return managersForCoupledMutualizer;
        }

        /// <summary>
        /// This method gets all source blocks from couplables.
        /// </summary>
        /// <param name="couplables">The collection to analysed.</param>
        /// <returns>Returns a collection of source blocks.</returns>
        private static Collection<SourceBlock> gettingSourceBlockFromCouplables(Collection<ICouplable> couplables)
        {
            //  Stock all source block linked to couplable in an this collection.
            Collection<SourceBlock> sources = new Collection<SourceBlock>();
            foreach (ICouplable coupledMutualizerOnSide in couplables)
            {
                foreach (Terminal sourceTerminal in coupledMutualizerOnSide.AllTerminals.Values)
                {
                    if ((sourceTerminal.Type == TerminalType.Input) && (sourceTerminal.ConnectedConnection != null))
                    {
                        SourceBlock sourceBlock = sourceTerminal.ConnectedConnection.FindOppositeTerminal(sourceTerminal).OwnerFunctionalBlock as SourceBlock;
                        if (sourceBlock != null)
                        {
                            sources.Add(sourceBlock);
                        }
                    }
                }
            }
            return sources;
        }
        #endregion // Private methods
        #endregion // Services
    }
}
