using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Event arguments for NetworkSelectivityController.
    /// </summary>
    public class NetworkSelectivityControllerEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSelectivityControllerEventArgs"/> class.
        /// </summary>
        /// <param name="calculatedComponents">The calculated components.</param>
        public NetworkSelectivityControllerEventArgs(ObservableCollection<object> calculatedComponents)
        {
            // The collection is stored as given, not copied, so later changes to it by the sender
            // show through this property; it may be null since no check is made.
            CalculatedComponents = calculatedComponents;
        }

        /// <summary>
        /// Gets the calculated components.
        /// </summary>
        /// <value>
        /// The calculated components.
        /// </value>
        public ObservableCollection<object> CalculatedComponents { get; private set; }
    }
}
