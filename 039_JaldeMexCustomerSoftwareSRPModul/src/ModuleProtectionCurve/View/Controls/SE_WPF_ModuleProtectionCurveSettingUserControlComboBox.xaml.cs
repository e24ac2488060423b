using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionCurveSettingUserControlComboBox : UserControl
    {
        /// <summary>
        /// Combo box variant of the setting control; no code-behind beyond initialisation.
        /// </summary>
        public SE_WPF_ModuleProtectionCurveSettingUserControlComboBox()
        {
            InitializeComponent();
        }
    }
}
