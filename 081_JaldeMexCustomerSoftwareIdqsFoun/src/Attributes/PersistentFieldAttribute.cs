using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class PersistentFieldAttribute : FieldHandlerAttribute
    {
        string fieldName;
        DataFieldType fieldType;
        readonly bool writeOnly;

        public PersistentFieldAttribute(string fieldName, DataFieldType fieldType, string formatVersions, bool writeOnly) 
            : base(formatVersions)
        {
            this.fieldName = fieldName;
            this.fieldType = fieldType;
            this.writeOnly = writeOnly;
        }
        #region Properties
        
        public bool WriteOnly { get { return writeOnly; } }

        public override IList<DataField> Fields
        {
            get 
            {
                // A fresh list and DataField are built on each read, so callers may change the
                // list without affecting the attribute.
                List<DataField> fields = new List<DataField>();
                // A persistent field maps to one optional value: it may be absent or occur once.
                DataField field = new DataField(fieldName, fieldType, 0, 1);
                fields.Add(field);
                return fields;
            }
        }

        public override IFieldValueReader ValueReader
        {
            get { return new PersistentFieldReader(fieldName, fieldType); }
        }

        public override IFieldValueWriter ValueWriter
        {
            get { return new PersistentFieldWriter(fieldName, fieldType, this.IsWeak); }
        }

        #endregion Properties
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class CollectionHandlerAttribute : FieldHandlerAttribute
    {
        private readonly string itemName;
        private readonly Type itemType;
        private bool dropWeakItems;
        private readonly PersistenceCollectionType collectionType;

        public CollectionHandlerAttribute(string itemName, Type itemType, string formatVersions, PersistenceCollectionType collectionType) 
            : base(formatVersions)
        {
            this.itemName = itemName;
            this.itemType = itemType;
            this.collectionType = collectionType;
        }

        #region Properties

        public Type ItemType { get { return itemType; } }
        public PersistenceCollectionType CollectionType { get { return collectionType; } }


        public override IList<DataField> Fields
        {
            get
            {
                List<DataField> fields = new List<DataField>();
                // The item's CLR type is mapped to a storage type; an unknown item type becomes
                // Object.
                DataField field = new DataField(itemName, DataField.GetDataFieldType(ItemType), 0, 1);
                fields.Add(field);
                return fields;
            }
        }

        /// <summary>
        /// Settable as a named attribute argument; it is passed on only to the reader.
        /// </summary>
        public bool DropWeakItems
        {
            get { return dropWeakItems; }
            set { dropWeakItems = value; }
        }


        public override IFieldValueReader ValueReader
        {
            get
            {
                // The reader is closed over the item type at run time, so the generic class must
                // have a public constructor taking (string, PersistenceCollectionType, bool), or
                // GetConstructor returns null and Invoke fails.
                Type fieldReaderType = typeof(CollectionFieldReader<>).MakeGenericType(itemType);
                System.Reflection.ConstructorInfo ci = fieldReaderType.GetConstructor(new Type[] { typeof(string), typeof(PersistenceCollectionType), typeof(bool) });
                return (IFieldValueReader) ci.Invoke(new object[] { itemName, collectionType, dropWeakItems });
            }
        }

        public override IFieldValueWriter ValueWriter
        {
            get
            {
                // The writer needs a public constructor taking (string, bool); the weak flag comes
                // from the base attribute.
                Type fieldReaderType = typeof(CollectionFieldWriter<>).MakeGenericType(itemType);
                System.Reflection.ConstructorInfo ci = fieldReaderType.GetConstructor(new Type[] { typeof(string), typeof(bool) });
                return (IFieldValueWriter) ci.Invoke(new object[] { itemName, IsWeak });
            }
        }

        #endregion Properties
    }
}
