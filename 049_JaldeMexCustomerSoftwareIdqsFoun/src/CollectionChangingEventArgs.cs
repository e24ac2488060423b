namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System.ComponentModel;

    /// <summary>Event arguments for an item that is going to be added to or removed from a collection; a handler may cancel.</summary>
    public class CollectionChangingEventArgs<T> : CancelEventArgs
    {
        /// <summary>Creates the arguments for the specified change.</summary>
        public CollectionChangingEventArgs(CollectionChangeAction action, T item)
        {
            Action = action;
            Item = item;
        }

        /// <summary>Gets how the collection is going to change.</summary>
        public CollectionChangeAction Action { get; private set; }

        /// <summary>Gets the item concerned.</summary>
        public T Item { get; private set; }
    }
}
