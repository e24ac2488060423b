using System.Windows.Controls;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View.Controls
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleReportUserControl.xaml
    /// </summary>
    public partial class SE_WPF_ModuleReportUserControl : UserControl
    {

        /// <summary>
        /// The control has no logic of its own. Its XAML declares only an empty grid.
        /// </summary>
        public SE_WPF_ModuleReportUserControl()
        {
            InitializeComponent();
        }

    }
}
