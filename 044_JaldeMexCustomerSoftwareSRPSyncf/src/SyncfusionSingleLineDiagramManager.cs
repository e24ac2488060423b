using SyncfusionDiagram = JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram;
using DiagramBasics = JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagramManager
{
   public class SyncfusionSingleLineDiagramManager
   {
      private SyncfusionDiagram.Controls.SRPDiagram singleLineDiagram;
      private GUIController guiDiagramController;

      /// <summary>
      /// Maps the three Syncfusion connection point kinds to their SRP equivalents. Any other
      /// Syncfusion kind has no entry, so a lookup for it throws KeyNotFoundException.
      /// </summary>
      private static Dictionary<Syncfusion.Windows.Forms.Diagram.ConnectionPointType, DiagramBasics.ConnectionPointType> initializeSyncfusionDiagramToSRPDiagramConnectionPointType()
      {
         Dictionary<Syncfusion.Windows.Forms.Diagram.ConnectionPointType, DiagramBasics.ConnectionPointType> syncfusionDiagramToSRPDiagramConnectionPointType = new Dictionary<Syncfusion.Windows.Forms.Diagram.ConnectionPointType, DiagramBasics.ConnectionPointType>();
         syncfusionDiagramToSRPDiagramConnectionPointType.Add(Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Input, DiagramBasics.ConnectionPointType.Input);
         syncfusionDiagramToSRPDiagramConnectionPointType.Add(Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Output, DiagramBasics.ConnectionPointType.Output);
         syncfusionDiagramToSRPDiagramConnectionPointType.Add(Syncfusion.Windows.Forms.Diagram.ConnectionPointType.Surround, DiagramBasics.ConnectionPointType.Coupling);

         return syncfusionDiagramToSRPDiagramConnectionPointType;
      }

      /// <summary>
      /// Built once per application domain by the static initializer and shared by every manager.
      /// It is only ever read afterwards.
      /// </summary>
      private static Dictionary<Syncfusion.Windows.Forms.Diagram.ConnectionPointType, DiagramBasics.ConnectionPointType> syncfusionDiagramToSRPDiagramConnectionPointType = initializeSyncfusionDiagramToSRPDiagramConnectionPointType();

      public SyncfusionSingleLineDiagramManager(GUIController guiDiagramController)
      {
         this.guiDiagramController = guiDiagramController;
      }

      /// <summary>
      /// Get the SRP Single Line Diagram Data
      /// </summary>
      public SingleLineDiagramData SingleLineDiagramData
      {
         // Throws NullReferenceException while no diagram is assigned.
         get { return singleLineDiagram.SingleLineDiagramData; }
      }

      /// <summary>
      /// Set or Get the Syncfusion Single Line Diagram
      /// </summary>
      public SyncfusionDiagram.Controls.SRPDiagram SingleLineDiagram
      {
         get { return singleLineDiagram; }

         set
         {
            // Handlers are detached before the field changes, so unregistering works while the old
            // diagram is still assigned, since both methods check that the field is not null. A
            // diagram assigned twice is never left subscribed twice.
            if (singleLineDiagram != null)
            {
               unRegisterSingleLineDiagram();
            }

            singleLineDiagram = value;

            if (singleLineDiagram != null)
            {
               registerSingleLineDiagram();
            }
         }
      }

      /// <summary>
      /// This method is called by the Syncfusion diagram in order to have the action on nodes
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void SRPDiagram_OnNodeMoving(object sender, SyncfusionDiagram.Tools.MovingEventArgs e)
      {
         // The node identifiers, the offset and the undo flag are passed through unchanged. The
         // controller decides how the business objects move.
         guiDiagramController.MovingObjects(guidsFromNodes(e.MovingNodes), e.Offset, e.CanBeUndone);
      }

      /// <summary>
      /// This method ir called by the syncfusion dragdiagram tool to have the action on nodes
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void SRPDiagram_OnNodeResizing(object sender, SyncfusionDiagram.Tools.ResizingEventArgs e)
      {
         guiDiagramController.ResizingObjects(guidsFromNode(e.ResizingNode), e.Offset, e.OldSize, e.NewSize);
      }

      private void SRPDiagram_OnNodeDeleteting(object sender, EventArgs e)
      {
         // Deletion is not tied to the event's nodes. The controller removes whatever circuit it
         // currently holds as selected.
         guiDiagramController.RemoveSelectedCircuit();
      }

      /// <summary>
      /// This function is called yb the syncfusion control to selecting node through Diagram selecting tool
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void SRPDiagram_SelectingNode(object sender, SelectingEventArgs e)
      {
         Collection<Guid> businessLinks = new Collection<Guid>();
         Collection<Guid> businessComponents = new Collection<Guid>();
         Collection<Guid> businessLinkedBlocks = new Collection<Guid>();
         
         // Nodes that are neither circuits nor components are ignored. An empty selection still
         // calls SelectObjects with three empty collections, which can clear the current
         // selection.
         foreach (Syncfusion.Windows.Forms.Diagram.Node node in e.SelectingNodes)
         {
            SyncfusionDiagram.SRPCircuit circuit = node as SyncfusionDiagram.SRPCircuit;

            if (circuit != null)
            {
               bool isBlockLinked = false;
               Guid blockGuid = Guid.Empty;

               if (circuit.SrpComponents.Count > 1)
               {
                  // With more than one component, the block identifier is taken from the second
                  // component rather than the first. Each component is cast to SRPGroup, so a
                  // non-group component at that index throws InvalidCastException.
                  blockGuid = ((SRPGroup)circuit.SrpComponents[1]).BusinessIdentifier;
               }
               else
               {
                  blockGuid = ((SRPGroup)circuit.SrpComponents[0]).BusinessIdentifier;
               }

               // A circuit whose block belongs to a cloned switchboard is reported as that
               // switchboard's linked block instead of as a circuit. Each switchboard is added
               // only once, even when several selected circuits share it.
               foreach (BusinessComplexeComponent businessComplexComponents in SingleLineDiagramData.ClonedBusinessSwitchBoards.Values)
               {
                  if (businessComplexComponents.ClonedBusinessComponents.ContainsKey(blockGuid))
                  {
                     if (!businessLinkedBlocks.Contains(businessComplexComponents.BusinessIdentifier))
                     {
                       businessLinkedBlocks.Add(businessComplexComponents.BusinessIdentifier);
                     }
                     isBlockLinked = true;
                  }
               }

               if (!isBlockLinked)
               {
                 businessLinks.Add(circuit.BusinessIdentifier);
               }
            }
            else
            {
               SyncfusionDiagram.SRPComponent component = node as SyncfusionDiagram.SRPComponent;
               if (component != null)
               {
                  // A linked block stands in for another component, so the selection reports the
                  // component it links to rather than the block itself.
                  if (component.ComponentType == SyncfusionDiagram.SRPComponentTypes.LinkedBlock)
                  {
                     // The indexer throws KeyNotFoundException if the diagram node has no cloned
                     // business component with that identifier.
                     BusinessComponent currentComponent = SingleLineDiagramData.ClonedBusinessComponents[component.BusinessIdentifier];
                     businessComponents.Add(currentComponent.LinkedBusinessComponentIdentifier);
                  }
                  else
                  {
                     businessComponents.Add(component.BusinessIdentifier);
                  }
               }
            }
         }

         guiDiagramController.SelectObjects(businessComponents, businessLinks, businessLinkedBlocks);
      }

      private void SRPDiagram_ConnectionAsking(object sender, AskConnectionEventArgs e)
      {
         // Each request is translated into a ConnectionSet with the point kinds mapped to SRP
         // values. AskForConnection only checks whether the connections are allowed and applies
         // nothing.
         Collection<ConnectionSet> connectionsSet = new Collection<ConnectionSet>();

         foreach (AskConnectionItem item in e.AskConnections)
         {
            connectionsSet.Add(new ConnectionSet(item.BlockFromIdentifier, item.PointFromIdentifier, item.BlockToIdentifier, item.PointToIdentifier, syncfusionDiagramToSRPDiagramConnectionPointType[item.PointFromType], syncfusionDiagramToSRPDiagramConnectionPointType[item.PointToType]));
         }

         bool result = guiDiagramController.AskForConnection(connectionsSet);

         for (int i = 0; i < connectionsSet.Count; i++)
         {
            // The controller sets IsConnectable and NokMessage on each ConnectionSet, and entry i
            // answers the request at the same index i in e.AskConnections, because the sets were
            // built in that order. Keep the two lists aligned if you add filtering or sorting.
            e.AskConnections[i].AskConnectionItemStatus = (connectionsSet[i].IsConnectable ? ConnectionTypeForAskConnectionStatus.ValidConnection : ConnectionTypeForAskConnectionStatus.UnValidConnection);

            if (!connectionsSet[i].IsConnectable)
            {
               e.AskConnections[i].NokMessage = connectionsSet[i].NokMessage;
            }
         }

         // The overall result is applied after the per-item statuses, so the diagram still
         // receives the individual messages when the request as a whole is refused.
         if (!result)
         {
            e.ConnectionType = ConnectionTypeForAskConnectionStatus.UnValidConnection;
            return;
         }

         e.ConnectionType = ConnectionTypeForAskConnectionStatus.ValidConnection;
      }

      private void SRPDiagram_ReconnectionAsking(object sender, AskConnectionEventArgs e)
      {
         Collection<ConnectionSet> connectionsSet = new Collection<ConnectionSet>();

         foreach (AskConnectionItem item in e.AskConnections)
         {
            connectionsSet.Add(new ConnectionSet(item.BlockFromIdentifier, item.PointFromIdentifier, item.BlockToIdentifier, item.PointToIdentifier, syncfusionDiagramToSRPDiagramConnectionPointType[item.PointFromType], syncfusionDiagramToSRPDiagramConnectionPointType[item.PointToType]));
         }

         // Only checks whether reconnecting is allowed, and reports it per item in the same way as
         // connection asking.
         bool result = guiDiagramController.AskForReconnection(connectionsSet);

         for (int i = 0; i < connectionsSet.Count; i++)
         {
            // Uses the same index alignment as connection asking: each ConnectionSet answers the
            // AskConnectionItem at the same position.
            e.AskConnections[i].AskConnectionItemStatus = (connectionsSet[i].IsConnectable ? ConnectionTypeForAskConnectionStatus.ValidConnection : ConnectionTypeForAskConnectionStatus.UnValidConnection);

            if (!connectionsSet[i].IsConnectable)
            {
               e.AskConnections[i].NokMessage = connectionsSet[i].NokMessage;
            }
         }

         if (!result)
         {
            e.ConnectionType = ConnectionTypeForAskConnectionStatus.UnValidConnection;
            return;
         }

         e.ConnectionType = ConnectionTypeForAskConnectionStatus.ValidConnection;
      }

      private void SRPDiagram_Connecting(object sender, AskConnectionEventArgs e)
      {
         Collection<ConnectionSet> connectionsSet = new Collection<ConnectionSet>();

         foreach (AskConnectionItem item in e.AskConnections)
         {
            connectionsSet.Add(new ConnectionSet(item.BlockFromIdentifier, item.PointFromIdentifier, item.BlockToIdentifier, item.PointToIdentifier, syncfusionDiagramToSRPDiagramConnectionPointType[item.PointFromType], syncfusionDiagramToSRPDiagramConnectionPointType[item.PointToType]));
         }

         // Unlike the asking handlers, this applies the connections and reports only the overall
         // result. No per-item status or message is written back.
         if (!guiDiagramController.ConnectComponents(connectionsSet))
         {
            e.ConnectionType = ConnectionTypeForAskConnectionStatus.UnValidConnection;
            return;
         }

         e.ConnectionType = ConnectionTypeForAskConnectionStatus.ValidConnection;
      }

      private void SRPDiagram_Reconnecting(object sender, AskConnectionEventArgs e)
      {
         Collection<ConnectionSet> connectionsSet = new Collection<ConnectionSet>();

         foreach (AskConnectionItem item in e.AskConnections)
         {
            connectionsSet.Add(new ConnectionSet(item.BlockFromIdentifier, item.PointFromIdentifier, item.BlockToIdentifier, item.PointToIdentifier, syncfusionDiagramToSRPDiagramConnectionPointType[item.PointFromType], syncfusionDiagramToSRPDiagramConnectionPointType[item.PointToType]));
         }

         // Applies the reconnection, and the diagram only learns whether the whole set succeeded.
         if (!guiDiagramController.ReconnectComponents(connectionsSet))
         {
            e.ConnectionType = ConnectionTypeForAskConnectionStatus.UnValidConnection;
            return;
         }

         e.ConnectionType = ConnectionTypeForAskConnectionStatus.ValidConnection;
      }

      private void SRPDiagram_Disconnecting(object sender, AskConnectionEventArgs e)
      {
         Collection<ConnectionSet> connectionsSet = new Collection<ConnectionSet>();

         foreach (AskConnectionItem item in e.AskConnections)
         {
            connectionsSet.Add(new ConnectionSet(item.BlockFromIdentifier, item.PointFromIdentifier, item.BlockToIdentifier, item.PointToIdentifier, syncfusionDiagramToSRPDiagramConnectionPointType[item.PointFromType], syncfusionDiagramToSRPDiagramConnectionPointType[item.PointToType]));
         }

         // Disconnection reports only an overall result. A failure marks the entire request
         // invalid.
         if (!guiDiagramController.DisconnectComponents(connectionsSet))
         {
            e.ConnectionType = ConnectionTypeForAskConnectionStatus.UnValidConnection;
            return;
         }

         e.ConnectionType = ConnectionTypeForAskConnectionStatus.ValidConnection;
      }

      /// <summary>
      /// This method ir called to register event about the diagram
      /// </summary>
      private void registerSingleLineDiagram()
      {
         if (singleLineDiagram != null)
         {
            // These events belong to the SRPDiagram type, not to the assigned instance, so the
            // handlers receive events raised from any SRPDiagram. The instance check only decides
            // whether this manager subscribes at all.
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeMoving += new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.MovingEventArgs>(this.SRPDiagram_OnNodeMoving);
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeResizing += new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.ResizingEventArgs>(this.SRPDiagram_OnNodeResizing);
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeDeleteting += new EventHandler<EventArgs>(this.SRPDiagram_OnNodeDeleteting);
            SyncfusionDiagram.Controls.SRPDiagram.SelectingNode += new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.SelectingEventArgs>(SRPDiagram_SelectingNode);

            SyncfusionDiagram.Controls.SRPDiagram.ConnectionAsking += new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_ConnectionAsking);
            SyncfusionDiagram.Controls.SRPDiagram.Connecting += new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Connecting);
            SyncfusionDiagram.Controls.SRPDiagram.Reconnecting += new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Reconnecting);
            SyncfusionDiagram.Controls.SRPDiagram.Disconnecting += new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Disconnecting);

            SyncfusionDiagram.Controls.SRPDiagram.ReconnectionAsking += new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_ReconnectionAsking);
         }
      }

      /// <summary>
      /// This method is called to unregister event about the diagram
      /// </summary>
      private void unRegisterSingleLineDiagram()
      {
         if (singleLineDiagram != null)
         {
            // Removing a newly created delegate works because delegate equality compares the
            // target and the method, and this.SRPDiagram_... matches the delegate that was added.
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeMoving -= new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.MovingEventArgs>(this.SRPDiagram_OnNodeMoving);
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeResizing -= new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.ResizingEventArgs>(this.SRPDiagram_OnNodeResizing);
            SyncfusionDiagram.Controls.SRPDiagram.OnNodeDeleteting -= new EventHandler<EventArgs>(this.SRPDiagram_OnNodeDeleteting);
            SyncfusionDiagram.Controls.SRPDiagram.SelectingNode -= new System.EventHandler<JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.SelectingEventArgs>(SRPDiagram_SelectingNode);

            SyncfusionDiagram.Controls.SRPDiagram.ConnectionAsking -= new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_ConnectionAsking);
            SyncfusionDiagram.Controls.SRPDiagram.Connecting -= new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Connecting);
            SyncfusionDiagram.Controls.SRPDiagram.Reconnecting -= new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Reconnecting);
            SyncfusionDiagram.Controls.SRPDiagram.Disconnecting -= new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_Disconnecting);

            SyncfusionDiagram.Controls.SRPDiagram.ReconnectionAsking -= new EventHandler<AskConnectionEventArgs>(this.SRPDiagram_ReconnectionAsking);
         }
      }

      /// <summary>
      /// This method return the guids present in the Nodes
      /// </summary>
      /// <param name="nodes"></param>
      /// <returns></returns>
      private static Collection<Guid> guidsFromNodes(Collection<Syncfusion.Windows.Forms.Diagram.Node> nodes)
      {
         Collection<Guid> result = new Collection<Guid>();

         foreach (Syncfusion.Windows.Forms.Diagram.Node node in nodes)
         {
            // Nodes that are not SRPGroup are skipped, so the result can be shorter than the
            // input, or empty, while the controller still receives the move.
            SRPGroup group = node as SRPGroup;

            if (group != null)
            {
               result.Add(group.BusinessIdentifier);
            }
         }

         return result;
      }

      /// <summary>
      /// This method return the guid present in the Node
      /// </summary>
      /// <param name="node"></param>
      /// <returns></returns>
      private static Collection<Guid> guidsFromNode(Syncfusion.Windows.Forms.Diagram.Node node)
      {
         Collection<Guid> result = new Collection<Guid>();

         // Returns an empty collection rather than null when the resized node is not a group.
         SRPGroup group = node as SRPGroup;

         if (group != null)
         {
            result.Add(group.BusinessIdentifier);
         }

         return result;
      }
   }
}
