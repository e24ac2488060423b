using System;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;

using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit;

using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard.View;
using Unity;
using Unity.Lifetime;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// Module that registers the manual choice wizard view and presenter, plus a second drawing
    /// view that shares the same presenter.
    /// </summary>
    public class SE_WPF_ModuleManualChoiceWizard : SRPBaseModule
    {
        private System.Type DrawingViewType;
        private System.Type IDrawingViewType;

         public System.Windows.FrameworkElement DrawingView
        {
            get
            {
                try
                {
                    // Resolved through the container. Once the type is registered with a
                    // container-controlled lifetime, every read returns the same drawing view
                    // instance.
                    return (System.Windows.FrameworkElement)Container.Resolve(IDrawingViewType);
                }
                catch (Exception)
                {
                    // Any resolve failure yields null instead of an exception. This includes a
                    // read made before Initialize registers the type.
                    return null;
                }
            }
        }

         public SE_WPF_ModuleManualChoiceWizard(IUnityContainer container)
            : base(container)
        {
            DrawingViewType = typeof(SE_WPF_ModuleManualChoiceDrawingView);
            IDrawingViewType = typeof(ISE_WPF_ModuleManualChoiceDrawingView);
            IRDAViewType = typeof(ISE_WPF_ModuleManualChoiceWizardView);
            RDAViewType = typeof(SE_WPF_ModuleManualChoiceWizardView);
            IViewModelType = typeof(ISE_WPF_ModuleManualChoiceWizardPresenter);
            ViewModelType = typeof(SE_WPF_ModuleManualChoiceWizardPresenter);

        }

        public void Initialize()
        {
            base.Initialize();

            // This registration has to come before the drawing view is resolved below.
            Container.RegisterType(IDrawingViewType, DrawingViewType, new ContainerControlledLifetimeManager());
            var drawingView = (System.Windows.FrameworkElement)Container.Resolve(IDrawingViewType);
            
            // The drawing view gets the same presenter as the main wizard view, so both show one
            // shared state.
            drawingView.DataContext = ViewModel;
            drawingView.Name = IDrawingViewType.Name;
        }

        #region IModule Membres

        public override void InitializeModule()
        {
            Initialize();
        }

        #endregion

    }
}
