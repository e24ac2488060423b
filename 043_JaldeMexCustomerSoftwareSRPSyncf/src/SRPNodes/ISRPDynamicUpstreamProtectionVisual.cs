using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes that redraw according to the upstream protection variant.
    /// </summary>
    interface ISRPDynamicUpstreamProtectionVisual
    {
        void ApplyVisualType(VisualUpstreamProtectionTypes visualUpstreamProtectionType);
    }
}
