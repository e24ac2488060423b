using System;
using System.Windows;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;

using log4net;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules
{
	/// <summary>
	/// Provide main function of a base RDAModule
	/// </summary>
	public class SRPBaseModule : ISRPBaseModule, IModule
	{
		private readonly static ILog log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Create an SRPBaseModule with required Regionmanager, UnityContainer, Eventaggeration
		/// </summary>
		/// <param name="container"></param>
		public SRPBaseModule( IUnityContainer container )
		{
			Container = container;
			RegionManager = container.Resolve<IRegionManager>();
			EventAggregator = container.Resolve<IEventAggregator>();
		}

		/// <summary>
		/// Current region manager
		/// </summary>
		protected IRegionManager RegionManager
		{
			get;
			set;
		}

		/// <summary>
		/// Current UI container
		/// </summary>
		protected IUnityContainer Container
		{
			get;
			set;
		}

		/// <summary>
		/// Evenaggregation object
		/// </summary>
		protected IEventAggregator EventAggregator
		{
			get;
			set;
		}

		/// <summary>
		/// RDAview type
		/// </summary>
		protected Type RDAViewType
		{
			get;
			set;
		}

		/// <summary>
		/// Interface of RDaViewType
		/// </summary>
		protected Type IRDAViewType
		{
			get;
			set;
		}

		/// <summary>
		/// current RDAview
		/// </summary>
		public FrameworkElement RDAview
		{
			get
			{
				try
				{
					return ( FrameworkElement ) Container.Resolve( IRDAViewType );
				}
				catch ( Exception e )
				{
					log.Error( e, e );
					return null;
				}
			}
		}

		/// <summary>
		/// Toolbar view type
		/// </summary>
		protected Type RDAToolbarViewType
		{
			get;
			set;
		}

		/// <summary>
		/// Interface of RDAToolbarViewType
		/// </summary>
		protected Type IRDAToolbarViewType
		{
			get;
			set;
		}

		/// <summary>
		/// Current toolbarview
		/// </summary>
		public FrameworkElement RDAToolbarview
		{
			get
			{
				try
				{
					if ( IRDAToolbarViewType == null )
					{
						return null;
					}

					return ( FrameworkElement ) Container.Resolve( IRDAToolbarViewType );
				}
				catch ( Exception e )
				{
					log.Error( e, e );
					return null;
				}
			}
		}

		/// <summary>
		/// View model type
		/// </summary>
		protected Type ViewModelType
		{
			get;
			set;
		}

		/// <summary>
		/// Interface of ViewModelType
		/// </summary>
		protected Type IViewModelType
		{
			get;
			set;
		}

		/// <summary>
		/// View model object
		/// </summary>
		protected SRPBaseModuleViewModel ViewModel
		{
			get
			{
				try
				{
					return ( SRPBaseModuleViewModel ) Container.Resolve( IViewModelType );
				}
				catch ( Exception e )
				{
					log.Error( e, e );
					return null;
				}
			}
		}

		public void Initialize()
		{
			RegisterViewsAndServices();

			if ( RDAview != null )
			{
				RDAview.DataContext = ViewModel;
				RDAview.Name = IRDAViewType.Name;
			}

			if ( RDAToolbarview != null )
			{
				RDAToolbarview.DataContext = ViewModel;
			}
		}

		/// <summary>
		/// Main function of SRPbaseModule
		/// </summary>
		public virtual void InitializeModule()
		{
			Initialize();
		}

		/// <summary>
		/// Registering views and services in the container.
		/// </summary>
		protected void RegisterViewsAndServices()
		{
			if ( IRDAViewType != null && RDAViewType != null )
			{
				Container.RegisterType( IRDAViewType, RDAViewType, new ContainerControlledLifetimeManager() );
			}

			if ( IRDAToolbarViewType != null && RDAToolbarViewType != null )
			{
				Container.RegisterType( IRDAToolbarViewType, RDAToolbarViewType, new ContainerControlledLifetimeManager() );
			}

			if ( IViewModelType != null && ViewModelType != null )
			{
				Container.RegisterType( IViewModelType, ViewModelType, new ContainerControlledLifetimeManager() );
			}

			Container.RegisterInstance( GetType(), this );
		} // end of RegisterViewsAndServices
	} // end of SRPBaseModule
}
