using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Anything that can be in a bounding box adheres to this interface
    /// </summary>
    internal interface IBoundable
    {
        /// <summary>
        /// Get or Set a value indicating whether this drawing is in the bounding box
        /// </summary>
        bool InBoundingBox { get; set; }
    }
}
