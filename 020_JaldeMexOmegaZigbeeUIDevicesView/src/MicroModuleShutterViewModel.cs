/*
 * Builds the shutter module's settings view. ConfigurationContent lists input addresses for lift,
 * tilt, up, down and up/down/stop under a control title, then lift and tilt status addresses under
 * a status title. ParametersContent fills the lift up time, lift down time and tilt step time in
 * one awaited window-covering request with a manufacturer code. It adds them in that order only
 * after the request returns.
 */
using JaldeMex.Omega.Zigbee.Devices;
using DeviceAttributes = JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
	public class MicroModuleShutterViewModel : CommonDeviceViewModel
	{
		public override bool HasParameters
		{
			get
			{
				return true;
			}
		}

		public MicroModuleShutterViewModel(ZigbeeHttp.Models.GetDevicesDevice device)
			: base(device)
		{
		}

		protected override void ConfigurationContent()
		{
			AddTitle(Resources.Resources_Hybrid.titleShadesControl);
			AddParameter("in_windowcoverlift_addr");
			AddParameter("in_windowcovertilt_addr");
			AddParameter("in_windowcoverup_addr");
			AddParameter("in_windowcoverdown_addr");
			AddParameter("in_windowcoverupdownstop_addr");
			AddTitle(Resources.Resources_Hybrid.titleShadesStatus);
			AddParameter("attr_windowcoverlift_addr");
			AddParameter("attr_windowcovertilt_addr");
		}

		protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
		{
			DeviceAttributes.LiftDriveUpTime liftDriveUpTime = new DeviceAttributes.LiftDriveUpTime();
			DeviceAttributes.LiftDriveDownTime liftDriveDownTime = new DeviceAttributes.LiftDriveDownTime();
			DeviceAttributes.TiltOpenCloseAndStepTime tiltOpenCloseAndStepTime = new DeviceAttributes.TiltOpenCloseAndStepTime();
			await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { liftDriveUpTime, liftDriveDownTime, tiltOpenCloseAndStepTime }, DeviceCluster.WindowCovering, DeviceManufacturer.Zallanex, token);
			AddParameter(liftDriveUpTime);
			AddParameter(liftDriveDownTime);
			AddParameter(tiltOpenCloseAndStepTime);
		}
	}
}
