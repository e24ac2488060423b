using System.Windows;
using System.Windows.Controls;

using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionDecoratorCurveUserControl : UserControl
    {
        /// <summary>
        /// Host for decorator curves; no code-behind beyond initialisation.
        /// </summary>
        public SE_WPF_ModuleProtectionDecoratorCurveUserControl()
        {
            InitializeComponent();
        }
    }
}
