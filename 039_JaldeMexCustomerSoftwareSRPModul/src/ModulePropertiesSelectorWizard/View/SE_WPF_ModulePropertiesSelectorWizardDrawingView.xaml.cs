using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModulePropertiesSelectorWizardDrawingView.xaml
    /// </summary>
    public partial class SE_WPF_ModulePropertiesSelectorWizardDrawingView : UserControl, ISE_WPF_ModulePropertiesSelectorWizardDrawingView
    {

        /// <summary>
        /// The module resolves this view as a singleton and sets its DataContext and Name after
        /// construction.
        /// </summary>
        public SE_WPF_ModulePropertiesSelectorWizardDrawingView()
        {
            InitializeComponent();
        }
    }
}
