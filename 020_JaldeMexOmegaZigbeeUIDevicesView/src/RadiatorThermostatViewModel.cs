/*
 * Settings view model for a battery-powered radiator thermostat. ConfigurationContent lays out
 * valve control inputs, valve status attributes and the battery level under three titles.
 * ParametersContent reads the minimum and maximum heat setpoint limits from the Thermostat cluster
 * in one request without a manufacturer id, then adds both. It derives from
 * BatteryPoweredDeviceViewModel rather than CommonDeviceViewModel.
 */
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class RadiatorThermostatViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => true;

        public RadiatorThermostatViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titleValveControl);
            AddParameter("in_occupiedheatingsetpoint_addr");
            AddParameter("in_heatingcontrol_addr");
            AddParameter("in_remotetemperature_addr");

            AddTitle(Resources_Hybrid.titleValveStatus);
            AddParameter("attr_localtemperature_addr");
            AddParameter("attr_occupiedheatingsetpoint_addr");
            AddParameter("attr_piheatingdemand_addr");
            AddParameter("attr_heatingstatus_addr");

            // The battery group reuses the txtBattery resource as its title and holds a single
            // status key.
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylevel_addr");
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            MinHeatSetpointLimit minHeatSetpointLimit = new MinHeatSetpointLimit();
            MaxHeatSetpointLimit maxHeatSetpointLimit = new MaxHeatSetpointLimit();
            // Both limits share a cluster and a null manufacturer id, so one request fetches them;
            // they are added only after it completes.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { minHeatSetpointLimit, maxHeatSetpointLimit }, clusterId: DeviceCluster.Thermostat, manufacturerId: null, token: token);
            AddParameter(minHeatSetpointLimit);
            AddParameter(maxHeatSetpointLimit);
        }
    }
}
