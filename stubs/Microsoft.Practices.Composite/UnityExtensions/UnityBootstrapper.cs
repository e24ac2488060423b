// Stand-in for the Composite Application Library's UnityBootstrapper (not served): builds the
// Unity container with the shared services, creates the shell and initializes the modules, in
// steps that the application overrides.
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Composite.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; private set; }

        public void Run()
        {
            Container = new UnityContainer();
            ConfigureContainer();
            DependencyObject shell = CreateShell();
            if (shell != null)
            {
                RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());
            }
            InitializeModules();
        }

        /// <summary>
        /// Registers the module enumerator and loader, and one event aggregator and one region
        /// manager under both library generations' interfaces.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            var eventAggregator = new EventAggregator();
            Container.RegisterInstance<IEventAggregator>(eventAggregator);
            Container.RegisterInstance<Microsoft.Practices.Prism.Events.IEventAggregator>(eventAggregator);
            var regionManager = new RegionManager();
            Container.RegisterInstance<IRegionManager>(regionManager);
            Container.RegisterInstance<Microsoft.Practices.Prism.Regions.IRegionManager>(regionManager);
            Container.RegisterType<IModuleLoader, ModuleLoader>(new ContainerControlledLifetimeManager());
            IModuleEnumerator moduleEnumerator = GetModuleEnumerator();
            if (moduleEnumerator != null)
            {
                Container.RegisterInstance<IModuleEnumerator>(moduleEnumerator);
            }
        }

        protected virtual IModuleEnumerator GetModuleEnumerator()
        {
            return null;
        }

        protected abstract DependencyObject CreateShell();

        /// <summary>Loads the startup modules in dependency order and initializes each.</summary>
        protected virtual void InitializeModules()
        {
            var enumerator = UnityContainerHelper.TryResolve<IModuleEnumerator>(Container);
            if (enumerator == null)
            {
                return;
            }
            var loader = Container.Resolve<IModuleLoader>();
            foreach (ModuleInfo module in loader.LoadAssembliesAndTypes(loader.GetModulesLoadOrder(enumerator.GetStartupLoadedModules())))
            {
                var instance = loader.CreateModule(loader.initializedModules[module.ModuleType]) as Microsoft.Practices.Prism.Modularity.IModule;
                if (instance != null)
                {
                    instance.Initialize();
                }
            }
        }
    }
}
