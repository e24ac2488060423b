using System;
using System.Collections.ObjectModel;
using Syncfusion.Windows.Forms.Diagram;
using System.Drawing;


namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    /// <summary>
    /// Describes one move of diagram nodes: a single offset shared by every node in MovingNodes,
    /// plus whether the move can be undone.
    /// </summary>
    public class MovingEventArgs : EventArgs
    {
        private SizeF offset;
        private bool canUndo;
        private MovingTypes movingType;
        /// <summary>
        /// Never null; the node list starts empty and grows through AddNode or the exposed
        /// collection.
        /// </summary>
        private Collection<Node> movingNodes = new Collection<Node>();

        /// <summary>
        /// The offset, undo flag and moving type are fixed here; only the node list can change
        /// later.
        /// </summary>
        public MovingEventArgs(SizeF offset, bool canUndo,MovingTypes movingType)
        {
            this.offset = offset;
            this.canUndo = canUndo;
            this.movingType = movingType;
        }

        public void AddNode(Node node)
        {
            movingNodes.Add(node);
        }


        public Collection<Node> MovingNodes
        {
            get { return this.movingNodes; }
        }

        public SizeF Offset
        {
            get { return this.offset; }
        }

        public bool CanBeUndone
        {
            get { return this.canUndo; }
        }

        public MovingTypes MovingType
        {
            get { return this.movingType; }
        }

    }
}
