/*
 * Settings view model for a one-channel rotary dimmer. It derives from CommonDeviceViewModel, not
 * OneGangViewModel, so it lists its dimmer keys inline and declares its own ParametersDimmer with
 * the same three requests as the one-gang version. It has no switch-action-dependent push-button
 * logic and no ParametersCommon read, so its parameters are the level and ballast attributes
 * alone.
 */
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class RotaryDimmer1ChannelViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => true;

        public RotaryDimmer1ChannelViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddTitle(Resources_Hybrid.titleDimmerControl);
            AddParameter("in_onoff_addr");
            AddParameter("in_levelctrl_move_addr", "in_levelctrl_move_rate");
            AddParameter("in_levelctrl_moveup_addr");
            AddParameter("in_levelctrl_movedown_addr");
            AddParameter("in_levelctrl_level_addr", "in_levelctrl_level_trans");

            AddTitle(Resources_Hybrid.titleDimmerStatus);
            AddParameter("attr_onoff_addr");
            AddParameter("attr_level_addr");

            // These three output keys are added unconditionally, with no title call of their own.
            // The one-gang push-button outputs, by contrast, depend on the stored switch action.
            AddParameter("out_onoff_addr");
            AddParameter("out_levelctrl_move_addr");
            AddParameter("out_levelctrl_level_addr", "out_levelctrl_step_size");
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersDimmer(token);
        }

        /// <summary>
        /// Level control attributes come first, with no manufacturer id. The ballast limits follow
        /// in a second request and the Dallatia control mode in a third, since each call carries
        /// only one cluster and one manufacturer id.
        /// </summary>
        protected async Task ParametersDimmer(CancellationToken token)
        {
            OnLevel onLevel = new OnLevel();
            StartUpCurrentLevel startUpCurrentLevel = new StartUpCurrentLevel();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { onLevel, startUpCurrentLevel }, clusterId: DeviceCluster.LevelControl, manufacturerId: null, token: token);
            AddParameter(onLevel);
            AddParameter(startUpCurrentLevel);

            MinLevel minLevel = new MinLevel();
            MaxLevel maxLevel = new MaxLevel();
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { minLevel, maxLevel }, clusterId: DeviceCluster.BallastConfiguration, manufacturerId: null, token: token);
            AddParameter(minLevel);
            AddParameter(maxLevel);

            ControlMode controlMode = new ControlMode();
            // Each object is added after its own await, so parameters are added in request order:
            // on level, start-up level, min, max, then control mode.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, attributes: new() { controlMode }, clusterId: DeviceCluster.BallastConfiguration, manufacturerId: DeviceManufacturer.Dallatia, token: token);
            AddParameter(controlMode);
        }
    }
}
