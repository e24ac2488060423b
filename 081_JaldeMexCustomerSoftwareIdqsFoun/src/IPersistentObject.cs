namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    public interface IPersistentObject : IPersistentItem, System.Collections.IEnumerable
    {
        // Methods
        void AddValue(string name, object value, DataFieldType type);

        void AddObject(string name, object obj);

        /// <summary>
        /// A weak flag marks a reference that is stored apart from ordinary ownership; GetObject
        /// reports it back.
        /// </summary>
        void AddObject(string name, object obj, bool isWeak);


        object GetObject(string name, int index);

        object GetObject(string name, int index, out bool isWeak);

        System.Collections.IList GetObjects();

        IPersistentObject GetChild(string name);

        /// <summary>
        /// Creates a named child object with the given format.
        /// </summary>
        IPersistentObject CreateChild(string name, DataFormatId formatId);
    }
}
