using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.DiagramListViewer
{
    public class DiagramListView : TreeView, ISelectionNotified
    {
        private SingleLineDiagramData singleLineDiagramData;
        private bool internalSelect = false;
        /// <summary>
        /// Holds both the top-level group nodes and their child nodes, keyed by business
        /// identifier, so a single lookup finds either kind.
        /// </summary>
        private Dictionary<Guid, TreeNode> srpGroups;
        private GUIController guiController = null;

        public GUIController Controller
        {
            get { return this.guiController; }
            set
            {
                this.guiController = value;
                if (this.guiController != null)
                {
                    // Assigning a controller loads the schematic from the static CurrentShematic.
                    // The constructor that takes a controller does not do this.
                    SingleLineDiagramData = GUIController.CurrentShematic;
                }
            }
        }

        public DiagramListView()
            : base()
        {
            this.srpGroups = new Dictionary<Guid, TreeNode>();
            // Keeps the selected node highlighted while focus is in the diagram editor.
            this.HideSelection = false;
        }

        public DiagramListView(GUIController guiController)
            : this()
        {
            // Only the field is set here, so no diagram data is loaded through this constructor.
            this.guiController = guiController;
        }

        public SingleLineDiagramData SingleLineDiagramData
        {
            get { return singleLineDiagramData; }
            set
            {
                // Assigning the same instance again is ignored, so event handlers are never
                // subscribed twice.
                if (this.singleLineDiagramData != value)
                {
                    if (this.singleLineDiagramData != null)
                    {
                        // The old data is unsubscribed and the tree is emptied before the new data
                        // is listed.
                        unRegisterSingleLineDiagramData();
                    }
                    this.singleLineDiagramData = value;
                    if (this.singleLineDiagramData != null)
                    {
                        registerSingleLineDiagramData();
                    }
                }
            }
        }

        private void registerSingleLineDiagramData()
        {
            if (this.singleLineDiagramData != null)
            {
                foreach (BusinessComplexeComponent businessComplexeComponent in this.singleLineDiagramData.ClonedBusinessComplexeComponents.Values)
                {
                    // Skips groups that are already listed, because inserting the same identifier
                    // twice would make the Add on the group key throw.
                    if (!srpGroups.ContainsKey(businessComplexeComponent.BusinessIdentifier))
                    {
                        insertComplexeComponent(businessComplexeComponent);
                    }
                }
                this.singleLineDiagramData.SingleLineDiagramDataComponentAdded +=
                    new EventHandler<SingleLineDiagramDataComponentEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentMoved +=
                    new EventHandler<SingleLineDiagramDataComponentMovedEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentRemoved +=
                    new EventHandler<SingleLineDiagramDataComponentEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentRemoved);
            }
        }

        private void singleLineDiagramData_SingleLineDiagramDataComponentRemoved(object sender, SingleLineDiagramDataComponentEventArg e)
        {
            TreeNode group = getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
            if (group != null)
            {
                // Only the top-level node is removed, and its child nodes leave the tree along
                // with it.
                this.Nodes.Remove(group);
                srpGroups.Remove(e.BusinessComponent.BusinessIdentifier);
                foreach (TreeNode child in group.Nodes)
                {
                    if (child.Tag is Guid && getSRPGroupFromGuid((Guid)child.Tag) == child)
                    {
                        srpGroups.Remove((Guid)child.Tag);
                    }
                }
            }
        }

        private void singleLineDiagramData_SingleLineDiagramDataComponentMoved(object sender,
            SingleLineDiagramDataComponentMovedEventArg e)
        {
            TreeNode group = getSRPGroupFromGuid(e.BusinessComponent.BusinessIdentifier);
            if (group != null)
            {
                group.Text = formatBusinessComposent(e.BusinessComponent);
                BusinessComplexeComponent businessComplexeComponent = e.BusinessComponent as BusinessComplexeComponent;
                if (businessComplexeComponent != null)
                {
                    // Children move along with their group, so each child label is refreshed with
                    // its new position. The local variable is reused for each child lookup.
                    foreach (BusinessComponent complexeComponent in businessComplexeComponent.ClonedBusinessComponents.Values)
                    {
                        group = getSRPGroupFromGuid(complexeComponent.BusinessIdentifier);
                        if (group != null)
                        {
                            group.Text = formatBusinessComposent(complexeComponent);
                        }
                    }
                }
            }
        }

        private void singleLineDiagramData_SingleLineDiagramDataComponentAdded(object sender, SingleLineDiagramDataComponentEventArg e)
        {
            // Only complex components get a node of their own. Other component types appear only
            // as children of their group.
            switch (e.BusinessComponent.ComponentType)
            {
                case ComponentType.ComplexeComponent:
                    BusinessComplexeComponent businessComplexeComponent = e.BusinessComponent as BusinessComplexeComponent;
                    if (businessComplexeComponent != null)
                    {
                        insertComplexeComponent(businessComplexeComponent);
                    }
                    break;
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            // A selection made by the user in the tree is cancelled here and handed to the
            // controller as a single selected identifier. The node becomes selected only when the
            // controller reports back through SelectObjects, which keeps tree and diagram in step.
            if (!this.internalSelect)
            {
                Collection<Guid> movedGuids = new Collection<Guid>();
                Collection<Guid> selectedGuids = new Collection<Guid>();
                Collection<Guid> aggregatedGuids = new Collection<Guid>();
                if (e.Node.Tag is Guid)
                {
                    Guid componentGuid = (Guid)e.Node.Tag;
                    // Cancelling happens whenever the tag is a Guid, even with no controller set,
                    // so without a controller a click does not select a node.
                    e.Cancel = true;
                    selectedGuids.Add(componentGuid);
                    if (this.guiController != null)
                    {
                        this.guiController.SelectObjects(movedGuids, selectedGuids, aggregatedGuids);
                        return;
                    }
                }
            }
            else
            {
                base.OnBeforeSelect(e);
            }
        }

        private void unRegisterSingleLineDiagramData()
        {
            if (this.singleLineDiagramData != null)
            {
                this.singleLineDiagramData.SingleLineDiagramDataComponentAdded -=
                    new EventHandler<SingleLineDiagramDataComponentEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentAdded);
                this.singleLineDiagramData.SingleLineDiagramDataComponentMoved -=
                    new EventHandler<SingleLineDiagramDataComponentMovedEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentMoved);
                this.singleLineDiagramData.SingleLineDiagramDataComponentRemoved -= 
                    new EventHandler<SingleLineDiagramDataComponentEventArg>(singleLineDiagramData_SingleLineDiagramDataComponentRemoved);
            }
            // The tree and the map are cleared even when no data was attached.
            this.Nodes.Clear();
            this.srpGroups.Clear();
        }

        /// <summary>
        /// Returns null when the identifier has no node.
        /// </summary>
        private TreeNode getSRPGroupFromGuid(Guid componentGuid)
        {
            if (this.srpGroups.ContainsKey(componentGuid))
            {
                return this.srpGroups[componentGuid];
            }
            return null;
        }

        private void insertComplexeComponent(BusinessComplexeComponent businessComplexeComponent)
        {
            // The group label is built here without a position. After the first move it is
            // rewritten by formatBusinessComposent and then includes the position.
            TreeNode srpGroup = new TreeNode("(" + businessComplexeComponent.BusinessIdentifier + ") " + businessComplexeComponent.ComplexeComponentType.ToString());
            srpGroup.Tag = businessComplexeComponent.BusinessIdentifier;
            foreach (BusinessComponent complexeComposent in businessComplexeComponent.ClonedBusinessComponents.Values)
            {
                TreeNode srpComplexeComponent = srpGroup.Nodes.Add(formatBusinessComposent(complexeComposent));
                srpComplexeComponent.Tag = complexeComposent.BusinessIdentifier;
                // A child identifier that is already mapped keeps its first node. The group key
                // below uses Add, which throws if that identifier is already present.
                if (!this.srpGroups.ContainsKey(complexeComposent.BusinessIdentifier))
                {
                    this.srpGroups.Add(complexeComposent.BusinessIdentifier, srpComplexeComponent);
                }
            }
            this.srpGroups.Add(businessComplexeComponent.BusinessIdentifier, srpGroup);
            this.Nodes.Add(srpGroup);
        }

        /// <summary>
        /// Example: a component at top-left (12,40) gives "(12,40) (&lt;identifier&gt;)
        /// &lt;type&gt;". The complex type is used when the component is a
        /// BusinessComplexeComponent, and the plain ComponentType otherwise.
        /// </summary>
        private static string formatBusinessComposent(BusinessComponent bc)
        {
            BusinessComplexeComponent bcc = bc as BusinessComplexeComponent;

            if (bcc != null)
            {
                return "(" + bc.TopLeft.X + "," + bc.TopLeft.Y + ") (" + bc.BusinessIdentifier + ") " + bcc.ComplexeComponentType.ToString();
            }
            else
            {
                return "(" + bc.TopLeft.X + "," + bc.TopLeft.Y + ") (" + bc.BusinessIdentifier + ") " + bc.ComponentType.ToString();
            }
        }

        #region ISelectionNotified Members

        /// <summary>
        ///  Selects the tree node of the first specified circuit or, failing that, of the first specified component.
        /// </summary>
        /// <param name="components">Components.</param>
        /// <param name="circuits">Circuits.</param>
        /// <param name="switchBoards">Switchboards.</param>
        public void SelectObjects(System.Collections.ObjectModel.Collection<System.Guid> components,
            System.Collections.ObjectModel.Collection<System.Guid> circuits,
            System.Collections.ObjectModel.Collection<System.Guid> switchBoards)
        {
            // The flag tells OnBeforeSelect that this selection comes from the diagram side, so
            // the node is really selected instead of being cancelled and sent back to the
            // controller, which would start the round trip again.
            this.internalSelect = true;
            // A circuit takes precedence over a component. Only the first entry of each collection
            // is used, and identifiers with no node leave the current selection as it is.
            if (circuits.Count > 0 && this.srpGroups.ContainsKey(circuits[0]))
            {
                this.SelectedNode = this.srpGroups[circuits[0]];
                this.SelectedNode.EnsureVisible();
            }
            else if (components.Count > 0 && this.srpGroups.ContainsKey(components[0]))
            {
                this.SelectedNode = this.srpGroups[components[0]];
                this.SelectedNode.EnsureVisible();
            }
            this.internalSelect = false;
        } 

        #endregion
    }
}
