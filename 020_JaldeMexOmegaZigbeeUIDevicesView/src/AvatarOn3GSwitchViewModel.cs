/*
 * Binds a device record to the G switch base with a gang count of three.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn3GSwitchViewModel : AvatarOnGSwitchViewModel
    {
        public AvatarOn3GSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 3)
        {
        }
    }
}
