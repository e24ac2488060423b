/*
 * Builds the settings view model for a combined motion sensor and switch device.
 * ConfigurationContent lays out three titled groups of address keys, the sensor ones carrying _1
 * or _37 suffixes. ParametersContent reads three device attributes through the web-socket client
 * and adds each one once its read has been awaited. HasParameters returns true, which matches
 * ParametersContent actually fetching attributes from the device.
 */
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class MotionSensorSwitchViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => true;

        public MotionSensorSwitchViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titleSensorControl);
            AddParameter("in_onoff_addr_1");
            AddParameter("attr_onoff_addr_1");

            AddTitle(Resources_Hybrid.titleSensorStatus);
            AddParameter("attr_illuminance_addr_37");
            // The occupancy address is passed together with its invert key as one pair, the only
            // two-key call in this method.
            AddParameter("attr_occupancy_addr_37", "attr_occupancy_invert_37");

            AddTitle(Resources_Hybrid.titlePushButton);
            AddParameter("out_onoff_addr_37");
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            OccupancyDfltOperationMode occupancyDfltOperationMode = new OccupancyDfltOperationMode();
            // Each request carries one cluster and one manufacturer id, so these three attributes
            // need three calls. The first two share OccupancySensing but differ in manufacturer
            // id, and the third moves to IlluminanceSensing. Each object is added only after its
            // own await finishes.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { occupancyDfltOperationMode }, clusterId: DeviceCluster.OccupancySensing, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(occupancyDfltOperationMode);

            PirOToUDelay pirOToUDelay = new PirOToUDelay();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { pirOToUDelay }, clusterId: DeviceCluster.OccupancySensing, manufacturerId: null, token: token);
            AddParameter(pirOToUDelay);

            AmbienceLightThreshold ambienceLightThreshold = new AmbienceLightThreshold();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { ambienceLightThreshold }, clusterId: DeviceCluster.IlluminanceSensing, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(ambienceLightThreshold);
        }
    }
}
