/*
 * Shared base for one-gang device view models, supplying building blocks that subclasses call from
 * their ConfigurationContent and ParametersContent overrides. The Configuration helpers pass fixed
 * address keys under resource titles, and ConfigurationPushButton picks its output keys from the
 * switch action already held in Attributes. Each Parameters helper creates attribute objects,
 * requests them from the device through the web-socket client grouped by cluster and manufacturer
 * id, then adds those same objects. A subclass picks its mix, for example dimmer plus push button,
 * and awaits ParametersCommon before any type-specific read.
 */
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class OneGangViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => true;

        protected OneGangViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected void ConfigurationDimmer()
        {
            AddTitle(Resources_Hybrid.titleDimmerControl);
            AddParameter("in_onoff_addr");
            // The move and level inputs pass a second key along with the address: the rate for
            // move and the transition for level. The up, down and on/off inputs take the address
            // alone.
            AddParameter("in_levelctrl_move_addr", "in_levelctrl_move_rate");
            AddParameter("in_levelctrl_moveup_addr");
            AddParameter("in_levelctrl_movedown_addr");
            AddParameter("in_levelctrl_level_addr", "in_levelctrl_level_trans");

            AddTitle(Resources_Hybrid.titleDimmerStatus);
            AddParameter("attr_onoff_addr");
            AddParameter("attr_level_addr");
        }

        protected void ConfigurationShutter()
        {
            AddTitle(Resources_Hybrid.titleShutterControl);
            AddParameter("in_windowcoverlift_addr");
            AddParameter("in_windowcovertilt_addr");
            AddParameter("in_windowcoverup_addr");
            AddParameter("in_windowcoverdown_addr");
            AddParameter("in_windowcoverupdownstop_addr");

            AddTitle(Resources_Hybrid.titleShutterStatus);
            AddParameter("attr_windowcoverlift_addr");
            AddParameter("attr_windowcovertilt_addr");
        }

        protected void ConfigurationSwitch()
        {
            AddTitle(Resources_Hybrid.titleSwitchControl);
            AddParameter("in_onoff_addr");

            AddTitle(Resources_Hybrid.titleSwitchStatus);
            AddParameter("attr_onoff_addr");
        }

        protected void ConfigurationPushButton()
        {
            AddTitle(Resources_Hybrid.titlePushButton);
            // Output keys depend on the value at index 1 of Attributes.SwitchAction, which is
            // already held locally rather than read by the device request in ParametersCommon.
            // More than one branch can fire for a single value: Level gives out_onoff_addr plus
            // both level outputs, while null gives only out_onoff_addr. A value named in no branch
            // leaves just the title.
            if(Attributes.SwitchAction[1] == null || Attributes.SwitchAction[1] == SwitchActions.OnOff || Attributes.SwitchAction[1] == SwitchActions.MultiplePressOnOff
                || Attributes.SwitchAction[1] == SwitchActions.Level || Attributes.SwitchAction[1] == SwitchActions.MultiplePressLevel)
            {
                AddParameter("out_onoff_addr");
            }
            // Level values reach this point after also matching the first branch, so the level
            // outputs are appended after the on/off output.
            if (Attributes.SwitchAction[1] == SwitchActions.Level || Attributes.SwitchAction[1] == SwitchActions.MultiplePressLevel)
            {
                AddParameter("out_levelctrl_move_addr");
                AddParameter("out_levelctrl_level_addr", "out_levelctrl_step_size");
            }
            // Shutter actions, whether plain, toggle or multiple-press, skip the on/off output and
            // add the three window-covering outputs instead.
            if (Attributes.SwitchAction[1] == SwitchActions.Shutter || Attributes.SwitchAction[1] == SwitchActions.MultiplePressShutter
                || Attributes.SwitchAction[1] == SwitchActions.ToggleShutter || Attributes.SwitchAction[1] == SwitchActions.MultiplePressToggleShutter)
            {
                AddParameter("out_windowcovering_updown_addr");
                AddParameter("out_windowcovering_bool_updown_addr");
                AddParameter("out_windowcovering_bool_stop_addr");
            }
            // Scene adds only the scene output; no other branch matches it.
            if (Attributes.SwitchAction[1] == SwitchActions.Scene)
            {
                AddParameter("out_scene_addr");
            }
            
        }



        protected async Task ParametersDimmer(CancellationToken token)
        {
            OnLevel onLevel = new OnLevel();
            StartUpCurrentLevel startUpCurrentLevel = new StartUpCurrentLevel();
            // Three requests are needed because these attributes span two clusters and, within
            // BallastConfiguration, split between no manufacturer id and the Dallatia id. Each
            // batch is added only after its await, so parameters are added in request order.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { onLevel, startUpCurrentLevel }, clusterId: DeviceCluster.LevelControl, manufacturerId: null, token: token);
            AddParameter(onLevel);
            AddParameter(startUpCurrentLevel);

            MinLevel minLevel = new MinLevel();
            MaxLevel maxLevel = new MaxLevel();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { minLevel, maxLevel }, clusterId: DeviceCluster.BallastConfiguration, manufacturerId: null, token: token);
            AddParameter(minLevel);
            AddParameter(maxLevel);

            ControlMode controlMode = new ControlMode();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { controlMode }, clusterId: DeviceCluster.BallastConfiguration, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(controlMode);
        }

        protected async Task ParametersCommon(CancellationToken token)
        {
            SwitchAction switchAction = new SwitchAction();
            UpScene upScene = new UpScene();
            DownScene downScene = new DownScene();
            // The two scene attributes are requested in the same MultistateInput call as the
            // switch action, whether or not they are later added.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { switchAction, upScene, downScene }, clusterId: DeviceCluster.MultistateInput, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(switchAction);
            // The test reads the object that was passed into the awaited request, so it must come
            // after that call. Only a value of 4 adds the up and down scene parameters; any other
            // value leaves them out even though they were read.
            if (switchAction.Value.Value == 4)
            {
                AddParameter(upScene);
                AddParameter(downScene);
            }

            SwitchIndication switchIndication = new SwitchIndication();
            // Switch indication shares the MultistateInput cluster but has no manufacturer id, so
            // it needs a request of its own after the first.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { switchIndication }, clusterId: DeviceCluster.MultistateInput, manufacturerId: null, token: token);
            AddParameter(switchIndication);
        }

        protected async Task ParametersShutter(CancellationToken token)
        {
            LiftDriveUpTime liftDriveUpTime = new LiftDriveUpTime();
            LiftDriveDownTime liftDriveDownTime = new LiftDriveDownTime();
            TiltOpenCloseAndStepTime tiltOpenCloseAndStepTime = new TiltOpenCloseAndStepTime();
            // All three shutter timing attributes sit in WindowCovering under the same
            // manufacturer id, so one request covers them. They are added in the order they were
            // listed.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { liftDriveUpTime, liftDriveDownTime, tiltOpenCloseAndStepTime }, clusterId: DeviceCluster.WindowCovering, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(liftDriveUpTime);
            AddParameter(liftDriveDownTime);
            AddParameter(tiltOpenCloseAndStepTime);
        }
    }
}
