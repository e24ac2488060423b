using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.ViewSelector.ViewModel
{
    /// <summary>
    /// Lists one status view model per view of the task and keeps the list in step with the task's
    /// views until disposed.
    /// </summary>
    public class ViewSelectorViewModel : ViewModelBase, IDisposable
    {
        #region Attributes

        private readonly IUserTask task;

        private ObservableCollection<ViewStatusViewModel> views;

        #endregion

        #region Constructor

        public ViewSelectorViewModel(IUserTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this.task = task;
            this.views = new ObservableCollection<ViewStatusViewModel>();

            // Each status view model is subscribed so a change in one view's display state makes
            // every entry re-evaluate whether it may change its own state.
            foreach(IUserView userView in task.AvailableViews)
            {
                var statusViewModel = new ViewStatusViewModel(task, userView);

                views.Add(statusViewModel);
                statusViewModel.PropertyChanged += StatusViewModelPropertyChanged;
            }

            // This subscription holds this object alive as long as the task lives; Dispose removes
            // it.
            this.task.ViewsCollectionChanged += TaskViewsCollectionChanged;
        }

        #endregion

        #region private methods

        private void StatusViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of display state can alter whether other views may be shown or hidden,
            // so other property changes are ignored.
            if (e.PropertyName != "IsDisplayed")
            {
                return;
            }

            foreach (var viewModel in Views)
            {
                viewModel.RefreshCanChangeDisplayState();
            }
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return task.Name; }
        }

        public string Description
        {
            get { return task.Description; }
        }

        public ObservableCollection<ViewStatusViewModel> Views
        {
            get { return views; }
        }

        #endregion

        #region Private Event Handlers

        private void TaskViewsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case CollectionChangeAction.Add:
                    // Entries added here or on refresh are subscribed to PropertyChanged, so
                    // their display changes trigger the refresh of the others.
                    var userView = e.Element as IUserView;
                    var addedViewModel = new ViewStatusViewModel(task, userView);
                    views.Add(addedViewModel);
                    addedViewModel.PropertyChanged += StatusViewModelPropertyChanged;
                    break;
                case CollectionChangeAction.Remove:
                    var oldView = e.Element as IUserView;

                    if (oldView != null)
                    {
                        // First throws when no entry has the removed view's id, so the null check
                        // below is never reached with null.
                        var viewToRemove = views.First(v => v.Id == oldView.Id);

                        if (viewToRemove != null)
                        {
                            views.Remove(viewToRemove);
                            viewToRemove.Dispose();
                        }
                    }
                    break;
                case CollectionChangeAction.Refresh:
                    // Refresh disposes and rebuilds the whole list from the task's current views
                    // and replaces the collection instance, so bindings must re-read Views through
                    // the property change raised at the end.
                    foreach (var viewStatus in views)
                    {
                        viewStatus.Dispose();
                    }
                    views = new ObservableCollection<ViewStatusViewModel>();

                    foreach (var newUserView in task.AvailableViews)
                    {
                        var rebuiltViewModel = new ViewStatusViewModel(task, newUserView);
                        views.Add(rebuiltViewModel);
                        rebuiltViewModel.PropertyChanged += StatusViewModelPropertyChanged;
                    }
 
                    break;
                default:
                    break;
            }

            // Raised for every action, including adds and removes that the collection already
            // reports itself.
            OnPropertyChanged("Views");
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // Unsubscribe from the task first so no collection change arrives while the entries
            // are being disposed.
            task.ViewsCollectionChanged -= TaskViewsCollectionChanged;

            foreach (var statusViewModel in views)
            {
                statusViewModel.PropertyChanged -= StatusViewModelPropertyChanged;
                statusViewModel.Dispose();
            }

            views.Clear();
        }

        #endregion
    }
}
