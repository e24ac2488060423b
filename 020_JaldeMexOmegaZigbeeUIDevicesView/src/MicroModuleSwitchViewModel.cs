/*
 * View model for a single relay module with no extra parameters. Its configuration shows one title
 * with an on/off input address and an on/off status address.
 */
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class MicroModuleSwitchViewModel : CommonDeviceViewModel
	{
		public override bool HasParameters
		{
			get
			{
				return false;
			}
		}

		public MicroModuleSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
			: base(device)
		{
		}

		protected override void ConfigurationContent()
		{
			AddTitle(Resources.Resources_Hybrid.titleRelay);
			AddParameter("in_onoff_addr_1");
			AddParameter("attr_onoff_addr_1");
		}
	}
}
