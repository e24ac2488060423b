namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    using Unity;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

    /// <summary>
    /// Module entry point: maps the network-definition view and presenter contracts to their
    /// concrete types for the base module.
    /// </summary>
    public class SE_WPF_ModuleNetworkDefinition : SRPBaseModule
    {
        public SE_WPF_ModuleNetworkDefinition(IUnityContainer container)
            : base(container)
        {
            // Each interface is paired with the concrete type set next to it; a mismatched pair
            // would resolve the wrong view or presenter.
            IRDAViewType = typeof(View.ISE_WPF_ModuleNetworkDefinitionView);
            RDAViewType = typeof(View.SE_WPF_ModuleNetworkDefinitionView);

            IViewModelType = typeof(View.ISE_WPF_ModuleNetworkDefinitionPresenter);
            ViewModelType = typeof(View.SE_WPF_ModuleNetworkDefinitionPresenter);
        }
    }
}
