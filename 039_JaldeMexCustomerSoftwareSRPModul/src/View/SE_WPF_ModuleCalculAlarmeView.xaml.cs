using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.View.Resources;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.View.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View {
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleCalculAlarmeView.xaml
    /// </summary>
    public partial class SE_WPF_ModuleCalculAlarmeView : ISE_WPF_ModuleCalculAlarmeView
    {
        public static ComponentResourceManager CalculAlarmeViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleCalculAlarmeViewResource));
        private readonly XceedGridSettingsHelper xceedSettingsHelper;

        /// <summary>
        /// Wires the alarm grid to the alarm user settings; the saved layout is applied on Loaded
        /// and written back only when the presenter raises ClosingEvent.
        /// </summary>
        public SE_WPF_ModuleCalculAlarmeView() {
            InitializeComponent();

            // The helper is bound to the grid here, but its settings are not read until Loaded,
            // once the grid has its columns and source.
            xceedSettingsHelper = new XceedGridSettingsHelper(EcodialUserSettings.Instance.Alarms.AlarmGridSettings, this.XceedDataGrid);

            this.Loaded += SE_WPF_ModuleCalculAlarmeView_Loaded;
            XceedDataGrid.SelectionChanged += XceedDataGrid_SelectionChanged;
        }

        /// <summary>
        /// Runs on every Loaded; handlers are detached before being attached so a reload does not add duplicates. DataContext
        /// must already be the presenter or the cast throws.
        /// </summary>
        void SE_WPF_ModuleCalculAlarmeView_Loaded(object sender, RoutedEventArgs args) {
            Discriminationwarning.IsChecked = EcodialUserSettings.Instance.Alarms.IsDiscrimination;
            CascadingWarning.IsChecked = EcodialUserSettings.Instance.Alarms.IsCascading;

            SE_WPF_ModuleCalculAlarmePresenter presenter = (SE_WPF_ModuleCalculAlarmePresenter)DataContext;
            presenter.ClosingEvent -= SE_WPF_ModuleCalculAlarmeView_ClosingEvent;
            presenter.ClosingEvent += SE_WPF_ModuleCalculAlarmeView_ClosingEvent;

            ((SE_WPF_ModuleCalculAlarmePresenter)DataContext).ErrorMessageDatas.CollectionChanged -= ErrorMessageDatas_CollectionChanged;
            ((SE_WPF_ModuleCalculAlarmePresenter)DataContext).ErrorMessageDatas.CollectionChanged += ErrorMessageDatas_CollectionChanged;

            // Layout is restored last, after the toggles and event handlers are in place.
            this.xceedSettingsHelper.LoadSettings();
        }

        /// <summary>
        /// When the message list changes, every auto-filter selection is cleared so no stale filter
        /// can hide the new messages; ItemsSource must be a DataGridCollectionView here.
        /// </summary>
        private void ErrorMessageDatas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            DataGridCollectionView collectionView = this.XceedDataGrid.ItemsSource as DataGridCollectionView;

            foreach (string key in collectionView.AutoFilterValues.Keys) {
                collectionView.AutoFilterValues[key].Clear();
            }
        }

        private void SE_WPF_ModuleCalculAlarmeView_ClosingEvent(object sender, EventArgs args) {
            // Grid layout is persisted only on presenter close, so a session ended without
            // ClosingEvent keeps the previous layout.
            EcodialUserSettings.Instance.Alarms.AlarmGridSettings = this.xceedSettingsHelper.SaveSettings();
            EcodialUserSettings.Instance.Save();
        }

        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs args) {
            // Focus is posted at Input priority rather than set directly, so it runs after the
            // pending mouse processing.
            Dispatcher.BeginInvoke(new Action(() => this.XceedDataGrid.Focus()), DispatcherPriority.Input);
            this.Cursor = Cursors.Arrow;
            this.ForceCursor = true;
        }

        private void XceedDataGrid_SelectionChanged(object sender, DataGridSelectionChangedEventArgs args) {
            // Uses CurrentItem, not the selection arguments, and calls the presenter statically,
            // so no instance is needed here.
            SE_WPF_ModuleCalculAlarmePresenter.ChangeSelectedElement(XceedDataGrid.CurrentItem);
        }
    }
}
