using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.Kernel.Controller;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// Copies the selected item in the graphics to the gui copy zone.
    /// Datas are not copied at this level.
    /// </summary>
    public class GUIDiagramUseCaseCopy : GUIUseCase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GUIDiagramUseCaseCopy(GUIController theParentController)
            : base(theParentController)
        {

        }

        /// <summary>
        /// Checks the pre conditions
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the pre conditions have been successfully checked.</returns>
        protected override bool CheckPreConditions(params Object[] LaunchParameters)
        {
            bool lResult = true;
            GUIController lParentController = this.ParentController;

            return lResult;
        }

        /// <summary>
        /// Checks the post conditions
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the post conditions have been successfully checked.</returns>
        protected override bool CheckPostConditions(params Object[] LaunchParameters)
        {
            bool lResult = true;

            return lResult;
        }

        /// <summary>
        /// Treats the use case.
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the use case has been successfully treated.</returns>
        protected override bool UseCaseTreatment(params Object[] LaunchParameters)
        {
            bool lResult = false;

            // Blocks collected from circuits, switchboards and components, each added once even
            // when reached through several selections.
            Collection<FunctionalBlock> theFunctionalBlocks = new Collection<FunctionalBlock>();
            // Diagram components of the copied blocks, keyed by their business identifier, handed
            // to the clipboard so pasting can restore positions.
            Dictionary<Guid, BusinessComplexeComponent> theLinkedBusinessComponents = new Dictionary<Guid, BusinessComplexeComponent>();

            // Selected circuit
            foreach (Guid lFunctionalBlockId in ParentController.ClonedSelectedCircuits)
            {                
                // Selected ids missing from the current network are skipped silently, so an empty
                // or stale selection copies nothing from this loop.
                if ( (Session.KernelController.CurrentProject.CurrentElectricalNetwork as NetGroup).FunctionalBlocks.ContainsKey(lFunctionalBlockId))
                {
                    FunctionalBlock lFunctionalBlock = (Session.KernelController.CurrentProject.CurrentElectricalNetwork as NetGroup).FunctionalBlocks[lFunctionalBlockId];

                    // Keep the displayed block positionning for copy (SrpId)
                    if (Session.CurrentShematic.ClonedBusinessComplexeComponents.ContainsKey(lFunctionalBlock.Id))
                    {                        
                        // Add throws on a duplicate key; this first loop has no ContainsKey guard,
                        // so two selected circuits sharing one business identifier would fail
                        // here.
                        theLinkedBusinessComponents.Add(Session.CurrentShematic.ClonedBusinessComplexeComponents[lFunctionalBlock.Id].BusinessIdentifier, Session.CurrentShematic.ClonedBusinessComplexeComponents[lFunctionalBlock.Id] as BusinessComplexeComponent);
                    }
                    
                    if (!theFunctionalBlocks.Contains(lFunctionalBlock))
                    {
                        theFunctionalBlocks.Add(lFunctionalBlock);
                    }
                }
            }

            // A selected switchboard copies the blocks of its enclosed components (its busbar and the
            // incoming, outgoing, coupling and generator circuits linked to it), not the switchboard itself.
            foreach (Guid lFunctionalBlockId in ParentController.ClonedSelectedSelectedSwitchBoards)
            {
                if ((Session.KernelController.CurrentProject.CurrentElectricalNetwork as ElectricalNetwork).LVSwitchboardDictionary.ContainsKey(lFunctionalBlockId))
                {
                    NetLVSwitchboard lSwitchboard = (Session.KernelController.CurrentProject.CurrentElectricalNetwork as ElectricalNetwork).LVSwitchboardDictionary[lFunctionalBlockId];

                    foreach (IIdentifiable lComponent in lSwitchboard.EnclosedComponentDictionary.Values)
                    {
                        // Every enclosed component is cast to ElectricalNetworkComponent and its
                        // OwnerFunctionalBlock is read without a null check.
                        FunctionalBlock lFunctionalBlock = (lComponent as ElectricalNetworkComponent).OwnerFunctionalBlock;

                        // link already done previousely                 
                        if (Session.CurrentShematic.ClonedBusinessComplexeComponents.ContainsKey(lFunctionalBlock.Id) && !theLinkedBusinessComponents.ContainsKey(Session.CurrentShematic.ClonedBusinessComplexeComponents[lFunctionalBlock.Id].BusinessIdentifier))
                        { 
                            // Guarded by ContainsKey because the block may already have been
                            // linked through a selected circuit.
                            theLinkedBusinessComponents.Add(Session.CurrentShematic.ClonedBusinessComplexeComponents[lFunctionalBlock.Id].BusinessIdentifier, Session.CurrentShematic.ClonedBusinessComplexeComponents[lFunctionalBlock.Id] as BusinessComplexeComponent);
                        }

                        if (!theFunctionalBlocks.Contains(lFunctionalBlock))
                        {
                            theFunctionalBlocks.Add(lFunctionalBlock);
                        }
                    }
                }
            }

            // Selected component
            foreach (Guid lComponentId in ParentController.ClonedSelectedComponents)
            {
                // The selection holds electrical component ids; the enclosing network component
                // gives the functional block to copy.
                ElectricalNetworkComponent lContainingElectricalNetworkComponent = Session.KernelController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lComponentId);
                if (lContainingElectricalNetworkComponent != null)
                {
                    // link already done previousely                 
                    if ( Session.CurrentShematic.ClonedBusinessComplexeComponents.ContainsKey(lContainingElectricalNetworkComponent.OwnerFunctionalBlock.Id) && !theLinkedBusinessComponents.ContainsKey(Session.CurrentShematic.ClonedBusinessComplexeComponents[lContainingElectricalNetworkComponent.OwnerFunctionalBlock.Id].BusinessIdentifier))
                    {
                        // Guarded for the same reason as the switchboard loop: the owner block may
                        // already have been linked.
                        theLinkedBusinessComponents.Add(Session.CurrentShematic.ClonedBusinessComplexeComponents[lContainingElectricalNetworkComponent.OwnerFunctionalBlock.Id].BusinessIdentifier, Session.CurrentShematic.ClonedBusinessComplexeComponents[lContainingElectricalNetworkComponent.OwnerFunctionalBlock.Id] as BusinessComplexeComponent);
                    }

                    if (!theFunctionalBlocks.Contains(lContainingElectricalNetworkComponent.OwnerFunctionalBlock))
                    {
                        theFunctionalBlocks.Add(lContainingElectricalNetworkComponent.OwnerFunctionalBlock);
                    }
                }
            }

            // Copy datas to the service
            UseCaseCopy lUseCaseCopy = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCopy) as UseCaseCopy ;
            if (lUseCaseCopy != null)
			{
                // The kernel copies the data; this layer keeps only diagram geometry. If the
                // kernel use case is missing, the result stays false.
                lResult = lUseCaseCopy.Copy(theFunctionalBlocks);
			}

            if (lResult == true)
            {
                // Geometry is kept only after a successful kernel copy, so the clipboard's
                // geometry and its data stay from the same copy.
                ParentController.GUIDiagramClipboard.KeepGeometricalDatas(theLinkedBusinessComponents);
            }
            return lResult;            
        }

        /// <summary>
        /// Copies the selected item in the graphics to the gui copy zone.
        /// </summary>
        /// <returns>true if the copy operation has been successfully performed.</returns>
        public bool Copy()
        {
            // No post condition delegate is passed, so CheckPostConditions is not handed to
            // LaunchUseCase here.
            return this.LaunchUseCase(new CheckPreConditionsDelegate(this.CheckPreConditions),
                                    new UseCaseTreatmentDelegate(this.UseCaseTreatment),
                                    null);
        }
    }
}
