/*
 * Gives an announced device a view model that inherits everything from the common device view
 * model, except that it reports no parameters and adds no configuration content.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AnnouncedDeviceViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters
        {
            get { return false; }
        }

        public AnnouncedDeviceViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            // nothing
        }
    }
}
