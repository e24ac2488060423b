/*
 * View model for a device with no extra parameters. Its configuration lists on/off input, status
 * and output addresses, then level-control outputs, with the level output paired with a step size.
 */
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class LKSwitchViewModel : CommonDeviceViewModel
	{
		public override bool HasParameters
		{
			get
			{
				return false;
			}
		}

		public LKSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
		: base(device)
		{
		}

		protected override void ConfigurationContent()
		{
			AddParameter("in_onoff_addr");
			AddParameter("attr_onoff_addr");
			AddParameter("out_onoff_addr");
			AddParameter("out_levelctrl_move_addr");
			AddParameter("out_levelctrl_level_addr", "out_levelctrl_step_size");
		}
	}
}
