/*
 * Lists the detection keys and a battery section for a battery-powered water leakage sensor that
 * reads no device parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors
{
    public class WaterLeakageSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => false;

        public WaterLeakageSensorViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddParameter("attr_detection_addr", "attr_detection_invert");
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylow_addr");
            AddParameter("attr_batterylevel_addr");
        }

        /// <summary>
        /// Nothing is read from the device, so the returned task is already complete.
        /// </summary>
        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
