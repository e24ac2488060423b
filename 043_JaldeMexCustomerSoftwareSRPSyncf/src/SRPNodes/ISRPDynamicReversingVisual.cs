using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes that redraw themselves for a reversing variant.
    /// </summary>
    interface ISRPDynamicReversingVisual
    {
        void ApplyVisualType(VisualReversingTypes visualReversingType);
    }
}
