/*
 * Builds the one-to-ten dimmer view with two rockers and one button, so parameters read endpoints
 * 21 and 22.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class OneToTen2GDimmerViewModel : OneToTenDimmerViewModel
    {
        public OneToTen2GDimmerViewModel(GetDevicesDevice device) : base(device, 2, 1)
        {
        }
    }
}
