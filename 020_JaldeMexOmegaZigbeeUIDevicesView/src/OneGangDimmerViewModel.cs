/*
 * Settings view model for a one-gang dimmer, built entirely from OneGangViewModel helpers: the
 * dimmer and push-button address groups, then the common switch attributes, then the level and
 * ballast attributes. Each read is awaited in turn, so the requests run one after another.
 */
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class OneGangDimmerViewModel : OneGangViewModel
    {
        public OneGangDimmerViewModel(GetDevicesDevice device) : base(device)
        {
        }

        protected override void ConfigurationContent()
        {
            ConfigurationDimmer();
            ConfigurationPushButton();
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersCommon(token);
            await ParametersDimmer(token);
        }
    }
}
