/*
 * Abstract base for G switches, where subclasses choose only the gang count. For each gang, the
 * configuration page gets a relay control title with its input address, then a relay status title
 * with its attribute address. The parameters page reads indicator level, indicator colour and the
 * switch indication attribute in one request. That request targets the OnOffSwitchConfiguration
 * cluster with the Axis manufacturer code.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class AvatarOnGSwitchViewModel : CommonDeviceViewModel
    {
        private readonly int _gangCount;
        public override bool HasParameters => true;

        protected AvatarOnGSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device, int gangCount) : base(device)
        {
            _gangCount = gangCount;
        }

        protected override void ConfigurationContent()
        {
            // Titles number gangs from 1, but address names start at 10. A gang count of 3
            // produces in_onoff_addr_10 through in_onoff_addr_12 and the matching attr_onoff_addr
            // names.
            for (int index = 0; index < _gangCount; index++)
            {
                AddTitle($"{Resources_Hybrid.titleRelayControl} {index + 1}");
                AddParameter($"in_onoff_addr_{index + 10}");

                AddTitle($"{Resources_Hybrid.titleRelayStatus} {index + 1}");
                AddParameter($"attr_onoff_addr_{index + 10}");
            }
        }

        protected override async System.Threading.Tasks.Task ParametersContent(System.Threading.CancellationToken token)
        {
            IndicatorLevel indicatorLevel = new IndicatorLevel();
            IndicatorColor indicatorColor = new IndicatorColor();

            SwitchIndicationAvatar switchIndication = new SwitchIndicationAvatar();

            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { indicatorLevel, indicatorColor,
                                                            switchIndication },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(indicatorLevel);
            AddParameter(indicatorColor);

            AddParameter(switchIndication);
        }
    }
}
