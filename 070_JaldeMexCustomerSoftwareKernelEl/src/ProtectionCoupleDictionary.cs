/*
 * Groups protection couples under a Guid key, one list per key. ProtectionCoupleAdded and
 * ProtectionCoupleRemoved are raised when couples enter or leave through this type's own Add and
 * Remove. Those members hide the Dictionary ones rather than override them, so calls made through
 * a Dictionary or interface reference change the contents without raising events. The event fields
 * are not serialized, so subscribers are dropped on serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    [Serializable]
    public class ProtectionCoupleDictionary : Dictionary<Guid, List<ProtectionCouple>>
    {
        [field:NonSerialized]
        public event EventHandler<ProtectionCoupleEventArgs> ProtectionCoupleAdded;
        [field:NonSerialized]
        public event EventHandler<ProtectionCoupleEventArgs> ProtectionCoupleRemoved;

        public ProtectionCoupleDictionary()
        { }

        protected ProtectionCoupleDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns true only when the key existed; the event carries the whole list that was stored
        /// under the key.
        /// </summary>
        new public bool Remove(Guid key)
        {
            var removed = false;
            if (ContainsKey(key))
            {
                var existingItems = this[key];
                removed = base.Remove(key);
                OnProtectionCoupleRemoved(new ProtectionCoupleEventArgs(existingItems));

                removed = true;
            }
            return removed;
        }

        protected void OnProtectionCoupleRemoved(ProtectionCoupleEventArgs args)
        {
            if (ProtectionCoupleRemoved != null && args != null)
            {
                ProtectionCoupleRemoved(this, args);
            }
        }

        /// <summary>
        /// base.Add throws on a duplicate key, so no event is raised in that case; the list is
        /// stored by reference.
        /// </summary>
        new public void Add(Guid key, List<ProtectionCouple> value)
        {
            base.Add(key, value);
            OnProtectionCoupleAdded(new ProtectionCoupleEventArgs(value));
        }

        /// <summary>
        /// Appends to an existing list or starts a new one; either way the event carries a new
        /// one-item list holding just this couple.
        /// </summary>
        public void Add(Guid key, ProtectionCouple value)
        {
            if (ContainsKey(key))
            {
                this[key].Add(value);
            }
            else
            {
                base.Add(key, new List<ProtectionCouple> { value });
            }
           OnProtectionCoupleAdded(new ProtectionCoupleEventArgs(new List<ProtectionCouple> { value }));
        }  

        protected void OnProtectionCoupleAdded(ProtectionCoupleEventArgs args)
        {
            if (ProtectionCoupleAdded != null && args != null)
            {
                ProtectionCoupleAdded(this, args); 
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// This is a shallow copy: the clone's keys point to the same list objects, so a couple
        /// added to an existing key with Add(Guid, ProtectionCouple) on either dictionary shows in
        /// both. The clone has no subscribers yet, so building it raises nothing.
        /// </summary>
        public ProtectionCoupleDictionary Clone()
        {
            var clone = new ProtectionCoupleDictionary();
            foreach (var item in this)
            {
                clone.Add(item.Key, item.Value);
            }
            return clone;
        }
    }

    public class ProtectionCoupleEventArgs : EventArgs
    {
        private List<ProtectionCouple> protectionCoupleItem;

        public List<ProtectionCouple> ProtectionCouple
        {
            get { return protectionCoupleItem; }
            set { protectionCoupleItem = value; }
        }

        public ProtectionCoupleEventArgs()
        { }
        public ProtectionCoupleEventArgs(List<ProtectionCouple> protectionCoupleItem) 
        {
            this.protectionCoupleItem = protectionCoupleItem;
        }

    }
}
