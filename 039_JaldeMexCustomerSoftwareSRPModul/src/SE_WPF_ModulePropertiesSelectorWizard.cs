using Unity;
using Unity.Lifetime;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View;
using System;
using System.Windows;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    public class SE_WPF_ModulePropertiesSelectorWizard : SRPBaseModule
    {
        Type IDrawingViewType;
        Type DrawingViewType;

        /// <summary>
        /// Returns null instead of throwing when the container cannot resolve the view, for example
        /// before Initialize has registered it.
        /// </summary>
        public FrameworkElement DrawingView
        {
            get
            {
                try
                {
                    return (FrameworkElement)Container.Resolve(IDrawingViewType);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public SE_WPF_ModulePropertiesSelectorWizard(IUnityContainer container) : base(container)
        {
            this.DrawingViewType = typeof(SE_WPF_ModulePropertiesSelectorWizardDrawingView);
            this.IDrawingViewType = typeof(ISE_WPF_ModulePropertiesSelectorWizardDrawingView);
            this.IRDAViewType = typeof(ISE_WPF_ModulePropertiesSelectorWizardView);
            this.RDAViewType = typeof(SE_WPF_ModulePropertiesSelectorWizardView);
            this.IViewModelType = typeof(ISE_WPF_ModulePropertiesSelectorWizardPresenter);
            this.ViewModelType = typeof(SE_WPF_ModulePropertiesSelectorWizardPresenter);
        }

        /// <summary>
        /// This hides the base Initialize rather than overriding it, so InitializeModule calls it
        /// explicitly. The registration must come before DrawingView is read.
        /// </summary>
        public new void Initialize()
        {
            base.Initialize();
            // The drawing view is registered as a container-controlled singleton, so the view
            // resolved here is the one that DrawingView returns later.
            Container.RegisterType(IDrawingViewType, DrawingViewType,
                                   new ContainerControlledLifetimeManager());
            var drawingView = (FrameworkElement)Container.Resolve(IDrawingViewType);

            drawingView.DataContext = ViewModel;
            drawingView.Name = IDrawingViewType.Name;
        }

        public override void InitializeModule()
        {
            this.Initialize();
        }
    }
}
