using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleViewContainerView.xaml
    /// </summary>
    public partial class SE_WPF_ModuleViewContainerView : ISE_WPF_ModuleViewContainerView
    {
        #region Dependency properties

		/// <summary>
		/// Task selected in the view container, registered as a Dependency property.
		/// </summary>
		public static readonly DependencyProperty dpSelectedTaskProperty =
            DependencyProperty.Register("dpSelectedTask", typeof(IUserTask), typeof(SE_WPF_ModuleViewContainerView),new FrameworkPropertyMetadata(null, OndpSelectedTaskChanged));
		#endregion

		#region CLSCompliant(false) Dependency properties
		/// <summary>
		/// Gets/Sets the task selected in the view container, this property is a Dependency property.
		/// </summary>
        public bool dpSelectedTask
		{
			get
			{
				return (bool)GetValue(dpSelectedTaskProperty);
			}

			set
			{
				SetValue(dpSelectedTaskProperty, value);
			}
		}

        private static void OndpSelectedTaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SE_WPF_ModuleViewContainerView)d).OndpSelectedTaskChanged(e);
		}

        protected virtual void OndpSelectedTaskChanged(DependencyPropertyChangedEventArgs ev)
		{
			// The binding sets the dependency property directly. This callback, not the CLR
			// wrapper, is what passes the task on to ViewContainer. A null task is passed on as
			// well.
			ViewContainer.SelectedTask = (IUserTask)ev.NewValue;
		}
		#endregion

		/// <summary>
        /// Default constructor. 
        /// </summary>
        public SE_WPF_ModuleViewContainerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the window loaded event. It sets the data bindings to the properties of the DataContext (ViewModel presenter object).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext fields data binding
            Binding bindingSelectedTask = new Binding { Source = DataContext, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Path = new PropertyPath("SelectedTask") };
            // Source is the DataContext at load time, so a presenter assigned after Loaded is not
            // picked up.
            SetBinding(dpSelectedTaskProperty, bindingSelectedTask);

            ViewContainer.ContainerElementMaximize += ViewContainer_ContainerElementMaximize;
        }

        # region Messages Container functions

        /*Handles the maximizing of an element in the view and refreshes the alarm display*/
        private void ViewContainer_ContainerElementMaximize(object sender, MaximizeContainerElementEventArgs e)
        {
            // The presenter's static helper is called, so this handler does not depend on
            // DataContext.
            SE_WPF_ModuleViewContainerPresenter.ChangeElementState();
        }

        # endregion
    }
}
