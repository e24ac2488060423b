using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties
{
    [Serializable]

    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        private bool deferNotification;

        /// <summary>
        /// Adds items with per-item notifications suppressed, then raises a single Reset. If
        /// enumeration throws part way, the flag stays set and later changes raise nothing.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            deferNotification = true;

            foreach (var item in collection)
            {
                Add(item);
            }

            deferNotification = false;

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Same pattern for removal. Items that are not present are skipped by Remove.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection)
        {
            deferNotification = true;

            foreach (var item in collection)
            {
                Remove(item);
            }

            deferNotification = false;

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!deferNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// The cast is lazy. It throws when enumerated if an item is not a string.
        /// </summary>
        public IEnumerable<string> ItemsToString()
               {
                   return this.Cast<string>();
               }
    }
}
