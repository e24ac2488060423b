using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events
{
    /// <summary>
    /// Data of the events raised when a network item is added to or removed from a dictionary.
    /// </summary>
    public class NetworkItemEventArgs<T> : EventArgs
    {
        private T item;

        /// <summary>
        /// Constructor of NetworkItemEventArgs.
        /// </summary>
        public NetworkItemEventArgs(T item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets the item added or removed.
        /// </summary>
        public T NetworkItem
        {
            get { return this.item; }
        }
    }
}
