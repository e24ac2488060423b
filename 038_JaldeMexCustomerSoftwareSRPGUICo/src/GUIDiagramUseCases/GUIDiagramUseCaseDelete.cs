using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// GUI Use Case used to delete an electrical device from a diagram
    /// 	Example : A source
    /// </summary>
    public class GUIDiagramUseCaseDelete : GUIUseCase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theParentController">Parent controller of the use case, this one can not to be null</param>
        public GUIDiagramUseCaseDelete(GUIController theParentController)
            : base(theParentController)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method CheckPreConditions of the Use Case SR_IHM_GeneralManagement_UC02_DeleteComponent
        /// </summary>
        /// <param name="LaunchParameters">Params</param>
        /// <returns></returns>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Method CheckPostConditions of the Use Case SR_IHM_GeneralManagement_UC02_DeleteComponent
        /// </summary>
        /// <param name="LaunchParameters">Params</param>
        /// <returns></returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Method UseCaseTreatment of the Use Case SR_IHM_GeneralManagement_UC02_DeleteComponent
        /// </summary>
        /// <param name="LaunchParameters">Params</param>
        /// <returns></returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            // Maps each removed id to its runtime type for the removal event.
            var result = false;
            //dict : guid:componentType
            var removedComponents = new Dictionary<Guid, Type>();

            // get the effective FunctionalBlock Guid
            var functionalBlockGuid = (Guid)LaunchParameters[0];

            // The incoming id may be a functional block, a component, or a switchboard; the two
            // non-block cases are resolved to a block id here.
            if (!Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(functionalBlockGuid))
            {
                // If we are in KernelEngine mode
                var equipementComponent = Session.CurrentKernelProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(functionalBlockGuid);
                if (equipementComponent != null)
                {
                    // A component is replaced by its owning block, which is then removed as a
                    // whole.
                    functionalBlockGuid = equipementComponent.OwnerFunctionalBlock.Id;
                    removeSwitchboardIfNeeded(equipementComponent, removedComponents);
                }
                else
                {
                    var switchboard = Session.CurrentKernelProject.CurrentElectricalNetwork.GetNetLVSwitchboard(functionalBlockGuid);
                    // An empty switchboard resolves to no block, so the id stays unknown and
                    // nothing is deleted.
                    if (switchboard != null && switchboard.EnclosedComponentDictionary.Count > 0)
                    {
                        // The switchboard is reported as removed, and the first busbar found
                        // decides which block is deleted.
                        removedComponents.Add(switchboard.Id, switchboard.GetType());
                        foreach (var child in switchboard.EnclosedComponentDictionary.Values)
                        {
                            var castChild = (ElectricalNetworkComponent)child;
                            if (castChild is NetBusbar)
                            {
                                functionalBlockGuid = castChild.OwnerFunctionalBlock.Id;
                                break;
                            }
                        }
                    }
                }

            }


            // Guid.Empty arrives when Delete() found no single selected item; it is rejected here.
            if (ParentController != null && functionalBlockGuid != Guid.Empty &&
                Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(functionalBlockGuid))
            {
                var useCaseRemoveFunctionalBlock = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock) as UseCaseElectricalNetworkRemoveFunctionalBlock;
                var functionalBlock = Session.CurrentKernelProject.CurrentElectricalNetwork.GetFunctionalBlock(functionalBlockGuid);

                //Get all components
                foreach (var electricalComponent in functionalBlock.ElectricalComponents.Values)
                {
                    if (electricalComponent is ElectricalNetworkComponent)
                    {
                        var type = ((ElectricalNetworkComponent)electricalComponent).ElectricalComponent.GetType();
                        var componentGuid = ((ElectricalNetworkComponent)electricalComponent).ElectricalComponent.Id;

                        // Add throws on a duplicate id, so each component id must appear only once
                        // in the block.
                        removedComponents.Add(componentGuid, type);
                        // Runs for every component, so a busbar that was a switchboard's last one
                        // also reports that switchboard.
                        removeSwitchboardIfNeeded(electricalComponent as ElectricalNetworkComponent, removedComponents);

                    }
                }

                if (useCaseRemoveFunctionalBlock != null && functionalBlock != null)
                {
                    // The event, selection reset and dirty flag only happen after the kernel
                    // removal succeeds.
                    result = useCaseRemoveFunctionalBlock.LaunchUseCase(functionalBlock);

                    if (result)
                    {
                        ParentController.PublishRemoveComponentEvent(removedComponents);

                        //First parameter must be an empty collection as we want to unselect everything after a deletion operation
                        ParentController.SelectObjects(new Collection<Guid>(),
                                                       new Collection<Guid>(),
                                                       new Collection<Guid>());
                        
                        //Mark project 'dirty'
                        Session.IsCurrentProjectModified = true;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// A switchboard counts as emptied when it holds no busbar other than this one; other child
        /// types do not keep it alive.
        /// </summary>
        private static void removeSwitchboardIfNeeded(ElectricalNetworkComponent ecn, Dictionary<Guid, Type> removedComponents)
        {
            NetBusbar nb = ecn as NetBusbar;
            if (nb != null)
            {
                NetLVSwitchboard switchB = nb.BoxComponent as NetLVSwitchboard;
                if (switchB != null)
                {
                    bool isEmpty = true;
                    foreach (var child in switchB.EnclosedComponentDictionary.Values)
                    {
                        NetBusbar otherBusbar = child as NetBusbar;
                        if (otherBusbar != null && otherBusbar != nb)
                        {
                            isEmpty = false;
                            break;
                        }
                    }
                    // The key check avoids an Add failure when the switchboard was already
                    // recorded earlier.
                    if (isEmpty && !removedComponents.ContainsKey(switchB.Id))
                    {
                        removedComponents.Add(switchB.Id, switchB.GetType());
                    }
                }
            }
        }
        /// <summary>
        ///  This method launches this use case. This update the model and raise events.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if this use case has been launched with success; otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// This method launches this use case. This update the model and raise events.
        /// </remarks>
        public bool Delete()
        {
            // Starts as Guid.Empty, which the treatment treats as nothing to delete.
            var cloneGuid = new System.Guid();

            if (ParentController != null)
            {
                // Only a selection of exactly one item is used, with components checked before
                // circuits and circuits before switchboards.
                if (ParentController.SelectedComponentsCount == 1)
                {
                    cloneGuid = ParentController.ClonedSelectedComponents[0];
                }
                else if (ParentController.SelectedCircuitsCount == 1)
                {
                    cloneGuid = ParentController.ClonedSelectedCircuits[0];
                }
                else if (ParentController.SelectedSwitchBoardsCount == 1)
                {
                    cloneGuid = ParentController.ClonedSelectedSelectedSwitchBoards[0];
                }
            }

            return LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, cloneGuid);
        }

        /// <summary>
        ///  This method launches this use case. This update the model and raise events.
        /// </summary>
        /// <param name="circuitGuid">unique identifier of the circuit to delete</param>
        /// <returns>
        /// <see langword="true"/> if this use case has been launched with success; otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// This method launches this use case. This update the model andraise events.
        /// </remarks>
        public bool Delete(Guid circuitGuid)
        {
            return LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, circuitGuid);
        }
        #endregion
    }
}
