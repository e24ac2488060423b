/*
 * Lists the detection keys and a battery section for a battery-powered window or door sensor, with
 * no device parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors
{
    public class WindowDoorSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => false;

        public WindowDoorSensorViewModel(GetDevicesDevice device) : base(device)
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
        /// Returns a finished task, as this sensor reads no parameters.
        /// </summary>
        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
