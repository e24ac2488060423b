/*
 * Shared layout for the one-to-ten dimmer variants, which pass only different rocker and button
 * counts. Configuration adds one dimmer group and one button group, and parameters read switch and
 * LED settings, then level settings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Zigbee.UI.Devices.Views.RelaySwitch;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class OneToTenDimmerViewModel : TwoPartsDeviceViewModel
    {
        protected OneToTenDimmerViewModel(GetDevicesDevice device, int rockerCount, int buttonCount) : base(device, rockerCount, buttonCount)
        {
        }

        protected override void ConfigurationContent()
        {
            ConfigurationDimmer(1);
            // The button count doubles as the index, so one button reads the action of endpoint
            // 22.
            ConfigurationButtons(_buttonCount);
        }

        protected override async Task ParametersContent(CancellationToken token)
        {
            await ParametersCommon(_rockerCount, _buttonCount, token);
            await ParametersDimmer(token);
        }
    }
}
