using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Raised when a view of the container is maximized or restored.
    /// </summary>
    public class MaximizeContainerElementEventArgs : RoutedEventArgs
    {
        public MaximizeContainerElementEventArgs(RoutedEvent routedEvent, object source, bool isMaximized) : base(routedEvent, source)
        {
            IsMaximized = isMaximized;
        }

        public bool IsMaximized { get; private set; }
    }
}
