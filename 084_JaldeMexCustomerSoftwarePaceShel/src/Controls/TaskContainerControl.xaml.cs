/*
 * Hosts an IUserTask's layout inside a docking container driven by a ContainerControlViewModel.
 * Setting Task moves the task's state-change subscription to the new task. It also either attaches
 * the task's layout or marks the container detached. View model changes come back out as bubbling
 * routed events: one for maximize and one for element state. Dispose removes the task subscription
 * and disposes the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Windows.Tools.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.Container.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public sealed partial class TaskContainerControl : UserControl, IDisposable
    {
        /// <summary>
        /// The key names a grid splitter style resource.
        /// </summary>
        private const string GridSplitterStyleKey = @"HotGridSplitterStyle";
        public static readonly DependencyProperty ScrollBarVisibilityProperty = DependencyProperty.Register("ScrollBarVisibility", typeof(ScrollBarVisibility), typeof(TaskContainerControl), new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));
        public static readonly DependencyProperty ModulesMarginProperty = DependencyProperty.Register("ModulesMargin", typeof(Thickness), typeof(TaskContainerControl), new UIPropertyMetadata(new Thickness(3)));
        public static readonly DependencyProperty AllowCloseProperty = DependencyProperty.Register("AllowClose", typeof(bool), typeof(TaskContainerControl), new UIPropertyMetadata(true));
        /// <summary>
        /// The command is routed and owned by this control type.
        /// </summary>
        public static readonly RoutedCommand WinformOverlapCommand = new RoutedCommand("WinformOverlapCommand", typeof(TaskContainerControl));
        private readonly ContainerControlViewModel containerViewModel;

        private IUserTask task;
        /// <summary>
        /// The maximize and element-state events are routed with a bubble strategy, so ancestors of
        /// this control can handle them.
        /// </summary>
        public static readonly RoutedEvent ContainerElementMaximizeEvent = EventManager.RegisterRoutedEvent("ContainerElementMaximize", RoutingStrategy.Bubble, typeof(EventHandler<MaximizeContainerElementEventArgs>), typeof(TaskContainerControl));
        public static readonly RoutedEvent ContainerElementStateChangedEvent = EventManager.RegisterRoutedEvent("ContainerElementStateChanged", RoutingStrategy.Bubble, typeof(EventHandler<ElementStateChangedRoutedEventArgs>), typeof(TaskContainerControl));

        public ScrollBarVisibility ScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetValue(ScrollBarVisibilityProperty);
            }
            set
            {
                SetValue(ScrollBarVisibilityProperty, value);
            }
        }

        public Thickness ModulesMargin
        {
            get { return (Thickness)GetValue(ModulesMarginProperty); }
            set { SetValue(ModulesMarginProperty, value); }
        }

        public bool AllowClose
        {
            get { return (bool)GetValue(AllowCloseProperty); }
            set { SetValue(AllowCloseProperty, value); }
        }

        public IUserLayout<IUserView> UserLayout
        {
            get { return task.Layout; }
        }

        public IUserTask Task
        {
            get { return task; }
            set
            {
                // Unsubscribing the old task first means a replaced task can no longer change this
                // container.
                if (task != null)
                {
                    task.TaskStateChanged -= OnTaskStateChanged;
                }

                task = value;

                if (task != null)
                {
                    // The task is passed as the command parameter of the attach combo box.
                    attachTaskCbx.CommandParameter = task;
                }

                // The view model is reset first, with no layout and marked detached. A null task
                // therefore leaves an empty, detached container.
                containerViewModel.UserLayout = null;
                containerViewModel.IsDetached = true;

                if (task != null)
                {
                    containerViewModel.IsDetached = task.IsDetached;

                    // A task's layout is shown only while the task is attached. A detached task
                    // keeps an empty container.
                    if (!containerViewModel.IsDetached)
                    {
                        containerViewModel.UserLayout = task.Layout;
                    }
                    task.TaskStateChanged += OnTaskStateChanged;
                }
            }
        }

        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            var taskSender = sender as IUserTask;
            // Events from any task other than the current one are ignored, which guards against a
            // late event from a replaced task.
            if ((taskSender != null) && (task != null) && (task == taskSender))
            {
                IsDetached = task.IsDetached;
            }
        }

        public bool IsDetached
        {
            get
            {
                return containerViewModel.IsDetached;
            }
            set
            {
                containerViewModel.IsDetached = value;

                // Reattaching restores the task's layout. Detaching only changes the flag and
                // leaves the current layout in the view model.
                if ((!value) && (task != null))
                {
                    containerViewModel.UserLayout = task.Layout;
                }
            }
        }

        public event EventHandler<MaximizeContainerElementEventArgs> ContainerElementMaximize
        {
            add
            {
                AddHandler(ContainerElementMaximizeEvent, value);
            }
            remove
            {
                RemoveHandler(ContainerElementMaximizeEvent, value);
            }
        }

        public event EventHandler<ElementStateChangedRoutedEventArgs> ContainerElementStateChanged
        {
            add
            {
                AddHandler(ContainerElementStateChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ContainerElementStateChangedEvent, value);
            }
        }

        public TaskContainerControl()
        {
            InitializeComponent();

            // The view model works on the layoutRootContainer from the XAML, so it has to be
            // created after InitializeComponent.
            containerViewModel = new ContainerControlViewModel(layoutRootContainer);
            containerViewModel.PropertyChanged += OnContainerViewModelPropertyChanged;
            containerViewModel.ElementStateChanged += OnContainerElementStateChanged;

            // The XAML binds to the view model, not to the control itself.
            DataContext = containerViewModel;
        }
        public void CloseDockingManager()
        {
            try
            {
                // Exceptions from resetting or disposing the docking container are caught and
                // discarded, so callers see no failure.
                if (layoutRootContainer != null)
                {
                    layoutRootContainer.ResetState();
                    layoutRootContainer.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        public void ClearContainer()
        {
            containerViewModel.UserLayout = null;
        }

        private void OnContainerElementStateChanged(object sender, ElementStateChangedEventArgs e)
        {
            RaiseEvent(new ElementStateChangedRoutedEventArgs(ContainerElementStateChangedEvent, e.View, e.OldState, e.NewState));
        }

        private void OnContainerViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsMaximized changes are passed on. They go out with a null view and the view
            // model's current maximized state.
            if (e.PropertyName == "IsMaximized")
            {
                RaiseEvent(new MaximizeContainerElementEventArgs(ContainerElementMaximizeEvent, null, containerViewModel.IsMaximized));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TaskContainerControl()
        {
            // The finalizer passes false, so it touches neither the task nor the view model.
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if ((disposing) && (task != null))
            {
                task.TaskStateChanged -= OnTaskStateChanged;
            }
            if ((disposing) && (containerViewModel != null))
            {
                containerViewModel.Dispose();
            }
        }
    }
}
