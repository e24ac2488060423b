using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// Paste the copied items.
    /// </summary>
    public class GUIDiagramUseCasePaste : GUIUseCase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GUIDiagramUseCasePaste(GUIController theParentController)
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

            // lock Clone collection for SRP geometrical data
            SingleLineDiagramData.PastingComponentState = true;

            // The finally block resets the pasting flag even when the kernel paste or a diagram
            // update throws.
            try
            {
                // Paste elements
                UseCasePaste lUseCasePaste = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCasePaste) as UseCasePaste;
                if (lUseCasePaste != null)
                {
                    // The kernel paste creates the new data;
                    // AssociatedElectricalNetworkComponentIds maps each copied component id to its
                    // pasted one.
                    lResult = lUseCasePaste.Paste();
                    // Move elements
                    if (lResult == true)
                    {
                        // Bounding box of the copied components: lowest corner and highest far
                        // edge over all kept geometries.
                        float minX = float.MaxValue;
                        float minY = float.MaxValue;
                        float maxX = float.MinValue;
                        float maxY = float.MinValue;

                        // find boundaries position
                        foreach (BusinessComponentGeometricalData bcgd in ParentController.GUIDiagramClipboard.SimpleComponentGeometricalDatas.Values)
                        {
                            if (bcgd.Point.X < minX)
                            {
                                minX = bcgd.Point.X;
                            }
                            if (bcgd.Point.Y < minY)
                            {
                                minY = bcgd.Point.Y;
                            }
                            if (maxX < bcgd.Point.X + bcgd.Size.Width)
                            {
                                maxX = bcgd.Point.X + bcgd.Size.Width;
                            }
                            if (maxY < bcgd.Point.Y + bcgd.Size.Heigth)
                            {
                                maxY = bcgd.Point.Y + bcgd.Size.Heigth;
                            }
                        }

                        // An empty clipboard leaves the sentinels in place; they become 0 so the
                        // centre used for translation is (0, 0).
                        if (minX == float.MaxValue)
                        {
                            minX = 0;
                        }
                        if (minY == float.MaxValue)
                        {
                            minY = 0;
                        }
                        if (maxX == float.MinValue)
                        {
                            maxX = 0;
                        }
                        if (maxY == float.MinValue)
                        {
                            maxY = 0;
                        }

                        // Apply translation to each loaded gui data
                        foreach (KeyValuePair<Guid, Guid> pair in lUseCasePaste.AssociatedElectricalNetworkComponentIds)
                        {
                            // The indexer throws if a pasted component has no kept geometry, so
                            // every copied id is expected to have one.
                            BusinessComponentGeometricalData bcgd = ParentController.GUIDiagramClipboard.SimpleComponentGeometricalDatas[pair.Key];
                            if (Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(pair.Value))
                            {
                                BusinessComponent bc = Session.CurrentShematic.ClonedBusinessComponents[pair.Value];

                                // Places the copy at its copied position shifted by the box
                                // centre, keeping the relative layout of the group.
                                applyTranslation(minX, minY, maxX, maxY, bc, bcgd);

                                // A component linked to a fake is moved with its own linked
                                // geometry so the pair stays together.
                                if (bc.IsLinkedToFake)
                                {
                                    if (Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(bc.LinkedBusinessComponentIdentifier))
                                    {
                                        BusinessComponent bc_linked = Session.CurrentShematic.ClonedBusinessComponents[bc.LinkedBusinessComponentIdentifier];

                                        applyTranslation(minX, minY, maxX, maxY, bc_linked, bcgd.LinkedBusinessComponentGeometricalData);
                                    }
                                }
                            }
                        }
                    }

                    // Now, need to update connections.
                    foreach (KeyValuePair<Guid, BusinessConnectionGeometricalData> connectionPosition in ParentController.GUIDiagramClipboard.ConnectionPositions)
                    {
                        // Only connections whose both ends were pasted are rebuilt; others are
                        // dropped.
                        if (lUseCasePaste.AssociatedElectricalNetworkComponentIds.ContainsKey(connectionPosition.Value.InputComponent) && lUseCasePaste.AssociatedElectricalNetworkComponentIds.ContainsKey(connectionPosition.Value.OutputComponent))
                        {
                            Guid inputComponent = lUseCasePaste.AssociatedElectricalNetworkComponentIds[connectionPosition.Value.InputComponent];
                            Guid outputComponent = lUseCasePaste.AssociatedElectricalNetworkComponentIds[connectionPosition.Value.OutputComponent];

                            BusinessComponent inBC = Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(inputComponent) ? Session.CurrentShematic.ClonedBusinessComponents[inputComponent] : null;
                            BusinessComponent outBC = Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(outputComponent) ? Session.CurrentShematic.ClonedBusinessComponents[outputComponent] : null;
                            if ((inBC == null) || (outBC == null))
                            {
                                continue;
                            }
                            if ( (outBC != null) && outBC.IsLinkedToFake)
                            {
                                if (Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(outBC.LinkedBusinessComponentIdentifier))
                                {
                                    // For a component linked to a fake, the wire attaches to the
                                    // linked component instead.
                                    outBC = Session.CurrentShematic.ClonedBusinessComponents[outBC.LinkedBusinessComponentIdentifier];
                                }
                            }

                            BusinessConnectionPoint inputPoint = null;
                            BusinessConnectionPoint outputPoint = null;

                            foreach (BusinessConnectionPoint bcp in inBC.ClonedConnectionPoints.Values)
                            {
                                if (bcp.PointType == connectionPosition.Value.InputConnectionPosition.ConnectionPointType)
                                {
                                    // A connection point is matched by type and its X position;
                                    // when several match, the last one wins.
                                    if (bcp.TopLeft.X == connectionPosition.Value.InputConnectionPosition.Position)
                                    {
                                        inputPoint = bcp;
                                    }
                                }
                            }

                            foreach (BusinessConnectionPoint bcp in outBC.ClonedConnectionPoints.Values)
                            {
                                if (bcp.PointType == connectionPosition.Value.OutputConnectionPosition.ConnectionPointType)
                                {
                                    if (bcp.TopLeft.X == connectionPosition.Value.OutputConnectionPosition.Position)
                                    {
                                        outputPoint = bcp;
                                    }
                                }
                            }
                            ElectricalNetworkComponent inENC = Session.CurrentKernelProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(inputComponent);
                            ElectricalNetworkComponent outENC = Session.CurrentKernelProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(outputComponent);
                            Connection lNewConnection = null;
                            // Finds the new kernel connection going out of the input component and
                            // ending on the output component.
                            foreach (Terminal connInTerminal in inENC.AllTerminals.Values)
                            {
                                if (connInTerminal.Type == TerminalType.TerminalOut &&
                                    connInTerminal.ConnectedConnection != null)
                                {
                                    Terminal connInOppositeTerminal = connInTerminal.ConnectedConnection.FindOppositeTerminal(connInTerminal);
                                    if (connInOppositeTerminal != null &&
                                        connInOppositeTerminal.OwnerComponent == outENC)
                                    {
                                        lNewConnection = connInTerminal.ConnectedConnection;
                                    }
                                }
                            }

                            // The diagram wire is rebuilt only when both points and the kernel
                            // connection were found; otherwise the pasted wire is left as it is.
                            if (
                                (lNewConnection != null) &&
                                (inputPoint != null) &&
                                (outputPoint != null))
                            {
                                // update bc connectionpoint id with corresponding terminal id
                                inBC.UpdateConnectionPointIdentifier(inputPoint.BusinessIdentifier, lNewConnection.InputTerminal.Id);
                                // Connection points take the terminal ids so the diagram wire
                                // refers to the pasted kernel terminals.
                                outBC.UpdateConnectionPointIdentifier(outputPoint.BusinessIdentifier, lNewConnection.OutputTerminal.Id);

                                // update connection in diagram 
                                Session.CurrentShematic.RemoveConnectionFromKernelGuid(lNewConnection.Id);
                                // Removed then re-added so the diagram draws it from the updated
                                // terminal list.
                                Session.CurrentShematic.AddConnectionFromKernelGuid(lNewConnection.Id, lNewConnection.TerminalList);
                            }
                        }
                    }

                    // after all, try to move and scale elements
                    Session.CurrentShematic.MoveSpecificsFunctionalBlocks(new Collection<Guid>(lUseCasePaste.AssociatedFunctionalBlockIds.Values.ToList()));

                    // release Clone collection for SRP geometrical data
                    SingleLineDiagramData.PastingComponentState = false;

                    // The grid lists the pasted circuits' components, as it does for a dropped palette circuit.
                    if (lResult)
                    {
                        ParentController.PublishAddComponentEvent(lUseCasePaste.AssociatedFunctionalBlockIds.Values.Select(id => Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks[id]));
                    }
                }
            }
            finally
            {
                // release Clone collection for SRP geometrical data
                SingleLineDiagramData.PastingComponentState = false;
            }
            return lResult;
        }

        /// <summary>
        /// Moves bc so its top left becomes the copied point minus the box centre. Example: copied
        /// point (100, 60), box 80..120 by 40..80, centre (100, 60), so the component lands at (0,
        /// 0) and the group is centred on the origin.
        /// </summary>
        private static void applyTranslation(float minX, float minY, float maxX, float maxY, BusinessComponent bc, BusinessComponentGeometricalData bcgd)
        {
            bc.Translate(new Size(bcgd.Point.X - bc.TopLeft.X - (minX + maxX) / 2, bcgd.Point.Y - bc.TopLeft.Y - (minY + maxY) / 2));
            BusinessResizeableComponent resizeable = bc as BusinessResizeableComponent;
            if (resizeable != null)
            {
                // Resizeable components get their copied size back; other components keep their
                // current size.
                resizeable.Resize(new Size(), resizeable.Bounding, bcgd.Size);
            }
        }

        /// <summary>
        /// Pastes the copied items into the diagram.
        /// </summary>
        /// <returns>true if the paste operation has been successfully performed.</returns>
        public bool Paste()
        {
            // No post condition delegate is passed, so CheckPostConditions is not handed to
            // LaunchUseCase here.
            return this.LaunchUseCase(new CheckPreConditionsDelegate(this.CheckPreConditions),
                                    new UseCaseTreatmentDelegate(this.UseCaseTreatment),
                                    null);
        }
    }
}
