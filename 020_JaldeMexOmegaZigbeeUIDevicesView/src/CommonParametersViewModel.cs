/*
 * Abstract base for parameter view models. The constructor resolves the web sockets client from
 * the DI container into WebSocketsClient, and subclasses load one device's data through GetData.
 * Protected helpers turn raw switch action modes and 0–255 level values into display strings.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using System;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class CommonParametersViewModel : NotifyPropertyChangedBase
    {
        protected IZigbeeWebSocketsClient WebSocketsClient;
        public CommonParametersViewModel()
        {
            WebSocketsClient = DIHelper.GetRequiredService<IZigbeeWebSocketsClient>() as IZigbeeWebSocketsClient;
        }
        /// <summary>
        /// Implemented by subclasses to load parameters for the device with the given IEEE address.
        /// </summary>
        public abstract Task GetData(string ieeeAddress);

        //Convert a SwitchActions to readable format
        protected string ActionModeToString(SwitchActions actionMode)
        {
            // Each listed action gets a fixed English label; any other enum value gives an empty
            // string.
            switch (actionMode)
            {
                case SwitchActions.LightOnOff: return "Light";
                case SwitchActions.DimmerOnOff: return "Dimmer";
                case SwitchActions.StdRollerShutter: return "Standard Shutter";
                case SwitchActions.ZallanexRollerShutter: return "Zallanex Shutter";
                case SwitchActions.Scene: return "Scene";
                case SwitchActions.LightOnOffToggle: return "Toggle Light";
                case SwitchActions.DimmerOnOffToggle: return "Toggle Dimmer";
                case SwitchActions.Undefined: return "Undefined";
                case SwitchActions.ZallanexRollerShutterInverse: return "Zallanex Shutter (Inverse)";
                case SwitchActions.StdRollerShutterInverse: return "Standard Shutter (Inverse)";
                case SwitchActions.DimmerOnOffInverse: return "Dimmer (Inverse)";
                case SwitchActions.LightOnOffInverse: return "Light (Inverse)";
                default: return string.Empty;
            }
        }

        //Convert an OnLevel to readable format
        protected string OnLevelToString(int? value)
        {
            // Levels are scaled against 254 with integer division: 127 gives 50 % and 1 gives 0 %;
            // 254 is 100 %, 255 means previous value, and null gives an empty string.
            if (!value.HasValue)
                return string.Empty;

            if (value.Value == 254)
                return "100 %";
            if (value.Value == 255)
                return "Previous value";
            return $"{value.Value * 100 / 254} %";
        }
        protected string StartUpCurrentLevelToString(int? value)
        {
            // Uses the same mapping as OnLevelToString: 254 gives 100 %, 255 gives previous value,
            // and other values are scaled against 254.
            if (!value.HasValue)
                return string.Empty;

            if (value.Value == 254)
                return "100 %";
            if (value.Value == 255)
                return "Previous value";

            return $"{value.Value * 100 / 254} %";
        }

        //Convert an MinMaxLevel  to readable format
        protected string MinMaxLevelToString(int? value)
        {
            // No special cases: 254 gives 100 %, and 255 also gives 100 % because 25500 / 254
            // truncates to 100.
            if (value.HasValue)
                return $"{value.Value * 100 / 254} %";
            return string.Empty;
        }
    }
}
