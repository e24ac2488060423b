/*
 * Builds the Dali dimmer view for a device, with one rocker and one button.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class Dali1GDimmerViewModel : DaliDimmerViewModel
    {
        public Dali1GDimmerViewModel(GetDevicesDevice device) : base(device, 1, 1)
        {
        }
    }
}
