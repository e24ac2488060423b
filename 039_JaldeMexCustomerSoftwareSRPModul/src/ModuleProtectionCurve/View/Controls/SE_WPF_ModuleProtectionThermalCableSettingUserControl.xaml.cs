using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionThermalCableSettingUserControl : UserControl
    {
        /// <summary>
        /// Host for thermal cable settings; no code-behind beyond initialisation.
        /// </summary>
        public SE_WPF_ModuleProtectionThermalCableSettingUserControl()
        {
            InitializeComponent();
        }
    }
}
