namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    using System.IO;
    using System.Windows.Controls;

    using Unity;
	using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

    /// <summary>
    /// This class describes the view of the protection curve module.
    /// </summary>
    public partial class SE_WPF_ModuleProtectionCurveView : UserControl, ISE_WPF_ModuleProtectionCurveView
    {
        /// <summary>
        /// The unity container.
        /// </summary>
        private readonly IUnityContainer container;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="container">The container.</param>
		public SE_WPF_ModuleProtectionCurveView(IUnityContainer container)
        {
            this.InitializeComponent();
            this.container = container;
			// The presenter is resolved from the container; if it is not a
			// SE_WPF_ModuleProtectionCurvePresenter, no export delegate is set.
			SE_WPF_ModuleProtectionCurvePresenter presenter = this.container.Resolve(typeof(ISE_WPF_ModuleProtectionCurvePresenter)) as SE_WPF_ModuleProtectionCurvePresenter;
			if (presenter != null)
			{
				// Lets the presenter get the PNG image without referencing the view type.
				presenter.ToProtectionCurve = new ToProtectionCurveDelegate(this.ToProtectionCurveImageAsPngStream);
			}
        }

        /// <summary>
        /// Delegates to the hosted user control, which renders the chart as PNG.
        /// </summary>
        public MemoryStream ToProtectionCurveImageAsPngStream()
        {
            return this.ModuleProtectionCurveUserControlInstance.ToProtectionCurveImageAsPngStream();
        }
    }
}
