namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// A stored record of named entries, each holding one or more typed values; enumerating it
    /// walks its contents.
    /// </summary>
    public interface IPersistentItem : System.Collections.IEnumerable
    {
        // Properties
        long Id { get; }
        DataFormatId FormatId { get; }
        bool ReadOnly { get; }
        string TypeHint { get; set; }
        int Count { get; }

        IPersistentEntry this[string name] { get; }

        // Methods
        bool Contains(string entryName);

        /// <summary>
        /// A name can hold several values, so reads take the name plus an index into that name's
        /// values.
        /// </summary>
        System.Collections.IList GetValues(string entryName);

        /// <summary>
        /// Gives the upper bound for the index passed to the Get methods for this name.
        /// </summary>
        int GetEntryCount(string entryName);

        System.Collections.IList GetEntries(DataFieldType type);

        void AddBinaryData(string name, byte[] value);
        void AddBoolean(string name, bool value);
        void AddByte(string name, byte value);
        void AddChar(string name, char value);
        void AddInteger16(string name, short value);
        void AddInteger32(string name, int value);
        void AddInteger64(string name, long value);
        void AddFloat32(string name, float value);
        void AddFloat64(string name, double value);
        void AddString(string name, string value);
        void AddDateTime(string name, System.DateTime value);
        /// <summary>
        /// Each getter reads the value at a given index under a name, typed to match the Add call
        /// that stored it.
        /// </summary>
        byte[] GetBinaryData(string name, int index);
        bool GetBoolean(string name, int index);
        byte GetByte(string name, int index);
        char GetChar(string name, int index);
        short GetInteger16(string name, int index);
        int GetInteger32(string name, int index);
        long GetInteger64(string name, int index);
        float GetFloat32(string name, int index);
        double GetFloat64(string name, int index);
        string GetString(string name, int index);
        System.DateTime GetDateTime(string name, int index);
        /// <summary>
        /// Untyped read for callers that only know the field type at run time.
        /// </summary>
        object GetValue(string name, int index, DataFieldType type);

        // Validation Methods
        void Check();
        /// <summary>
        /// Checks the item against formats resolved through the given provider rather than the
        /// default check.
        /// </summary>
        void Check(IDataFormatProvider formats);
        /// <summary>
        /// After locking, the item is expected to report ReadOnly.
        /// </summary>
        void Lock();

        // Otherwise
        System.Collections.Generic.IList<string> GetChildNames();
    }
}
