/*
 * Binds a device record to the switch base with a gang count of one.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn1SwitchViewModel : AvatarOnSwitchViewModel
    {
        public AvatarOn1SwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 1)
        {
        }
    }
}
