using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.DetachedWindows;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.Resources;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Tracks pop-out windows for views and tasks, and per task remembers which view windows were
    /// open so they can be restored when the task is shown again.
    /// </summary>
    public static class DetachedTasksAndViewsManager
    {
        /// <summary>
        /// Each view and task has at most one window; the dictionaries are the only record of which
        /// windows are open.
        /// </summary>
        private static readonly IDictionary<IUserView, ViewWindow> DetachedViewWindows = new Dictionary<IUserView, ViewWindow>();
        private static readonly IDictionary<IUserTask, TaskWindow> DetachedTaskWindows = new Dictionary<IUserTask, TaskWindow>();

        /// <summary>
        /// Filled when a task is hidden and read when it is shown again; an entry is replaced on
        /// each hide.
        /// </summary>
        private static readonly IDictionary<IUserTask, IList<DetachedViewDescription>> TaskDetachedViews = new Dictionary<IUserTask, IList<DetachedViewDescription>>();

        /// <summary>
        /// Detaches the specified view.
        /// </summary>
        /// <param name="view">View.</param>
        public static ViewWindow DetachView(IUserView view)
        {
            ViewWindow window = null;

            if (!DetachedViewWindows.ContainsKey(view))
            {
                window = new ViewWindow
                {
                    UserView = view
                };
                DetachedViewWindows.Add(view, window);
                // Closing the window by the user puts the view back without closing it again.
                window.Closing += OnViewWindowClosing;
                window.Show();
            }

            return window;
        }

        /// <summary>
        /// Attaches the specified view.
        /// </summary>
        /// <param name="view">view.</param>
        public static void AttachView(IUserView view)
        {
            ReintegrateView(view, true);
        }

        /// <summary>
        /// Reintegrate all view.
        /// </summary>
        public static void ReintegrateAllViews()
        {
            // Copied to a list because ReintegrateView removes entries from the dictionary while
            // iterating.
            foreach (var pair in DetachedViewWindows.ToList())
            {
                ReintegrateView(pair.Key, true);
            }
        }

        /// <summary>
        /// Called when [view window closing].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private static void OnViewWindowClosing(object sender, CancelEventArgs e)
        {
            var closingWindow = sender as ViewWindow;

            if (closingWindow != null)
            {
                // The view is taken from the data context, which OnUserViewChanged set; the window
                // is already closing, so it is not closed again.
                ReintegrateView(closingWindow.DataContext as IUserView, false);
            }
        }

        /// <summary>
        /// Reintegrates the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="closeWindow">if set to <c>true</c> [close window].</param>
        private static void ReintegrateView(IUserView view, bool closeWindow)
        {
            if (view == null || !DetachedViewWindows.ContainsKey(view))
            {
                return;
            }

            var window = DetachedViewWindows[view];

            // Clearing the view first releases the module from the window's content so it can be
            // hosted elsewhere.
            window.UserView = null;
            // Unsubscribe before closing so Close does not re-enter this method through the
            // Closing handler.
            window.Closing -= OnViewWindowClosing;

            if (closeWindow)
            {
                window.Close();
            }

            DetachedViewWindows.Remove(view);
            view.IsDetached = false;
        }

        #region Task

        /// <summary>
        /// Reintegrate all tasks.
        /// </summary>
        public static void ReintegrateAllTasks()
        {
            foreach (var pair in DetachedTaskWindows.ToList())
            {
                ReintegrateTask(pair.Key, true);
            }
        }

        /// <summary>
        /// Adding a task that already has a window throws, because Dictionary.Add rejects duplicate
        /// keys.
        /// </summary>
        public static void DetachTask(TaskViewModel taskViewModel)
        {
            if (taskViewModel == null)
            {
                return;
            }

            var window = new TaskWindow()
            {
                DataContext = taskViewModel,
                UserTask = taskViewModel.Task,
            };
            DetachedTaskWindows.Add(taskViewModel.Task, window);
            window.Closing += OnTaskWindowClosing;
            window.Show();
        }

        /// <summary>
        /// Attaches the specified task.
        /// </summary>
        /// <param name="task">The task.</param>
        public static void AttachTask(IUserTask task)
        {
            if (task == null)
            {
                return;
            }

            ReintegrateTask(task, true);
        }

        /// <summary>
        /// Handle the event of the closing attached window.
        /// Put back all items of the window into the old container.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance which contains the event data.</param>
        private static void OnTaskWindowClosing(object sender, CancelEventArgs e)
        {
            var closingWindow = sender as TaskWindow;

            if (closingWindow == null)
            {
                return;
            }
            if (closingWindow.UserTask == null)
            {
                return;
            }
            // Reached only when the user closes the window; the task is put back without closing
            // it a second time.
            ReintegrateTask(closingWindow.UserTask, false);
        }

        /// <summary>
        /// Reintegrates the specified task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="closeWindow">if set to <c>true</c> [close window].</param>
        private static void ReintegrateTask(IUserTask task, bool closeWindow)
        {
            // Reintegrate all detached views
            foreach (var pair in DetachedViewWindows.ToList())
            {
                ReintegrateView(pair.Key, true);
            }

            if (!DetachedTaskWindows.ContainsKey(task))
            {
                return;
            }

            var window = DetachedTaskWindows[task];

            window.UserTask = null;
            window.Closing -= OnTaskWindowClosing;

            if (closeWindow)
            {
                window.Close();
            }

            DetachedTaskWindows.Remove(task);
            task.IsDetached = false;
        }

        public static void CheckExtractedTasks(TaskChangingCancellableRoutedEventArgs e)
        {
            // Task windows chosen to close are gathered first because closing one removes it from
            // the dictionary being iterated.
            var DetachedWindowsToClose = new List<TaskWindow>();

            foreach (var windowTask in DetachedTaskWindows)
            {
                foreach (var userView in windowTask.Key.AvailableViews)
                {
                    // A conflict exists only when the newly selected task is docked and shares a
                    // view with a detached task.
                    if (e.NewSelectedTask.IsDetached ||
                        !e.NewSelectedTask.Task.AvailableViews.Contains(userView))
                    { continue; }
                                                              SECursor.OverrideCursor = null;

                    // The dialog offers Abort and Ignore, and Escape does not close it.
                    var information = new DialogInformation
                    {
                        Title = TaskSelectorResource.TaskChangingErrorTitle,
                        Instruction = string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            TaskSelectorResource
                                .TaskChangingErrorInstruction,
                            userView.ViewName, windowTask.Key.Name),
                        Content = TaskSelectorResource.TaskChangingErrorContent,
                        Icon = DialogIcon.Error,
                        NotifyOpen = true,
                        NotifyClose = true,
                        IsClosable = false
                    };
                    information.AddButtonItem(new DialogButtonItem
                    {
                        Caption = TaskSelectorResource.TaskChangingErrorAbort,
                        Result = DialogButtonResult.Abort
                    });
                    information.AddButtonItem(new DialogButtonItem
                    {
                        Caption = TaskSelectorResource.TaskChangingErrorIgnore,
                        Result = DialogButtonResult.Ignore
                    });
                    var buttonResult = MessageDialogBox.ShowDialog(information);

                    // Abort cancels the task change at once, leaving every detached window open.
                    if (buttonResult == DialogButtonResult.Abort)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (buttonResult == DialogButtonResult.Ignore)
                    {
                        DetachedWindowsToClose.Add(windowTask.Value);
                        // Ignore closes that task window after the loop and stops checking its
                        // other views.
                        break;
                    }
                }
            }

            foreach (var detachedWindowsToClose in DetachedWindowsToClose.ToList())
            {
                detachedWindowsToClose.Close();
            }
        }
        #endregion

        #region Views visibility management

        /// <summary>
        /// Records position, size and state of every open view window for this task, then puts all
        /// those views back.
        /// </summary>
        public static void HideExtractedViews(IUserTask task)
        {
            if (TaskDetachedViews.ContainsKey(task))
            {
                TaskDetachedViews.Remove(task);
            }

            if (DetachedViewWindows.Count <= 0)
            {
                return;
            }

            var detachedViewDescriptions = new List<DetachedViewDescription>();
            foreach (var c in DetachedViewWindows)
            {
                // Descriptions are captured before reintegration, since ReintegrateView clears the
                // window's view and removes the entry.
                detachedViewDescriptions.Add(new DetachedViewDescription(c.Key, c.Value));
            }

            foreach (var detachedViewDescription in detachedViewDescriptions)
            {
                ReintegrateView(detachedViewDescription.View, true);
            }

            TaskDetachedViews.Add(task, detachedViewDescriptions);
        }

        public static void ShowExtractedViews(IUserTask task)
        {
            if (!TaskDetachedViews.ContainsKey(task))
            {
                return;
            }

            // The task's own window, if detached, is brought forward before its views reopen.
            if (DetachedTaskWindows.ContainsKey(task))
            {
                DetachedTaskWindows[task].Focus();
            }

            foreach (var savedDetachedWindow in TaskDetachedViews[task])
            {
                // DetachView does not set IsDetached itself, so it is set here before the window
                // is created.
                savedDetachedWindow.View.IsDetached = true;
                // Reopening assumes the view has no window yet; DetachView returns null otherwise
                // and the assignments below would throw.
                var window = DetachView(savedDetachedWindow.View);
                window.WindowState = savedDetachedWindow.State;
                window.Top = savedDetachedWindow.Top;
                window.Left = savedDetachedWindow.Left;
                window.Width = savedDetachedWindow.Width;
                window.Height = savedDetachedWindow.Height;
            }
        } 
        #endregion
    }

}
