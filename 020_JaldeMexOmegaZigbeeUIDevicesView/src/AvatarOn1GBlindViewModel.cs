/*
 * Builds the parameter list for a one-gang blind controller. Its base class builds the
 * configuration layout, and the gang count passed to it sets how many groups that layout has.
 * ParametersContent reads attribute values from the device over the websocket client before adding
 * each one as a parameter, so the view shows values already filled in.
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
    public class AvatarOn1GBlindViewModel : AvatarOnBlindViewModel
    {
        public AvatarOn1GBlindViewModel(GetDevicesDevice device) : base(device, 1)
        {
        }

        /// <summary>
        /// The two reads run one after the other, and the order of the AddParameter calls sets the
        /// display order.
        /// </summary>
        protected override async Task ParametersContent(CancellationToken token)
        {
            // 64516 - 0xFC04
            var indicatorLevel = new IndicatorLevel();
            var indicatorColor = new IndicatorColor();
            var switchIndication = new SwitchIndicationAvatar();
            var motorTypeChannel1 = new MotorTypeChannel1();
            var curtainStatusChannel1 = new CurtainStatusChannel1();
            // All five manufacturer-specific attributes are read in a single request. The motor
            // and curtain values are filled here but added only after the level-cluster block.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> {indicatorLevel, indicatorColor, switchIndication, motorTypeChannel1, curtainStatusChannel1}, 
                DeviceCluster.CustomJaldeMexServer, DeviceManufacturer.Zallanex, token);
            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);
            AddParameter(switchIndication);

            // 0x0008
            var onOffTransitionTime = new OnOffTransitionTime();
            // The level-cluster read passes no manufacturer, unlike the custom-cluster read above.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> { onOffTransitionTime },
                DeviceCluster.Level, null, token);
            AddParameter(onOffTransitionTime);

            AddParameter(motorTypeChannel1);
            AddParameter(curtainStatusChannel1);
        }
    }
}
