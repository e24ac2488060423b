using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Represents a partially clonable object. NEVER IMPLEMENT DEEPCLONE ON A PARTIAL CLONE.
    /// The partial clone are extensively used for calculation, in the same thread.
    /// A partial clone referenced by the parent are identifiable by the property IsClonedInPartialClone.
    /// </summary>
    public interface IPartialCloneable
    {   
        /// <summary>
        /// DeepClone Synchronized.
        /// A partial clone referenced by the parent are identifiable by the property IsClonedInPartialClone.
        /// NEVER USE FOR WORKING COPY. NEVER IMPLEMENT DEEPCLONE ON A PARTIAL CLONE
        /// </summary>
        /// <returns>Object mutated including all its subobjects</returns>
        object PartialClone();
    }
}
