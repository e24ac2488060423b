/*
 * Code-behind for a control that only loads its XAML content and holds no logic.
 */
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases.View
{
    /// <summary>
    /// Interaction logic for ExportListView.xaml
    /// </summary>
    public partial class ExportListView : UserControl
    {
        public ExportListView()
        {
            InitializeComponent();
        }
    }
}
