using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// A network item that holds connections, keyed by their id.
    /// </summary>
    [Serializable]
    public class ConnectionsGroup : NetworkItem
    {
        private ConnectionDictionary connectionList;

        public ConnectionsGroup() : base()
        {
            connectionList = new ConnectionDictionary();
        }

        /// <summary>
        /// Gets the connections of this group.
        /// </summary>
        public ConnectionDictionary Connections
        {
            get { return connectionList; }
        }

        /// <summary>
        /// Adds a connection to this group.
        /// </summary>
        public virtual void Add(Connection connectionItem)
        {
            connectionList.Add(connectionItem.Id, connectionItem);
        }

        /// <summary>
        /// Connects two terminals and adds the new connection to this group.
        /// </summary>
        public Connection Connect(Terminal terminalFrom, Terminal terminalTo)
        {
            Connection connectionItem = new Connection(terminalFrom, terminalTo);
            this.Add(connectionItem);
            return connectionItem;
        }

        /// <summary>
        /// Removes a connection from this group and detaches it from its terminals.
        /// </summary>
        public virtual void Remove(Connection connectionItem)
        {
            connectionList.Remove(connectionItem.Id);
            connectionItem.Disconnect();
        }
    }
}
