using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleCableMoiDrawingView.xaml
    /// </summary>
    public partial class SE_WPF_ModuleCableMoiDrawingView : UserControl, ISE_WPF_ModuleCableMoiDrawingView
    {
        /// <summary>
        /// The drawing view holds no code of its own; all its data comes from the DataContext set
        /// by the module.
        /// </summary>
        public SE_WPF_ModuleCableMoiDrawingView()
        {  
            InitializeComponent();
        }
    }
}
