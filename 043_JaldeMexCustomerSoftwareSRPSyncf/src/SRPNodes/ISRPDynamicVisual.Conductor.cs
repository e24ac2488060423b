using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes whose drawing follows the selected conductor variant.
    /// </summary>
    interface ISRPDynamicVisual
    {
        void ApplyVisualType(VisualConductorTypes visualConductorType);
        
    }
}
