/*
 * Builds the parameter list for a four-key freelocate device by reading its attributes through the
 * web-socket client and then adding them in a fixed order. Indicator level and colour come from
 * one request. The config and scene attributes of all four keys come from a second request. Both
 * requests target the OnOffSwitchConfiguration cluster with the Axis manufacturer code. Parameters
 * appear in the order they are added, key by key.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn4KFreelocateViewModel : AvatarOnFreelocateViewModel
    {
        public AvatarOn4KFreelocateViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device)
        {
        }

        protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
        {
            IndicatorLevel indicatorLevel = new IndicatorLevel();
            IndicatorColor indicatorColor = new IndicatorColor();
            
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { indicatorLevel, indicatorColor, },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);

            KeyConfig1 keyConfig1 = new KeyConfig1();
            KeyScene1 keyScene1 = new KeyScene1();

            KeyConfig2 keyConfig2 = new KeyConfig2();
            KeyScene2 keyScene2 = new KeyScene2();

            KeyConfig3 keyConfig3 = new KeyConfig3();
            KeyScene3 keyScene3 = new KeyScene3();

            KeyConfig4 keyConfig4 = new KeyConfig4();
            KeyScene4 keyScene4 = new KeyScene4();

            // All eight key attributes are requested together, so each config value is filled
            // before the scene checks below.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() 
                                                            { keyConfig1, keyScene1, keyConfig2, keyScene2, keyConfig3, keyScene3, keyConfig4, keyScene4 },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(keyConfig1);

            // A key's scene is listed only when its config reads 0x0011. With keys 1 and 3 at
            // 0x0011, the list runs config1, scene1, config2, config3, scene3, config4.
            if (keyConfig1.Value == 0x0011)
                AddParameter(keyScene1);

            AddParameter(keyConfig2);

            if (keyConfig2.Value == 0x0011)
                AddParameter(keyScene2);

            AddParameter(keyConfig3);

            if (keyConfig3.Value == 0x0011)
                AddParameter(keyScene3);

            AddParameter(keyConfig4);

            if (keyConfig4.Value == 0x0011)
                AddParameter(keyScene4);
        }
    }
}
