/*
 * Lays out a dimmer controller with any number of gangs and reads its device-level settings.
 * ConfigurationContent adds a numbered control group and a numbered status group per gang. The
 * parameter names are built from the gang index plus 10, as in the blind layout. ParametersContent
 * runs three reads in sequence over the websocket client and adds each parameter only after its
 * read completes: the manufacturer-specific indicator attributes, then the min and max level
 * without a manufacturer, then the control mode with a manufacturer. The second read happens on
 * every dimmer whatever its gang count.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

// ReSharper disable LocalizableElement

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AvatarOnDimmerViewModel : CommonDeviceViewModel
    {
        /// <summary>
        /// Passed by the one- and two-gang subclasses, and used only by ConfigurationContent.
        /// </summary>
        private readonly int _gangCount;

        public override bool HasParameters => true;

        public AvatarOnDimmerViewModel(GetDevicesDevice device, int gangCount) : base(device)
        {
            _gangCount = gangCount;
        }

        protected override void ConfigurationContent()
        {
            for (var i = 0; i < _gangCount; i++)
            {
                // Titles count from 1 while the names count from 10, so gang 1 shows "… 1" with
                // names ending in 10.
                AddTitle($"{Resources_Hybrid.titleDimmerControl} {i + 1}");
                AddParameter($"in_onoff_addr_{i + 10}");
                AddParameter($"in_levelctrl_move_addr_{i + 10}", $"in_levelctrl_move_rate_{i + 10}");
                AddParameter($"in_levelctrl_moveup_addr_{i + 10}");
                AddParameter($"in_levelctrl_movedown_addr_{i + 10}");
                AddParameter($"in_levelctrl_level_addr_{i + 10}", $"in_levelctrl_level_trans_{i + 10}");

                AddTitle($"{Resources_Hybrid.titleDimmerStatus} {i + 1}");
                AddParameter($"attr_onoff_addr_{i + 10}");
                AddParameter($"attr_level_addr_{i + 10}");
            }
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            // 64516 - 0xFC04
            var indicatorLevel = new IndicatorLevel();
            var indicatorColor = new IndicatorColor();
            var switchIndication = new SwitchIndicationAvatar();
            // One request fills all three indicator attributes before they are added.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> {indicatorLevel, indicatorColor, switchIndication}, 
                DeviceCluster.CustomJaldeMexServer, DeviceManufacturer.Zallanex, token);
            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);
            AddParameter(switchIndication);

            // 0x0301
            var minLevel = new MinLevel();
            var maxLevel = new MaxLevel();
            // The min and max levels are requested without a manufacturer code.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> { minLevel, maxLevel },
                DeviceCluster.ClosuresAnalogOutput, null, token);
            AddParameter(minLevel);
            AddParameter(maxLevel);

            // 0x0301
            var controlMode = new ControlMode();
            // The control mode is read from the same cluster as the min and max levels but in a
            // separate request, because it needs the manufacturer code.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null,
                new List<DeviceAttributeBase> { controlMode },
                DeviceCluster.ClosuresAnalogOutput, DeviceManufacturer.Zallanex, token);
            AddParameter(controlMode);
        }
    }
}
