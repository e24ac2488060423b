/*
 * Maps a Guid to a single RcdCouple and raises RcdCoupleAdded and RcdCoupleRemoved through its own
 * Add and Remove. These hide the Dictionary members, so calls made through a base or interface
 * reference raise nothing. Subscribers are not serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    [Serializable]
    public class RcdCoupleDictionary : Dictionary<Guid, RcdCouple>
    {
        [field:NonSerialized]
        public event EventHandler<RcdCoupleEventArgs> RcdCoupleAdded;
        [field:NonSerialized]
        public event EventHandler<RcdCoupleEventArgs> RcdCoupleRemoved;

        public RcdCoupleDictionary()
        { }

        protected RcdCoupleDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns true only if the key existed; the removed couple travels in the event.
        /// </summary>
        new public bool Remove(Guid key)
        {
            var removed = false;
            if (ContainsKey(key))
            {
                var existingItems = this[key];
                removed = base.Remove(key);
                OnRcdCoupleRemoved(new RcdCoupleEventArgs(existingItems));

                removed = true;
            }
            return removed;
        }

        protected void OnRcdCoupleRemoved(RcdCoupleEventArgs args)
        {
            if (RcdCoupleRemoved != null && args != null)
            {
                RcdCoupleRemoved(this, args);
            }
        }

        /// <summary>
        /// A duplicate key makes base.Add throw before the event, so Add cannot replace an existing
        /// couple.
        /// </summary>
        new public void Add(Guid key, RcdCouple value)
        {
            base.Add(key, value);
            OnRcdCoupleAdded(new RcdCoupleEventArgs(value));
        }

        protected void OnRcdCoupleAdded(RcdCoupleEventArgs args)
        {
            if (RcdCoupleAdded != null && args != null)
            {
                RcdCoupleAdded(this, args);
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// This is a shallow copy that holds the same RcdCouple instances; the clone has no
        /// subscribers yet, so its Add calls raise nothing.
        /// </summary>
        public RcdCoupleDictionary Clone()
        {
            var clone = new RcdCoupleDictionary();
            foreach (var item in this)
            {
                clone.Add(item.Key, item.Value);
            }
            return clone;
        }
    }

    /// <summary>
    /// Carries the couple that was added or removed; it is null when built with the parameterless
    /// constructor.
    /// </summary>
    public class RcdCoupleEventArgs : EventArgs
    {
        private RcdCouple rcdCoupleItem;

        public RcdCouple RcdCouple
        {
            get { return rcdCoupleItem; }
            set { rcdCoupleItem = value; }
        }

        public RcdCoupleEventArgs()
        { }
        public RcdCoupleEventArgs(RcdCouple rcdCoupleItem) 
        {
            this.rcdCoupleItem = rcdCoupleItem;
        }

    }
}
