using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleManualChoiceDrawingView.xaml
    /// </summary>
    /// 
    public partial class SE_WPF_ModuleManualChoiceDrawingView : UserControl, ISE_WPF_ModuleManualChoiceDrawingView
    {
        /// <summary>
        /// The DataContext and Name of this view are set by the module after it is resolved, not
        /// here.
        /// </summary>
        public SE_WPF_ModuleManualChoiceDrawingView()
        {
            InitializeComponent();
        }
    }
}
