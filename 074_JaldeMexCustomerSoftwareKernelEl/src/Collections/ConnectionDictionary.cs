/*
 * Extends Dictionary<Guid, Connection> so that adding or removing through its own Add and Remove
 * raises ConnectionAdded or ConnectionRemoved. These methods hide the base methods with new rather
 * than overriding them. Calls made through a Dictionary or IDictionary reference, the indexer
 * setter, or Clear therefore change the contents with no event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    [Serializable()]
    public class ConnectionDictionary : Dictionary<Guid, Kernel.ElectricalTopology.Connection>
    {
        [field: NonSerialized()]
        public event EventHandler<ConnectionEventArgs> ConnectionAdded;

        [field: NonSerialized()]
        public event EventHandler<ConnectionEventArgs> ConnectionRemoved;

        public ConnectionDictionary()
        {
        }

        /// <summary>
        /// Dictionary's serialization requires this constructor. The base restores the entries, and
        /// the events stay unsubscribed.
        /// </summary>
        protected ConnectionDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public new bool Remove(Guid key)
        {
            bool returnValue = false;

            if (this.ContainsKey(key))
            {
                Connection itemRemoved = this[key];
                returnValue = base.Remove(key);
                this.OnConnectionRemoved(new ConnectionEventArgs(itemRemoved));
                // Returns true whenever the key was present and false otherwise, and the event is
                // raised only in the true case.
                returnValue = true;
            }

            return returnValue;
        }

        protected void OnConnectionRemoved(ConnectionEventArgs args)
        {
            if (ConnectionRemoved != null && args != null)
            {
                ConnectionRemoved(this, args);
            }
        }

        public new void Add(Guid key, Connection value)
        {
            base.Add(key, value);
            // A duplicate key makes base.Add throw, so ConnectionAdded fires only for entries
            // actually stored.
            this.OnConnectionAdded(new ConnectionEventArgs(value));
        }

        protected void OnConnectionAdded(ConnectionEventArgs args)
        {
            if (ConnectionAdded != null && args != null)
            {
                ConnectionAdded(this, args);
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
