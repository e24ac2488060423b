using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    public class SE_WPF_ModuleProtectionCurve : SRPBaseModule
    {
        /// <summary>
        /// Only sets the view and view-model interface and implementation types. The base module
        /// works with these type pairs.
        /// </summary>
        public SE_WPF_ModuleProtectionCurve(IUnityContainer container) : base(container)
        {
            IRDAViewType = typeof(ISE_WPF_ModuleProtectionCurveView);
            RDAViewType = typeof(SE_WPF_ModuleProtectionCurveView);
            IViewModelType = typeof(ISE_WPF_ModuleProtectionCurvePresenter);

            ViewModelType = typeof(SE_WPF_ModuleProtectionCurvePresenter);

        }
    }
}
