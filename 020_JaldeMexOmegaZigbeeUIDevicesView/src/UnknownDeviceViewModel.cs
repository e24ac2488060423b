/*
 * Fallback view for a device with no known layout: it adds no configuration entries and reads no
 * parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class UnknownDeviceViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => false;

        public UnknownDeviceViewModel(GetDevicesDevice device) : base(device)
        {
        }

        /// <summary>
        /// Left empty, so no titles or keys are added for this device.
        /// </summary>
        protected override void ConfigurationContent()
        {
        }

        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
