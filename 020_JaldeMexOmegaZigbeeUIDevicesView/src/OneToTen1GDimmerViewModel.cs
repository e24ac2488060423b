/*
 * Builds the one-to-ten dimmer view for a device, with one rocker and one button.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class OneToTen1GDimmerViewModel : OneToTenDimmerViewModel
    {
        public OneToTen1GDimmerViewModel(GetDevicesDevice device) : base(device, 1, 1)
        {
        }
    }
}
