/*
 * Settings view model for a one-gang shutter, built from OneGangViewModel helpers: the shutter and
 * push-button address groups, then the common switch attributes and the window-covering drive
 * times, read one request after another.
 */
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class OneGangShutterViewModel : OneGangViewModel
    {
        public OneGangShutterViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            ConfigurationShutter();
            ConfigurationPushButton();
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersCommon(token);
            await ParametersShutter(token);
        }
    }
}
