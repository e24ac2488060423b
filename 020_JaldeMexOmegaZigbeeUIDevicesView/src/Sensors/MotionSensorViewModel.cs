/*
 * Configuration and parameter layout for a battery-powered motion sensor. Configuration lists
 * illuminance, detection with its invert key, and a battery section. Parameters read the zone
 * sensitivity level and then a detection timeout from the IAS zone cluster, each added after its
 * own awaited read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors
{
    public class MotionSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => true;

        public MotionSensorViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddParameter("attr_illuminance_addr");
            // The detection address is paired with the key that inverts its sense.
            AddParameter("attr_detection_addr", "attr_detection_invert");
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylow_addr");
            AddParameter("attr_batterylevel_addr");
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            var zoneSensitivityLevel = new ZoneSensitivityLevel();
            // This read passes no manufacturer code, so it cannot be combined with the timeout
            // read below.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                null,
                new List<DeviceAttributeBase>
                {
                    zoneSensitivityLevel
                },
                DeviceCluster.IASZone,
                null,
                token);
            AddParameter(zoneSensitivityLevel);

            var detectionTimeout = new DetectionTimeout();
            // Same cluster as above, but read as a manufacturer-specific value, which needs a
            // second call.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                null,
                new List<DeviceAttributeBase>
                {
                    detectionTimeout
                },
                DeviceCluster.IASZone,
                DeviceManufacturer.Zallanex,
                token);
            AddParameter(detectionTimeout);
        }

    }
}
