/*
 * Lists a battery-powered thermostat's temperature, humidity and setpoint keys under a sensors
 * title, followed by its battery level. It reads no device parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class ThermostatViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => false;

        public ThermostatViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titleSensors);
            AddParameter("attr_temperature_addr");
            AddParameter("attr_humidity_addr");
            // The setpoint output key sits in the sensors group, above the battery title.
            AddParameter("out_setpoint_addr");
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylevel_addr");
        }

        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
