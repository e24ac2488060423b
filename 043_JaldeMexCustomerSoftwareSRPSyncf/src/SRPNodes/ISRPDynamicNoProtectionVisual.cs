using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Implemented by diagram nodes whose drawing changes with the chosen no-protection variant.
    /// </summary>
    interface ISRPDynamicNoProtectionVisual
    {
        void ApplyVisualType(VisualNoProtection visualNoProtection);
    }
}
