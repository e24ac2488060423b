namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Provides helper methods for dealing with a <see cref="Dispatcher"/> object.
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// Forces the Dispatcher to run all operations for a given priority.
        /// </summary>
        /// <param name="priority">The dispatcher priority.</param>
        public static void WaitForPriority(DispatcherPriority priority)
        {
            // Create a new nested message pump.
            DispatcherFrame frame = new DispatcherFrame();

            // Dispatch a callback to the current message queue, when getting called, this callback will end the nested message loop.
            // note that the priority of this callback should be lower priority that that you want processed in the nested loop.
            DispatcherOperation exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(
                priority, 
                new DispatcherOperationCallback(ExitFrameOperation),
                frame);

            // Pump the nested message loop, this will not return until the nested frame exits.
            Dispatcher.PushFrame(frame);

            // If the 'exitFrame' operation hasn't executed, abort it.
            if (exitOperation.Status != DispatcherOperationStatus.Completed)
            {
                // The frame can end without the exit callback, for example when the dispatcher
                // shuts down, so the pending callback is removed so that it cannot stop a later
                // frame.
                exitOperation.Abort();
            }
        }

        /// <summary>
        /// Forces the dispatcher to execute the specified action before the next event is processed.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        public static void DispatchNormal(Action action)
        {
            // Uses the application dispatcher instead of the current thread's, so this can be
            // called from worker threads, provided Application.Current is not null.
            Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Forces the dispatcher to execute the specified action after the layout has been updated and rendering has occurred.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        public static void DispatchAfterRender(Action action)
        {
            // Background priority runs after layout and render work, which have higher priority.
            Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.Background);
        }

        /// <summary>
        /// Exits the frame operation.
        /// </summary>
        /// <param name="obj">The <see cref="DispatcherFrame"/> object.</param>
        /// <returns>Always returns null.</returns>
        private static object ExitFrameOperation(object obj)
        {
            ((DispatcherFrame)obj).Continue = false;
            return null;
        }
    }
}
