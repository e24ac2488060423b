/*
 * Binds a device record to the G switch base with a gang count of two.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn2GSwitchViewModel : AvatarOnGSwitchViewModel
    {
        public AvatarOn2GSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 2)
        {
        }
    }
}
