/*
 * Settings view model for a plug variant that offers only address configuration. It has the same
 * control key as SmartPlugViewModel but three status keys instead of five, leaving out the voltage
 * and current keys.
 */
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class SmartPlugWiserViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => false;

        public SmartPlugWiserViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titlePlugControl);
            AddParameter("in_onoff_addr");

            AddTitle(Resources_Hybrid.titlePlugStatus);
            AddParameter("attr_onoff_addr");
            AddParameter("attr_haactivepower_addr");
            AddParameter("attr_currentsummdelivered_addr");
        }

        /// <summary>
        /// No device attributes are read here; HasParameters is false, and this returns a completed
        /// task.
        /// </summary>
        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
