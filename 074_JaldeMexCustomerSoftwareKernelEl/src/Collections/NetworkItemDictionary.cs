/*
 * Generic store of network items of type T, keyed by each item's own Id, that raises
 * NetworkItemAdded or NetworkItemRemoved for each change. Callers pass items rather than keys, so
 * the key always comes from value.Id at the time of the call. Events are not serialized, so a
 * deserialized instance has no subscribers.
 */
using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    [Serializable]
    public class NetworkItemDictionary<T> where T : NetworkItem
    {
        private Dictionary<Guid, T> innerHash;

        public T this[Guid key]
        {
            get { return innerHash[key]; }
        }

        public int Count
        {
            get { return innerHash.Count; }
        }

        [field: NonSerialized()]
        public event EventHandler<NetworkItemEventArgs<T>> NetworkItemAdded;

        [field: NonSerialized()]
        public event EventHandler<NetworkItemEventArgs<T>> NetworkItemRemoved;

        public void Remove(T value)
        {
            if (innerHash.ContainsKey(value.Id))
            {
                // Lookup is by Id only, so the event carries the stored instance. That may be a
                // different object from the argument if both share an Id.
                T itemRemoved = innerHash[value.Id];
                innerHash.Remove(value.Id);
                this.OnNetworkItemRemoved(new NetworkItemEventArgs<T>(itemRemoved));
            }
        }

        protected void OnNetworkItemRemoved(NetworkItemEventArgs<T> args)
        {
            if (NetworkItemRemoved != null && args != null)
            {
                NetworkItemRemoved(this, args);
            }
        }

        public bool ContainsKey(Guid key)
        {
            return innerHash.ContainsKey(key);
        }

        public void Add(T value)
        {
            // Adding a second item with the same Id throws from Dictionary.Add and raises no
            // event. A null value throws when its Id is read.
            innerHash.Add(value.Id, value);
            this.OnNetworkItemAdded(new NetworkItemEventArgs<T>(value));
        }

        protected void OnNetworkItemAdded(NetworkItemEventArgs<T> args)
        {
            if (NetworkItemAdded != null && args != null)
            {
                NetworkItemAdded(this, args);
            }
        }

        public NetworkItemDictionary()
        {
            innerHash = new Dictionary<Guid, T>();
        }

        public ICollection<Guid> Keys
        {
            get { return innerHash.Keys; }
        }

        public ICollection<T> Values
        {
            get { return innerHash.Values; }
        }
    }
}
