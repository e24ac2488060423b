using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// This class is used to represent all settings and their range for a device (i.e. ComPact, Micrologic...)
    /// </summary>
    public class DeviceSettingCollection
    {
        /// <summary>
        /// Created once in the constructor; callers add to Settings in place rather than replacing
        /// it.
        /// </summary>
        private readonly List<DeviceSetting> settingsCollection;

        public DeviceSettingCollection()
        {
            settingsCollection = new List<DeviceSetting>();
        }

        /// <summary>
        /// Collection of DeviceSetting describing all settings type and all values for a device
        /// Values must be ordered
        /// </summary>
        public List<DeviceSetting> Settings { get { return settingsCollection; } }
    }
}
