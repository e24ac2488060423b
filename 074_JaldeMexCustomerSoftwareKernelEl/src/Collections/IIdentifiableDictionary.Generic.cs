using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    /// <summary>
    /// The typed view of IIdentifiableDictionary: the items stay in the base dictionary (with its
    /// events), read back as T.
    /// </summary>
    [Serializable]
    public class IIdentifiableDictionary<T> : IIdentifiableDictionary, IEnumerable<KeyValuePair<Guid, T>> where T : IIdentifiable
    {
        public new T this[Guid key]
        {
            get { return (T)base[key]; }
        }

        public new ICollection<T> Values
        {
            get { return base.Values.Cast<T>().ToList(); }
        }

        public T FirstValue
        {
            get { return (T)base.Values.First(); }
        }

        public void Add(T value)
        {
            this.Add(value.Id, value);
        }

        public IEnumerator<KeyValuePair<Guid, T>> GetEnumerator()
        {
            return this.Keys.Select(key => new KeyValuePair<Guid, T>(key, this[key])).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
