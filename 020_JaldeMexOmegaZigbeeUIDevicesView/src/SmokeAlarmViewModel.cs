/*
 * Lists the alarm status keys of a battery-powered smoke alarm, from temperature and detection
 * through supervision, fault, mains, test, remote alarm and hush states, followed by a battery
 * section. There are no device parameters, so the parameter step finishes at once.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class SmokeAlarmViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => false;

        public SmokeAlarmViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddParameter("attr_temperature_addr");
            // Detection is the only key here paired with a second key, its invert setting.
            AddParameter("attr_detection_addr", "attr_detection_invert");
            AddParameter("attr_heat_addr");
            AddParameter("attr_supervisionnotify_addr");
            AddParameter("attr_restorenotify_addr");
            AddParameter("attr_faultwarning_addr");
            AddParameter("attr_acmains_addr");
            AddParameter("attr_testmodelocal_addr");
            AddParameter("attr_batterydefect_addr");
            AddParameter("attr_remotealarm_addr");
            AddParameter("attr_hushmode_addr");
            // The battery title separates the low-battery and level keys from the alarm states
            // above.
            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylow_addr");
            AddParameter("attr_batterylevel_addr");
        }

        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
