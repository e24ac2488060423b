/*
 * Stores IIdentifiable items by Guid in a private Dictionary and raises IIdentifiableAdded or
 * IIdentifiableRemoved for each change made through Add, Remove or Clear. Add, Remove and Clear
 * are virtual, so subclasses can attach work to membership changes. Clear goes through Remove, so
 * removal events and overrides run for each item. Event handlers are non-serialized and are absent
 * after deserialization.
 */
using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    [Serializable]
    public class IIdentifiableDictionary
    {
        private Dictionary<Guid, IIdentifiable> innerHash;

        public IIdentifiable this[Guid key]
        {
            get { return innerHash[key]; }
        }

        public int Count
        {
            get { return innerHash.Count; }
        }

        [field: NonSerialized()]
        public event EventHandler<IIdentifiableEventArgs> IIdentifiableAdded;

        [field: NonSerialized()]
        public event EventHandler<IIdentifiableEventArgs> IIdentifiableRemoved;

        public virtual void Remove(Guid key)
        {
            if (innerHash.ContainsKey(key))
            {
                IIdentifiable itemRemoved = innerHash[key];
                innerHash.Remove(key);
                // Raised after the entry is gone. An absent key does nothing and raises no event.
                this.OnIIdentifiableRemoved(new IIdentifiableEventArgs(itemRemoved));
            }
        }

        protected void OnIIdentifiableRemoved(IIdentifiableEventArgs args)
        {
            if (IIdentifiableRemoved != null && args != null)
            {
                IIdentifiableRemoved(this, args);
            }
        }

        public bool ContainsKey(Guid key)
        {
            return innerHash.ContainsKey(key);
        }

        public virtual void Add(Guid key, IIdentifiable value)
        {
            // A duplicate key makes Dictionary.Add throw before IIdentifiableAdded is raised.
            innerHash.Add(key, value);
            this.OnIIdentifiableAdded(new IIdentifiableEventArgs(value));
        }

        protected void OnIIdentifiableAdded(IIdentifiableEventArgs args)
        {
            if (IIdentifiableAdded != null && args != null)
            {
                IIdentifiableAdded(this, args);
            }
        }

        public virtual void Clear()
        {
            // One key is taken per pass and the enumeration restarted, since removing during
            // enumeration of Keys would throw. Each Remove(key) call, including any override, must
            // actually drop the key, or this loop never ends.
            while (this.Keys.Count > 0)
            {
                Guid key = Guid.Empty;
                foreach (Guid tempKey in this.Keys)
                {
                    key = tempKey;
                    break;
                }
                this.Remove(key);
            }
        }

        public IIdentifiableDictionary()
        {
            innerHash = new Dictionary<Guid, IIdentifiable>();
        }

        public ICollection<Guid> Keys
        {
            get { return innerHash.Keys; }
        }

        public ICollection<IIdentifiable> Values
        {
            get { return innerHash.Values; }
        }
    }
}
