/*
 * Builds the parameter list for a two-key freelocate device by reading its settings through the
 * web-socket client. Configuration and battery handling come from the freelocate base. Two
 * requests run in turn against the OnOffSwitchConfiguration cluster with the Axis manufacturer
 * code. The first reads indicator level and colour, and the second reads the config and scene
 * attributes of both keys. A key's scene attribute is listed only when that key's config value
 * equals 0x0011.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn2KFreelocateViewModel : AvatarOnFreelocateViewModel
    {
        public AvatarOn2KFreelocateViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device)
        {
        }

        protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
        {
            IndicatorLevel indicatorLevel = new IndicatorLevel();
            IndicatorColor indicatorColor = new IndicatorColor();

            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { indicatorLevel, indicatorColor },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);

            KeyConfig1 keyConfig1 = new KeyConfig1();
            KeyScene1 keyScene1 = new KeyScene1();

            KeyConfig2 keyConfig2 = new KeyConfig2();
            KeyScene2 keyScene2 = new KeyScene2();

            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { keyConfig1, keyScene1, keyConfig2, keyScene2 },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(keyConfig1);

            // This check uses keyConfig1.Value as filled by the second await. Any other config
            // value, for example 0x0000, leaves keyScene1 out of the list.
            if (keyConfig1.Value == 0x0011)
                AddParameter(keyScene1);

            AddParameter(keyConfig2);

            if (keyConfig2.Value == 0x0011)
                AddParameter(keyScene2);
        }
    }
}
