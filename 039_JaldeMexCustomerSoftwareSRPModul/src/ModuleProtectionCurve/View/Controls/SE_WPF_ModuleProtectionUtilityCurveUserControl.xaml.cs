using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleProtectionUtilityCurveUserControl.xaml
    /// </summary>
    public partial class SE_WPF_ModuleProtectionUtilityCurveUserControl : UserControl
    {
        public SE_WPF_ModuleProtectionUtilityCurveUserControl()
        {
            InitializeComponent();
        }
    }
}
