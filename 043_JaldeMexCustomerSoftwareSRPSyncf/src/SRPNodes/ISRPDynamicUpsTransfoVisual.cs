using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes that redraw for a combined UPS and transformer variant.
    /// </summary>
    interface ISRPDynamicUpsTransfoVisual
    {
         void ApplyVisualType(VisualTransfoUpsTypes visualTransfoUpsTypes);

    }
}
