namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// Provides data for the nodes being selected.
    /// </summary>
    public class SelectingEventArgs : EventArgs
    {
        /// <summary>
        /// A list representing the nodes being selected.
        /// </summary>
        private Collection<Node> selectingNodes = new Collection<Node>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectingEventArgs"/> class.
        /// </summary>
        public SelectingEventArgs()
        {
        }

        /// <summary>
        /// Adds the specified node to the SelectingNodes list.
        /// </summary>
        /// <param name="node">The node to be added to the SelectingNodes list.</param>
        public void AddNode(Node node)
        {
            // Nodes are appended in call order with no null or duplicate check, so handlers see
            // exactly what the tool added.
            this.selectingNodes.Add(node);
        }

        /// <summary>
        /// Gets a list representing the nodes being selected.
        /// </summary>
        /// <value>The selecting nodes.</value>
        public Collection<Node> SelectingNodes
        {
            get
            {
                // The live collection is returned, not a copy, so a handler that edits it changes
                // what later handlers of the same event see.
                return this.selectingNodes;
            }
        }
    }
}
