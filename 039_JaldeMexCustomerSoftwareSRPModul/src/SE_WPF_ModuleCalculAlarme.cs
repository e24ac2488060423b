using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// Class for « calcul alarme » module.
    /// </summary>
    public class SE_WPF_ModuleCalculAlarme : SRPBaseModule
    {
        
        /// <summary>
        /// The base module builds the alarm view and presenter from these types.
        /// </summary>
        public SE_WPF_ModuleCalculAlarme(IUnityContainer container) : base(container)
        {
            IRDAViewType = typeof(ISE_WPF_ModuleCalculAlarmeView);
            RDAViewType = typeof(SE_WPF_ModuleCalculAlarmeView);
            IViewModelType = typeof(ISE_WPF_ModuleCalculAlarmePresenter);
            ViewModelType = typeof(SE_WPF_ModuleCalculAlarmePresenter);
        } //SE_WPF_ModuleCalculAlarme
    }
}
