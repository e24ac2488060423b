using System.Collections.Generic;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp.Models
{
    /// <summary>
    /// One device as the gateway lists it. Attributes and Mapping hold JSON objects as text;
    /// UpdateTime is a Unix time in seconds.
    /// </summary>
    public class GetDevicesDevice
    {
        public string Name { get; set; }
        public string Location { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string IeeeAddress { get; set; }
        public int NetworkAddress { get; set; }
        public int? LinkQuality { get; set; }
        public int? UpdateTime { get; set; }
        public string FirmwareVersion { get; set; }
        public int? Leave { get; set; }
        public int? BatteryLevel { get; set; }
        public string Attributes { get; set; }
        public string Mapping { get; set; }
    }
}
