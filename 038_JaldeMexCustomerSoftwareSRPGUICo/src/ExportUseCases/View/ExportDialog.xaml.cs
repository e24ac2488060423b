/*
 * Code-behind for the export selection control. Once loaded, it wires the SelectAll and
 * DeSelectAll buttons, which set IsChecked on every item of the collection bound to the element
 * named List. Each item's PropertyChanged then updates its check box.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases.View
{
    /// <summary>
    /// Interaction logic for ExportDialog.xaml
    /// </summary>
    public partial class ExportDialog : UserControl
    {
        public ExportDialog()
        {
            InitializeComponent();
            // The button handlers are attached in the Loaded handler rather than here in the
            // constructor.
            Loaded += new RoutedEventHandler(ExportDialog_Loaded);
        }

        void ExportDialog_Loaded(object sender, RoutedEventArgs e)
        {
            SelectAll.Click += new RoutedEventHandler(SelectAll_Click);
            DeSelectAll.Click += new RoutedEventHandler(DeSelectAll_Click);
        }

        void DeSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // The as cast yields null when List's DataContext is not an ObservableCollection of
            // CheckableNetLVSwitchboard, and then the click does nothing.
            ObservableCollection<CheckableNetLVSwitchboard> ExportCheckable = List.DataContext as ObservableCollection<CheckableNetLVSwitchboard>;
            if (ExportCheckable != null)
            {
                foreach (CheckableNetLVSwitchboard check in ExportCheckable)
                {
                    check.IsChecked = false;
                }
            }
        }

        void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<CheckableNetLVSwitchboard> ExportCheckable = List.DataContext as ObservableCollection<CheckableNetLVSwitchboard>;
            if (ExportCheckable != null)
            {
                foreach (CheckableNetLVSwitchboard check in ExportCheckable)
                {
                    check.IsChecked = true;   
                }
            }
        }
    }
}
