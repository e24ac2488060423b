#region using

using Unity;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
	/// <summary>
	/// Module that registers the schematic view and presenter types with the base module.
	/// </summary>
	public class SE_WPF_ModuleSchematic : SRPBaseModule
	{
		public SE_WPF_ModuleSchematic(IUnityContainer container)
			: base(container)
		{
			IRDAViewType = typeof(View.ISE_WPF_ModuleSchematicView);
			RDAViewType = typeof(View.SE_WPF_ModuleSchematicView);

			IViewModelType = typeof(View.ISE_WPF_ModuleSchematicPresenter);
			ViewModelType = typeof(View.SE_WPF_ModuleSchematicPresenter);
		}

		public void Initialize()
		{
			base.Initialize();
		}

        /// <summary>
        /// Module startup goes through Initialize so both entry points share the same path.
        /// </summary>
        public override void InitializeModule()
        {
            Initialize();
        }
	}
}
