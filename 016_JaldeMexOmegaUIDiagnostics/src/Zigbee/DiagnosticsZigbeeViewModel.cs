using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Diagnostics.Zigbee
{
    /// <summary>
    /// View model of the Zigbee diagnostics tab, registered by DiagnosticsView.
    /// </summary>
    public class DiagnosticsZigbeeViewModel : NotifyPropertyChangedBase
    {
    }
}
