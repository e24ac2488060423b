using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Devices;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using Xunit;

namespace JaldeMex.Tests.ZigbeeDevicesView
{
    public class ZigbeeAttributesTests
    {
        [Fact]
        public void SnapshotIsPatchedByLiveMessage()
        {
            var attributes = new AttributesViewModel("{\"temperature\":\"21.5\",\"onoff\":true,\"level_3\":127,\"switchaction\":4}");
            Assert.Equal("21.5 °C", attributes.TemperatureFormatted);
            Assert.Equal("50.0 %", attributes.LevelFormatted.Replace(',', '.'));
            Assert.Equal(SwitchActions.Scene, attributes.SwitchAction[1]);
            Assert.Null(attributes.Humidity);

            attributes.UpdateFromMesssage(new XMessage { Attributes = new XMessageAttributes { OnOff = false, Humidity = "40" } });
            Assert.False(attributes.OnOff);
            Assert.Equal("40 %", attributes.HumidityFormatted);
            Assert.Equal("21.5", attributes.Temperature);

            attributes.UpdateFormJson("[]");
            Assert.Null(attributes.Temperature);
        }

        [Fact]
        public void SnapshotKeepsFractionalIlluminance()
        {
            Assert.Equal(12.5f, new AttributesViewModel("{\"illuminance\":12.5}").Illuminance);
        }

        [Fact]
        public void IeeeAddressAndParameterIdsAreShownReadable()
        {
            Assert.Equal("0012 4B00 1F2A 3C4D", ZigbeeHelper.FormatIeeeAddress("00124b001f2a3c4d"));
            Assert.Equal("123", ZigbeeHelper.FormatIeeeAddress("123"));
            Assert.Equal(ParameterId2Name.Convert("attr_onoff_addr"), ParameterId2Name.Convert("attr_onoff_addr_12"));
        }

        [Fact]
        public void AvatarParametersAreReadFromTheClustersTheirPagesNameAndLabelled()
        {
            Assert.Equal(0xFC04u, (uint)DeviceCluster.CustomJaldeMexServer);
            Assert.Equal(0x0301u, (uint)DeviceCluster.ClosuresAnalogOutput);
            Assert.Equal(Resources_Hybrid.txtParameterSwitchIndication, ParameterId2Name.ConvertParameterLabel(new SwitchIndicationAvatar().GetName()));
        }
    }
}
