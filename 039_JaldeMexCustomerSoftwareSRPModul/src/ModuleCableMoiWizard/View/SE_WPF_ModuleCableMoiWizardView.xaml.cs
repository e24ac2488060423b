using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Automation.Peers;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleCableMoiWizardView.xaml
    /// </summary>
    public partial class SE_WPF_ModuleCableMoiWizardView : UserControl, ISE_WPF_ModuleCableMoiWizardView
    {
        public SE_WPF_ModuleCableMoiWizardView()
        {
            InitializeComponent();
            Loaded += SeWpfModuleCableMoiWizardViewLoaded;

        }//SE_WPF_ModuleCableMoiWizardView

        /// <summary>
        /// Runs on each Loaded, so children added after a reload are also handled.
        /// </summary>
        private void SeWpfModuleCableMoiWizardViewLoaded(object sender, RoutedEventArgs e)
        {
            List<UIElement> visualChildren = TreeHelper.FindVisualChildren<UIElement>(this);
            // Only TextBox, ListBox, ListBoxItem, Button and ComboBox keep focus and tab stops, so
            // Tab moves only between input controls.
            foreach (UIElement child in visualChildren)
            {
                // Remove the focusable from all not input controls
                if (!(child is TextBox) && !(child is ListBox) && !(child is ListBoxItem)
                    && !(child is Button) && !(child is ComboBox))
                {
                    child.Focusable = false;
                    KeyboardNavigation.SetIsTabStop(child, false);
                }
            }
        }
    }
}
