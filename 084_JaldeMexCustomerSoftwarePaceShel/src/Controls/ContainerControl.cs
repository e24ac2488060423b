using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Disabled by default; each task panel binds to this value, so changing it here reaches
        /// every panel.
        /// </summary>
        public static readonly DependencyProperty ScrollBarVisibilityProperty =
            DependencyProperty.Register("ScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ContainerControl),
                                        new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));

        public ScrollBarVisibility ScrollBarVisibility
        {
            get { return ((ScrollBarVisibility)GetValue(ScrollBarVisibilityProperty)); }
            set { SetValue(ScrollBarVisibilityProperty, value); }
        }

        /// <summary>
        /// Default margin of 3, pushed down to each task panel by binding.
        /// </summary>
        public static readonly DependencyProperty ModulesMarginProperty =
            DependencyProperty.Register("ModulesMargin", typeof(Thickness), typeof(ContainerControl),
                                        new UIPropertyMetadata(new Thickness(3)));

        public Thickness ModulesMargin
        {
            get { return ((Thickness)GetValue(ModulesMarginProperty)); }
            set { SetValue(ModulesMarginProperty, value); }
        }

        public static readonly DependencyProperty AllowCloseProperty =
            DependencyProperty.Register("AllowClose", typeof(bool), typeof(ContainerControl),
                                        new UIPropertyMetadata(true));

        public bool AllowClose
        {
            get { return ((bool)GetValue(AllowCloseProperty)); }
            set { SetValue(AllowCloseProperty, value); }
        }

        private readonly List<TaskContainerControl> controls;

        private IList<IUserTask> tasks;

        public IList<IUserTask> Tasks
        {
            get { return (tasks); }
        }

        private IUserTask selectedTask;

        /// <summary>
        /// Shows only the panel whose task equals the new value; setting null or a task with no
        /// panel collapses all of them.
        /// </summary>
        public IUserTask SelectedTask
        {
            get { return (selectedTask); }
            set
            {
                selectedTask = value;

                foreach (var control in controls)
                {
                    control.Visibility = control.Task == value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Registered with the Windows Forms ContainerControl as owner type, not this class.
        /// </summary>
        public static readonly RoutedEvent ContainerElementMaximizeEvent = 
            EventManager.RegisterRoutedEvent("ContainerElementMaximize", RoutingStrategy.Bubble, typeof (EventHandler<MaximizeContainerElementEventArgs>), typeof (System.Windows.Forms.ContainerControl));
        
        public event EventHandler<MaximizeContainerElementEventArgs> ContainerElementMaximize
        {
            add { AddHandler(ContainerElementMaximizeEvent, value); }
            remove { RemoveHandler(ContainerElementMaximizeEvent, value); }
        }

        private readonly Grid mainGrid;

        #endregion

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Objects registered in WPF framework")]
        public ContainerControl()
        {
            controls = new List<TaskContainerControl>();

            mainGrid = new Grid();
            Content = mainGrid;
        }

        #region Public Methods

        /// <summary>
        /// Rebuilds every panel: old ones are removed from the grid and disposed before new ones
        /// are made, so no panel outlives its task list. A null list throws once the old panels are
        /// gone.
        /// </summary>
        public void SetTasks(IList<IUserTask> tasks)
        {
            this.tasks = tasks;

            foreach (var c in controls)
            {
                if (mainGrid.Children.Contains(c))
                {
                    mainGrid.Children.Remove(c);
                }
                c.Dispose();
            }

            controls.Clear();

            foreach (IUserTask task in tasks)
            {
                // New panels start collapsed; SelectedTask must be set again afterwards to show
                // one.
                var control = new TaskContainerControl { Task = task, Visibility = Visibility.Collapsed };
                // Finds the nearest ancestor of this control's runtime type, so the binding
                // resolves only once the panel sits inside the grid of such a control.
                var modulesMarginBinding = new Binding
                                               {
                                                   RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, GetType(), 1),
                                                   Path = new PropertyPath("ModulesMargin")
                                               };
                control.SetBinding(TaskContainerControl.ModulesMarginProperty, modulesMarginBinding);

                var scrollVisibilityBinding = new Binding
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, GetType(), 1),
                    Path = new PropertyPath("ScrollBarVisibility")
                };
                control.SetBinding(TaskContainerControl.ScrollBarVisibilityProperty, scrollVisibilityBinding);

                // Each panel's maximize request is raised again as this control's routed event.
                control.ContainerElementMaximize += TaskContainerControlContainerElementMaximize;
                controls.Add(control);
                mainGrid.Children.Add(control);
            }
        }

        private void TaskContainerControlContainerElementMaximize(object sender, MaximizeContainerElementEventArgs e)
        {
            IUserTask task = ((TaskContainerControl)sender).Task;
            // Re-raised with a null source and only the IsMaximized flag carried over.
            RaiseEvent(new MaximizeContainerElementEventArgs(ContainerElementMaximizeEvent, null, e.IsMaximized));
        }

        public void CloseDockingManager()
        {
            foreach (TaskContainerControl task in controls)
            {
                if (task != null)
                {
                    task.CloseDockingManager();
                }
            }
        }


        /// <summary>
        /// Clears the container of every panel matching the selected task, then clears the
        /// selection, which collapses all panels.
        /// </summary>
        public void DetachSelectedTask()
        {

            foreach (var controlContainer  in controls)
            {
                if (controlContainer.Task == selectedTask)
                {
                    controlContainer.ClearContainer();
                }
            }
            SelectedTask = null;
        }

        #endregion
    }
}
