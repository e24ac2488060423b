/*
 * Binds a device record to the switch base with a gang count of three.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn3SwitchesViewModel : AvatarOnSwitchViewModel
    {
        public AvatarOn3SwitchesViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 3)
        {
        }
    }
}
