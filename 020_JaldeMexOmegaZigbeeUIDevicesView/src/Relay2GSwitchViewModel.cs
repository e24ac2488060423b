/*
 * Builds the relay switch view with two relays and two buttons, so parameters read endpoints 21 to
 * 24.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class Relay2GSwitchViewModel : RelaySwitchViewModel
    {
        public Relay2GSwitchViewModel(GetDevicesDevice device) : base(device, 2, 2)
        {
        }
    }
}
