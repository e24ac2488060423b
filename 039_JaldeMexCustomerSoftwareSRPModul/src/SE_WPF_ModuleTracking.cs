using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using Unity;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// Module registration: maps the tracking view and presenter interfaces to their concrete types
    /// for the base module.
    /// </summary>
    public class SE_WPF_ModuleTracking : SRPBaseModule
    {
        public SE_WPF_ModuleTracking(IUnityContainer container) : base(container)
        {

            IRDAViewType = typeof(View.ISE_WPF_ModuleTrackingView);
            RDAViewType = typeof(View.SE_WPF_ModuleTrackingView);
            
            IViewModelType = typeof(View.ISE_WPF_ModuleTrackingPresenter);
            ViewModelType = typeof(View.SE_WPF_ModuleTrackingPresenter);
        }
    }
}
