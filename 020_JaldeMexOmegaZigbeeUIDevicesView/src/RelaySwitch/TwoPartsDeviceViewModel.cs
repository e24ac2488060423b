/*
 * Builds the configuration and parameter lists shared by switch and dimmer devices whose controls
 * are addressed by rocker and button. Subclasses call the Configuration methods to add titled
 * groups of named keys, and call ParametersCommon and ParametersDimmer from their parameter step.
 * The parameter methods await each device read through the websocket client in turn, then add the
 * filled attribute objects as entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.RelaySwitch
{
    public abstract class TwoPartsDeviceViewModel : CommonDeviceViewModel
    {
        /// <summary>
        /// Rockers per button; together with _buttonCount it sets how many endpoints
        /// ParametersCommon reads.
        /// </summary>
        protected readonly int _rockerCount;
        protected readonly int _buttonCount;

        public override bool HasParameters => true;

        public TwoPartsDeviceViewModel(GetDevicesDevice device, int rockerCount, int buttonCount) : base(device)
        {
            _rockerCount = rockerCount;
            _buttonCount = buttonCount;
        }

        /// <summary>
        /// Adds control and status groups for relay i, with keys and titles numbered i + 1, so
        /// relay 0 uses in_onoff_addr_1 and attr_onoff_addr_1.
        /// </summary>
        protected void ConfigurationRelay(int i)
        {
            AddTitle($"{Resources_Hybrid.titleRelayControl} {i + 1}");
            AddParameter($"in_onoff_addr_{i + 1}");
            AddTitle($"{Resources_Hybrid.titleRelayStatus} {i + 1}");
            AddParameter($"attr_onoff_addr_{i + 1}");
        }

        /// <summary>
        /// Keys use suffix i + 3 while titles use i + 1, so a call with 1 gives keys ending in 4
        /// under titles ending in 2. The move and level keys are each paired with their rate or
        /// transition key.
        /// </summary>
        protected void ConfigurationDimmer(int i)
        {
            AddTitle($"{Resources_Hybrid.titleDimmerControl} {i + 1}");
            AddParameter($"in_onoff_addr_{i + 3}");
            AddParameter($"in_levelctrl_move_addr_{i + 3}", $"in_levelctrl_move_rate_{i + 3}");
            AddParameter($"in_levelctrl_moveup_addr_{i + 3}");
            AddParameter($"in_levelctrl_movedown_addr_{i + 3}");
            AddParameter($"in_levelctrl_level_addr_{i + 3}", $"in_levelctrl_level_trans_{i + 3}");
            AddTitle($"{Resources_Hybrid.titleDimmerStatus} {i + 1}");
            AddParameter($"attr_onoff_addr_{i + 3}");
            AddParameter($"attr_level_addr_{i + 3}");
        }

        /// <summary>
        /// Adds the key group for the button at endpoint i + 21; which keys appear depends on the
        /// switch action cached in Attributes for that endpoint.
        /// </summary>
        protected void ConfigurationButtons(int i)
        {
            AddTitle($"{Resources_Hybrid.titlePushButton} {i + 1}");
            // A button whose action is still unknown gets the on/off key too, so it is never left
            // empty.
            if (!Attributes.SwitchAction[i + 21].HasValue ||
                Attributes.SwitchAction[i + 21] == SwitchActions.Light ||
                Attributes.SwitchAction[i + 21] == SwitchActions.LightAlternate ||
                Attributes.SwitchAction[i + 21] == SwitchActions.Dimmer ||
                Attributes.SwitchAction[i + 21] == SwitchActions.DimmerAlternate)
            {
                AddParameter($"out_onoff_addr_{i + 21}");
            }
            // A null action fails these comparisons, so level keys are added only for a known
            // dimmer action.
            if (Attributes.SwitchAction[i + 21] == SwitchActions.Dimmer ||
                Attributes.SwitchAction[i + 21] == SwitchActions.DimmerAlternate)
            {
                AddParameter($"out_levelctrl_move_addr_{i + 21}");
                AddParameter($"out_levelctrl_level_addr_{i + 21}", $"out_levelctrl_step_size_{i + 21}");
            }

            if (Attributes.SwitchAction[i + 21] == SwitchActions.Shutter ||
                Attributes.SwitchAction[i + 21] == SwitchActions.ShutterAlternate ||
                Attributes.SwitchAction[i + 21] == SwitchActions.Blind ||
                Attributes.SwitchAction[i + 21] == SwitchActions.BlindAlternate)
            {
                AddParameter($"out_windowcovering_updown_addr_{i + 21}");
                AddParameter($"out_windowcovering_bool_updown_addr_{i + 21}");
                AddParameter($"out_windowcovering_bool_stop_addr_{i + 21}");
            }

            if (Attributes.SwitchAction[i + 21] == SwitchActions.Scene)
                AddParameter($"out_scene_addr_{i + 21}");
        }

        /// <summary>
        /// Reads the switch action and up and down scenes for every rocker and button endpoint,
        /// adds entries for those not disabled, then reads the device-wide LED indication.
        /// </summary>
        protected async Task ParametersCommon(int rockerCount, int buttonCount, CancellationToken token)
        {
            var switchActions = new Dictionary<int, DeviceAttributeBase>();
            var upScenes = new Dictionary<int, DeviceAttributeBase>();
            var downScenes = new Dictionary<int, DeviceAttributeBase>();
            for (int button = 0; button < buttonCount; button++)
            {
                for (int rocker = 0; rocker < rockerCount; rocker++)
                {
                    // Buttons step by two whatever the rocker count: button 1, rocker 0 gives 1*2
                    // + 0 + 21 = 23.
                    var endpoint = (button * 2) + rocker + 21;
                    var switchAction = new SwitchAction();
                    var upScene = new UpScene();
                    var downScene = new DownScene();
                    await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                        endpoint,
                        new List<DeviceAttributeBase>
                        {
                            switchAction,
                            upScene,
                            downScene
                        },
                        DeviceCluster.ManufacturerSpecific,
                        DeviceManufacturer.Zallanex,
                        token);
                    // The objects are kept by endpoint so that the second pass can find them.
                    switchActions[endpoint] = switchAction;
                    upScenes[endpoint] = upScene;
                    downScenes[endpoint] = downScene;
                }
            }

            // Entries are added only after every endpoint has been read, so a read that throws
            // leaves no partial button section.
            for (int button = 0; button < buttonCount; button++)
            {
                for (int rocker = 0; rocker < rockerCount; rocker++)
                {
                    var endpoint = (button * 2) + rocker + 21;
                    // Disabled endpoints get neither a title nor an entry; the title counts rocker
                    // and button from 1.
                    if (switchActions[endpoint].Value.Value != (int)SwitchActions.Disabled)
                    {
                        AddTitle($"{Resources_Hybrid.titleRocker} {rocker + 1} / {Resources_Hybrid.titleButton} {button + 1}");
                        AddParameter(switchActions[endpoint]);
                        if (switchActions[endpoint].Value.Value == (int)SwitchActions.Scene)
                        {
                            AddParameter(upScenes[endpoint]);
                            AddParameter(downScenes[endpoint]);
                        }
                    }
                }
            }

            AddTitle(Resources_Hybrid.titleLed);
            var switchIndication = new SwitchIndication();
            // The LED indication is read with no endpoint, as one value for the whole device.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                null,
                new List<DeviceAttributeBase>
                {
                    switchIndication,
                },
                DeviceCluster.ManufacturerSpecific,
                DeviceManufacturer.Zallanex,
                token);
            AddParameter(switchIndication);
        }

        /// <summary>
        /// Reads the on and startup levels from the level control cluster, then the minimum and
        /// maximum levels from ballast configuration, with no manufacturer code, and adds each pair
        /// after its read.
        /// </summary>
        protected async Task ParametersDimmer(CancellationToken token)
        {
            var onLevel = new OnLevel();
            var startUpCurrentLevel = new StartUpCurrentLevel();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                null,
                new List<DeviceAttributeBase>
                {
                    onLevel,
                    startUpCurrentLevel
                },
                DeviceCluster.LevelControl,
                null,
                token);
            AddParameter(onLevel);
            AddParameter(startUpCurrentLevel);

            var miniLevel = new MinLevel();
            var maxLevel = new MaxLevel();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress,
                null,
                new List<DeviceAttributeBase>
                {
                    miniLevel,
                    maxLevel,
                },
                DeviceCluster.BallastConfiguration,
                null,
                token);
            AddParameter(miniLevel);
            AddParameter(maxLevel);
        }
    }
}
