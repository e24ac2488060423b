/*
 * Abstract WPF view model for one Zigbee device. It holds the device's identity, radio and
 * firmware state as change-notifying properties, and it builds read-only two-column grids for
 * display. Data arrives through Update, either as a full replacement from a GetDevicesDevice
 * record or merged from another view model. Setters also announce the computed properties that
 * depend on them, such as State and the formatted strings. Config and GetParams each create a
 * fresh Grid in the shared _grid field, and the AddTitle and AddParameter helpers append rows to
 * it at _grid_row; subclasses add their own rows through ConfigurationContent and
 * ParametersContent. Parameter values are looked up in the Mapping JSON string.
 */
using Newtonsoft.Json.Linq;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using System.Windows.Media.Converters;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    /// <summary>
    /// Subclasses supply HasParameters and the configuration rows; the parameter rows are optional
    /// and by default add nothing.
    /// </summary>
    public abstract class CommonDeviceViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Three-state flag: null means announced, true means leaving and false means present;
        /// State and ShowDeviceData read it directly.
        /// </summary>
        private bool? _leaving;
        private string _name;
        private string _location;
        private string _ieeeAddress;
        private int _networkAddress;
        private string _model;
        private string _manufacturer;
        private string _firmwareVersion;
        private List<string> _tags;
        private int? _linkQuality;
        private DateTime? _updateTime;
        private bool _firmwareUpgradePending;
        private int _firmwareUpgradeProgress;
        /// <summary>
        /// Index of the next free row in _grid; every Add helper places its controls there and then
        /// increments it, and it is reset to 0 whenever a new grid is created.
        /// </summary>
        private int _grid_row;
        /// <summary>
        /// The grid being built; every read of Config and every call to GetParams replaces it, so
        /// the Add helpers always write to whichever grid was created last.
        /// </summary>
        protected Grid _grid;
        protected IZigbeeWebSocketsClient _webSocketsClient;

        //Abstract Methodes
        public abstract bool HasParameters { get; }
        /// <summary>
        /// Called by Config after the common Name, Location and Tags rows, so rows added here
        /// appear below them in the same grid.
        /// </summary>
        protected abstract void ConfigurationContent();
        /// <summary>
        /// Awaited by GetParams with a token from a source that is disposed as soon as this
        /// completes; the default completes at once and leaves the grid empty.
        /// </summary>
        protected virtual Task ParametersContent(CancellationToken token) => Task.CompletedTask;

        //Contents for _deviceConfig.ItemSource (Layout)
        public FrameworkElement Config
        {
            // Each read builds new controls instead of returning a cached grid, so every read
            // reflects the current Mapping and properties.
            get
            {
                _grid = new Grid();
                _grid_row = 0;
                // Name column
                var nameColumn = new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = "NameSize" };
                // Value column
                var valueColumn = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

                // The NameSize shared size group lets label columns of separate grids take the
                // same width when an ancestor enables Grid.IsSharedSizeScope.
                _grid.ColumnDefinitions.Add(nameColumn);
                _grid.ColumnDefinitions.Add(valueColumn);

                // Populate tags
                if (MappingData.ContainsKey("tags"))
                {
                    // Reading Config refreshes Tags from the mapping's tags array and raises
                    // change events for Tags and TagsStr; Update(GetDevicesDevice) only resets
                    // Tags to an empty list.
                    Tags = MappingData.GetValue("tags").Select(a => (string)a).ToList();
                }

                AddParameterWithoutTooltip(Resources.Resources_Hybrid.txtName, Name);
                // Location is read from the Mapping JSON here, not from the Location property; a
                // missing key shows an empty string.
                AddParameterWithoutTooltip(Resources.Resources_Hybrid.txtLocation, GetParameterValue("location"));
                AddParameterWithoutTooltip(Resources.Resources_Hybrid.txtTags, TagsStr);

                ConfigurationContent();

                return _grid;
            }
        }
        //Parameters for Device Tab (Parameter)
        public async Task<FrameworkElement> GetParams()
        {
            _grid = new Grid();
            _grid_row = 0;
            // Name column
            var nameColumn = new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = "NameSize" };
            // Value column
            var valueColumn = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

            _grid.ColumnDefinitions.Add(nameColumn);
            _grid.ColumnDefinitions.Add(valueColumn);
            // Nothing shown here cancels this source; it only provides a token for the duration of
            // ParametersContent.
            using (var cancellationSource = new CancellationTokenSource())
                await ParametersContent(cancellationSource.Token);
            return _grid;
        }

        public AttributesViewModel Attributes { get; set; }

        public bool? Leaving
        {
            get => _leaving;
            // Besides Leaving, the setter announces State and ShowDeviceData, which both derive
            // from it, and asks WPF to re-query command CanExecute states.
            set
            {
                if (_leaving != value)
                {
                    _leaving = value;
                    OnPropertyChanged(nameof(Leaving));
                    OnPropertyChanged(nameof(ShowDeviceData));
                    OnPropertyChanged(nameof(State));
                    InvalidateRequerySuggested();
                }
            }
        }
        /// <summary>
        /// Reads _leaving.Value, so _leaving must be non-null; after Update(GetDevicesDevice) it is
        /// always true or false.
        /// </summary>
        public bool ShowDeviceData => !_leaving.Value;

        public string State
        {
            get
            {
                // The checks run in order, so a leaving device reports Leaving even when it has a
                // name; only a present device is split into Unconfigured (null or empty name) or
                // Configured.
                if (_leaving == null)
                    return Resources.Resources_Hybrid.txtStateAnnounced;
                if (_leaving.Value == true)
                    return Resources.Resources_Hybrid.txtStateLeaving;
                if (string.IsNullOrEmpty(_name))
                    return Resources.Resources_Hybrid.txtStateUnconfigured;
                return Resources.Resources_Hybrid.txtStateConfigured;
            }
        }

        public string IeeeAddress
        {
            get => _ieeeAddress;
            set
            {
                if (_ieeeAddress != value)
                {
                    _ieeeAddress = value;
                    OnPropertyChanged(nameof(IeeeAddress));
                    OnPropertyChanged(nameof(IeeeAddressFormatted));
                }
            }
        }
        /// <summary>
        /// Recomputed on every read through ZigbeeHelper, and announced whenever IeeeAddress
        /// changes.
        /// </summary>
        public string IeeeAddressFormatted => ZigbeeHelper.FormatIeeeAddress(_ieeeAddress);
        public int NetworkAddress
        {
            get => _networkAddress;
            set
            {
                if (_networkAddress != value)
                {
                    _networkAddress = value;
                    OnPropertyChanged(nameof(NetworkAddress));
                    OnPropertyChanged(nameof(NetworkAddressFormatted));
                }
            }
        }

        /// <summary>
        /// Four uppercase hex digits with zero padding: 6699 becomes 0x1A2B and 10 becomes 0x000A.
        /// </summary>
        public string NetworkAddressFormatted => string.Format("0x{0:X04}", _networkAddress);
        public string Name
        {
            get => _name;
            set
            {

                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                    // State depends on whether the name is empty, so it is announced as well.
                    OnPropertyChanged(nameof(State));
                }
            }
        }
        public string Location
        {
            get => _location;
            set
            {
                if (_location != value)
                {
                    _location = value;
                    OnPropertyChanged(nameof(Location));
                }
            }
        }

        public List<string> Tags
        {
            get => _tags;
            set
            {
                // Compared by reference: assigning a new list with equal content still raises
                // events, but changing the current list in place raises none.
                if (_tags != value)
                {
                    _tags = value;
                    OnPropertyChanged(nameof(Tags));
                    OnPropertyChanged(nameof(TagsStr));
                }
            }
        }

        public string TagsStr
        {
            get
            {
                if (_tags is null)
                    return string.Empty;
                // For example, the tags a and b give "a, b"; a null list gives an empty string.
                return string.Join(", ", _tags);
            }
        }

        public string Manufacturer
        {
            get => _manufacturer;
            set
            {
                if (_manufacturer != value)
                {
                    _manufacturer = value;
                    OnPropertyChanged(nameof(Manufacturer));
                }
            }
        }
        public string Model
        {
            get => _model;
            set
            {
                if (_model != value)
                {
                    _model = value;
                    OnPropertyChanged(nameof(Model));
                    OnPropertyChanged(nameof(ModelName));
                    // ModelName and ModelDravanor are both derived from _model, so both are
                    // announced.
                    OnPropertyChanged(nameof(ModelDravanor));
                }

            }
        }

        public string ModelName => Helpers.Hybrid.HybridModelToHybridName(_model);
        /// <summary>
        /// The raw model string, as stored by Model.
        /// </summary>
        public string ModelDravanor => _model;

        public string FirmwareVersion
        {
            get => _firmwareVersion;
            set
            {
                if (_firmwareVersion != value)
                {
                    _firmwareVersion = value;
                    OnPropertyChanged(nameof(FirmwareVersion));
                }
            }
        }

        public int? LinkQuality
        {
            get => _linkQuality;
            set
            {
                if (_linkQuality != value)
                {
                    _linkQuality = value;
                    OnPropertyChanged(nameof(LinkQuality));
                    OnPropertyChanged(nameof(LinkQualityFormatted));
                }
            }
        }

        public string LinkQualityFormatted
        {
            get
            {
                if (!_linkQuality.HasValue)
                    return string.Empty;
                // Divides by 256, scales to percent and rounds: 128 gives 50 %, and 255 gives
                // 99.6, which rounds to 100 %; a null value shows nothing.
                return $"{(int)Math.Round(_linkQuality.Value / 256.0 * 100.0)} %";
            }
        }
        public DateTime? UpdateTime
        {
            get => _updateTime;
            set
            {
                if (_updateTime != value)
                {
                    _updateTime = value;
                    OnPropertyChanged(nameof(UpdateTime));
                    OnPropertyChanged(nameof(UpdateTimeFormatted));
                    // IsOffline depends on the update time, so it is announced here; it is not
                    // re-announced merely because time passes.
                    OnPropertyChanged(nameof(IsOffline));
                }
            }
        }
        public string UpdateTimeFormatted
        {
            get
            {
                if (_updateTime == null)
                    return string.Empty;
                // Month first with a 24-hour clock; in a custom format, '/' and ':' become the
                // current culture's date and time separators.
                return _updateTime.Value.ToString("MM/dd/yyyy HH:mm:ss");
            }
        }

        public bool IsOffline
        {
            get
            {
                // A null update time makes the difference null, so a device that was never seen
                // counts as online; otherwise it is offline once the last update is more than an
                // hour old, e.g. 61 minutes.
                var delta = DateTime.Now - _updateTime;
                var lastSeenMaxDelta = TimeSpan.FromHours(1);
                if (delta == null)
                    return false;
                return delta.Value > lastSeenMaxDelta;
            }
        }
        /// <summary>
        /// Mapping is parsed anew on every access, so each lookup reads the current string; a null
        /// Mapping acts as an empty object, and malformed JSON makes JObject.Parse throw.
        /// </summary>
        private JObject MappingData => Mapping == null ? new JObject() : JObject.Parse(Mapping);
        public string Mapping
        {
            get;
            set;
        }

        public bool FirmwareUpgradePending
        {
            get => _firmwareUpgradePending;
            set
            {
                if (_firmwareUpgradePending != value)
                {
                    _firmwareUpgradePending = value;
                    OnPropertyChanged(nameof(FirmwareUpgradePending));
                }
            }
        }
        public int FirmwareUpgradeProgress
        {
            get => _firmwareUpgradeProgress;
            set
            {
                if (_firmwareUpgradeProgress != value)
                {
                    _firmwareUpgradeProgress = value;
                    OnPropertyChanged(nameof(FirmwareUpgradeProgress));
                }
            }
        }
        public CommonDeviceViewModel(GetDevicesDevice device)
        {
            // Update runs before _webSocketsClient is assigned and before any derived constructor
            // body, so an override of Update cannot rely on either.
            Update(device);
            _webSocketsClient = DIHelper.GetRequiredService<IZigbeeWebSocketsClient>() as IZigbeeWebSocketsClient;
        }
        /// <summary>
        /// Merge: reference and nullable values from the source are copied only when present, so a
        /// partial source does not clear values already held.
        /// </summary>
        public virtual void Update(CommonDeviceViewModel device)
        {
            if (device.Name != null)
                Name = device.Name;
            if (device.Location != null)
                Location = device.Location;
            if (device.Manufacturer != null)
                Manufacturer = device.Manufacturer;
            if (device.Model != null)
                Model = device.Model;
            if (device.IeeeAddress != null)
                IeeeAddress = device.IeeeAddress;

            // NetworkAddress and the two firmware upgrade fields are not nullable, so they are
            // always copied and overwrite current values even with 0 or false.
            NetworkAddress = device.NetworkAddress;

            if (device.LinkQuality.HasValue)
                LinkQuality = device.LinkQuality;
            if (device.UpdateTime.HasValue)
                UpdateTime = device.UpdateTime;
            if (device.Tags != null)
                Tags = device.Tags;
            if (device.FirmwareVersion != null)
                FirmwareVersion = device.FirmwareVersion;
            FirmwareUpgradeProgress = device.FirmwareUpgradeProgress;
            FirmwareUpgradePending = device.FirmwareUpgradePending;
            // A null Leaving in the source keeps the current state, so a merge cannot return a
            // device to announced.
            if (device.Leaving.HasValue)
                Leaving = device.Leaving;
        }

        /// <summary>
        /// Full replacement: every property is overwritten, including with nulls, unlike the
        /// merging overload.
        /// </summary>
        public virtual void Update(GetDevicesDevice device)
        {
            // Attributes is created once and afterwards updated in place, so bindings to that
            // object stay attached.
            if (Attributes == null)
                Attributes = new AttributesViewModel(device.Attributes);
            else
                Attributes.UpdateFormJson(device.Attributes);
            Name = device.Name;
            Location = device.Location;
            Manufacturer = device.Manufacturer;
            Model = device.Model;
            IeeeAddress = device.IeeeAddress;
            NetworkAddress = device.NetworkAddress;
            LinkQuality = device.LinkQuality;
            // The record's timestamp is in Unix seconds; null leaves UpdateTime null, which makes
            // IsOffline false.
            UpdateTime = UnixTimeStampToDateTime(device.UpdateTime);
            // Tags are cleared here and filled again from the mapping when Config is read.
            Tags = new List<string>();
            FirmwareVersion = device.FirmwareVersion;
            // Upgrade progress and the pending flag are reset; only the merging overload carries
            // them over.
            FirmwareUpgradeProgress = 0;
            FirmwareUpgradePending = false;
            // A missing or zero Leave counts as not leaving, and any positive value (e.g. 1) as
            // leaving, so Leaving is never null afterwards.
            Leaving = ((device.Leave ?? 0) > 0);
            
            // Mapping is assigned last and raises no change event; it is read only when grids are
            // built.
            Mapping = device.Mapping;
        }

        //Common Devices elements, following elements shouldn't be modified in the sub class of AllDevices
        protected void AddTitle(string title)
        {
            // A title takes its own auto-height row and sits in the value column, leaving the
            // label column empty.
            var rowDefinition = new RowDefinition() { Height = GridLength.Auto };
            _grid.RowDefinitions.Add(rowDefinition);
            var titleTxt = new TextBlock { Text = title, FontWeight = FontWeights.Bold };
            Grid.SetRow(titleTxt, _grid_row);
            Grid.SetColumn(titleTxt, 1);
            _grid.Children.Add(titleTxt);
            _grid_row++;
        }

        protected string AddParameter(DeviceAttributeBase attribute)
        {
            // The label comes from ConvertParameterLabel on the attribute name; a null attribute
            // value passes null, which gives the value box its highlight background.
            var parameterText = ParameterId2Name.ConvertParameterLabel(attribute.GetName());
            var parameterValue = (attribute.Value == null) ? null : attribute.ToString();
            AddParameterWithoutTooltip(parameterText, parameterValue);
            // Returns the shown string, or null when the attribute has no value.
            return parameterValue;
        }

        protected void AddParameter(string parameterId)
        {
            var parameterText = ParameterId2Name.Convert(parameterId);
            var parameterValue = GetParameterValue(parameterId);

            var rowDefinition = new RowDefinition() { Height = GridLength.Auto };
            _grid.RowDefinitions.Add(rowDefinition);

            _grid.Children.Add(GetParameterLabel(_grid_row, 0, parameterText));
            // Unlike AddParameterWithoutTooltip, the value box gets a tooltip built from the
            // txtGroupAddress format and the parameter's display name.
            _grid.Children.Add(GetParameterTextBox(_grid_row, 1, parameterValue, string.Format(Resources.Resources_Hybrid.txtGroupAddress, parameterText)));

            _grid_row++;
        }
        protected void AddParameterWithoutTooltip(string parameterText, string parameterValue)
        {
            var rowDefinition = new RowDefinition() { Height = GridLength.Auto };
            _grid.RowDefinitions.Add(rowDefinition);
            _grid.Children.Add(GetParameterLabel(_grid_row, 0, parameterText));
            _grid.Children.Add(GetParameterTextBox(_grid_row, 1, parameterValue));

            _grid_row++;
        }

        /// <summary>
        /// Two mapping values share one row under the first id's label; only the first value gets a
        /// tooltip.
        /// </summary>
        protected void AddParameter(string parameterId1, string parameterId2)
        {
            var rowDefinition = new RowDefinition() { Height = GridLength.Auto };
            _grid.RowDefinitions.Add(rowDefinition);
            var parameterValue1 = GetParameterValue(parameterId1);
            var parameterText2 = ParameterId2Name.Convert(parameterId2);

            _grid.Children.Add(GetParameterLabel(_grid_row, 0, ParameterId2Name.Convert(parameterId1)));

            // Nested three-column grid: the first value stretches, the auto-width middle column
            // holds the second label or checkbox, and the third column holds the second value when
            // there is one.
            var valueGrid = new Grid();
                var valueColumn1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                var valueColumn2 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };
                var valueColumn3 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

                valueGrid.ColumnDefinitions.Add(valueColumn1);
                valueGrid.ColumnDefinitions.Add(valueColumn2);
                valueGrid.ColumnDefinitions.Add(valueColumn3);

                Grid.SetRow(valueGrid, _grid_row);
                Grid.SetColumn(valueGrid, 1);

                _grid.Children.Add(valueGrid);

            valueGrid.Children.Add(GetParameterTextBox(0, 0, parameterValue1, string.Format(Resources.Resources_Hybrid.txtGroupAddress, ParameterId2Name.Convert(parameterId1))));

            // Ids containing "invert" are read as a JSON boolean and shown as a checkbox; any
            // other id is shown as a label and text box.
            if (parameterId2.Contains("invert"))
            {
                var parameterValue2 = GetParameterBoolValue(parameterId2);
               valueGrid.Children.Add(GetParameterCheckBox(0, 1, parameterText2, parameterValue2));
            }
            else
            {
                var parameterValue2 = GetParameterValue(parameterId2);
                valueGrid.Children.Add(GetParameterLabel(0, 1, parameterText2));
                valueGrid.Children.Add(GetParameterTextBox(0, 2, parameterValue2));
            }
            _grid_row++;
        }

        //Convert a timestamp (UNIX Timestamp in seconds) in a DateTime
        private static DateTime? UnixTimeStampToDateTime(int? unixTimeStamp)
        {
            if (unixTimeStamp != null)
            {
                System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
                // Adds the seconds to the Unix epoch in UTC and converts to local time, e.g. 3600
                // gives one hour past the epoch, shown in local time; null stays null.
                dateTime = dateTime.AddSeconds(unixTimeStamp.Value).ToLocalTime();
                return dateTime;
            }
            return null;
        }

        //Label   Triggered by Parameters(string value)
        private Label GetParameterLabel(int row, int collumn, string parameterText)
        {
            var label = new Label { Content = parameterText, HorizontalAlignment = HorizontalAlignment.Right };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, collumn);
            return label;
        }

        //TextBox   Triggered by Parameters(string value, string value)
        private TextBox GetParameterTextBox(int row, int column, string value, string toolTip = "")
        {
            // Disabled so the value is read-only; a null value gets a tinted background to flag
            // it, while an empty string stays transparent.
            var textBox = new TextBox
            {
                Text = value, HorizontalAlignment = HorizontalAlignment.Stretch,
                IsEnabled = false,
                MinWidth = 60,
                MaxWidth = 300,
                TextWrapping = TextWrapping.WrapWithOverflow,
                Background = value == null ? new SolidColorBrush(Color.FromArgb(255, 255, 217, 217)) : Brushes.Transparent
            };

            if (!String.IsNullOrEmpty(toolTip))
                textBox.ToolTip = toolTip;
            // Lets the tooltip appear even though the control is disabled.
            ToolTipService.SetShowOnDisabled(textBox, true);
            Grid.SetRow(textBox, row);
            Grid.SetColumn(textBox, column);
            return textBox;
        }

        private CheckBox GetParameterCheckBox(int row, int column, string text, bool value, string toolTip = "")
        {
            // The caption is a zero-padding Label used as the checkbox content, placed just right
            // of the box.
            var label = new Label{ Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(0,0,0,0), Content = text };
            var checkBox = new CheckBox
            {
                IsChecked = value, HorizontalAlignment = HorizontalAlignment.Stretch,
                IsEnabled = false,
                MinWidth = 0,
                Margin = new Thickness(10, 0, 0, 0),
                Content = label
            };

            if (!String.IsNullOrEmpty(toolTip))
                checkBox.ToolTip = toolTip;
            ToolTipService.SetShowOnDisabled(checkBox, true);
            Grid.SetRow(checkBox, row);
            Grid.SetColumn(checkBox, column);
            return checkBox;
        }

        private string GetParameterValue(string id)
        {
            // A missing key gives an empty string rather than null, so it is not highlighted;
            // present values use JToken.ToString, which gives the plain text for string values.
            if (!MappingData.ContainsKey(id))
                return string.Empty;
            return MappingData[id].ToString();
        }
        private bool GetParameterBoolValue(string id)
        {
            // A missing key reads as false; a present value goes through the JToken explicit
            // conversion to bool.
            if (!MappingData.ContainsKey(id))
                return false;
            return (bool)MappingData[id];
        }

        private void InvalidateRequerySuggested()
        {
            // When called from another thread, the same method is queued on the UI dispatcher and
            // runs again there, so CommandManager.InvalidateRequerySuggested is always called on
            // the UI thread.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => InvalidateRequerySuggested()));
                return;
            }
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
