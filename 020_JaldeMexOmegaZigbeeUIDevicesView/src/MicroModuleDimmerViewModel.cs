/*
 * Builds the dimmer module's settings view. ConfigurationContent groups address entries under a
 * control title and a status title. ParametersContent reads device attributes through the
 * web-socket client before adding them. The reads come in three batches, each aimed at one cluster
 * with one manufacturer setting: on-level and start-up level from level control, min and max level
 * from ballast configuration, then control mode from ballast configuration with a manufacturer
 * code. Each read is awaited before the next, and attributes are added only after their read, so
 * the parameter order follows the reads.
 */
using JaldeMex.Omega.Zigbee.Devices;
using DeviceAttributes = JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class MicroModuleDimmerViewModel : CommonDeviceViewModel
	{
		public override bool HasParameters
		{
			get
			{
				return true;
			}
		}

		public MicroModuleDimmerViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
		: base(device)
		{
		}

		protected override void ConfigurationContent()
		{
			AddTitle(Resources.Resources_Hybrid.titleDimmerControl);
			AddParameter("in_onoff_addr_3");
			AddParameter("in_levelctrl_move_addr_3", "in_levelctrl_move_rate_3");
			AddParameter("in_levelctrl_moveup_addr_3");
			AddParameter("in_levelctrl_movedown_addr_3");
			AddParameter("in_levelctrl_level_addr_3", "in_levelctrl_level_trans_3");
			AddTitle(Resources.Resources_Hybrid.titleDimmerStatus);
			AddParameter("attr_onoff_addr_3");
			AddParameter("attr_level_addr_3");
		}

		protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
		{
			DeviceAttributes.OnLevel onLevel = new DeviceAttributes.OnLevel();
			DeviceAttributes.StartUpCurrentLevel startUpCurrentLevel = new DeviceAttributes.StartUpCurrentLevel();
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { onLevel, startUpCurrentLevel }, DeviceCluster.LevelControl, default(DeviceManufacturer?), token);
			AddParameter(onLevel);
			AddParameter(startUpCurrentLevel);

			DeviceAttributes.MinLevel minLevel = new DeviceAttributes.MinLevel();
			DeviceAttributes.MaxLevel maxLevel = new DeviceAttributes.MaxLevel();
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { minLevel, maxLevel }, DeviceCluster.BallastConfiguration, default(DeviceManufacturer?), token);
			AddParameter(minLevel);
			AddParameter(maxLevel);

			DeviceAttributes.ControlMode controlMode = new DeviceAttributes.ControlMode();
			// This is the same cluster as the min/max read above, but it needs a separate call
			// because this attribute is read with a manufacturer code. The earlier calls pass null
			// for it.
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { controlMode }, DeviceCluster.BallastConfiguration, DeviceManufacturer.Zallanex, token);
			AddParameter(controlMode);
		}
	}
}
