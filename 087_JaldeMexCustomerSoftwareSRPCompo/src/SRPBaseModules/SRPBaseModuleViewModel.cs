using System;
using System.Windows;
using System.Windows.Threading;

using Microsoft.Practices.Prism.Events;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;

using System.ComponentModel;
using System.Diagnostics;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules
{
	/// <summary>
	/// Provide view model for SRP module base.
	/// </summary>
	public class SRPBaseModuleViewModel : INotifyPropertyChanged
	{
		#region Private members

		private bool isViewEnable;
		private bool isSmartSolutionVisible;
		#endregion
		#region Protected members

		protected IEventAggregator EventAggregator
		{
			get;
			set;
		}

		#endregion

		#region Public members

		public bool IsViewEnable
		{
			get
			{
				return this.isViewEnable;
			}
			set
			{
				this.isViewEnable = value;
				OnPropertyChanged( "IsViewEnable" );
			}
		}

		public bool IsSmartSolutionVisible
		{
			get { return isSmartSolutionVisible; }
			set { isSmartSolutionVisible = value; OnPropertyChanged( "IsSmartSolutionVisible" ); }
		}

		/// <summary>
		/// Dispatcher for current view model
		/// </summary>
		public Dispatcher ViewDispatcher
		{
			get;
			set;
		}

		/// <summary>
		/// The current toolbar associated
		/// </summary>
		public FrameworkElement Toolbar
		{
			get;
			set;
		}

		#endregion

		public SRPBaseModuleViewModel( IEventAggregator eventaggregator )
		{
			EventAggregator = eventaggregator;
		}
		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Looks up the public property with the specified name
		/// on this Object. This method does not exist in a Release build.
		/// </summary>
		[Conditional( "DEBUG" )]
		[DebuggerStepThrough]
		public void VerifyPropertyName( string propertyName )
		{
			var property = TypeDescriptor.GetProperties( this )[propertyName];
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if ( this.PropertyChanged != null )
			{
				this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}
		#endregion
	}
}
