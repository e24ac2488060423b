namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
	using Unity;
	using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
	using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

	/// <summary>
	/// Module declaring the functional block tree view and its presenter types.
	/// </summary>
	public class SE_WPF_ModuleFBtree : SRPBaseModule
	{
		/// <summary>Initializes a new instance of the <see cref="SE_WPF_ModuleFBtree" /> class.</summary>
		/// <param name="container">The Unity container.</param>
		public SE_WPF_ModuleFBtree(IUnityContainer container)
			: base(container)
		{
			// Initializes all the protection which are needed in order to prevent delete of the view or the
			// viewmodel objects and initialize their types
			this.IRDAViewType = typeof(ISE_WPF_ModuleFBtreeView);
			// The base module creates and keeps the view and presenter from these types, so each
			// interface must match its concrete type.
			this.RDAViewType = typeof(SE_WPF_ModuleFBtreeView);
			this.IViewModelType = typeof(ISE_WPF_ModuleFBtreePresenter);
			this.ViewModelType = typeof(SE_WPF_ModuleFBtreePresenter);
		}
	}
}
