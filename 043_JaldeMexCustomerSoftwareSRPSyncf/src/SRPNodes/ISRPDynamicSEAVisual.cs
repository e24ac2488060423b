using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes whose look follows the selected SEA variant.
    /// </summary>
    interface ISRPDynamicSEAVisual
    {
        void ApplyVisualType(VisualSeaTypes visualSEAType);
    }
}
