using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events
{
    /// <summary>
    /// Data of the events raised when a connection is added to or removed from a dictionary.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        private Connection item;

        /// <summary>
        /// Constructor of ConnectionEventArgs.
        /// </summary>
        public ConnectionEventArgs(Connection item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets the item added or removed.
        /// </summary>
        public Connection Connection
        {
            get { return this.item; }
        }
    }
}
