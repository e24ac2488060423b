using System;
using System.Linq;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.ViewSelector.ViewModel
{
    /// <summary>
    /// The event subscriptions make the view and task reference this instance. The finalizer
    /// therefore cannot run while either one is alive, and only Dispose releases it.
    /// </summary>
    public class ViewStatusViewModel : ViewModelBase, IDisposable
    {
        readonly IUserView view;
        readonly IUserTask task;


        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="task">the multiView task where the view belongs to</param>
        /// <param name="view">the view to manage</param>
        public ViewStatusViewModel(IUserTask task, IUserView view)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            if (view == null)
                throw new ArgumentNullException("view");

            this.task = task;
            // The view must match an entry of AvailableViews by Id. The instance passed in is
            // kept, not the matched one.
            IUserView refview = this.task.AvailableViews.FirstOrDefault(v => (v.Id == view.Id));
            if (refview == null) // ensure the provided view is part of the task
                throw new ArgumentException("");
            this.view = view;

            this.view.IsDetachedChanged += OnViewIsDetachedChanged;

            this.task.LayoutChanged += TaskLayoutChanged;
            this.task.Layout.StateChanged += OnLayoutStateChanged;
        }

        #region public properties
        /// <summary>
        /// the IUserView unique id.
        /// </summary>
        public string Id
        {
            get { return view.Id; }
        }

        /// <summary>
        /// the name of the view
        /// </summary>
        public string Name
        {
            get { return view.ViewName; }
        }

        /// <summary>
        /// the description of the view
        /// </summary>
        public string Description
        {
            get { return view.Description; }
        }

        /// <summary>
        /// the view managed by the control.
        /// </summary>
        public IUserView View
        {
            get { return view; }
        }


        /// <summary>
        /// indicate whether the displayed state of the associated view can be changed.
        /// </summary>
        public bool CanChangeDisplayState
        {
            get
            {
                // The view cannot be shown nor hidden
                if (!view.AllowClose)
                {
                    return false;
                }
                // The view is detached
                if (IsDetached)
                {
                    return false;
                }
                // the count of shown views of the layout
                int shown = task.Layout.DisplayedItems.Count(userView => (task.Layout.GetState(userView) != ItemState.Hidden));
                return (IsDisplayed == false || shown > 1);
            }
        }

        /// <summary>
        /// the displayed status of the view
        /// </summary>
        /// <remarks>if the status is changed to false and the associated 
        /// view is currently maximized, then the view gets first normalized before being hidden.</remarks>
        public bool IsDisplayed
        {
            get { return (task.Layout.GetState(view) != ItemState.Hidden); }
            set
            {
                // Maximized counts as displayed, so setting true on a maximized view changes
                // nothing.
                if (IsDisplayed != value)
                {
                    // Hiding a maximized view replaces Maximized with Hidden, which is why
                    // IsMaximized is notified as well.
                    task.Layout.SetState(view, value ? ItemState.Visible : ItemState.Hidden);
                    OnPropertyChanged("IsDisplayed");
                    if (value == false) // if element get hidden, then not maximized anymore !
                        OnPropertyChanged("IsMaximized");
                }
            }
        }


        /// <summary>
        /// the maximized status of the view
        /// </summary>
        /// <remarks>if the status is changed to true and the associated view is hidden, then 
        /// this one first gets visible. </remarks>
        public bool IsMaximized
        {
            get
            {
                return (task.Layout.GetState(view) == ItemState.Maximized);
            }
            set
            {
                if (IsMaximized != value)
                {
                    // if view is hidden then display is first "enabled"
                    if (value == true && IsDisplayed == false)
                        IsDisplayed = true;
                    // Clearing maximized always returns the view to Visible, never to Hidden.
                    task.Layout.SetState(view, value ? ItemState.Maximized : ItemState.Visible);
                    OnPropertyChanged("IsMaximized");
                }
            }
        }

        /// <summary>
        /// Value that indicate whether the view can be dettached from its hosting window.
        /// </summary>
        public bool IsDetachable
        {
            get { return view.IsDetachable; }
        }

        /// <summary>
        /// A value indicating whether the view is dettached from its hosting window
        /// </summary>
        public bool IsDetached
        {
            get { return view.IsDetached; }
            set
            {
                if (view.IsDetached != value)
                {
                    if (value)
                    {
                        // explicitely inform display manager to manage its own window.
                        view.IsDetached = true;
                        // Detach view
                        DetachedTasksAndViewsManager.DetachView(view);
                    }
                    else
                    {
                        // First Atach the view back to its owning task
                        DetachedTasksAndViewsManager.AttachView(view);
                        // now update the status.
                        view.IsDetached = false;
                    }
                    // CanChangeDisplayState depends on IsDetached, so it is refreshed along with
                    // it.
                    RefreshCanChangeDisplayState();
                    OnPropertyChanged("IsDetached");
                }
            }
        }
        #endregion

        /// <summary>
        /// update the can change state.
        /// </summary>
        /// <remarks>Can be called by the consumer to inform about changes on the change availability.</remarks>
        public void RefreshCanChangeDisplayState()
        {
            // TaskLayoutChanged does not raise this. A state change of another view can change
            // whether this one may be hidden, so the consumer must call this.
            OnPropertyChanged("CanChangeDisplayState");
        }

        #region events handler

        /// <summary>
        /// Called when view's isdetached value changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnViewIsDetachedChanged(object sender, EventArgs e)
        {
            RefreshCanChangeDisplayState();
            OnPropertyChanged("IsDetached");
        }

        /// <summary>
        /// Called when the layout of the task associated with the managed view has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TaskLayoutChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsDisplayed");
            OnPropertyChanged("IsMaximized");
            OnPropertyChanged("IsDetached");
            OnPropertyChanged("IsDetachable");
        }

        /// <summary>
        /// called when the state has changed for one of the viewsstate has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnLayoutStateChanged(object sender, ItemStateChangedEventArgs<IUserView> e)
        {
            // update if the state has changed for this view.
            if (string.Equals(Id, e.Item.Id, StringComparison.OrdinalIgnoreCase))
            {
                // The wait cursor covers only the synchronous notifications, during which bindings
                // re-evaluate. Ids are compared case-insensitively, and changes to other views are
                // ignored.
                JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = Cursors.Wait;
                TaskLayoutChanged(sender, e);
                JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
            }
        }
        #endregion

        #region destructor
        /// <summary>
        /// destructor for finalizing
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        ~ViewStatusViewModel()
        {
            Dispose(false);
        }

        void Dispose(bool disposing)
        {
            // The finalizer path does nothing, because other managed objects may already be
            // finalized and must not be touched.
            if (disposing)
            {
                view.IsDetachedChanged -= OnViewIsDetachedChanged;
                task.LayoutChanged -= TaskLayoutChanged;
                task.Layout.StateChanged -= OnLayoutStateChanged;
            }
        }
        #endregion
    }
}
