/*
 * Settings view model for a smart plug that offers only address configuration: an on/off input key
 * and five status keys under plug titles. HasParameters is false, and ParametersContent finishes
 * at once without contacting the device.
 */
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class SmartPlugViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => false;

        public SmartPlugViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titlePlugControl);
            AddParameter("in_onoff_addr");

            AddTitle(Resources_Hybrid.titlePlugStatus);
            AddParameter("attr_onoff_addr");
            AddParameter("attr_haactivepower_addr");
            AddParameter("attr_rmsvoltage_addr");
            AddParameter("attr_rmscurrent_addr");
            AddParameter("attr_currentsummdelivered_addr");
        }

        /// <summary>
        /// Returns an already completed task, so an awaiting caller continues at once with no
        /// parameter added.
        /// </summary>
        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
