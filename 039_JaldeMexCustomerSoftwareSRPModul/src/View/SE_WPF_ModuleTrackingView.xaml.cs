using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// This user control (view) manages the tracking panel.
    /// </summary>
    public partial class SE_WPF_ModuleTrackingView : ISE_WPF_ModuleTrackingView, ISRPBaseModuleView
    {
        /// <summary>
        /// constructor
        /// </summary>
        public SE_WPF_ModuleTrackingView()
        {
            // Loads the XAML markup; the view is an empty grid and only hosts the presenter.
            InitializeComponent();
        }
    }
}
