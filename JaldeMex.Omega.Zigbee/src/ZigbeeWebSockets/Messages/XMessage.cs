using JaldeMex.Omega.Zigbee.Devices.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    /// <summary>
    /// A live attribute report from the gateway; only the attributes it carries are set.
    /// </summary>
    public class XMessage
    {
        public XMessageAttributes Attributes { get; set; }
    }

    public class XMessageAttributes
    {
        public string Temperature { get; set; }
        public string Humidity { get; set; }
        public bool? Detection { get; set; }
        public bool? BatteryLow { get; set; }
        public float? Illuminance { get; set; }
        public string LocalTemperature { get; set; }
        public bool? OnOff { get; set; }
        public int? Level { get; set; }
        public SwitchActions? SwitchAction1 { get; set; }
        public SwitchActions? SwitchAction21 { get; set; }
        public SwitchActions? SwitchAction22 { get; set; }
        public SwitchActions? SwitchAction23 { get; set; }
        public SwitchActions? SwitchAction24 { get; set; }
    }
}
