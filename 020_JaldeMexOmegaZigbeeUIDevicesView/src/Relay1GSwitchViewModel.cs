/*
 * Builds the relay switch view with one relay and one button, so parameters read endpoint 21 only.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class Relay1GSwitchViewModel : RelaySwitchViewModel
    {
        public Relay1GSwitchViewModel(GetDevicesDevice device): base(device, 1, 1)
        {
        }
    }
}
