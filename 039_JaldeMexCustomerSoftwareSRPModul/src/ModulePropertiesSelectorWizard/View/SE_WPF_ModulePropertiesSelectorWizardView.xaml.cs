using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModulePropertiesSelectorWizardView.xaml
    /// </summary>
    public partial class SE_WPF_ModulePropertiesSelectorWizardView : UserControl, ISE_WPF_ModulePropertiesSelectorWizardView
    {

        public SE_WPF_ModulePropertiesSelectorWizardView()
        {
            InitializeComponent();
            Loaded += SeWpfModuleManualChoiceWizardViewLoaded;
        }

        /// <summary>
        /// After loading, every visual child except text boxes, list boxes and their items,
        /// buttons, radio buttons and combo boxes is made non-focusable and removed from the tab
        /// order. Keyboard navigation then stops only on input controls.
        /// </summary>
        void SeWpfModuleManualChoiceWizardViewLoaded(object sender, RoutedEventArgs e)
        {
            var result = TreeHelper.FindVisualChildren<UIElement>(this);
            foreach (var uiElement in result)
            {
                if(uiElement is TextBox == false && uiElement is ListBox== false && uiElement is ListBoxItem == false && uiElement is Button == false && uiElement is RadioButton == false && uiElement is ComboBox == false)
                {
                    uiElement.Focusable = false;
                    KeyboardNavigation.SetIsTabStop(uiElement, false);
                }
            }
        }

    }
}
