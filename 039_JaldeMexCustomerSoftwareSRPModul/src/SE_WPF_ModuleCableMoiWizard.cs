using System;
using Unity;
using Unity.Lifetime;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    public class SE_WPF_ModuleCableMoiWizard : SRPBaseModule
    {
        private Type IDrawingViewType;
        private Type DrawingViewType;
        public System.Windows.FrameworkElement DrawingView
        {
            get
            {
                try
                {
                    // The interface type is registered in Initialize with
                    // ContainerControlledLifetimeManager, so every read gives the same instance.
                    return (System.Windows.FrameworkElement)Container.Resolve(IDrawingViewType);
                }
                catch (Exception)
                {
                    // Any resolve failure gives null, so callers must check for null.
                    return null;
                }
            }
        }


        /// <summary>
        /// The base module uses these types to build the main view and the presenter.
        /// </summary>
        public SE_WPF_ModuleCableMoiWizard(IUnityContainer container)
            : base(container)
        {
            DrawingViewType = typeof(JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View.SE_WPF_ModuleCableMoiDrawingView);
            IDrawingViewType = typeof(JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View.ISE_WPF_ModuleCableMoiDrawingView);
            IRDAViewType = typeof(ISE_WPF_ModuleCableMoiWizardView);
            RDAViewType = typeof(SE_WPF_ModuleCableMoiWizardView);
            IViewModelType = typeof(ISE_WPF_ModuleCableMoiWizardPresenter);
            ViewModelType = typeof(SE_WPF_ModuleCableMoiWizardPresenter);
        }

        public void Initialize()
        {
            // The base initialization runs first, so ViewModel exists when it is set as the
            // drawing view's DataContext.
            base.Initialize();

            //Enregistrer l'IObject et le type RDA dans le container		
            Container.RegisterType(IDrawingViewType,
                                    DrawingViewType,
                                    new ContainerControlledLifetimeManager());
            
            var drawingView = (System.Windows.FrameworkElement)Container.Resolve(IDrawingViewType);

            // Set DataContext
            drawingView.DataContext = ViewModel;
            
            // Set the drawing name
            drawingView.Name = IDrawingViewType.Name;

        }//Initialize

        public override void InitializeModule()
        {
            Initialize();
        }

    }
}
