using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    /// <summary>
    /// The functional blocks of a group, keyed by their id. Add and Remove hide the base methods with
    /// new and raise FunctionalBlockAdded / FunctionalBlockRemoved (the diagram follows the network
    /// through them). Event fields are not serialized.
    /// </summary>
    [Serializable()]
    public class FunctionalBlockDictionary : Dictionary<Guid, FunctionalBlock>
    {
        [field: NonSerialized()]
        public event EventHandler<FunctionalBlockEventArgs> FunctionalBlockAdded;

        [field: NonSerialized()]
        public event EventHandler<FunctionalBlockEventArgs> FunctionalBlockRemoved;

        public FunctionalBlockDictionary()
        {
        }

        protected FunctionalBlockDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public new void Add(Guid key, FunctionalBlock value)
        {
            // A duplicate key throws here, before the event.
            base.Add(key, value);
            if (FunctionalBlockAdded != null)
            {
                FunctionalBlockAdded(this, new FunctionalBlockEventArgs(value));
            }
        }

        public new bool Remove(Guid key)
        {
            FunctionalBlock itemRemoved;
            if (!this.TryGetValue(key, out itemRemoved))
            {
                return false;
            }
            base.Remove(key);
            // The event fires after the entry is gone.
            if (FunctionalBlockRemoved != null)
            {
                FunctionalBlockRemoved(this, new FunctionalBlockEventArgs(itemRemoved));
            }
            return true;
        }
    }
}
