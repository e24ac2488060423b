/*
 * Abstract base for switches with a configurable gang count. It lays out control and status
 * addresses for each gang. Its parameters page reads and shows only the switch indication
 * attribute.
 */
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.DeviceAttributes;

using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class AvatarOnSwitchViewModel : CommonDeviceViewModel
    {
        private readonly int _gangCount;
        public override bool HasParameters => true;

        protected AvatarOnSwitchViewModel(ZigbeeHttp.Models.GetDevicesDevice device, int gangCount) : base(device)
        {
            _gangCount = gangCount;
        }

        protected override void ConfigurationContent()
        {
            // Titles count gangs from 1 while address names count from 10, so gang 2 maps to
            // in_onoff_addr_11 and attr_onoff_addr_11.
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
            SwitchIndicationAvatar switchIndication = new SwitchIndicationAvatar();

            // The attribute is read from the OnOffSwitchConfiguration cluster with the Axis
            // manufacturer code before it is added, so the parameter carries the device's value.
            await _webSocketsClient.GetNamedAttributesAsync(IeeeAddress, null, new System.Collections.Generic.List<DeviceAttributeBase>() { switchIndication },
                                                            DeviceCluster.OnOffSwitchConfiguration, DeviceManufacturer.Axis, token);

            AddParameter(switchIndication);
        }
    }
}
