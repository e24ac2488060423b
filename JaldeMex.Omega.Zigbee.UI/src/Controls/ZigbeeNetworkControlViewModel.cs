using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// View model of a Zigbee diagnostics panel, shared through the host's service registry.
    /// </summary>
    public class ZigbeeNetworkControlViewModel : NotifyPropertyChangedBase
    {
    }
}
