/*
 * Builds the settings view for a motion sensor that drives a dimmer. Update copies
 * occupancyaction_37 from the device's JSON attributes into OccupancyAction. That value drives
 * ShowDimmer and decides whether ConfigurationContent adds two level-control output entries under
 * the push-button title. The configuration therefore reflects whatever OccupancyAction holds when
 * it is built. ParametersContent reads four attributes one request at a time, each with its own
 * cluster and manufacturer setting, and adds each one after its read.
 */
using Newtonsoft.Json.Linq;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.Models;
using DeviceAttributes = JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class MotionSensorDimmerViewModel : CommonDeviceViewModel
	{
		/// <summary>
		/// Gets or sets OccupancyAction.
		/// </summary>
		public MotionSensorDimmerActions OccupancyAction
		{
			get;
			set;
		}

		public bool ShowDimmer
		{
			get
			{
				return OccupancyAction == MotionSensorDimmerActions.UsingLightStatusSwitch;
			}
		}

		public override bool HasParameters
		{
			get
			{
				return true;
			}
		}

		public MotionSensorDimmerViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
		: base(device)
		{
		}

		public override void Update(ZigbeeHttp.Models.GetDevicesDevice device)
		{
			base.Update(device);
			if (device.Attributes != null)
			{
				// An empty JSON array is rewritten as an empty object so that JObject.Parse, which
				// rejects a top-level array, accepts it. For example "[]" becomes "{}" and the key
				// check below then finds nothing. The replace hits every "[]" in the string,
				// nested ones included.
				JObject attributes = JObject.Parse(device.Attributes.Replace("[]", "{}"));
				if (attributes.ContainsKey("occupancyaction_37"))
				{
					// The JSON token is cast to int and then to the enum. When the key is absent,
					// OccupancyAction keeps its previous value.
					OccupancyAction = (MotionSensorDimmerActions) (int) attributes.GetValue("occupancyaction_37");
				}
			}
		}

		protected override void ConfigurationContent()
		{
			AddTitle(Resources.Resources_Hybrid.titleSensorControl);
			AddParameter("in_onoff_addr_3");
			AddParameter("in_levelctrl_move_addr_3", "in_levelctrl_move_rate_3");
			AddParameter("in_levelctrl_moveup_addr_3");
			AddParameter("in_levelctrl_movedown_addr_3");
			AddParameter("in_levelctrl_level_addr_3", "in_levelctrl_level_trans_3");
			AddParameter("attr_onoff_addr_3");
			AddParameter("attr_level_addr_3");
			AddTitle(Resources.Resources_Hybrid.titleSensorStatus);
			AddParameter("attr_illuminance_addr_37");
			AddParameter("attr_occupancy_addr_37", "attr_occupancy_invert_37");
			AddTitle(Resources.Resources_Hybrid.titlePushButton);
			AddParameter("out_onoff_addr_37");
			// Only UsingLightStatusSwitch adds the dimmer outputs, which is the same condition
			// that makes ShowDimmer true.
			if (OccupancyAction == MotionSensorDimmerActions.UsingLightStatusSwitch)
			{
				AddParameter("out_levelctrl_move_addr_37");
				AddParameter("out_levelctrl_level_addr_37", "out_levelctrl_step_size_37");
			}
		}

		protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
		{
			// OccupancyAction
			DeviceAttributes.OccupancyAction occupancyAction = new DeviceAttributes.OccupancyAction();
			// The cluster is a raw number cast to DeviceCluster, the same one used for the light
			// threshold read below.
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { occupancyAction }, (DeviceCluster) 0xFF19U, DeviceManufacturer.Zallanex, token);
			AddParameter(occupancyAction);

			// OccupancyDfltOperationMode
			DeviceAttributes.OccupancyDfltOperationMode occupancyDfltOperationMode = new DeviceAttributes.OccupancyDfltOperationMode();
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { occupancyDfltOperationMode }, DeviceCluster.OccupancySensing, DeviceManufacturer.Zallanex, token);
			AddParameter(occupancyDfltOperationMode);

			// PirOToUDelay
			DeviceAttributes.PirOToUDelay pirOToUDelay = new DeviceAttributes.PirOToUDelay();
			// Unlike the other three reads, this one passes no manufacturer code.
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { pirOToUDelay }, DeviceCluster.OccupancySensing, default(DeviceManufacturer?), token);
			AddParameter(pirOToUDelay);

			// AmbienceLightThreshold
			DeviceAttributes.AmbienceLightThreshold ambienceLightThreshold = new DeviceAttributes.AmbienceLightThreshold();
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { ambienceLightThreshold }, (DeviceCluster) 0xFF19U, DeviceManufacturer.Zallanex, token);
			AddParameter(ambienceLightThreshold);
		}
	}
}
