/*
 * Binds a device record to the switch base with a gang count of two.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn2SwitchesViewModel : AvatarOnSwitchViewModel
    {
        public AvatarOn2SwitchesViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device, 2)
        {
        }
    }
}
