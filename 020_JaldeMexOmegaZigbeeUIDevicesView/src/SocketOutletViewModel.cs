/*
 * Lists control and status keys for a mains-powered socket outlet: a switch input, then on/off
 * state, active power, voltage, current and delivered energy. It derives from the common view
 * model rather than the battery-powered one, and reads no parameters.
 */
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class SocketOutletViewModel : CommonDeviceViewModel
    {
        public override bool HasParameters => false;

        public SocketOutletViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            // The control group holds only the switch input, and its status counterpart comes
            // next.
            AddTitle(Resources_Hybrid.titleSocketControl);
            AddParameter("in_onoff_addr");
            AddTitle(Resources_Hybrid.titleSocketStatus);
            AddParameter("attr_onoff_addr");
            AddParameter("attr_seactivepower_addr");
            AddParameter("attr_rmsvoltage_addr");
            AddParameter("attr_rmscurrent_addr");
            AddParameter("attr_currentsummdelivered_addr");
        }

        protected override Task ParametersContent(CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
