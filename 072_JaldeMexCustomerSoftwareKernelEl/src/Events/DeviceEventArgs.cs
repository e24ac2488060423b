using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Events
{
    /// <summary>
    /// Event arguments for device events
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        private Device deviceItem = null;

        /// <summary>
        /// The device may be null. It is stored as given.
        /// </summary>
        public DeviceEventArgs( Device device )
        {
            this.deviceItem = device;
        }

        public Device Device
        {
            get
            {
                return this.deviceItem;
            }
            // Handlers can replace the device, and the raiser sees the change after the event.
            set
            {
                this.deviceItem = value;
            }
        }
    }
}
