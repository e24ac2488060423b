using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    /// <summary>
    /// The functional blocks of a group, keyed by their id.
    /// </summary>
    [Serializable()]
    public class FunctionalBlockDictionary : Dictionary<Guid, FunctionalBlock>
    {
        public FunctionalBlockDictionary()
        {
        }

        protected FunctionalBlockDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
