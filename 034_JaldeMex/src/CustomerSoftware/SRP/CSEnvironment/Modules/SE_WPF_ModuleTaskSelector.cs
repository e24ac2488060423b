using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules
{
    public class SE_WPF_ModuleTaskSelector : SRPBaseModule
    {
        /// <summary>
        /// Constructor (initialize the interface and the presenter type)
        /// </summary>
        public SE_WPF_ModuleTaskSelector(IUnityContainer container)
            : base(container)
        {
            // The base module uses these four types to build the view and its presenter.
            this.IRDAViewType = typeof(ISE_WPF_ModuleTaskSelectorView);

            this.RDAViewType = typeof(SE_WPF_ModuleTaskSelectorView);

            this.IViewModelType = typeof(ISE_WPF_ModuleTaskSelectorPresenter);

            this.ViewModelType = typeof(SE_WPF_ModuleTaskSelectorPresenter);
        }

        public void Initialize()
        {
            base.Initialize();
            // The view is added to the main toolbar region under its own Name, then activated so
            // it is visible.
            RegionManager.Regions["MainToolbarRegion"].Add(RDAview, RDAview.Name);
            RegionManager.Regions["MainToolbarRegion"].Activate(RDAview);
        }

        /// <summary>
        /// Initialize module in IModule
        /// </summary>
        public override void InitializeModule()
        {
            Initialize();
        }
    }
}
