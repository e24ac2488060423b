using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionCurveSettingUserControlCheckbox : UserControl
    {
        /// <summary>
        /// Checkbox variant of the setting control; no code-behind beyond initialisation.
        /// </summary>
        public SE_WPF_ModuleProtectionCurveSettingUserControlCheckbox()
        {
            InitializeComponent();
        }
    }
}
