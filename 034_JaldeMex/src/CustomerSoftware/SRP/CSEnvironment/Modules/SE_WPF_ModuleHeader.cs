using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules
{
    public class SE_WPF_ModuleHeader : SRPBaseModule
    {
        public SE_WPF_ModuleHeader(IUnityContainer container)
            : base(container)
        {
            IRDAViewType = typeof(ISE_WPF_ModuleHeaderView);
            RDAViewType = typeof(SE_WPF_ModuleHeaderView);
            IViewModelType = typeof(ISE_WPF_ModuleHeaderPresenter);
            ViewModelType = typeof(SE_WPF_ModuleHeaderPresenter);
        }

        public void Initialize()
        {
            // RDAview is created here; adding it to the region before this call would fail.
            base.Initialize();
            // The view is added under its own Name, so Name must be unique within
            // MainToolbarRegion.
            RegionManager.Regions["MainToolbarRegion"].Add(RDAview, RDAview.Name);
            RegionManager.Regions["MainToolbarRegion"].Activate(RDAview);
        }
        /// <summary>
        /// The base module's entry point runs the same region setup as Initialize.
        /// </summary>
        public override void InitializeModule()
        {
            Initialize();
        }

    }
}
