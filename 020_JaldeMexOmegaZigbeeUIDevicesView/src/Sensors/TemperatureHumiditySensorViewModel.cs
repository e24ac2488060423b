/*
 * Lists the temperature and humidity keys and a battery level key for a battery-powered sensor
 * that has no device parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors
{
    public class TemperatureHumiditySensorViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => false;

        public TemperatureHumiditySensorViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddParameter("attr_temperature_addr");
            AddParameter("attr_humidity_addr");
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylevel_addr");
        }

        /// <summary>
        /// Completes at once without any device read, in line with HasParameters returning false.
        /// </summary>
        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
