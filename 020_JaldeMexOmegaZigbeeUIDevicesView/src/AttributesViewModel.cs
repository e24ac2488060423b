/*
 * Holds the latest readings of one device for display, each raw value paired with a read-only
 * formatted string for the view. Values arrive either as a JSON attribute object through the
 * constructor or UpdateFormJson, or as a parsed message through UpdateFromMesssage. Both paths
 * assign through the property setters, so change notifications for a raw value and its formatted
 * twin fire together. The JSON path overwrites every field and sets any absent key to null, while
 * the message path only changes the fields the message carries.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;

// ReSharper disable LocalizableElement

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public class AttributesViewModel : NotifyPropertyChangedBase
    {
        public AttributesViewModel(string attributesJson)
        {
            // A null string leaves every field at its default of null, so each formatted property
            // starts blank or as a bare unit.
            UpdateFormJson(attributesJson);
        }

        private string _temperature;
        public string Temperature { get => _temperature;
            set
            {
                // The equality check stops repeated notifications when the same value arrives
                // again. The second notification is needed because TemperatureFormatted has no
                // setter of its own and would otherwise not refresh in the view.
                if (_temperature != value)
                {
                    _temperature = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(TemperatureFormatted));
                }
            }
        }
        /// <summary>
        /// String concatenation treats null as empty, so an unknown temperature shows as " °C".
        /// </summary>
        public string TemperatureFormatted => _temperature + " °C";

        private string _humidity;
        public string Humidity
        {
            get => _humidity;
            set
            {
                if (_humidity != value)
                {
                    _humidity = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(HumidityFormatted));
                }
            }
        }
        public string HumidityFormatted => _humidity + " %";

        private bool? _detection;
        public bool? Detection
        {
            get => _detection;
            set
            {
                if (_detection != value)
                {
                    _detection = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(DetectionFormatted));
                }
            }
        }
        public string DetectionFormatted
        {
            get
            {
                // Null means the device has not reported this value, so the view shows blank
                // rather than No.
                if (_detection == null) return string.Empty;
                return (bool)_detection ? Resources_Hybrid.txtYes : Resources_Hybrid.txtNo;
            }
        }

        private bool? _batteryLow;
        public bool? BatteryLow
        {
            get => _batteryLow;
            set
            {
                if (_batteryLow != value)
                {
                    _batteryLow = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(BatteryLowFormatted));
                }
            }
        }
        public string BatteryLowFormatted
        {
            get
            {
                if (_batteryLow == null) return string.Empty;
                return (bool)_batteryLow ? Resources_Hybrid.txtYes : Resources_Hybrid.txtNo;
            }
        }

        private float? _illuminance;
        public float? Illuminance
        {
            get => _illuminance;
            set
            {
                if (_illuminance != value)
                {
                    _illuminance = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(IlluminanceFormatted));
                }
            }
        }
        public string IlluminanceFormatted
        {
            get
            {
                // Interpolation formats the float with the current culture, so the decimal
                // separator follows the user's settings.
                if (_illuminance != null) return $"{_illuminance}";
                return string.Empty;
            }
        }

        private bool? _onoff;
        public bool? OnOff
        {
            get => _onoff;
            set
            {
                if (_onoff != value)
                {
                    _onoff = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(OnOffFormatted));
                }
            }
        }
        public string OnOffFormatted
        {
            get
            {
                if (_onoff == null) return string.Empty;
                return (bool)_onoff ? Resources_Hybrid.txtOn : Resources_Hybrid.txtOff;
            }
        }

        private string _local_temperature;
        public string LocalTemperature { get => _local_temperature;
            set
            {
                if (_local_temperature != value)
                {
                    _local_temperature = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(LocalTemperatureFormatted));
                }
            }
        }
        public string LocalTemperatureFormatted => _local_temperature + " °C";

        private int? _level;
        public int? Level {
            get => _level;
            set
            {
                if (_level != value)
                {
                    _level = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(LevelFormatted));
                }
            }
        }
        /// <summary>
        /// Treats 254 as full scale: a level of 127 gives 100 * 0.5 = "50.0 %", and 254 gives
        /// "100.0 %". A null level makes the whole expression null, which formats as empty and
        /// leaves " %".
        /// </summary>
        public string LevelFormatted => $"{100 * (_level / 254.0):F01} %";

        /// <summary>
        /// Keys 1 and 21 to 24 are written by both update methods, and the indexer adds or replaces
        /// an entry. Changing an entry raises no property notification, so the view does not learn
        /// of it from this object.
        /// </summary>
        public Dictionary<int, SwitchActions?> SwitchAction { get; set; } = new Dictionary<int, SwitchActions?>();

        public void UpdateFormJson(string attributesJson)
        {
            if (attributesJson != null)
            {
                // JObject.Parse rejects a top-level array, so an empty array as input is turned
                // into "{}" and parses as an empty object, which resets every field to null.
                // Malformed text makes Parse throw.
                var attributes = Newtonsoft.Json.Linq.JObject.Parse(attributesJson.Replace("[]", "{}"));
                // GetValue returns null for a missing key and the cast turns that into null, so a
                // key absent from the JSON clears the value it feeds.
                Temperature = (string)attributes.GetValue("temperature");
                Humidity = (string)attributes.GetValue("humidity");
                Detection = (bool?)attributes.GetValue("detection");
                BatteryLow = (bool?)attributes.GetValue("batterylow");
                // Read as a float, the type that messages use.
                Illuminance = (float?)attributes.GetValue("illuminance");
                LocalTemperature = (string)attributes.GetValue("localtemperature");
                OnOff = (bool?)attributes.GetValue("onoff");
                // The level is read from the "level_3" key, not from "level".
                Level = (int?)attributes.GetValue("level_3");
                // The value is read as int? first, then cast to the enum, so null stays null.
                // After any non-null JSON update the dictionary holds all five keys, some possibly
                // with null values.
                SwitchAction[1] = (SwitchActions?)(int?)attributes.GetValue("switchaction");
                SwitchAction[21] = (SwitchActions?)(int?)attributes.GetValue("switchaction_21");
                SwitchAction[22] = (SwitchActions?)(int?)attributes.GetValue("switchaction_22");
                SwitchAction[23] = (SwitchActions?)(int?)attributes.GetValue("switchaction_23");
                SwitchAction[24] = (SwitchActions?)(int?)attributes.GetValue("switchaction_24");
            }
        }

        public void UpdateFromMesssage(XMessage xMessage)
        {
            // A message without attributes leaves every value unchanged.
            if (xMessage.Attributes == null) return;

            // Each field is copied only when the message carries it, so a partial message updates
            // just those fields. Unlike the JSON path, this path cannot reset a value to null.
            if (xMessage.Attributes.Temperature != null) Temperature = xMessage.Attributes.Temperature;
            if (xMessage.Attributes.Humidity != null) Humidity = xMessage.Attributes.Humidity;
            if (xMessage.Attributes.Detection != null) Detection = xMessage.Attributes.Detection;
            if (xMessage.Attributes.BatteryLow != null) BatteryLow = xMessage.Attributes.BatteryLow;
            if (xMessage.Attributes.Illuminance != null) Illuminance = xMessage.Attributes.Illuminance;
            if (xMessage.Attributes.LocalTemperature != null) LocalTemperature = xMessage.Attributes.LocalTemperature;
            if (xMessage.Attributes.OnOff != null) OnOff = xMessage.Attributes.OnOff;
            if (xMessage.Attributes.Level != null) Level = xMessage.Attributes.Level;
            if (xMessage.Attributes.SwitchAction1 != null) SwitchAction[1] = xMessage.Attributes.SwitchAction1;
            if (xMessage.Attributes.SwitchAction21 != null) SwitchAction[21] = xMessage.Attributes.SwitchAction21;
            if (xMessage.Attributes.SwitchAction22 != null) SwitchAction[22] = xMessage.Attributes.SwitchAction22;
            if (xMessage.Attributes.SwitchAction23 != null) SwitchAction[23] = xMessage.Attributes.SwitchAction23;
            if (xMessage.Attributes.SwitchAction24 != null) SwitchAction[24] = xMessage.Attributes.SwitchAction24;
        }
    }
}
