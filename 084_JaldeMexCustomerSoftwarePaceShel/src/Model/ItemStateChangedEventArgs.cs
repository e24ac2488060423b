using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Carries an item together with its old and new state; the item is required, so a default item
    /// (null, or zero for value types) is rejected.
    /// </summary>
    public class ItemStateChangedEventArgs<T> : EventArgs
    {
        private readonly T item;

        public ItemState NewState { get; set; }
        public ItemState OldState { get; set; }

        public ItemStateChangedEventArgs(T item)
        {
            // For a value type this also rejects a real item equal to default(T), such as 0.
            if (object.Equals(item, default(T)))
                throw new ArgumentNullException("item");
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }
}
