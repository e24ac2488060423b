namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleElectricalNetwork.View.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

    /// <summary>
    /// The window that asks what the grid export to Excel takes: the selected tab's entries, all the
    /// entries tabs or all the results tabs. OK hands the choice to the electrical network presenter
    /// (the data context); closing it otherwise exports nothing.
    /// </summary>
    public class ExportGridDataToExcel : Window
    {
        private readonly RadioButton selectedTab;
        private readonly RadioButton allEntries;
        private readonly RadioButton allResults;

        public ExportGridDataToExcel()
        {
            Title = Text("ElecNwk_ExportToExcel");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel root = new StackPanel { Margin = new Thickness(12) };
            selectedTab = new RadioButton { Content = Text("ElecNwk_ExportToExcel_OnlytheselectedTab"), IsChecked = true, Margin = new Thickness(0, 0, 0, 4) };
            allEntries = new RadioButton { Content = Text("ElecNwk_ExportToExcel_AlltheEntriesTab"), Margin = new Thickness(0, 0, 0, 4) };
            allResults = new RadioButton { Content = Text("ElecNwk_ExportToExcel_AlltheResultsTab"), Margin = new Thickness(0, 0, 0, 12) };
            root.Children.Add(selectedTab);
            root.Children.Add(allEntries);
            root.Children.Add(allResults);

            Button ok = new Button { Content = Text("ElecNwk_OK"), IsDefault = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (sender, e) =>
            {
                Presenter.SetExportGridDataType(SelectedExport());
                DialogResult = true;
            };
            root.Children.Add(ok);
            Content = root;

            // Whatever was chosen the last time is forgotten: only this window's OK exports.
            Loaded += (sender, e) => Presenter.SetExportGridDataType(ExportToExcelGridResultEnum.NoExportGridData);
        }

        private SE_WPF_ModuleElectricalNetworkPresenter Presenter
        {
            get { return (SE_WPF_ModuleElectricalNetworkPresenter)DataContext; }
        }

        private ExportToExcelGridResultEnum SelectedExport()
        {
            if (allEntries.IsChecked == true)
                return ExportToExcelGridResultEnum.AllGridWithEntries;
            if (allResults.IsChecked == true)
                return ExportToExcelGridResultEnum.AllGridWithResults;
            return ExportToExcelGridResultEnum.CurrentGridWithEntries;
        }

        private static string Text(string key)
        {
            return key.GetStringFromKey(SE_WPF_ModuleElectricalNetworkView.ElectricalNetworkViewResourceManager);
        }
    }
}
