using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Tools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Controls
{
    /// <summary>
    /// Interaction logic for GridPropertiesUserControl.xaml
    /// </summary>
    public partial class GridPropertiesUserControl : UserControl
    {
        #region Fields / Properties
        
        /// <summary>
        /// Custom clipboard format used for both Ctrl+C and Ctrl+V. Because it is private to this
        /// grid, a paste only works on data copied from a grid that uses this same format name.
        /// </summary>
        private const string FormatName = "clipboard";
        private bool IsInitOK;
        private bool fromKeyPress;
        private Type SelectedComponentType;
        const string CONST_ENTRIES = "Entries";
        private readonly Dictionary<Type, Common.Data.XceedGridSettingsHelper> xceedSettingsHelpers = new Dictionary<Type, Common.Data.XceedGridSettingsHelper>();

        #endregion
        public GridPropertiesUserControl()
        {
            // Required to initialize variables
            XceedLicense.RegisterXceedLicense();
            InitializeComponent();

            xceedSettingsHelpers.Add(typeof(HVNetworkFeeder), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.HVNetworkFeederGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(MVSwitchgear), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.MVSwitchgearGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Kernel.ElectricalEquipment.LVLVPowerTransformer), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.LVLVPowerTransformerGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Kernel.ElectricalEquipment.PowerTransformer), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.PowerTransformerGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Cable), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.CableGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Busbar), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.BusbarGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(NetLVSwitchboard), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.NetLVSwitchboardGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(CircuitBreaker), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.CircuitBreakerGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(FuseCombinationUnit), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.FuseCombinationUnitGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Switch), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.SwitchGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Lighting), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.LightingSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(PassiveLoad), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.PassiveLoadGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(SynchronousGenerator), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.SynchronousGeneratorGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Socket), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.SocketGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Kernel.ElectricalEquipment.InternationalIec.BtsDistribution), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.BtsDistributionGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Kernel.ElectricalEquipment.InternationalIec.BtsLighting), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.BtsLightingGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(Kernel.ElectricalEquipment.InternationalIec.BtsLink), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.BtsLinkGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(LVNetworkFeeder), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.LVNetworkFeederGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(AsynchronousMotor), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.MotorGridSettings, XceedDataGrid));
            xceedSettingsHelpers.Add(typeof(VariableSpeedDrive), new Common.Data.XceedGridSettingsHelper(EcodialUserSettings.Instance.Grids.VSDGridSettings, XceedDataGrid));

            Loaded += UserControl_Loaded;
        }

        #region /* Layout */
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Loaded can fire again, for example when the control is re-parented. The flag makes
            // sure the event subscriptions and settings load happen only once.
            if (IsInitOK)
                return;
            IsInitOK = true;
            // The columns must exist before the saved layout is applied, so the source is set up
            // first. If the source is still empty here, UpdateXceed applies it once it builds them.
            UpdateXceedWithDatasource();
            LoadGridSettings();

            // Bind to GridUpdated event
            ((GridComponentTypeData)this.DataContext).GridSourceUpdated += GridPropertiesUserControl_GridSourceUpdated;
            ((GridComponentTypeData)this.DataContext).ClosingEvent += GridPropertiesUserControl_ClosingEvent;
            ((GridComponentTypeData)this.DataContext).PropertyChanged += GridPropertiesUserControl_PropertyChanged;
            this.XceedDataGrid.CurrentChanged += XceedDataGrid_CurrentChanged;
        }

        void GridPropertiesUserControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "GridListResults" || e.PropertyName == "GridListEntries")
            {
                UpdateXceedWithDatasource();
            }
        }

        public void UpdateXceedWithDatasource()
        {
            ObservableCollection<GridPropertiesData> collection;

            // Tag selects which list this instance shows. "Entries" shows the input properties;
            // any other value, including null, shows the results.
            if (((String)this.Tag) == CONST_ENTRIES)
                collection = ((GridComponentTypeData)this.DataContext).GridListEntries;
            else
                collection = ((GridComponentTypeData)this.DataContext).GridListResults;

            UpdateXceed(collection);
        }

        void GridPropertiesUserControl_GridSourceUpdated(object sender, GridSourceUpdatedEventArgs args)
        {
            // The initialisation at the opening of the grid user control comes after the modification of the data source hence an additional call of updating the data source.
            if(XceedDataGrid.ItemsSource == null) {
                UpdateXceedWithDatasource();
            }
            if (args.DoRefreshCurrentItem)
            {
                UpdateSelection();
            }
            else
            {
                // With no current-item refresh requested, the current item is cleared so no stale
                // row stays highlighted.
                XceedDataGrid.CurrentItem = null;
            }
        }

        void GridPropertiesUserControl_ClosingEvent(object sender, EventArgs args)
        {
            // Settings are saved under the type captured when the columns were built. If the
            // columns were never built, this type is still null.
            SaveGridSettings(this.SelectedComponentType);
            EcodialUserSettings.Instance.Save();
        }

        #endregion

        #region /* Grid Settings */

        private void LoadGridSettings()
        {
            Type t = ((GridComponentTypeData)this.DataContext).ComponentType;

            // Check the type the real type Xceed is dealing with
            foreach (KeyValuePair<Type, Common.Data.XceedGridSettingsHelper> kv in xceedSettingsHelpers)
            {
                // Types are matched by short name rather than by Type identity. This lets the
                // component type from the data context match its entry even when it is a different
                // Type object with the same short name.
                if (ElectricalPropertyTools.GetShortNameFromType(kv.Key) == ElectricalPropertyTools.GetShortNameFromType(t))
                {
                    kv.Value.LoadSettings();
                    // Only the first helper whose short name matches is used.
                    break;
                }
            }
        }

        private void SaveGridSettings(Type t)
        {
            // Check the type the real type Xceed is dealing with
            foreach (KeyValuePair<Type, Common.Data.XceedGridSettingsHelper> kv in xceedSettingsHelpers)
            {
                if (ElectricalPropertyTools.GetShortNameFromType(kv.Key) == ElectricalPropertyTools.GetShortNameFromType(t))
                {
                    SettingsRepository settings = kv.Value.SaveSettings();
                    UpdateSettings(settings, kv.Key);
                    break;
                }
            }
        }

        /// <summary>
        /// This mirrors the helper dictionary in the constructor. A type added there must also be
        /// added here, or its saved layout is thrown away on closing.
        /// </summary>
        private static void UpdateSettings(SettingsRepository settings, Type type)
        {
            if (type == typeof(HVNetworkFeeder))
                EcodialUserSettings.Instance.Grids.HVNetworkFeederGridSettings = settings;
            else if (type == typeof(MVSwitchgear))
                EcodialUserSettings.Instance.Grids.MVSwitchgearGridSettings = settings;
            else if (type == typeof(Kernel.ElectricalEquipment.LVLVPowerTransformer))
                EcodialUserSettings.Instance.Grids.LVLVPowerTransformerGridSettings = settings;
            else if (type == typeof(Kernel.ElectricalEquipment.PowerTransformer))
                EcodialUserSettings.Instance.Grids.PowerTransformerGridSettings = settings;
            else if (type == typeof(Cable))
                EcodialUserSettings.Instance.Grids.CableGridSettings = settings;
            else if (type == typeof(Busbar))
                EcodialUserSettings.Instance.Grids.BusbarGridSettings = settings;
            else if (type == typeof(NetLVSwitchboard))
                EcodialUserSettings.Instance.Grids.NetLVSwitchboardGridSettings = settings;
            else if (type == typeof(CircuitBreaker))
                EcodialUserSettings.Instance.Grids.CircuitBreakerGridSettings = settings;
            else if (type == typeof(FuseCombinationUnit))
                EcodialUserSettings.Instance.Grids.FuseCombinationUnitGridSettings = settings;
            else if (type == typeof(Switch))
                EcodialUserSettings.Instance.Grids.SwitchGridSettings = settings;
            else if (type == typeof(Lighting))
                EcodialUserSettings.Instance.Grids.LightingSettings = settings;
            else if (type == typeof(PassiveLoad))
                EcodialUserSettings.Instance.Grids.PassiveLoadGridSettings = settings;
            else if (type == typeof(SynchronousGenerator))
                EcodialUserSettings.Instance.Grids.SynchronousGeneratorGridSettings = settings;
            else if (type == typeof(Socket))
                EcodialUserSettings.Instance.Grids.SocketGridSettings = settings;
            else if (type == typeof(Kernel.ElectricalEquipment.InternationalIec.BtsDistribution))
                EcodialUserSettings.Instance.Grids.BtsDistributionGridSettings = settings;
            else if (type == typeof(Kernel.ElectricalEquipment.InternationalIec.BtsLighting))
                EcodialUserSettings.Instance.Grids.BtsLightingGridSettings = settings;
            else if (type == typeof(Kernel.ElectricalEquipment.InternationalIec.BtsLink))
                EcodialUserSettings.Instance.Grids.BtsLinkGridSettings = settings;
            else if (type == typeof(LVNetworkFeeder))
                EcodialUserSettings.Instance.Grids.LVNetworkFeederGridSettings = settings;
            else if (type == typeof(AsynchronousMotor))
                EcodialUserSettings.Instance.Grids.MotorGridSettings = settings;
            else if (type == typeof(VariableSpeedDrive))
                EcodialUserSettings.Instance.Grids.VSDGridSettings = settings;
        }

        #endregion

        #region /* Xceed DataGrid Construct Columns */

        private void UpdateXceed(ObservableCollection<GridPropertiesData> dataSource)
        {
            // Columns are built only once: on the first non-empty source. Later calls, such as the
            // ones from PropertyChanged, return early once columns exist. An empty or null list
            // builds nothing, so a grid that first opens empty is built on a later update.
            if (dataSource == null || dataSource.Count == 0 || XceedDataGrid.Columns.Count != 0)
                return;
            this.SelectedComponentType = ((GridComponentTypeData)this.DataContext).ComponentType;

            DataGridCollectionView collectionView;
            if (((String)this.Tag) == CONST_ENTRIES)
                collectionView = ((GridComponentTypeData)this.DataContext).XceedEntriesCollectionView;
            else
                collectionView = ((GridComponentTypeData)this.DataContext).XceedResultsCollectionView;

            // Add the Column and DataGridItemProperty only at the first time (from the saved settings)

            if (collectionView.ItemProperties.Count != 0)
            {

                // Clear previous addition
                collectionView.ItemProperties.Clear();
            }

            // The columns are taken from the first row. Every row is assumed to have the same
            // ComponentProperties count and order, because each item property binds by position as
            // "ComponentProperties[i]".
            GridPropertiesData gridPropertiesData = dataSource[0];

            ColumnCollection columns = XceedDataGrid.Columns;

            string fieldLabel;

            // Create an empty dummy column to show the grid headers menu.
            Column column = new Column();
            column.Visible = false;
            column.FieldName = "dummy";
            column.AllowAutoFilter = false;
            column.AllowSort = false;
            column.ShowInColumnChooser = false;
            columns.Add(column);
            List<string> headers = new List<string>();


            //set the style of the filter so its default value is "(Clear filters)" translated

            Style style = (Style)FindResource("TextBlockDistinctValueItemTemplate");
            Setter setter = new Setter(AutoFilterControl.ClearAutoFilterTextProperty, "(" + SeLocExtension.GetStringFromKey("Grid_ClearFiltersText", SE_WPF_ModuleFBGridView.FBGridViewResourceManager) + ")");

           
            style.Setters.Add(setter);
            // The style is sealed once all setters are added, so it can be shared by every
            // column's filter control built in the loop below.
            style.Seal();

            for (int i = 0; i < gridPropertiesData.ComponentProperties.Count; i++)
            {
                ElectricalPropertyData electricalPropertyData = gridPropertiesData.ComponentProperties[i];
                fieldLabel = LabelFromType(electricalPropertyData, i);
                // Field names must be unique within the collection view, so a duplicate label is
                // padded with trailing spaces. Two "Ir" labels become "Ir" and "Ir ". The padded
                // name is also the column title, so it reads the same.
                while (headers.Contains(fieldLabel))
                {
                    fieldLabel = fieldLabel + " ";
                }
                headers.Add(fieldLabel);
                // The null check comes after the duplicate padding and after adding to headers.
                // Only the field name is replaced here; headers keeps the original null.
                if (fieldLabel == null)
                {
                    fieldLabel = "shortlabel not found "+i;
                }
                DataTemplate dataTemplate = TemplateFromType(electricalPropertyData);
                DataGridItemProperty dataGridItemProperty = new DataGridItemProperty(fieldLabel, "ComponentProperties[" + i + "]", electricalPropertyData.GetType());
                dataGridItemProperty.DistinctValuesEqualityComparer = new XceedFilterEqualityComparer();
                collectionView.ItemProperties.Add(dataGridItemProperty);

                Column c = new Column()
                {
                    CellContentTemplate = dataTemplate,
                    AutoFilterControlStyle = style,
                    FieldName = fieldLabel,
                    Title = string.IsNullOrEmpty(electricalPropertyData.Unity) ? fieldLabel : fieldLabel + " " + electricalPropertyData.Unity,
                    AllowAutoFilter = i != 0 && electricalPropertyData.DataSource is ElectricalProperty,
                    AllowSort = true,
                    AllowGroup = false
                };

                columns.Add(c);
            }
            collectionView.AutoFilterMode = AutoFilterMode.And;
            collectionView.FilterCriteriaMode = FilterCriteriaMode.AllFilteredProperties;

            // The handler is detached while the source is swapped and the current item is cleared.
            // Otherwise these changes would reach ChangeSelectedElement in the data context as if
            // the user had picked a row.
            XceedDataGrid.CurrentChanged -= XceedDataGrid_CurrentChanged;
            XceedDataGrid.ItemsSource = collectionView;
            XceedDataGrid.CurrentItem = null;
            XceedDataGrid.CurrentChanged += XceedDataGrid_CurrentChanged;
            LoadGridSettings();
        }

        #endregion

        #region /* XceedDataGrid Event Handling */

        private void UpdateSelection()
        {
            // The flag is set by keys and mouse-down. Its set and unset paths differ only in
            // resetting the current column to column 0 first. The flag is cleared afterwards so
            // the next outside update behaves normally.
            if (!fromKeyPress)
            {
                XceedDataGrid.CurrentItem = ((GridComponentTypeData)this.DataContext).CurrentComponent;
                XceedDataGrid.BringItemIntoView(((GridComponentTypeData)this.DataContext).CurrentComponent);
            }
            else
            {
                if (XceedDataGrid.Columns.Count > 0)
                    XceedDataGrid.CurrentColumn = XceedDataGrid.Columns[0];
                XceedDataGrid.CurrentItem = ((GridComponentTypeData)this.DataContext).CurrentComponent;
                XceedDataGrid.BringItemIntoView(((GridComponentTypeData)this.DataContext).CurrentComponent);
            }
            fromKeyPress = false;
        }

        /// <summary>
        /// A check box cell's click passes its state to the kernel through the property's displayed value.
        /// </summary>
        private void CheckBoxClick(object sender, RoutedEventArgs args)
        {
            var box = (CheckBox)sender;
            ((ElectricalPropertyData)box.DataContext).SetChecked(box.IsChecked == true);
        }

        private void KeyDownHandler(object sender, KeyEventArgs args)
        {
            try
            {
                WPFHelpers.StartWaitCursor();

                DataGridControl control = sender as DataGridControl;
                if (control == null)
                    return;
                if (args.Key == Key.C)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        if (control.CurrentItem is GridPropertiesData)
                        {
                            GridPropertiesData data = control.CurrentItem as GridPropertiesData;
                            // Column index 0 is the hidden dummy column, so it has no
                            // ComponentProperties entry. Property i sits in column i+1, so the
                            // lookup below subtracts one.
                            if (control.CurrentColumn.Index == 0)
                                return;
                            ElectricalPropertyData electricalPropertyData = data.ComponentProperties[control.CurrentColumn.Index - 1];
                            if (!(electricalPropertyData.DataSource is ElectricalProperty))
                                return;
                            ElectricalProperty electricalProperty = electricalPropertyData.DataSource as ElectricalProperty;
                            ClipboardData clipboardData = new ClipboardData(electricalProperty.DisplayedValue, electricalProperty.ShortLabel);
                            DataObject dataObject = new DataObject();
                            dataObject.SetData(FormatName, clipboardData);
                            Clipboard.Clear();
                            Clipboard.SetDataObject(dataObject);
                            args.Handled = true;
                        }
                    }
                }

                if (args.Key == Key.V)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        DataObject dataObject = Clipboard.GetDataObject() as DataObject;
                        if (dataObject == null)
                            return;
                        ClipboardData clipboardData = dataObject.GetData(FormatName) as ClipboardData;
                        if (clipboardData == null)
                            return;

                        if (control.CurrentColumn.Index == 0)
                            return;
                        foreach (SelectionCellRange range in control.SelectedCellRanges)
                        {
                            // Despite its name, this is the index into ComponentProperties for the
                            // current column. It is the column index minus one because column 0 is
                            // the hidden "dummy" column, which has no property. Every selected
                            // range is pasted into this one column.
                            int rowIndex = control.CurrentColumn.Index - 1;
                            // EndIndex is inclusive, hence the +1. A range from row 2 to row 4
                            // visits j = 2, 3 and 4.
                            for (int j = range.ItemRange.StartIndex; j < range.ItemRange.EndIndex + 1; j++)
                            {
                                GridPropertiesData data = (GridPropertiesData)control.Items[j];
                                if (data.ComponentProperties[rowIndex].DataSource is ElectricalProperty)
                                {
                                    ElectricalProperty electricalProperty = data.ComponentProperties[rowIndex].DataSource as ElectricalProperty;
                                    // A value is pasted only into a property with the same short
                                    // label as the copied one. This stops a value copied from one
                                    // property from landing in another property that happens to
                                    // share the column.
                                    if (electricalProperty.ShortLabel == clipboardData.ShortLabel)
                                    {
                                        // Result properties still go through the label check but
                                        // never take the pasted value.
                                        if(data.ComponentProperties[rowIndex].SectionId != "Result")
                                            electricalProperty.DisplayedValue = clipboardData.DisplayedValue;
                                        // Each assigned value is flushed at Send priority before
                                        // the next row, so dependent updates run once per row and
                                        // not in one batch at the end.
                                        WPFHelpers.WaitForPriority(System.Windows.Threading.DispatcherPriority.Send);
                                    }
                                }
                            }
                        }
                        args.Handled = true;
                    }
                }
                // Arrow and Return keys are read with Keyboard.IsKeyDown, not args.Key. So a key
                // that is still held counts during another key's event.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    fromKeyPress = true;
                    ((GridComponentTypeData)this.DataContext).MoveNext(XceedDataGrid.CurrentItem);
                    args.Handled = true;
                }
                if (Keyboard.IsKeyDown(Key.Up))
                {
                    fromKeyPress = true;
                    ((GridComponentTypeData)this.DataContext).MovePrevious(XceedDataGrid.CurrentItem);
                    args.Handled = true;
                }

                if (Keyboard.IsKeyDown(Key.Right))
                {
                    fromKeyPress = true;
                    MoveColumnHandler(true);
                    args.Handled = true;
                }
                if (Keyboard.IsKeyDown(Key.Left))
                {
                    fromKeyPress = true;
                    MoveColumnHandler(false);
                    args.Handled = true;
                }

                if (Keyboard.IsKeyDown(Key.Return))
                {
                    fromKeyPress = true;
                    ((GridComponentTypeData)this.DataContext).MoveNext(XceedDataGrid.CurrentItem);
                    args.Handled = true;
                }
                // Tab, like Right, moves to the next visible column and wraps. Shift+Tab moves
                // back.
                if (args.Key == Key.Tab)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        MoveColumnHandler(false);
                    else
                        MoveColumnHandler(true);
                    args.Handled = true;
                }
            }
            finally
            {
                WPFHelpers.StopWaitCursor();
            }
        }

        /// <summary>
        /// A mouse click marks the next selection update as user-driven, the same as a key press.
        /// </summary>
        private void MouseDownHandler(object sender, MouseEventArgs args)
        {
            fromKeyPress = true;
        }

        /// <summary>
        /// The flag is cleared when focus leaves, so an outside update that comes later is not
        /// treated as keyboard-driven.
        /// </summary>
        private void LostFocusHandler(object sender, RoutedEventArgs args)
        {
            fromKeyPress = false;
        }

        private void MoveColumnHandler(bool MoveRight)
        {
            // Moving left from column 0 does nothing.
            if (XceedDataGrid.CurrentColumn.Index == 0 && !MoveRight)
                return;

            ColumnBase column = XceedDataGrid.CurrentColumn;

            if (column != null && !column.HasValidationError)
            {
                // Positions are counted in VisibleColumns, so hidden columns, including the dummy
                // column, are skipped. Moving past either end wraps: right from the last visible
                // column goes to the first, and left from the first goes to the last.
                int oldColumnIndex = XceedDataGrid.VisibleColumns.IndexOf(column);
                if (!MoveRight)
                {
                    if (oldColumnIndex == 0)
                        column = XceedDataGrid.VisibleColumns[XceedDataGrid.VisibleColumns.Count - 1];
                    else
                        column = XceedDataGrid.VisibleColumns[oldColumnIndex - 1];
                }
                else
                {
                    if (oldColumnIndex >= (XceedDataGrid.VisibleColumns.Count - 1))
                        column = XceedDataGrid.VisibleColumns[0];
                    else
                        column = XceedDataGrid.VisibleColumns[oldColumnIndex + 1];
                }
            }

            DataRow dataRow = XceedDataGrid.GetContainerFromItem(XceedDataGrid.CurrentItem) as DataRow;

            // The current column is changed only when the current row has a container and no
            // validation error, so the user cannot leave an invalid cell.
            if (dataRow != null && (!dataRow.HasValidationError && !dataRow.HasValidationError))
                XceedDataGrid.CurrentColumn = column;
        }

        /// <summary>
        /// Every current-item change in the grid is passed to the data context. This is why
        /// UpdateXceed detaches this handler while it swaps the source.
        /// </summary>
        private void XceedDataGrid_CurrentChanged(object sender, DataGridCurrentChangedEventArgs e)
        {
            ((GridComponentTypeData)this.DataContext).ChangeSelectedElement(XceedDataGrid.CurrentItem);
        }

        private void XceedDataGrid_SelectionChanged(object sender, DataGridSelectionChangedEventArgs args)
        {
        }

        #endregion

        #region /* Xceed Columns/Items Builder Methods */

        static string LabelFromType(ElectricalPropertyData electricalPropertyData, int i)
        {
            string ret;
            // Lock and hyperlink columns return their default label directly. A missing default
            // label is then handled by the null check in UpdateXceed.
            if (electricalPropertyData.Name == "ResultLock" || electricalPropertyData.Name == "RcdResultLock")
                return electricalPropertyData.DefaultShortlabel;
            if(electricalPropertyData.Name == "ManualChoiceHyperlink")
                return electricalPropertyData.DefaultShortlabel;
            if (electricalPropertyData.Name == "MotorStarterWizard")
                ret = SeLocExtension.GetStringFromKey("Grid_MotorChoice", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            else if (electricalPropertyData.DataSource is IntDisplayResult)
                ret = SeLocExtension.GetStringFromKey("Grid_AlternativeChoice", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            else if (electricalPropertyData.DataSource is ElectricalProperty)
                ret = ((ElectricalProperty)electricalPropertyData.DataSource).ShortLabel;
            else if (electricalPropertyData.DataSource is NetworkItem)
                ret = SeLocExtension.GetStringFromKey("Grid_ComponentName", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            else if (electricalPropertyData.DataSource is CableMethodOfInstallation)
                ret = SeLocExtension.GetStringFromKey("Grid_MOI", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            else if (!String.IsNullOrEmpty(electricalPropertyData.DefaultShortlabel))
                ret = electricalPropertyData.DefaultShortlabel;
            else
                ret = "not found " + i;

            return ret;
        }

        DataTemplate TemplateFromType(ElectricalPropertyData propertyData)
        {
            ElectricalPropertyCellType type = propertyData.PropertyCellType;

            DataTemplate ret;
            switch (type)
            {
                case ElectricalPropertyCellType.Empty:
                    ret = FindResource("GridEmptyPropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.AlternativeChoice:
                   ret = FindResource("GridAlternativeChoicePropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.ManualChoiceHyperlink:
                case ElectricalPropertyCellType.ManualChoice:
                    ret = FindResource("GridManualChoicePropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.MethodOfInstallation:
                    ret = FindResource("MethodOfInstallationTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.TextBox:
                    // For passive loads, the Sr, Pr and Ir properties use a coherence template.
                    // This check runs before the Result section check, so these three keep the
                    // coherence template even in the results list.
                    if (propertyData.DataSource is ElectricalProperty)
                    {
                        ElectricalProperty prop = (ElectricalProperty)propertyData.DataSource;
                        if (prop != null && prop.OwnerObject is Kernel.ElectricalEquipment.AbstractPassiveLoad)
                        {
                            if (prop.Key == "EC.CMP.ATT.Sr" || prop.Key == "EC.CMP.ATT.Pr" || prop.Key == "EC.CMP.ATT.Ir")
                            {
                                ret = FindResource("CoherenceTextBoxPropertyTemplate") as DataTemplate;
                                break;
                            }
                        }
                    }
                    // Result text boxes are shown with the result template. The exceptions are the
                    // listed transformer properties, which keep the editable text box template.
                    if (propertyData.SectionId == "Result")
                    {
                        ElectricalProperty prop = (ElectricalProperty)propertyData.DataSource;
                        if (prop != null && prop.OwnerObject is Kernel.ElectricalEquipment.PowerTransformer)
                        {
                            if (prop.Key == "EC.TR2.ATT.Ukr" || prop.Key == "EC.TR2.ATT.Uit0" || prop.Key == "EC.CMP.ATT.Pr")
                            {
                                ret = FindResource("GridTextBoxPropertyTemplate") as DataTemplate;
                                break;
                            }
                        }
                        ret = FindResource("GridTextBoxResultPropertyTemplate") as DataTemplate;
                    }
                    else
                    {
                        ret = FindResource("GridTextBoxPropertyTemplate") as DataTemplate;
                    }
                    break;
                case ElectricalPropertyCellType.TextBoxComponentName:
                    ret = FindResource("GridTextBoxComponentNamePropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.ComboBox:
                    ElectricalProperty property = (ElectricalProperty)propertyData.DataSource;
                    // This transformer no-load voltage is shown as a text box even though its cell
                    // type is ComboBox.
                    if (property != null && property.OwnerObject is Kernel.ElectricalEquipment.PowerTransformer && property.Key == "EC.TR2.ATT.VrOutputNoLoad")
                    {
                        ret = FindResource("GridTextBoxPropertyTemplate") as DataTemplate;
                        break;
                    }
                    ret = FindResource("GridComboBoxPropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.CheckBox:
                    ret = FindResource("GridCheckBoxPropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.ResultLock:
                    ret = FindResource("ResultLockPropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.RcdResultLock:
                    ret = FindResource("RcdResultLockPropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.InOutComingName:
                    ret = FindResource("InOutComingNamePropertyTemplate") as DataTemplate;
                    break;
                case ElectricalPropertyCellType.MotorStarterWizardHyperlink:
                    ret = FindResource("MotorManualChoicePropertyTemplate") as DataTemplate;
                    break;
                default:
                    ret = FindResource("GridEmptyPropertyTemplate") as DataTemplate;
                    break;
            }

            return ret;
        }
        #endregion
    }
}
