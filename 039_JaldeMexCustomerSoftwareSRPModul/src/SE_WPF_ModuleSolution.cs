namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    using Unity;

    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

    /// <summary>
    /// This class implements the sample module (model part in MVVM concept)
    /// </summary>
    public class SE_WPF_ModuleSolution : SRPBaseModule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SE_WPF_ModuleSolution"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public SE_WPF_ModuleSolution(IUnityContainer container)
            : base(container)
        {
            // The base module uses these four types to resolve the view and presenter for this
            // module.
            this.IRDAViewType = typeof(ISE_WPF_ModuleSolutionView);
            this.RDAViewType = typeof(SE_WPF_ModuleSolutionView);
            this.IViewModelType = typeof(ISE_WPF_ModuleSolutionPresenter);
            this.ViewModelType = typeof(SE_WPF_ModuleSolutionPresenter);
        }
    }
}
