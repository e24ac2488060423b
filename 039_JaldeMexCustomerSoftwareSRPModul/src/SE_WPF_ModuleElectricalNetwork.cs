using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// Module registration: maps the electrical network view and presenter interfaces to their
    /// concrete types for the base module. The presenter resolves the host view through its interface.
    /// </summary>
    public class SE_WPF_ModuleElectricalNetwork : SRPBaseModule
    {
        public SE_WPF_ModuleElectricalNetwork(IUnityContainer container) : base(container)
        {
            IRDAViewType = typeof(View.ISE_WPF_ModuleElectricalNetworkView);
            RDAViewType = typeof(View.SE_WPF_ModuleElectricalNetworkView);

            IViewModelType = typeof(View.ISE_WPF_ModuleElectricalNetworkPresenter);
            ViewModelType = typeof(View.SE_WPF_ModuleElectricalNetworkPresenter);
        }

        /// <summary>
        /// As the base module's initialisation, with the host view's regions made before the presenter that
        /// fills them is created (the presenter enables the screen when its task is shown).
        /// </summary>
        public override void InitializeModule()
        {
            RegisterViewsAndServices();
            var view = (View.SE_WPF_ModuleElectricalNetworkView)RDAview;
            view.SetRegionManager(Container.Resolve<IRegionManager>());
            view.DataContext = ViewModel;
            view.Name = IRDAViewType.Name;
        }
    }
}
