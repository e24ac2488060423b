namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System;
    using System.ComponentModel;

    /// <summary>Event arguments for an item that was added to or removed from a collection.</summary>
    public class CollectionChangedEventArgs<T> : EventArgs
    {
        /// <summary>Creates the arguments for the specified change.</summary>
        public CollectionChangedEventArgs(CollectionChangeAction action, T item)
        {
            Action = action;
            Item = item;
        }

        /// <summary>Gets how the collection changed.</summary>
        public CollectionChangeAction Action { get; private set; }

        /// <summary>Gets the item concerned.</summary>
        public T Item { get; private set; }
    }
}
