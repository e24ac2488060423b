/*
 * Abstract base for battery-powered devices. It keeps a nullable battery level, raises change
 * notifications for both the raw and the formatted level, and carries the level across refreshes.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class BatteryPoweredDeviceViewModel : CommonDeviceViewModel
    {
        private int? _batteryLevel;
        public int? BatteryLevel
        {
            get { return _batteryLevel; }
            set
            {
                // Notifications fire only on a real change. BatteryLevelFormatted is notified as
                // well because it derives from the same field.
                if(_batteryLevel != value)
                {
                    _batteryLevel = value;
                    OnPropertyChanged(nameof(BatteryLevel));
                    OnPropertyChanged(nameof(BatteryLevelFormatted));
                }
            }
        }

        /// <summary>
        /// A level of 85 shows as "85 %", and null shows the unknown text.
        /// </summary>
        public string BatteryLevelFormatted { get => _batteryLevel.HasValue ? $"{_batteryLevel} %" : Resources_Hybrid.txtUnknown; }

        public string BatteryLevelAddress { get; set; }

        public BatteryPoweredDeviceViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device) 
        {
            if(device.BatteryLevel.HasValue)
                BatteryLevel = device.BatteryLevel;
        }

        public override void Update(CommonDeviceViewModel device)
        {
            base.Update(device);

            if (device is BatteryPoweredDeviceViewModel batteryPoweredDevice)
            {
                // A refresh without a level keeps the last known value instead of resetting it to
                // unknown.
                if(batteryPoweredDevice.BatteryLevel.HasValue)
                    BatteryLevel = batteryPoweredDevice.BatteryLevel;
            }
        }
    }
}
