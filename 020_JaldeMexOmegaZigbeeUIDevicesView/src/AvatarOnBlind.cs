/*
 * Lays out the configuration section shared by blind controllers and declares the one- and
 * two-gang dimmer variants. Each gang gets a control group and a status group, and the parameter
 * names are built from the gang index. The blind base declares HasParameters as true but leaves
 * ParametersContent to the gang-specific subclasses.
 */
using System.Windows.Controls;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

// ReSharper disable LocalizableElement

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class AvatarOnBlindViewModel : CommonDeviceViewModel
    {
        /// <summary>
        /// Set once in the constructor, it decides how many control and status groups
        /// ConfigurationContent adds.
        /// </summary>
        private readonly int _gangCount;

        public override bool HasParameters => true;

        public AvatarOnBlindViewModel(GetDevicesDevice device, int gangCount) : base(device)
        {
            _gangCount = gangCount;
        }

        protected override void ConfigurationContent()
        {
            for (var i = 0; i < _gangCount; i++)
            {
                // Unlike the dimmer layout, these titles carry no gang number, so with two gangs
                // both groups show the same headings.
                AddTitle(Resources_Hybrid.titleRollerControl);
                // Name suffixes start at 10: the first gang uses names ending in 10 and the second
                // uses names ending in 11.
                AddParameter($"in_onoff_addr_{i+10}");
                // The two-argument form pairs an address parameter with its rate parameter.
                AddParameter($"in_levelctrl_move_addr_{i + 10}", $"in_levelctrl_move_rate_{i + 10}");
                AddParameter($"in_levelctrl_moveup_addr_{i + 10}");
                AddParameter($"in_levelctrl_movedown_addr_{i + 10}");
                AddParameter($"in_levelctrl_level_addr_{i + 10}", $"in_levelctrl_level_trans_{i + 10}");

                AddTitle(Resources_Hybrid.titleRollerStatus);
                AddParameter($"attr_onoff_addr_{i + 10}");
                AddParameter($"attr_level_addr_{i + 10}");
            }
        }
    }

    public class AvatarOn1GDimmerViewModel : AvatarOnDimmerViewModel
    {
        public AvatarOn1GDimmerViewModel(GetDevicesDevice device) : base(device, 1)
        {
        }
    }

    public class AvatarOn2GDimmerViewModel : AvatarOnDimmerViewModel
    {
        public AvatarOn2GDimmerViewModel(GetDevicesDevice device) : base(device, 2)
        {
        }
    }
}
