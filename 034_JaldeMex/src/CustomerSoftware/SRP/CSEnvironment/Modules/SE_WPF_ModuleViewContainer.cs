/*
 * Sets up the module that shows the view container: the constructor gives the base module the view
 * and view-model interface and concrete types, and InitializeModule runs Initialize, which adds
 * the view to the "MainRegion" region under its Name and then activates it.
 */
namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules
{
    using CompositeApplication.Infrastructure.CommonTools;
    using CompositeApplication.Infrastructure.SRPBaseModules;
    using Unity;
    using View;

    public class SE_WPF_ModuleViewContainer:  SRPBaseModule
    {
		/// <summary> 
        /// Constructor
        /// </summary> 
        public SE_WPF_ModuleViewContainer(IUnityContainer container) : base(container)
        {
            IRDAViewType = typeof(ISE_WPF_ModuleViewContainerView);
            RDAViewType = typeof(SE_WPF_ModuleViewContainerView);

            IViewModelType = typeof(ISE_WPF_ModuleViewContainerPresenter);
            ViewModelType = typeof(SE_WPF_ModuleViewContainerPresenter);
        }

        /// <summary> 
        /// Initializes the modules
        /// </summary> 
        public void Initialize()
        {
            base.Initialize();
            // The view is cast to its concrete type to read its Name, which becomes the name of
            // the region entry.
            RegionManager.Regions["MainRegion"].Add(RDAview, ((SE_WPF_ModuleViewContainerView)RDAview).Name);

            //display the first view
            RegionManager.Regions["MainRegion"].Activate(RDAview);

        }
        
        public override void InitializeModule()
        {
            Initialize();
        }
    }
}
