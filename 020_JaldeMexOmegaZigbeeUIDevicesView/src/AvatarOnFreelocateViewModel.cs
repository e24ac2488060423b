/*
 * Abstract base for freelocate devices that always reports parameters. Its configuration page
 * lists the outgoing on/off, level control and scene addresses, followed by a battery section.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class AvatarOnFreelocateViewModel : BatteryPoweredDeviceViewModel
    {
        public override bool HasParameters => true;

        protected AvatarOnFreelocateViewModel(ZigbeeHttp.Models.GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            AddParameter("out_onoff_addr");
            AddParameter("out_levelctrl_move_addr");
            // This single call passes two names: the level address and the step size.
            AddParameter("out_levelctrl_level_addr", "out_levelctrl_step_size");
            AddParameter("out_scene_addr");

            AddTitle(Resources_Hybrid.txtBattery);
            AddParameter("attr_batterylevel_addr");
        }
    }
}
