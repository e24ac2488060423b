using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// Module that registers the report screen's view and presenter types with the base module.
    /// </summary>
    public class SE_WPF_ModuleReport : SRPBaseModule
    {
        #region "CONSTRUCTOR"

        public SE_WPF_ModuleReport(IUnityContainer container)
            : base(container)
        {
            // The interface and concrete types are set as pairs; each concrete type must implement
            // the interface it is paired with.
            this.IRDAViewType = typeof(ISE_WPF_ModuleReportView);
            this.RDAViewType = typeof(SE_WPF_ModuleReportView);

            this.IViewModelType = typeof(ISE_WPF_ModuleReportPresenter);
            this.ViewModelType = typeof(SE_WPF_ModuleReportPresenter);
        }

        #endregion "CONSTRUCTOR"
    }
}
