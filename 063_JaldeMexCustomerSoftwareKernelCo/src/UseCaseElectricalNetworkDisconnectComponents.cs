using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Represents a use case disconnecting components of the electrical network.
    /// </summary>
    public class UseCaseElectricalNetworkDisconnectComponents : NetworkUseCase
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UseCaseElectricalNetworkDisconnectComponents class.
        /// </summary>
        /// <param name="theParentController">A controller on which declare the use case.</param>
        /// <remarks>The use case is automatically declared on the specified controller.</remarks>
        /// <remarks>This constructor construct a UseCaseDesign specialized use case and defines its context.</remarks>
        public UseCaseElectricalNetworkDisconnectComponents(KernelController theParentController)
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
            // The first launch parameter must be a Terminal; any other type throws
            // InvalidCastException.
            return this.CheckPreconditions((Terminal)launchParameters[0]);
        }

        /// <summary>
        /// Checks whether this use case is applicable.
        /// </summary>
        /// <param name="theTerminalToDisconnect">the terminal to disconnect.</param>
        /// <returns><c>true</c> if this use case is applicable, <c>false</c> otherwise.</returns>
        /// <remarks>This use case is applicable if the terminal is connected.</remarks>
        public Boolean CheckPreconditions(Terminal theTerminalToDisconnect)
        {
            if (theTerminalToDisconnect == null)
            {
                throw new System.ArgumentNullException("theTerminalToDisconnect");
            }

            Boolean result = false;
            // With no parent controller the disconnect is reported as not applicable rather than
            // failing.
            if (this.ParentController != null)
            {
                // Only a connected terminal can be disconnected.
                if (theTerminalToDisconnect.ConnectedConnection != null)
                {
                    result = true;
                }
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
            return UseCaseTreatment((Terminal)launchParameters[0]);
        }

        /// <summary>
        /// Starts a design treatment.
        /// </summary>
        /// <param name="theTerminalToDisconnect">the terminal to disconnect.</param>
        /// <returns><c>true</c> if the standard use case treatment method ends successfully, <c>false</c> otherwise.</returns>
        protected virtual Boolean UseCaseTreatment(Terminal theTerminalToDisconnect)
        {
            if (theTerminalToDisconnect == null)
            {
                throw new System.ArgumentNullException("theTerminalToDisconnect");
            }
            
            // The result stays false when the terminal has no connection, and nothing is changed
            // in that case.
            Boolean result = false;
            Terminal oppositeTerminal = null;

            // If the connection exist.
            if (theTerminalToDisconnect.ConnectedConnection != null)
            {


                // First manage coupled mutualizer.
                if (MutualisationAvaiable)
                {
                    // First retrieve both functional block, 
                    // the one where on the terminal to remove and its ConnectedConnection's opposite terminal.
                    DistributionBlock distributionBlockOnTerminal = theTerminalToDisconnect.OwnerComponent.OwnerFunctionalBlock as DistributionBlock;
                    SourceBlock sourceBlockOnTerminalToRemove = theTerminalToDisconnect.OwnerComponent.OwnerFunctionalBlock as SourceBlock;
                    // The opposite terminal is used without a null check, so a connection is
                    // expected to have two ends.
                    oppositeTerminal = theTerminalToDisconnect.ConnectedConnection.FindOppositeTerminal(theTerminalToDisconnect);
                    // To simplify the following: We will test the secondBlock firts : It correspond to the same functional block as the terminal to remove,
                    // but we test the setFunctionalBlock outsides to cover both case of connection.
                    if (distributionBlockOnTerminal == null)
                    {
                        distributionBlockOnTerminal = oppositeTerminal.OwnerComponent.OwnerFunctionalBlock as DistributionBlock;
                    }
                    else
                    {
                        sourceBlockOnTerminalToRemove = oppositeTerminal.OwnerComponent.OwnerFunctionalBlock as SourceBlock;
                    }

                    // If we removed a source from a busbar distribution with mutualization, remove the source from the mutualization.
                    if ((distributionBlockOnTerminal != null) && (distributionBlockOnTerminal.DistributionItem is NetBusbar) && (sourceBlockOnTerminalToRemove != null))
                    {
                        UseCaseElectricalNetworkRemoveFunctionalBlock.RemoveBlockFromParentMutualisation(sourceBlockOnTerminalToRemove);
                    }
                    // Else test if we must split mutualized sources.
                    else
                    {
                        // The coupler can sit on either end; this side is checked first.
                        CouplerBlock couplerOnTerminal = theTerminalToDisconnect.OwnerComponent.OwnerFunctionalBlock as CouplerBlock;
                        if (couplerOnTerminal == null)
                        {
                            couplerOnTerminal = oppositeTerminal.OwnerComponent.OwnerFunctionalBlock as CouplerBlock;
                        }
                        if ((couplerOnTerminal != null) && (couplerOnTerminal.IsMutualizer == true))
                        {
                            // The split is done as though the coupler had been removed, since
                            // cutting its connection parts the two sides.
                            UseCaseElectricalNetworkRemoveFunctionalBlock.SplitMutualisationWhenCouplerIsRemoved(couplerOnTerminal);
                        }
                    }
                }

                // Remove the flag on the circuit breaker or fuse combination unit owning the terminal.
                NetCircuitBreaker netCircuitBreaker = theTerminalToDisconnect.OwnerComponent as NetCircuitBreaker;
                NetFuseCombinationUnit netFuseCombinationUnit = theTerminalToDisconnect.OwnerComponent as NetFuseCombinationUnit;
                if (netCircuitBreaker != null)
                {
                    netCircuitBreaker.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                }
                else if (netFuseCombinationUnit != null)
                {
                    netFuseCombinationUnit.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                }

                // If one side of connection is an UpsBlock, enter a special algo.
                UpsBlock upsBlock = theTerminalToDisconnect.OwnerFunctionalBlock as UpsBlock;
                if (upsBlock != null)
                {
                    // Every interconnection block connected to the UPS is marked as unprotected,
                    // including the one on the connection being cut.
                    foreach (KeyValuePair<Guid, Terminal> upsTerminal in upsBlock.AllTerminals)
                    {
                        if (upsTerminal.Value.ConnectedConnection != null)
                        {
                            Terminal oppositeUpsTerminal = upsTerminal.Value.ConnectedConnection.FindOppositeTerminal(upsTerminal.Value);
                            // The opposite terminal is assumed non-null for every connected UPS
                            // terminal.
                            if (oppositeUpsTerminal.OwnerFunctionalBlock is InterconnectionBlock)
                            {
                                (oppositeUpsTerminal.OwnerFunctionalBlock as InterconnectionBlock).AddNoProtectionToInterConnectionBlock();
                            }
                        }
                    }
                }

                // If one side of connection is an InterconnectionBlock, enter a special algo.
                InterconnectionBlock interconnectionBlock = theTerminalToDisconnect.OwnerFunctionalBlock as InterconnectionBlock;
                if (interconnectionBlock != null)
                {
                    // The interconnection block is marked once for each connection it has to a UPS
                    // block; the mark is added each time.
                    foreach (KeyValuePair<Guid, Terminal> interconnectionTerminal in interconnectionBlock.AllTerminals)
                    {
                        if (interconnectionTerminal.Value.ConnectedConnection != null)
                        {
                            Terminal oppositeInterconnectionTerminal = interconnectionTerminal.Value.ConnectedConnection.FindOppositeTerminal(interconnectionTerminal.Value);
                            if (oppositeInterconnectionTerminal.OwnerFunctionalBlock is UpsBlock)
                            {
                                interconnectionBlock.AddNoProtectionToInterConnectionBlock();
                            }
                        }
                    }
                }




                // Finaly, disconnect.
                this.ParentController.CurrentProject.CurrentElectricalNetwork.Remove(theTerminalToDisconnect.ConnectedConnection);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Launches a use case with the specified parameters.
        /// </summary>
        /// <param name="theTerminalToDisconnect">The terminal to disconnect.</param>
        /// <returns><c>true</c> if the use case is applicable and starts, otherwise <c>false</c>.</returns>
        /// <remarks>The method only call standard launch use case method by defining parameter array.</remarks>
        public Boolean LaunchUseCase(Terminal theTerminalToDisconnect)
        {
            // No null check is made here; a null terminal is rejected by CheckPreconditions with
            // ArgumentNullException.
            return base.LaunchUseCase(theTerminalToDisconnect);
        }
        #endregion // Services
        #region Properties
        /// <summary>
        /// Gets specific use case behavior when the tested use case is rollbackable.
        /// </summary>
        /// <value><c>true</c> because this use case is rollbackable, otherwise <c>false</c>.</value>
        /// <remarks>This use case is rollbackable.</remarks>
        public override Boolean IsRollBackable
        {
            get
            {
                // Disconnection is declared rollbackable, unlike the block removal use case, which
                // does not override this property.
                return true;
            }
        }

        #endregion // Properties

    }
}
