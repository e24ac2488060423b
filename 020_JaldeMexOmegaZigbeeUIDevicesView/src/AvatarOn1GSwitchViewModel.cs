/*
 * Binds a device record to the G switch base with a gang count of one.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn1GSwitchViewModel : AvatarOnGSwitchViewModel
    {
        public AvatarOn1GSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 1)
        {
        }
    }
}
