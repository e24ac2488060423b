using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// <see cref="ElementStateChangedRoutedEventArgs"/> are sent to every controls and view models that contain the <see cref="IUserView"/> <see cref="Model.IUserView.State"/> whose value changed.
    /// </summary>
    public class ElementStateChangedRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Gets or sets the new state.
        /// </summary>
        public ItemState NewState { get; set; }

        /// <summary>
        /// Gets or sets the old state.
        /// </summary>
        public ItemState OldState { get; set; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        public IUserView View { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementStateChangedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="view">The user view.</param>
        /// <param name="oldState">The old associated state.</param>
        /// <param name="newState">The new associated state.</param>
        public ElementStateChangedRoutedEventArgs(RoutedEvent routedEvent, IUserView view, ItemState oldState, ItemState newState) : base(routedEvent)
        {          
            // All handlers on the route share this instance, and the properties are settable, so a
            // handler can change what later handlers see. The view is not checked for null.
            NewState = newState;
            OldState = oldState;
            View = view;
        }
    }
}
