namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Controls
{
    using System.Windows.Controls;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls;

    public partial class NetworkParametersControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// The layout is created entirely by the XAML in InitializeComponent.
        /// </summary>
        public NetworkParametersControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
