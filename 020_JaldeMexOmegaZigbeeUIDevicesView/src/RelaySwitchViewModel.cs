/*
 * Relay switch layout in which each relay gets its own control, status and button groups. The
 * relay count is also passed to the base as the rocker count, so it drives both configuration and
 * parameter reads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Views.RelaySwitch;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class RelaySwitchViewModel : TwoPartsDeviceViewModel
    {
        /// <summary>
        /// Copy of the relay count, which the base also stores as _rockerCount.
        /// </summary>
        private int _relayCount;

        public RelaySwitchViewModel(GetDevicesDevice device, int relayCount, int buttonCount) : base(device, relayCount, buttonCount)
        {
            _relayCount = relayCount;
        }

        protected override void ConfigurationContent()
        {
            for (int relay = 0; relay < _relayCount; relay++)
            {
                ConfigurationRelay(relay);
                // The relay index selects the button, so two relays show buttons for endpoints 21
                // and 22.
                ConfigurationButtons(relay);
            }
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersCommon(_rockerCount, _buttonCount, token);
        }
    }
}
