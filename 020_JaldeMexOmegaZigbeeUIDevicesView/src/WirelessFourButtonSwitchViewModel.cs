/*
 * Builds the settings view for a battery-powered four-button switch whose buttons are keyed 21 to
 * 24. The constructor gives any missing key a default action so lookups by these keys find an
 * entry. ConfigurationContent uses those stored actions to pick each button's output address
 * entries, then adds the battery level address. ParametersContent reads each button's action and
 * up/down scenes fresh from the device, derives an overall switch mode from which actions are
 * configured, and lists the per-button parameters.
 */
using JaldeMex.Omega.Zigbee.Devices;
using DeviceAttributes = JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using Models = JaldeMex.Omega.Zigbee.Devices.Models;
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class WirelessFourButtonSwitchViewModel : BatteryPoweredDeviceViewModel
	{
		public override bool HasParameters
		{
			get
			{
				return true;
			}
		}

		public WirelessFourButtonSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
		: base(device)
		{
			// Keys 21 and 22 default to OnOff and keys 23 and 24 to NotConfigured. Any key already
			// present keeps its value.
			if (!Attributes.SwitchAction.ContainsKey(21))
			{
				Attributes.SwitchAction[21] = Models.SwitchActions.OnOff;
			}
			if (!Attributes.SwitchAction.ContainsKey(22))
			{
				Attributes.SwitchAction[22] = Models.SwitchActions.OnOff;
			}
			if (!Attributes.SwitchAction.ContainsKey(23))
			{
				Attributes.SwitchAction[23] = Models.SwitchActions.NotConfigured; // Not configured
			}
			if (!Attributes.SwitchAction.ContainsKey(24))
			{
				Attributes.SwitchAction[24] = Models.SwitchActions.NotConfigured; // Not configured
			}
		}

		protected override void ConfigurationContent()
		{
			// Switch Action (2 rockers x 2 buttons)
			for (int button = 0; button < 2; button++)
			{
				for (int rocker = 0; rocker < 2; rocker++)
				{
					// Maps the loop pair to a key. Button 0 with rocker 0 gives 21 and with rocker
					// 1 gives 22. Button 1 with rocker 0 gives 23 and with rocker 1 gives 24.
					int i = button * 2 + rocker + 21;
					// A null entry gets no title and, because every comparison below with null is
					// false, no entries either.
					if (Attributes.SwitchAction[i].HasValue && Attributes.SwitchAction[i] != Models.SwitchActions.NotConfigured)
					{
						AddTitle(string.Format("{0} {1} / {2} {3}", Resources.Resources_Hybrid.titleRocker, rocker + 1, Resources.Resources_Hybrid.titleButton, button + 1));
					}

					// The on/off output address is shown for the timer, lockout, on/off and the
					// three bidirectional toggle/on-off actions.
					if (Attributes.SwitchAction[i] == Models.SwitchActions.OnTimer
						|| Attributes.SwitchAction[i] == Models.SwitchActions.SwitchLockout
						|| Attributes.SwitchAction[i] == Models.SwitchActions.OnOff
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ToggleBidirectional
						|| Attributes.SwitchAction[i] == Models.SwitchActions.OnOffBidirectional
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ToggleBidirectionalReversed)
					{
						AddParameter(string.Format("out_onoff_addr_{0}", i));
					}

					// Only OnOff, ToggleBidirectional and OnOffBidirectional also get
					// level-control outputs. The level address is paired with its step size.
					if (Attributes.SwitchAction[i] == Models.SwitchActions.OnOff
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ToggleBidirectional
						|| Attributes.SwitchAction[i] == Models.SwitchActions.OnOffBidirectional)
					{
						AddParameter(string.Format("out_levelctrl_move_addr_{0}", i));
						AddParameter(string.Format("out_levelctrl_level_addr_{0}", i), string.Format("out_levelctrl_step_size_{0}", i));
					}

					if (Attributes.SwitchAction[i] == Models.SwitchActions.ShutterControl
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ShutterControlReversed
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ShutterControlBidirectional
						|| Attributes.SwitchAction[i] == Models.SwitchActions.ShutterControlBidirectionalReversed)
					{
						// Shutter actions get three window-covering outputs: an up/down address, a
						// boolean up/down address and a boolean stop address.
						AddParameter(string.Format("out_windowcovering_updown_addr_{0}", i));
						AddParameter(string.Format("out_windowcovering_bool_updown_addr_{0}", i));
						AddParameter(string.Format("out_windowcovering_bool_stop_addr_{0}", i));
					}

					if (Attributes.SwitchAction[i] == Models.SwitchActions.Scene)
					{
						AddParameter(string.Format("out_scene_addr_{0}", i));
					}
				}
			}

			// Battery
			AddTitle(Resources.Resources_Hybrid.txtBattery);
			AddParameter("attr_batterylevel_addr");
		}

		protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
		{
			// Switch Action (2 rockers x 2 buttons)
			System.Collections.Generic.Dictionary<int, DeviceAttributeBase> switchActions = new System.Collections.Generic.Dictionary<int, DeviceAttributeBase>();
			System.Collections.Generic.Dictionary<int, DeviceAttributeBase> upScenes = new System.Collections.Generic.Dictionary<int, DeviceAttributeBase>();
			System.Collections.Generic.Dictionary<int, DeviceAttributeBase> downScenes = new System.Collections.Generic.Dictionary<int, DeviceAttributeBase>();
			for (int button = 0; button < 2; button++)
			{
				for (int rocker = 0; rocker < 2; rocker++)
				{
					int i = button * 2 + rocker + 21;
					DeviceAttributes.SwitchAction switchAction = new DeviceAttributes.SwitchAction();
					DeviceAttributes.UpScene upScene = new DeviceAttributes.UpScene();
					DeviceAttributes.DownScene downScene = new DeviceAttributes.DownScene();
					// One request per button, with the key passed alongside the
					// manufacturer-specific cluster, fills all three attribute objects.
					await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, i, new System.Collections.Generic.List<DeviceAttributeBase>() { switchAction, upScene, downScene }, DeviceCluster.ManufacturerSpecific, DeviceManufacturer.Zallanex, token);
					switchActions[i] = switchAction;
					upScenes[i] = upScene;
					downScenes[i] = downScene;
				}
			}

			// Calculate working mode
			Models.FourButtonSwitchModes mode = Models.FourButtonSwitchModes.Mixed;
			Models.SwitchActions action1 = (Models.SwitchActions)switchActions[21].Value;
			Models.SwitchActions action2 = (Models.SwitchActions)switchActions[22].Value;
			Models.SwitchActions action3 = (Models.SwitchActions)switchActions[23].Value;
			Models.SwitchActions action4 = (Models.SwitchActions)switchActions[24].Value;
			// Only 21 configured gives OneGroup, and 21 and 22 configured gives TwoGroups. All
			// four configured gives FourGroups. Any other pattern, such as 21 and 23 configured
			// with 22 not configured, stays Mixed.
			if (action1 != Models.SwitchActions.NotConfigured && action2 == Models.SwitchActions.NotConfigured
				&& action3 == Models.SwitchActions.NotConfigured && action4 == Models.SwitchActions.NotConfigured)
			{
				mode = Models.FourButtonSwitchModes.OneGroup;
			}
			else if (action1 != Models.SwitchActions.NotConfigured && action2 != Models.SwitchActions.NotConfigured
				&& action3 == Models.SwitchActions.NotConfigured && action4 == Models.SwitchActions.NotConfigured)
			{
				mode = Models.FourButtonSwitchModes.TwoGroups;
			}
			else if (action1 != Models.SwitchActions.NotConfigured && action2 != Models.SwitchActions.NotConfigured
				&& action3 != Models.SwitchActions.NotConfigured && action4 != Models.SwitchActions.NotConfigured)
			{
				mode = Models.FourButtonSwitchModes.FourGroups;
			}
			// The mode is not read from the device but built from the four actions. It is added
			// before any per-button entries.
			DeviceAttributes.SwitchMode switchMode = new DeviceAttributes.SwitchMode();
			switchMode.Value = (int)mode;
			AddParameter(switchMode);

			// Display parameters
			for (int button = 0; button < 2; button++)
			{
				for (int rocker = 0; rocker < 2; rocker++)
				{
					int i = button * 2 + rocker + 21;
					// A button whose freshly read action is NotConfigured gets no title and no
					// parameters.
					if ((Models.SwitchActions)switchActions[i].Value != Models.SwitchActions.NotConfigured)
					{
						AddTitle(string.Format("{0} {1} / {2} {3}", Resources.Resources_Hybrid.titleRocker, rocker + 1, Resources.Resources_Hybrid.titleButton, button + 1));
						AddParameter(switchActions[i]);
						if ((Models.SwitchActions)switchActions[i].Value == Models.SwitchActions.Scene)
						{
							AddParameter(upScenes[i]);
							// In four-group mode a scene button shows only its up scene. In every
							// other mode it shows both up and down scenes.
							if (mode != Models.FourButtonSwitchModes.FourGroups)
							{
								AddParameter(downScenes[i]);
							}
						}
					}
				}
			}
		}
	}
}
