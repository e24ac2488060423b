using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Writes each item of a collection of <typeparamref name="T"/> as one value of a field.
    /// </summary>
    public class CollectionFieldWriter<T> : IFieldValueWriter
    {
        private readonly string itemName;
        private readonly bool isWeak;

        public CollectionFieldWriter(string itemName, bool isWeak)
        {
            this.itemName = itemName;
            this.isWeak = isWeak;
        }

        public void Write(object value, IPersistentObject destination)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");

            if (value == null)
                return;

            DataFieldType type = DataField.GetDataFieldType(typeof(T));
            foreach (T item in (IEnumerable<T>)value)
            {
                if (type == DataFieldType.Object)
                    destination.AddObject(itemName, item, isWeak);
                else
                    destination.AddValue(itemName, item, type);
            }
        }
    }
}
