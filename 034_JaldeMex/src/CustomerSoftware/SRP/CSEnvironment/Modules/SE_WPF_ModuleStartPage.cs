using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using Unity;
using System.Windows.Forms;
using System.Reflection;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules
{
    /// <summary>
    /// SRP Module start page
    /// </summary>
    public class SE_WPF_ModuleStartPage : SRPBaseModule
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">Unity container host</param>
        public SE_WPF_ModuleStartPage(IUnityContainer container)
            : base(container)
        {
            // These types are set in the constructor so they are already in place when
            // base.Initialize runs.
            IRDAViewType = typeof(ISE_WPF_ModuleStartPageView);
            RDAViewType = typeof(SE_WPF_ModuleStartPageView);
            IViewModelType = typeof(ISE_WPF_ModuleStartPagePresenter);
            ViewModelType = typeof(SE_WPF_ModuleStartPagePresenter);
        }

        /// <summary>
        /// Initialize module
        /// </summary>
        public void Initialize()
        {
            // base.Initialize must run first, because RDAview is used right after it.
            // StartPageRegion must already be registered. A region rejects a second view with the
            // same name, so this should run only once.
            base.Initialize();
            //Add the view in the region
            RegionManager.Regions["StartPageRegion"].Add(RDAview, RDAview.Name);

            //Activate the view in the region
            RegionManager.Regions["StartPageRegion"].Activate(RDAview);
        }

        /// <summary>
        /// The entry point through which the module is started.
        /// </summary>
        public override void InitializeModule()
        {
            Initialize();
        }

    }


}
