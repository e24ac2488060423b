/*
 * Holds network components keyed by Guid in a private Dictionary and raises an event when one is
 * added or removed. Add can skip the Added event, and removing an absent key is ignored with no
 * event. The events are not serialized, so a deserialized instance starts with no subscribers.
 * FindByType filters the current values by runtime type into a new list.
 */
using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    [Serializable]
    public class ComponentDictionary
    {
        private Dictionary<Guid, ElectricalNetworkComponent> innerHash;

        public ElectricalNetworkComponent this[Guid key]
        {
            // Throws KeyNotFoundException for an absent key, so check ContainsKey first.
            get { return innerHash[key]; }
        }

        public int Count
        {
            get { return innerHash.Count; }
        }

        [field: NonSerialized()]
        public event EventHandler<ElectricalNetworkComponentEventArgs> ElectricalNetworkComponentAdded;

        [field: NonSerialized()]
        public event EventHandler<ElectricalNetworkComponentEventArgs> ElectricalNetworkComponentRemoved;

        public void Remove(Guid key)
        {
            if (innerHash.ContainsKey(key))
            {
                ElectricalNetworkComponent itemRemoved = innerHash[key];
                innerHash.Remove(key);
                // The event fires after the entry is gone, so handlers see the dictionary without
                // it.
                this.OnElectricalNetworkComponentRemoved(new ElectricalNetworkComponentEventArgs(itemRemoved));
            }
        }

        protected void OnElectricalNetworkComponentRemoved(ElectricalNetworkComponentEventArgs args)
        {
            if (ElectricalNetworkComponentRemoved != null && args != null)
            {
                ElectricalNetworkComponentRemoved(this, args);
            }
        }

        public bool ContainsKey(Guid key)
        {
            return innerHash.ContainsKey(key);
        }

        public void Add(Guid key, ElectricalNetworkComponent value)
        {
            this.Add(key, value, true);
        }

        public void Add(Guid key, ElectricalNetworkComponent value, bool withEvent)
        {
            // A duplicate key makes Dictionary.Add throw before any event is raised.
            innerHash.Add(key, value);

            // Passing false stores the component with no ElectricalNetworkComponentAdded
            // notification.
            if (withEvent)
            {
                this.OnElectricalNetworkComponentAdded(new ElectricalNetworkComponentEventArgs(value));
            }
        }

        /// <summary>
        /// Unlike the Removed raiser, this one is public, so outside code can raise the Added event
        /// without adding anything.
        /// </summary>
        public void OnElectricalNetworkComponentAdded(ElectricalNetworkComponentEventArgs args)
        {
            if (ElectricalNetworkComponentAdded != null && args != null)
            {
                ElectricalNetworkComponentAdded(this, args);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public IEnumerable<T> FindByType<T>() where T : ElectricalNetworkComponent
        {
            // Results are copied into a new list, so the returned sequence does not change when
            // the dictionary does. Components whose runtime type derives from T are included as
            // well.
            List<T> result = new List<T>();

            foreach (ElectricalNetworkComponent current in this.Values)
            {
                if (current is T)
                {
                    result.Add((T)current);
                }
            }

            return result;
        }

        public ComponentDictionary()
        {
            innerHash = new Dictionary<Guid, ElectricalNetworkComponent>();
        }

        /// <summary>
        /// Keys and Values are live views of the inner dictionary, and adding or removing while
        /// enumerating them throws InvalidOperationException.
        /// </summary>
        public ICollection<Guid> Keys
        {
            get { return innerHash.Keys; }
        }

        public ICollection<ElectricalNetworkComponent> Values
        {
            get { return innerHash.Values; }
        }
    }
}
