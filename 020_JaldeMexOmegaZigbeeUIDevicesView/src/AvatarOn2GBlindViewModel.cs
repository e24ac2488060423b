/*
 * Builds the parameter list for a two-gang blind controller, passing a gang count of 2 to the
 * shared blind base, which repeats the configuration layout for each gang. ParametersContent reads
 * the indicator attributes and the motor and curtain attributes for both channels from the
 * manufacturer-specific cluster in one request. It then reads the transition time from the level
 * cluster and adds the parameters in a fixed order: indicators, transition time, then channel 1
 * and channel 2 pairs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

// ReSharper disable LocalizableElement

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOn2GBlindViewModel : AvatarOnBlindViewModel
    {
        public AvatarOn2GBlindViewModel(GetDevicesDevice device) : base(device, 2)
        {
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            // 64516 - 0xFC04
            var indicatorLevel = new IndicatorLevel();
            var indicatorColor = new IndicatorColor();
            var switchIndication = new SwitchIndicationAvatar();
            var motorTypeChannel1 = new MotorTypeChannel1();
            var curtainStatusChannel1 = new CurtainStatusChannel1();
            var motorTypeChannel2 = new MotorTypeChannel2();
            var curtainStatusChannel2 = new CurtainStatusChannel2(); 
            // All seven attributes go in one request. The channel attributes are filled here but
            // shown only after the transition time.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> { indicatorLevel, indicatorColor, switchIndication, motorTypeChannel1, curtainStatusChannel1, motorTypeChannel2, curtainStatusChannel2 },
                DeviceCluster.CustomJaldeMexServer, DeviceManufacturer.Zallanex, token);
            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);
            AddParameter(switchIndication);

            // 0x0008
            var onOffTransitionTime = new OnOffTransitionTime();
            // This read passes no manufacturer because it targets the level cluster.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> { onOffTransitionTime },
                DeviceCluster.Level, null, token);
            AddParameter(onOffTransitionTime);
            // Channel 1 is added before channel 2, so each gang's motor type sits next to its
            // curtain status.
            AddParameter(motorTypeChannel1);
            AddParameter(curtainStatusChannel1);
            AddParameter(motorTypeChannel2);
            AddParameter(curtainStatusChannel2);
        }
    }
}
