using System;
using Syncfusion.Windows.Forms.Diagram;
using System.Drawing;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    /// <summary>
    /// The node resizing event argument
    /// </summary>
    public class ResizingEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only after construction: every field is set once in the constructor and no member
        /// changes it, so listeners all see the same values.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Node resizingNode;
        private SizeF offset;
        private SizeF newSize;
        private SizeF oldSize;

        /// <summary>
        /// Construct a node resizing event argument
        /// </summary>
        public ResizingEventArgs(SizeF offset, SizeF oldSize, SizeF newSize, Syncfusion.Windows.Forms.Diagram.Node resizingNode)
        {
            // The constructor does not check that offset equals newSize minus oldSize; the caller
            // must pass consistent values.
            this.offset = offset;
            // A null node is stored as given.
            this.resizingNode = resizingNode;
            this.oldSize = oldSize;
            this.newSize = newSize;
        }

        /// <summary>
        /// Get the resizing node
        /// </summary>
        public Syncfusion.Windows.Forms.Diagram.Node ResizingNode
        {
            get
            {
                return this.resizingNode;
            }
        }

        /// <summary>
        /// Retrive the offset between the old size and new size of node 
        /// </summary>
        public SizeF Offset
        {
            // Offset is returned as passed in and is not derived from NewSize and OldSize here.
            get
            {
                return this.offset;
            }
        }

        /// <summary>
        /// Get the new size of resizing node.
        /// </summary>
        public SizeF NewSize
        {
            get
            {
                return this.newSize;
            }
        }

        /// <summary>
        ///Get the old size of resizing node.
        /// </summary>
        public SizeF OldSize
        {
            get
            {
                return this.oldSize;
            }
        }
    }
}
