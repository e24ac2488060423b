/*
 * Settings view model for a one-gang switch, built from OneGangViewModel helpers. Unlike the
 * dimmer and shutter variants, it adds no type-specific attribute read and fetches only the common
 * switch attributes.
 */
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class OneGangSwitchViewModel : OneGangViewModel
    {
        public OneGangSwitchViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            ConfigurationSwitch();
            ConfigurationPushButton();
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersCommon(token);
        }
    }
}
