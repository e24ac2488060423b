using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Reads every value of a field as a collection of <typeparamref name="T"/>: an array for
    /// <see cref="PersistenceCollectionType.None"/>, else a list or a linked list.
    /// </summary>
    public class CollectionFieldReader<T> : IFieldValueReader
    {
        private readonly string itemName;
        private readonly PersistenceCollectionType collectionType;
        private readonly bool dropWeakItems;

        public CollectionFieldReader(string itemName, PersistenceCollectionType collectionType, bool dropWeakItems)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");

            this.itemName = itemName;
            this.collectionType = collectionType;
            this.dropWeakItems = dropWeakItems;
        }

        /// <summary>
        /// Returns the collection, or null when the field is missing. Weak references are left
        /// out when the reader drops weak items.
        /// </summary>
        public object Read(IPersistentObject source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            if (!source.Contains(itemName))
                return null;

            List<T> items = new List<T>();
            int count = source.GetEntryCount(itemName);
            bool isObject = DataField.GetDataFieldType(typeof(T)) == DataFieldType.Object;
            for (int i = 0; i < count; i++)
            {
                if (isObject)
                {
                    bool isWeak;
                    object item = source.GetObject(itemName, i, out isWeak);
                    if (isWeak && dropWeakItems)
                        continue;
                    items.Add((T)item);
                }
                else
                {
                    items.Add((T)PersistenceAttributeData.ConvertValue(source.GetValue(itemName, i, DataFieldType.Undefined), typeof(T)));
                }
            }

            switch (collectionType)
            {
                case PersistenceCollectionType.List:
                    return items;
                case PersistenceCollectionType.LinkedList:
                    return new LinkedList<T>(items);
                default:
                    return items.ToArray();
            }
        }
    }
}
